/*
 * Holds the record of one battle and writes it back into XmlSaveLoad's save data when the battle
 * ends. Deployed ships live in three parallel lists that share one index: save-slot numbers,
 * stored ship info and live status. AddLoadData fills the first two and ConvertUserShipData fills
 * the third. During play, RewardStack and AddBrokenShipCount add up rewards and kills. At the end,
 * SaveShipData, SaveReward and SaveResult (or ResetData) commit the outcome. SaveResult measures
 * play time from StartSceneTimeCheck.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LoadUserShipData
{
    public float StartSceneTime;
    public int EndType; // 0 진행중, 1 승리, 2 TimeOut, 3 ShipBroken(모함종말)
    public List<int> ShipSlotNumList;//입구할 함선들의 인덱스(슬롯) 저장 리스트
    public List<ShipInfomation> ShipInfoList;
    public List<InShip_Status> RefISList;
    public int BrokenEnemyCount; // 파괴된 적의 숫자
    public List<string> BreakShipList; // 파괴된 적의 아이디(Enemy에서 참조함)
    public List<ShipItemStatus> RewardShipItemList;
    public List<ShipInfomation> RewardShipInfoList;
    public int RewardGold;
    public int RewardParticle;
    public int RewardScore;
    
    /// <summary>
    /// With IsLoadEvent set, pending reward gold, particles and reward ships are carried over from
    /// the save. For the fixed mission number, the saved gold and particles are zeroed first, so
    /// nothing carries over for it.
    /// </summary>
    public LoadUserShipData(bool IsLoadEvent)
    {
        this.StartSceneTime = 0;
        this.EndType = 0;
        this.ShipSlotNumList = new List<int>();
        this.ShipInfoList = new List<ShipInfomation>();
        this.RefISList = new List<InShip_Status>();
        this.BrokenEnemyCount = 0;
        this.BreakShipList = new List<string>();
        this.RewardShipItemList = new List<ShipItemStatus>();
        this.RewardShipInfoList = new List<ShipInfomation>();
        this.RewardGold = 0;
        this.RewardParticle = 0;
        this.RewardScore = 0;

        if (IsLoadEvent)
        {
            if(XmlSaveLoad.Game_Data.InShipMissionNumber == "2049999103")
            {
                XmlSaveLoad.Game_Data.RewardGold = 0;
                XmlSaveLoad.Game_Data.RewardParticle = 0;
            }
            RewardGold = XmlSaveLoad.Game_Data.RewardGold;
            RewardParticle = XmlSaveLoad.Game_Data.RewardParticle;
            for (int i = 0; i < XmlSaveLoad.Game_Data.RewardShipIndex.Count; i++)
            {
                // Each stored reward ship index is turned into a string and built into a new
                // ShipInfomation.
                RewardShipInfoList.Add(new ShipInfomation(XmlSaveLoad.Game_Data.RewardShipIndex[i].ToString()));
            }
        }
    }

    /// <summary>
    /// SaveResult adds Time.time minus this value to PlayTime, so call this when the battle starts.
    /// </summary>
    public void StartSceneTimeCheck()
    {
        StartSceneTime = Time.time;
    }

    public void AddLoadData(int SlotNum, ShipInfomation ShipInfo)
    {
        ShipSlotNumList.Add(SlotNum);
        ShipInfoList.Add(ShipInfo);
    }

    /// <summary>
    /// The status is appended even when it is null. This keeps RefISList aligned by index with
    /// ShipInfoList, which RevertUserShipData and the combo save and load rely on.
    /// </summary>
    public void ConvertUserShipData(InShip_Status RefIS, ShipInfomation LoadStatus)
    {
        if (RefIS != null)
            RefIS.StatusRenewal(LoadStatus);
        RefISList.Add(RefIS);
    }

    /// <summary>
    /// SlotNum is the position in these lists, not the save slot. At zero hull or below, each
    /// equipped item with condition code "120" rolls 0–99 against its Value. A roll below Value
    /// sets hull to a tenth of maxHull and clears that equip slot. For example, Value 30 succeeds
    /// on rolls 0–29, and maxHull 500 gives hull 50.
    /// </summary>
    public ShipInfomation RevertUserShipData(int SlotNum)
    {
        if (RefISList[SlotNum].SC.varHull <= 0)
        {
            for (int k = 0; k < ShipInfoList[SlotNum].ShipEquip.Length; k++)
            {
                if (ShipInfoList[SlotNum].ShipEquip[k].ItemEffectCondition == null)
                    continue;
                for (int l = 0; l < ShipInfoList[SlotNum].ShipEquip[k].ItemEffectCondition.Length; l++)
                {
                    // An index that is null, empty or "0" marks an empty equip slot, which is
                    // skipped.
                    if (ShipInfoList[SlotNum].ShipEquip[k].Index == null || ShipInfoList[SlotNum].ShipEquip[k].Index == string.Empty || ShipInfoList[SlotNum].ShipEquip[k].Index == "0")
                        continue;
                    if (ShipInfoList[SlotNum].ShipEquip[k].ItemEffectCondition[l] == "120")
                    {
						if (Random.Range(0, 100) < ShipInfoList[SlotNum].ShipEquip[k].Value[l])
                        {
                            RefISList[SlotNum].SC.varHull = RefISList[SlotNum].SC.maxHull / 10;
                            ShipInfoList[SlotNum].ShipEquip[k] = new ShipItemStatus();
                        }
                    }
                }
            }
        }
        ShipInfomation ContainerIS = ShipInfoList[SlotNum];
        ContainerIS.ShipInjury = RefISList[SlotNum].SC.IsLast;
        ContainerIS.ShipEquip = ShipInfoList[SlotNum].ShipEquip;
        // A surviving ship keeps at least 1 health and at most the rounded maxHull. For example,
        // varHull 0.4 rounds to 0 but is stored as 1.
        if (RefISList[SlotNum].SC.varHull > 0)
            ContainerIS.ShipCurrentHealth = Mathf.Clamp(Mathf.RoundToInt(RefISList[SlotNum].SC.varHull), 1, Mathf.RoundToInt(RefISList[SlotNum].SC.maxHull));
        else
            ContainerIS.ShipCurrentHealth = 0;
        ContainerIS.EngineStatus = Mathf.RoundToInt(RefISList[SlotNum].SC.VarBreakeResistType01);
        ContainerIS.GeneratorStatus = Mathf.RoundToInt(RefISList[SlotNum].SC.VarBreakeResistType02);
        ContainerIS.CrackStatus = Mathf.RoundToInt(RefISList[SlotNum].SC.VarBreakeResistType03);
        return ContainerIS;
    }

    /// <summary>
    /// Writes each deployed ship's result into ShipInfo at its save slot. A ship whose health ends
    /// at 0 is removed from ShipInfo, and slot references are repaired so they point at the entries
    /// that remain.
    /// </summary>
    public void SaveShipData()
    {
        for (int i = 0; i < ShipInfoList.Count; i++)
        {
            if (ShipSlotNumList[i] < 0)
                continue;
            XmlSaveLoad.Game_Data.ShipInfo[ShipSlotNumList[i]] = RevertUserShipData(i);
            ShipInfomation V_ISI = XmlSaveLoad.Game_Data.ShipInfo[ShipSlotNumList[i]];
            if (V_ISI.ShipCurrentHealth <= 0)
            {
                // Removing an entry shifts the later ShipInfo entries down by one, so every other
                // valid slot above it is decremented. For example, slots [1,3,4] with slot 3
                // destroyed become [1,-1,3]. Later iterations then use the updated slot numbers.
                int BreakSlotNum = ShipSlotNumList[i];
                XmlSaveLoad.Game_Data.ShipInfo.RemoveAt(BreakSlotNum);
                ShipSlotNumList[i] = -1;
                for (int k = 0; k < ShipSlotNumList.Count; k++)
                {
                    if (i == k || ShipSlotNumList[k] < 0)
                        continue;
                    if (ShipSlotNumList[k] > BreakSlotNum)
                        ShipSlotNumList[k]--;
                }

                // Research entries whose third ResearchIndex element is "2" point at a ship slot
                // through UnitNum. The destroyed ship's entry is removed, and higher UnitNums
                // shift down by one to match ShipInfo.
                for (int m = 0; m < XmlSaveLoad.Game_Data.CurrentResearchingList.Count; m++)
                {
                    Researching Val_Researching = XmlSaveLoad.Game_Data.CurrentResearchingList[m];
                    if (Val_Researching.ResearchIndex[2].ToString() == "2")
                    {
                        if (Val_Researching.UnitNum == BreakSlotNum)
                        {
                            XmlSaveLoad.Game_Data.CurrentResearchingList.RemoveAt(m);
                            // Stepping m back after RemoveAt makes the next pass read the entry
                            // that moved into position m.
                            m--;
                            continue;
                        }
                        else if (Val_Researching.UnitNum > BreakSlotNum)
                        {
                            Val_Researching.UnitNum--;
                        }
                    }
                    XmlSaveLoad.Game_Data.CurrentResearchingList[m] = Val_Researching;
                }
            }
        }
        // Slots that are negative or now past the end of ShipInfo become -1. The list is then
        // copied by position into FinalShip, which must have at least as many entries as
        // ShipSlotNumList.
        for (int i = 0; i < ShipSlotNumList.Count; i++)
        {
            if (ShipSlotNumList[i] < 0)
                ShipSlotNumList[i] = -1;
            if (ShipSlotNumList[i] >= XmlSaveLoad.Game_Data.ShipInfo.Count)
                ShipSlotNumList[i] = -1;
            XmlSaveLoad.Game_Data.FinalShip[i] = ShipSlotNumList[i];
        }
    }

    public void RewardStack(int Gold, int Particle, int Score)
    {
        RewardGold += Gold;
        RewardParticle += Particle;
        RewardScore += Score;
    }

    /// <summary>
    /// Only a victory (EndType 1) grants rewards. For the fixed mission number, ships, items and
    /// currency stay untouched, and only RewardGold is overwritten. The pending reward indexes are
    /// cleared after every outcome.
    /// </summary>
    public void SaveReward()
    {
        if (EndType == 1)
        {
            for (int i = 0; i < RewardShipInfoList.Count; i++)
            {
                List<ShipInfomation> TempShipList = new List<ShipInfomation>(XmlSaveLoad.Game_Data.ShipInfo);
                TempShipList.Add(RewardShipInfoList[i]);
                if (XmlSaveLoad.Game_Data.InShipMissionNumber != "2049999103")
                    XmlSaveLoad.Game_Data.ShipInfo = TempShipList;
            }
            // This runs before the item loop so that enemy drops are in RewardShipItemList when
            // the items are added to the inventory.
            BrokenShipRewardControl();
            for (int i = 0; i < RewardShipItemList.Count; i++)
            {
                List<ShipItemStatus> TempItemList = new List<ShipItemStatus>(XmlSaveLoad.Game_Data.ShipItemInventory);
                TempItemList.Add(RewardShipItemList[i]);
                if (XmlSaveLoad.Game_Data.InShipMissionNumber != "2049999103")
                    XmlSaveLoad.Game_Data.ShipItemInventory = TempItemList;
            }
            //DifficultFactorCalc
            if (XmlSaveLoad.Game_Data.DifficultFactor != 1f)
            {
                // Any DifficultFactor other than 1 multiplies gold and particles by 2.5 and halves
                // score, rounded to int. For example, 100 gold becomes 250 and score 7 becomes 4,
                // since 3.5 rounds to the even 4.
                RewardGold = Mathf.RoundToInt(RewardGold * 2.5f);
                RewardParticle = Mathf.RoundToInt(RewardParticle * 2.5f);
                RewardScore = Mathf.RoundToInt(RewardScore * 0.5f);
            }
            if (XmlSaveLoad.Game_Data.InShipMissionNumber != "2049999103")
            {
                XmlSaveLoad.Game_Data.Gold += RewardGold;
                XmlSaveLoad.Game_Data.RewardGold = 0;
                XmlSaveLoad.Game_Data.Particles += RewardParticle;
                XmlSaveLoad.Game_Data.RewardParticle = 0;
                XmlSaveLoad.Game_Data.Score += RewardScore;
            }
            else
                XmlSaveLoad.Game_Data.RewardGold = RewardScore; //tutorial score to gold
        }
        XmlSaveLoad.Game_Data.RewardShipIndex.Clear();
        XmlSaveLoad.Game_Data.RewardUnitIndex.Clear();
    }

    /// <summary>
    /// A victory advances distance and records the event. EndType 3 only updates the high score.
    /// The station flag, move distance, events, play time and dialogues are then reset for every
    /// outcome.
    /// </summary>
    public void SaveResult()
    {
        if (EndType == 1)
        {
            // Normal mode counts PlayDistance down by MoveParsec, while infinity mode counts it
            // up.
            if (!XmlSaveLoad.InfinityModeCheck)
                XmlSaveLoad.Game_Data.PlayDistance -= XmlSaveLoad.Game_Data.MoveParsec;
            else
                XmlSaveLoad.Game_Data.PlayDistance += XmlSaveLoad.Game_Data.MoveParsec;
            XmlSaveLoad.Game_Data.CurrentRemainParsec += XmlSaveLoad.Game_Data.MoveParsec;
            // A victory with zero MoveParsec raises CurrentLevel, except on the fixed mission
            // number.
            if (XmlSaveLoad.Game_Data.MoveParsec == 0 && XmlSaveLoad.Game_Data.InShipMissionNumber != "2049999103")
                XmlSaveLoad.Game_Data.CurrentLevel++;
            // The newest record goes first, with a random value in -215..214. Removing index 5
            // keeps the list at five entries.
            XmlSaveLoad.Game_Data.RecordList.Insert(0, new RecordStatus(XmlSaveLoad.Game_Data.FinalEvent, Random.Range(-215, 215)));
            if (XmlSaveLoad.Game_Data.RecordList.Count > 5)
                XmlSaveLoad.Game_Data.RecordList.RemoveAt(5);
            XmlSaveLoad.Game_Data.FinalEvent = new SpaceEvent();
        }
        else if (EndType == 3)
        {
            if (XmlSaveLoad.Status_Data.GameHighScore < XmlSaveLoad.Game_Data.Score)
                XmlSaveLoad.Status_Data.GameHighScore = XmlSaveLoad.Game_Data.Score;
        }
        XmlSaveLoad.Game_Data.StationCheck = false;
        XmlSaveLoad.Game_Data.MoveParsec = 0;
        XmlSaveLoad.Game_Data.CurrentEvent = new SpaceEvent[0];
        // This is whole seconds since StartSceneTimeCheck, with the fraction truncated.
        XmlSaveLoad.Game_Data.PlayTime += (int)(Time.time - StartSceneTime);
        if (XmlSaveLoad.Game_Data.InShipMissionNumber != "2049999103")
        {
            XmlSaveLoad.Game_Data.WinDialogue = "0";
            XmlSaveLoad.Game_Data.LoseDialogue = "0";
        }
    }

    /// <summary>
    /// Replaces the in-memory Game_Data with a new GameSaveData and deletes only the current mode's
    /// save file. GameLoseCount increases even when the data directory does not exist.
    /// </summary>
    public void ResetData()
    {
        if (System.IO.Directory.Exists(Application.persistentDataPath))
        {
            XmlSaveLoad.Game_Data = new GameSaveData();

            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(Application.persistentDataPath);
            foreach (System.IO.FileInfo file in di.GetFiles())
            {
                if (XmlSaveLoad.InfinityModeCheck)
                {
                    if (file.Name == "Infinite_GameSaveData.xml")
                        file.Delete();
                }
                else
                {
                    if (file.Name == "GameSaveData.xml")
                        file.Delete();
                }
            }
        }
        XmlSaveLoad.Status_Data.GameLoseCount++;
    }

    public void AddBrokenShipCount(string BreakShipIndex)
    {
        BrokenEnemyCount++;
        BreakShipList.Add(BreakShipIndex);
    }

    /// <summary>
    /// Looks up the drop table for each destroyed enemy id. A roll of 0–100 that is at least
    /// DropRate goes on to item selection. The last nonzero DropItemRate below the roll wins,
    /// because later matches overwrite earlier ones. For example, DropRate 30, roll 60 and rates
    /// [0,20,50,70] pick the item at position 2.
    /// </summary>
    public void BrokenShipRewardControl()
    {
        for (int i = 0; i < BreakShipList.Count; i++)
        {
            RandomShipItemDropDB V_RSIDD_DB = new RandomShipItemDropDB(BreakShipList[i]);
            string GetShipItemIndex = null;
            if (V_RSIDD_DB.EnemyIndex != null)
            {
                int RandomNum = Random.Range(0, 101);
                if (V_RSIDD_DB.DropRate <= RandomNum)
                {
                    for (int j = 0; j < V_RSIDD_DB.DropItemRate.Count; j++)
                    {
                        if (V_RSIDD_DB.DropItemRate[j] == 0)
                            continue;
                        if ( V_RSIDD_DB.DropItemRate[j] < RandomNum)
                        {
                            GetShipItemIndex = V_RSIDD_DB.DropItemIndex[j];
                        }
                    }
                }
            }
            if (GetShipItemIndex != null)
            {
                ShipItemStatus DropItem = new ShipItemStatus(GetShipItemIndex);
                // Drops whose Index is null, "0" or empty are discarded.
                if (DropItem.Index != null && DropItem.Index != "0" && DropItem.Index != string.Empty)
                    RewardShipItemList.Add(DropItem);
            }
        }
    }
}
