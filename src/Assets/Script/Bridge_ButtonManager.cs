/*
 * Handles the bridge screen's button clicks. It covers buying and selling in the station store,
 * starting unit and ship research, closing the reward and research-complete popups, picking the
 * final ships and units, and the infinity-mode research and unit-unlock screens. Each handler
 * reads the clicked object's name or its label text to get an index or a price. It then changes
 * the shared save data in XmlSaveLoad.Game_Data or XmlSaveLoad.Status_Data, updates the NGUI
 * sprites and labels directly, and calls back into BridgeMng to rebuild lists or refresh the gold
 * and particle display. Several handlers rely on selection fields on this class (StoreSlot,
 * CurrentResearchSlot, CurrentSlotNum, InfinityResearchSlot) having been set by an earlier slot
 * click.
 */
using UnityEngine;
using System.Xml;

public partial class Bridge_ButtonManager : MonoBehaviour {

    private void SpaceStationStoreButtonClick(GameObject Obj)
    {
        // With no store slot selected, the button's tween start colour is set to gray and nothing
        // else happens; a selection makes it green before the purchase or sale goes ahead.
        if (StoreSlot == null)
        {
            Obj.GetComponent<TweenColor>().from = Color.gray;
            return;
        }
        else
        {
            Obj.GetComponent<TweenColor>().from = GreenColor;
        }

        // The selected slot's GameObject name must be a plain integer; it is used directly as the
        // index into the product list or inventory for the active tray.
        int SlotNum = int.Parse(StoreSlot.name);

        // The tray sprite's name encodes two choices: its first character picks unit ('U') or ship
        // ('S') goods, and everything from the fifth character on picks "BuyTray" or "SellTray". A
        // tray that matches neither falls straight through to the currency refresh at the end.
        if (TraySprite.name.Substring(4, TraySprite.name.Length - 4) == "BuyTray")
        {
            if (TraySprite.name[0] == 'U')
            {
                // A purchase is refused if either price is above the current balance; the button
                // is grayed and the method returns before anything is deducted or refreshed.
                if (BridgeMng.CurrentUnitItemProductList[SlotNum].Product.GoldPrice > XmlSaveLoad.Game_Data.Gold || BridgeMng.CurrentUnitItemProductList[SlotNum].Product.ParticlePrice > XmlSaveLoad.Game_Data.Particles)
                {
                    Obj.GetComponent<UISprite>().color = Color.gray;
                    Obj.GetComponent<TweenColor>().from = Color.gray;
                    return;
                }
                // Both currencies are charged together, so a product priced 300 gold and 0
                // particles leaves the particle balance untouched.
                XmlSaveLoad.Game_Data.Gold -= BridgeMng.CurrentUnitItemProductList[SlotNum].Product.GoldPrice;
                XmlSaveLoad.Game_Data.Particles -= BridgeMng.CurrentUnitItemProductList[SlotNum].Product.ParticlePrice;
                string Empty = string.Empty;
                // The gold and particle price labels are cleared, since the slot they described is
                // about to be removed.
                Store_UI.transform.FindChild("GoldFrame/Label").GetComponent<UILabel>().text = Empty;
                Store_UI.transform.FindChild("ParticleFrame/Label").GetComponent<UILabel>().text = Empty;

                // The product is copied into the inventory before the RemoveAt calls below, which
                // shift every later index in the list.
                XmlSaveLoad.Game_Data.Inventory.Add(BridgeMng.CurrentUnitItemProductList[SlotNum].Product);
                if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
                {
                    // The int overload of Random.Range excludes its upper bound, so only dialogue
                    // entries 0 and 1 are ever picked. With a language other than "Kor" or "Eng",
                    // the dialogue label keeps its previous text.
                    Store_UI.transform.FindChild("Frame/DLabel").GetComponent<UILabel>().text = BridgeMng.CurrentStation.StoreBuyDialogue[UnityEngine.Random.Range(0, 2)];
                }
                else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
                {
                    Store_UI.transform.FindChild("Frame/DLabel").GetComponent<UILabel>().text = BridgeMng.CurrentStation.StoreBuyDialogue_Eng[UnityEngine.Random.Range(0, 2)];

                }
                // The same index is removed from both the on-screen product list and the saved
                // station list, so the two must stay in the same order and length.
                BridgeMng.CurrentUnitItemProductList.RemoveAt(SlotNum);
                XmlSaveLoad.Game_Data.SpaceUnitItemProductList.RemoveAt(SlotNum);
                // Clearing StoreSlot after graying it means a second click on the buy button hits
                // the null guard at the top instead of buying the next item that shifted into this
                // index.
                StoreSlot.GetComponent<UISprite>().color = Color.gray;
                StoreSlot = null;
                // The code passed to StoreList follows the branch taken: 1 for unit buy, 2 for
                // ship buy, 3 for unit sell and 4 for ship sell.
                BridgeMng.StoreList(1);

                // Platform Add
                if (Platform_Manager.PM != null)
                {
                    Platform_Manager.PM.Platform_ReportAchievement("YOUR_ACHIEVEMENT_ID_1");
                    Platform_Manager.PM.Platform_IncrementAchievement("YOUR_ACHIEVEMENT_ID_2");
                }
            }
            else if (TraySprite.name[0] == 'S')
            {
                // This is the same affordability rule as the unit branch, but it uses the ship
                // product's BuyGoldPrice and BuyParticlePrice.
                if (BridgeMng.CurrentShipItemProductList[SlotNum].ShipProduct.BuyGoldPrice > XmlSaveLoad.Game_Data.Gold || BridgeMng.CurrentShipItemProductList[SlotNum].ShipProduct.BuyParticlePrice > XmlSaveLoad.Game_Data.Particles)
                {
                    Obj.GetComponent<UISprite>().color = Color.gray;
                    Obj.GetComponent<TweenColor>().from = Color.gray;
                    return;
                }
                XmlSaveLoad.Game_Data.Gold -= BridgeMng.CurrentShipItemProductList[SlotNum].ShipProduct.BuyGoldPrice;
                XmlSaveLoad.Game_Data.Particles -= BridgeMng.CurrentShipItemProductList[SlotNum].ShipProduct.BuyParticlePrice;
                string Empty = string.Empty;
                Store_UI.transform.FindChild("GoldFrame/Label").GetComponent<UILabel>().text = Empty;
                Store_UI.transform.FindChild("ParticleFrame/Label").GetComponent<UILabel>().text = Empty;

                XmlSaveLoad.Game_Data.ShipItemInventory.Add(BridgeMng.CurrentShipItemProductList[SlotNum].ShipProduct);
                if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
                {
                    Store_UI.transform.FindChild("Frame/DLabel").GetComponent<UILabel>().text = BridgeMng.CurrentStation.StoreBuyDialogue[UnityEngine.Random.Range(0, 2)];
                }
                else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
                {
                    Store_UI.transform.FindChild("Frame/DLabel").GetComponent<UILabel>().text = BridgeMng.CurrentStation.StoreBuyDialogue_Eng[UnityEngine.Random.Range(0, 2)];

                }

                // As in the unit branch, the current ship list and the saved
                // SpaceShipItemProductList are trimmed at the same index.
                BridgeMng.CurrentShipItemProductList.RemoveAt(SlotNum);
                XmlSaveLoad.Game_Data.SpaceShipItemProductList.RemoveAt(SlotNum);
                StoreSlot.GetComponent<UISprite>().color = Color.gray;
                StoreSlot = null;

                BridgeMng.StoreList(2);

                // Platform Add
                if (Platform_Manager.PM != null)
                {
                    Platform_Manager.PM.Platform_ReportAchievement("YOUR_ACHIEVEMENT_ID_1");
                    Platform_Manager.PM.Platform_IncrementAchievement("YOUR_ACHIEVEMENT_ID_2");
                }
            }
        }
        else if (TraySprite.name.Substring(4, TraySprite.name.Length - 4) == "SellTray")
        {
            if (TraySprite.name[0] == 'U')
            {
                // A sale has no balance check; the inventory entry's sell prices are added before
                // the entry is removed by index.
                XmlSaveLoad.Game_Data.Gold += XmlSaveLoad.Game_Data.Inventory[SlotNum].SellGoldPrice;
                XmlSaveLoad.Game_Data.Particles += XmlSaveLoad.Game_Data.Inventory[SlotNum].SellParticlePrice;

                string Empty = string.Empty;
                Store_UI.transform.FindChild("GoldFrame/Label").GetComponent<UILabel>().text = Empty;
                Store_UI.transform.FindChild("ParticleFrame/Label").GetComponent<UILabel>().text = Empty;
                XmlSaveLoad.Game_Data.Inventory.RemoveAt(SlotNum);

                StoreSlot.GetComponent<UISprite>().color = Color.gray;
                StoreSlot = null;
                BridgeMng.StoreList(3);
            }
            else if (TraySprite.name[0] == 'S')
            {
                // A ship item sale credits the ship inventory entry's sell prices and removes it
                // from ShipItemInventory.
                XmlSaveLoad.Game_Data.Gold += XmlSaveLoad.Game_Data.ShipItemInventory[SlotNum].SellGoldPrice;
                XmlSaveLoad.Game_Data.Particles += XmlSaveLoad.Game_Data.ShipItemInventory[SlotNum].SellParticlePrice;

                string Empty = string.Empty;
                Store_UI.transform.FindChild("GoldFrame/Label").GetComponent<UILabel>().text = Empty;
                Store_UI.transform.FindChild("ParticleFrame/Label").GetComponent<UILabel>().text = Empty;
                XmlSaveLoad.Game_Data.ShipItemInventory.RemoveAt(SlotNum);

                StoreSlot.GetComponent<UISprite>().color = Color.gray;
                StoreSlot = null;
                BridgeMng.StoreList(4);
            }
        }
        // This runs after every path except the early returns for no selection or too little
        // currency.
        BridgeMng.GoldParticleRefresh();
    }

    private void UnitResearchConfirm(GameObject Obj)
    {
        // The first two characters of the research slot's name are a one-based number, so a slot
        // named "03..." gives index 2.
        int researchNum = int.Parse(CurrentResearchSlot.name.Substring(0, 2)) - 1;
        // Research is refused when either currency is short, when this entry is already in
        // progress or finished, or when three researches are already running.
        if (XmlSaveLoad.Game_Data.Gold < XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitSkillList[researchNum].RequireGold
            || XmlSaveLoad.Game_Data.Particles < XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitSkillList[researchNum].RequireParticle
            || XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitSkillList[researchNum].ResearchCheck
            || XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitSkillList[researchNum].ResearchCompleteCheck
            || XmlSaveLoad.Game_Data.CurrentResearchingList.Count >= 3)
        {
            Obj.GetComponent<UISprite>().color = Color.gray;

            // A refusal plays the "empty" sound at the effect volume; success plays the purchase
            // sound instead.
            NGUITools.PlaySound(BridgeMng.ResourcesEmpty, XmlSaveLoad.Status_Data.EffectSoundVolume);
            return;
        }
        else
        {
            NGUITools.PlaySound(BridgeMng.ResourcesPurchase, XmlSaveLoad.Status_Data.EffectSoundVolume);
            XmlSaveLoad.Game_Data.Gold -= XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitSkillList[researchNum].RequireGold;
            XmlSaveLoad.Game_Data.Particles -= XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitSkillList[researchNum].RequireParticle;
            // The entry is copied out, flagged as researching and stored back at the same index,
            // so the list holds the flagged entry.
            ResearchInfo resInfo = XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitSkillList[researchNum];
            resInfo.ResearchCheck = true;
            XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitSkillList[researchNum] = resInfo;

            // The in-progress record takes the research name in the active language, along with
            // the unit slot and research index needed to find the entry again later.
            if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
                XmlSaveLoad.Game_Data.CurrentResearchingList.Add(new Researching(resInfo.ResearchIndex, resInfo.ResearchName, resInfo.RequireWarpCount, CurrentSlotNum, researchNum));
            else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
                XmlSaveLoad.Game_Data.CurrentResearchingList.Add(new Researching(resInfo.ResearchIndex, resInfo.ResearchName_Eng, resInfo.RequireWarpCount, CurrentSlotNum, researchNum));

            // The top-line indicator is picked by the new record's position: after the first
            // research is added, Count - 1 is 0 and the path is "TopLine/Researching_00". The
            // three-research limit keeps this at 02 or below.
            BridgeBasic_UI.transform.FindChild("TopLine/Researching_" + (XmlSaveLoad.Game_Data.CurrentResearchingList.Count - 1).ToString("00")).GetComponent<UISprite>().color = GreenColor;
            BridgeBasic_UI.transform.FindChild("TopLine/Researching_" + (XmlSaveLoad.Game_Data.CurrentResearchingList.Count - 1).ToString("00") + "/ResearchIcon").GetComponent<UISprite>().spriteName = resInfo.ResearchIndex;
            BridgeBasic_UI.transform.FindChild("TopLine/Researching_" + (XmlSaveLoad.Game_Data.CurrentResearchingList.Count - 1).ToString("00") + "/DRemainWarpLabel").GetComponent<UILabel>().text = resInfo.RequireWarpCount.ToString();

            BridgeMng.GoldParticleRefresh();
            // The unit training slot's click handler is re-run on the same slot, so its panel
            // redraws with the new researching state.
            TraningIconClick(CurrentResearchSlot.gameObject);
        }
    }
    private void ShipResearchConfirm(GameObject Obj)
    {
        int researchNum = int.Parse(CurrentResearchSlot.name.Substring(0, 2)) - 1;
        // These are the same five refusal conditions as for units, checked against the ship's
        // ShipResearch list.
        if (XmlSaveLoad.Game_Data.Gold < XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].ShipResearch[researchNum].RequireGold
            || XmlSaveLoad.Game_Data.Particles < XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].ShipResearch[researchNum].RequireParticle
            || XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].ShipResearch[researchNum].ResearchCheck
            || XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].ShipResearch[researchNum].ResearchCompleteCheck
            || XmlSaveLoad.Game_Data.CurrentResearchingList.Count >= 3)
        {
            Obj.GetComponent<UISprite>().color = Color.gray;

            NGUITools.PlaySound(BridgeMng.ResourcesEmpty, XmlSaveLoad.Status_Data.EffectSoundVolume);
            return;
        }
        else
        {
            NGUITools.PlaySound(BridgeMng.ResourcesPurchase, XmlSaveLoad.Status_Data.EffectSoundVolume);
            XmlSaveLoad.Game_Data.Gold -= XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].ShipResearch[researchNum].RequireGold;
            XmlSaveLoad.Game_Data.Particles -= XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].ShipResearch[researchNum].RequireParticle;
            // The ship research entry is flagged and written back in the same way as the unit one.
            ResearchInfo resInfo = XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].ShipResearch[researchNum];
            resInfo.ResearchCheck = true;
            XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].ShipResearch[researchNum] = resInfo;

            if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
                XmlSaveLoad.Game_Data.CurrentResearchingList.Add(new Researching(resInfo.ResearchIndex, resInfo.ResearchName, resInfo.RequireWarpCount, CurrentSlotNum, researchNum));
            else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
                XmlSaveLoad.Game_Data.CurrentResearchingList.Add(new Researching(resInfo.ResearchIndex, resInfo.ResearchName_Eng, resInfo.RequireWarpCount, CurrentSlotNum, researchNum));

            // The same top-line indicator slot is filled as for units, because both kinds share
            // CurrentResearchingList.
            BridgeBasic_UI.transform.FindChild("TopLine/Researching_" + (XmlSaveLoad.Game_Data.CurrentResearchingList.Count - 1).ToString("00")).GetComponent<UISprite>().color = GreenColor;
            BridgeBasic_UI.transform.FindChild("TopLine/Researching_" + (XmlSaveLoad.Game_Data.CurrentResearchingList.Count - 1).ToString("00") + "/ResearchIcon").GetComponent<UISprite>().spriteName = resInfo.ResearchIndex;
            BridgeBasic_UI.transform.FindChild("TopLine/Researching_" + (XmlSaveLoad.Game_Data.CurrentResearchingList.Count - 1).ToString("00") + "/DRemainWarpLabel").GetComponent<UILabel>().text = resInfo.RequireWarpCount.ToString();

            BridgeMng.GoldParticleRefresh();
            // The ship refresh goes through the upgrade slot's click handler rather than the
            // training one.
            UpgradeIconClick(CurrentResearchSlot.gameObject);
        }
    }

    private void RewardConfirmCheck(GameObject Obj)
    {
        // Any pending reward gold, particles, ships, units or ship damage sends the player to the
        // reward screen. Only when all of them are zero or empty does the confirm button just
        // close its own popup.
        if (XmlSaveLoad.Game_Data.RewardGold != 0 || XmlSaveLoad.Game_Data.RewardParticle != 0 || XmlSaveLoad.Game_Data.RewardShipIndex.Count != 0 || XmlSaveLoad.Game_Data.RewardUnitIndex.Count != 0 || XmlSaveLoad.Game_Data.ShipDamage != 0)
            BridgeMng.RewardUI();
        else
            Obj.transform.parent.gameObject.SetActive(false);
    }

    private void ResearchCompleteCinfirmCheck(GameObject Obj)
    {
        // Both the research-complete backdrop and the popup holding the button are hidden.
        BridgeBasic_UI.transform.FindChild("ResearchCompleteBG").gameObject.SetActive(false);
        Obj.transform.parent.gameObject.SetActive(false);
    }


    private void FinalShipChoice(GameObject Button)
    {
        // In FinalShip, -1 marks an empty slot. Any other value is an index into ShipInfo, taken
        // from the clicked button's parent name.
        bool judge = false;
        int newCheck = 0;
        int parentNum = int.Parse(Button.transform.parent.name);

        // The empty slots are counted first, to decide whether a deselect is allowed.
        for (int i = 0; i < XmlSaveLoad.Game_Data.FinalShip.Length; i++)
        {
            if (XmlSaveLoad.Game_Data.FinalShip[i] == -1)
                newCheck++;
        }

        for (int i = 0; i < XmlSaveLoad.Game_Data.FinalShip.Length; i++)
        {
            if (XmlSaveLoad.Game_Data.FinalShip[i] == parentNum)
            {
                // Deselecting is refused once two or more slots are already empty. For example,
                // with three slots holding {5, -1, -1}, clicking ship 5 gives newCheck 2, so the
                // button only turns red and the ship stays chosen.
                if (newCheck >= 2)
                {
                    Button.GetComponent<UISprite>().color = Color.red;
                    return;
                }
                judge = true;
                Button.transform.parent.transform.FindChild("SelectCheck/Sprite").gameObject.SetActive(false);
                // A deselected ship's button goes back to the RGB (2, 247, 198) tint, its check
                // mark is hidden, its label takes ConvertString[16], and its final slot is
                // emptied.
                Button.GetComponent<UISprite>().color = new Color(2f / 255f, 247f / 255f, 198f / 255f);
                Button.transform.parent.transform.FindChild("DSelectLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[16];
                XmlSaveLoad.Game_Data.FinalShip[i] = -1;
                ShipChoice_UI.transform.FindChild("FinalSlot_" + i.ToString("00") + "/ShipIcon").GetComponent<UISprite>().spriteName = string.Empty;
                break;
            }
        }
        // A ship that was not already chosen goes into the first empty slot. If no slot is empty,
        // the loop finds none and the click changes nothing.
        if (!judge)
        {
            for (int i = 0; i < XmlSaveLoad.Game_Data.FinalShip.Length; i++)
            {
                if (XmlSaveLoad.Game_Data.FinalShip[i] == -1)
                {
                    Button.transform.parent.transform.FindChild("SelectCheck/Sprite").gameObject.SetActive(true);
                    Button.GetComponent<UISprite>().color = Color.red;
                    Button.transform.parent.transform.FindChild("DSelectLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[17];
                    XmlSaveLoad.Game_Data.FinalShip[i] = parentNum;
                    // The final slot's icon shows the chosen ship's ShipIndex as its sprite name.
                    ShipChoice_UI.transform.FindChild("FinalSlot_" + i.ToString("00") + "/ShipIcon").GetComponent<UISprite>().spriteName = XmlSaveLoad.Game_Data.ShipInfo[parentNum].ShipIndex;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// This mirrors FinalShipChoice, using the FinalUnit array, the UnitInfo list and the unit
    /// choice panel.
    /// </summary>
    private void FinalUnitChoice(GameObject Button)
    {
        bool judge = false;
        int newCheck = 0;
        int parentNum = int.Parse(Button.transform.parent.name);

        for (int i = 0; i < XmlSaveLoad.Game_Data.FinalUnit.Length; i++)
        {
            if (XmlSaveLoad.Game_Data.FinalUnit[i] == -1)
                newCheck++;
        }

        for (int i = 0; i < XmlSaveLoad.Game_Data.FinalUnit.Length; i++)
        {
            if (XmlSaveLoad.Game_Data.FinalUnit[i] == parentNum)
            {
                // As with ships, the last remaining chosen unit cannot be removed once two or more
                // slots are empty.
                if (newCheck >= 2)
                {
                    Button.GetComponent<UISprite>().color = Color.red;
                    return;
                }
                judge = true;
                Button.transform.parent.transform.FindChild("SelectCheck/Sprite").gameObject.SetActive(false);
                Button.GetComponent<UISprite>().color = new Color(2f / 255f, 247f / 255f, 198f / 255f);
                Button.transform.parent.transform.FindChild("DSelectLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[16];
                XmlSaveLoad.Game_Data.FinalUnit[i] = -1;
                UnitChoice_UI.transform.FindChild("FinalSlot_" + i.ToString("00") + "/UnitIcon").GetComponent<UISprite>().spriteName = string.Empty;
                break;
            }
        }
        if (!judge)
        {
            // A new unit fills the lowest-numbered empty slot and gets label ConvertString[17] and
            // a red button.
            for (int i = 0; i < XmlSaveLoad.Game_Data.FinalUnit.Length; i++)
            {
                if (XmlSaveLoad.Game_Data.FinalUnit[i] == -1)
                {
                    Button.transform.parent.transform.FindChild("SelectCheck/Sprite").gameObject.SetActive(true);
                    Button.GetComponent<UISprite>().color = Color.red;
                    Button.transform.parent.transform.FindChild("DSelectLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[17];
                    XmlSaveLoad.Game_Data.FinalUnit[i] = parentNum;
                    UnitChoice_UI.transform.FindChild("FinalSlot_" + i.ToString("00") + "/UnitIcon").GetComponent<UISprite>().spriteName = XmlSaveLoad.Game_Data.UnitInfo[parentNum].UnitIndex;
                    break;
                }
            }
        }
    }


    private void InfinityResearchSlotClick (GameObject Obj)
    {
        // The previous selection is reset to white before the new slot is highlighted green.
        if (InfinityResearchSlot != null)
        {
            InfinityResearchSlot.GetComponent<UISprite>().color = Color.white;
        }

        InfinityResearchSlot = Obj;
        InfinityResearchSlot.GetComponent<UISprite>().color = GreenColor;

        // The cost label shows thousands separators, so commas are removed before parsing; "1,200"
        // becomes 1200.
        int resPrice = int.Parse(InfinityResearchSlot.transform.FindChild("CostFrame/DLabel").GetComponent<UILabel>().text.Replace(",", string.Empty));

        // The research button is tinted green when the cost is at most the available InfinityCost,
        // and gray otherwise.
        if (resPrice <= XmlSaveLoad.Status_Data.InfinityCost)
        {
            transform.FindChild("Root UI 80 InfinityResearchUI/ResearchButton").GetComponent<UISprite>().color = GreenColor;
            transform.FindChild("Root UI 80 InfinityResearchUI/ResearchButton").GetComponent<TweenColor>().from = GreenColor;
        }
        else
        {
            transform.FindChild("Root UI 80 InfinityResearchUI/ResearchButton").GetComponent<UISprite>().color = Color.gray;
            transform.FindChild("Root UI 80 InfinityResearchUI/ResearchButton").GetComponent<TweenColor>().from = Color.gray;
        }
    }

    /// <summary>
    /// InfinityResearchSlot must already have been set by a slot click, because its cost label and
    /// name are read here.
    /// </summary>
    private void InfinityResearchButtonClick (GameObject Obj)
    {
        int resPrice = int.Parse(InfinityResearchSlot.transform.FindChild("CostFrame/DLabel").GetComponent<UILabel>().text.Replace(",", string.Empty));
        if (resPrice > XmlSaveLoad.Status_Data.InfinityCost)
        {
            Obj.GetComponent<UISprite>().color = Color.gray;
            return;
        }

        // The slot click handler is re-run on the same slot to re-apply its highlight and the
        // button tint.
        InfinityResearchSlotClick(InfinityResearchSlot);

        // Unlike the unit and ship research slots, this two-digit prefix is used as a zero-based
        // index as it stands: "04..." selects research 4.
        int resNum = int.Parse(InfinityResearchSlot.name.Substring(0, 2));
        XmlSaveLoad.Status_Data.InfinityCost -= resPrice;
        // The level goes up before the XML is read, so the formula below uses the new level.
        XmlSaveLoad.Status_Data.InfinityResearchLevel[resNum]++;

        // The research table is reloaded from Resources and parsed on every purchase.
        TextAsset InfiResearchTextAsset = Resources.Load("XML/Infinity/Infinite_User_Research") as TextAsset;

        XmlDocument xDoc = new XmlDocument();
        xDoc.LoadXml(InfiResearchTextAsset.text);

        // Research elements are matched to resNum by their order in the document, not by any
        // attribute.
        XmlNodeList xnList = xDoc.GetElementsByTagName("Research");

        int resCount = 0;

        foreach (XmlNode xn in xnList)
        {
            // The level is read for each element, but it is used only for the matching one.
            int tempLevel = XmlSaveLoad.Status_Data.InfinityResearchLevel[resCount];

            // Each stat is assigned outright, not added to, from DefaultValue + IncreaseValue ×
            // (level − 2). For example, with default 100, increase 50 and a new level of 3, the
            // result is 100 + 50 × 1 = 150, and at level 2 it is just the default.
            if (resCount == resNum)
            {
                if (resNum == 0) // 골드
                {
                    XmlSaveLoad.Game_Data.Gold = int.Parse(xn["DefaultValue01"].InnerText) + int.Parse(xn["IncreaseValue01"].InnerText) * (tempLevel - 2);
                }
                else if (resNum == 1) // 파티클
                {
                    XmlSaveLoad.Game_Data.Particles = int.Parse(xn["DefaultValue01"].InnerText) + int.Parse(xn["IncreaseValue01"].InnerText) * (tempLevel - 2);
                }
                else if (resNum == 2) // 유닛 체력
                {
                    XmlSaveLoad.Status_Data.UpgradeUnitHealth = int.Parse(xn["DefaultValue01"].InnerText) + int.Parse(xn["IncreaseValue01"].InnerText) * (tempLevel - 2);
                }
                else if (resNum == 3) // 유닛 파워
                {
                    XmlSaveLoad.Status_Data.UpgradeUnitDamage = int.Parse(xn["DefaultValue01"].InnerText) + int.Parse(xn["IncreaseValue01"].InnerText) * (tempLevel - 2);
                }
                else if (resNum == 4) // 유닛 회피
                {
                    XmlSaveLoad.Status_Data.UpgradeUnitDodge = int.Parse(xn["DefaultValue01"].InnerText) + int.Parse(xn["IncreaseValue01"].InnerText) * (tempLevel - 2);
                }
                else if (resNum == 5) // 유닛 명중
                {
                    XmlSaveLoad.Status_Data.UpgradeUnitCritical = int.Parse(xn["DefaultValue01"].InnerText) + int.Parse(xn["IncreaseValue01"].InnerText) * (tempLevel - 2);
                }
                else if (resNum == 6) // 유닛 회피 거리
                {
                    XmlSaveLoad.Status_Data.UpgradeUnitMoveDistance = int.Parse(xn["DefaultValue01"].InnerText) + int.Parse(xn["IncreaseValue01"].InnerText) * (tempLevel - 2);
                }
                else if (resNum == 7) // 전함 체력
                {
                    XmlSaveLoad.Status_Data.UpgradeShipHealth = int.Parse(xn["DefaultValue01"].InnerText) + int.Parse(xn["IncreaseValue01"].InnerText) * (tempLevel - 2);
                }
                else if (resNum == 8) // 전함 보호막
                {
                    XmlSaveLoad.Status_Data.UpgradeShipEnergyRecovery = int.Parse(xn["DefaultValue01"].InnerText) + int.Parse(xn["IncreaseValue01"].InnerText) * (tempLevel - 2);
                }
                else if (resNum == 9) // 전함 주포
                {
                    XmlSaveLoad.Status_Data.UpgradeShipCannonDamage = int.Parse(xn["DefaultValue01"].InnerText) + int.Parse(xn["IncreaseValue01"].InnerText) * (tempLevel - 2);
                }
                else if (resNum == 10) // 전함 미사일
                {
                    XmlSaveLoad.Status_Data.UpgradeShipMissileDamage = int.Parse(xn["DefaultValue01"].InnerText) + int.Parse(xn["IncreaseValue01"].InnerText) * (tempLevel - 2);
                }
                else if (resNum == 11) // 전함 드론
                {
                    XmlSaveLoad.Status_Data.UpgradeShipDroneDamage = int.Parse(xn["DefaultValue01"].InnerText) + int.Parse(xn["IncreaseValue01"].InnerText) * (tempLevel - 2);
                    // The drone research also sets a second stat from the DefaultValue02 and
                    // IncreaseValue02 pair.
                    XmlSaveLoad.Status_Data.UpgradeShipDroneTime = int.Parse(xn["DefaultValue02"].InnerText) + int.Parse(xn["IncreaseValue02"].InnerText) * (tempLevel - 2);
                }
                break;
            }
            resCount++;
        }
        // The infinity research screen is rebuilt and the currency labels are refreshed once the
        // new stat has been written.
        BridgeMng.InfinityResearchSetting();
        BridgeMng.GoldParticleRefresh();
    }

    private void InfinityResearchEnd ()
    {
        // The inficheck field makes the first call build the unit selection screen through
        // BridgeMng. Every later call only hides the research panel and shows the unit selection
        // panel.
        if (!inficheck)
        {
            BridgeMng.InfinityUnitSelectSetting();
            inficheck = true;
        }
        else
        {
            transform.FindChild("Root UI 80 InfinityResearchUI").gameObject.SetActive(false);
            transform.FindChild("Root UI 80 InfinityUnitSelectUI").gameObject.SetActive(true);
        }
    }

    private void InfinityUnitSelect (GameObject Obj)
    {
        // The unit index is the first two characters of the parent object's name; it indexes
        // InfinityUnitUnLock, FinalUnit values and UnitInfo.
        int unitNum = int.Parse(Obj.transform.parent.name.Substring(0, 2));
        if (XmlSaveLoad.Status_Data.InfinityUnitUnLock[unitNum])
        {
            // unitCheck counts the empty slots seen so far in the scan. A unit already present is
            // removed even from the last slot, because its match is tested before the fullness
            // test.
            int unitCheck = 0;
            for (int i = 0; i < XmlSaveLoad.Game_Data.FinalUnit.Length; i++)
            {
                if (XmlSaveLoad.Game_Data.FinalUnit[i] == -1)
                    unitCheck++;
                if (XmlSaveLoad.Game_Data.FinalUnit[i] == unitNum)
                {
                    // Deselecting empties the slot, relabels the button with ConvertString[16],
                    // rebuilds the selection screen and clears the slot icon three parents up.
                    XmlSaveLoad.Game_Data.FinalUnit[i] = -1;
                    Obj.transform.FindChild("BRIDGE_BATTLE_BUTTON_SELECT_02").GetComponent<UILabel>().text = BridgeMng.ConvertString[16];
                    BridgeMng.InfinityUnitSelectReset();
                    Obj.transform.parent.parent.parent.FindChild("FinalSlot_" + i.ToString("00") + "/UnitIcon").GetComponent<UISprite>().spriteName = string.Empty;
                    Obj.GetComponent<TweenColor>().from = GreenColor;
                    return;
                }
                else if (i == 2 && unitCheck == 0)
                {
                    return;
                }
            }
            // Otherwise the unit takes the first empty slot, its button label becomes
            // ConvertString[17], and its tween start colour turns red.
            for (int i = 0; i < XmlSaveLoad.Game_Data.FinalUnit.Length; i++)
            {
                if (XmlSaveLoad.Game_Data.FinalUnit[i] == -1)
                {
                    XmlSaveLoad.Game_Data.FinalUnit[i] = unitNum;
                    Obj.transform.FindChild("BRIDGE_BATTLE_BUTTON_SELECT_02").GetComponent<UILabel>().text = BridgeMng.ConvertString[17];
                    BridgeMng.InfinityUnitSelectReset();
                    Obj.transform.parent.parent.parent.FindChild("FinalSlot_" + i.ToString("00") + "/UnitIcon").GetComponent<UISprite>().spriteName = XmlSaveLoad.Game_Data.UnitInfo[unitNum].UnitIndex;
                    Obj.GetComponent<TweenColor>().from = Color.red;
                    break;
                }
            }
        }
        else
        {
            // A locked unit's cost is parsed from its label without removing commas. If
            // affordable, it is unlocked and paid for, but it is not selected in the same click.
            int unitPrice = int.Parse(Obj.transform.parent.FindChild("Button/CostIcon/DCostLabel").GetComponent<UILabel>().text);

            if (unitPrice <= XmlSaveLoad.Status_Data.InfinityCost)
            {
                XmlSaveLoad.Status_Data.InfinityCost -= unitPrice;
                XmlSaveLoad.Status_Data.InfinityUnitUnLock[unitNum] = true;
                BridgeMng.InfinityUnitSelectReset();
            }
        }
    }

    private void InfinityUnitSelectEnd(GameObject Obj)
    {
        // Empty final unit slots are counted; a count of 3 grays the button.
        int selectCheck = 0;
        for (int i = 0; i < XmlSaveLoad.Game_Data.FinalUnit.Length; i++)
        {
            if (XmlSaveLoad.Game_Data.FinalUnit[i] == -1)
                selectCheck++;
        }
        if (selectCheck == 3)
            Obj.GetComponent<UISprite>().color = Color.gray;
        else if (Obj.GetComponent<UISprite>().color == GreenColor)
        {
            // With an empty ShipInfo list, the infinity ship data is reset first, so the ship
            // selection screen has ships to show.
            if (XmlSaveLoad.Game_Data.ShipInfo.Count == 0)
                XmlSaveLoad.XmlScript.Infinity_ShipDataReset();

            BridgeMng.InfinityShipSelectSetting();
        }
    }
}
