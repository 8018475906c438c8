/*
 * Builds a player-side ship from database rows, then drives it each frame. InitStatus is called
 * once with the loader, the level manager, the status object and a ship key. It copies the
 * matching ship row, builds move-AI and skill-AI script copies, fills the status component, sets
 * up skills and weapon slots, and finally sets updateSequence to 1. Update does nothing until
 * then. After that it refreshes the damage shader and runs Public_AI_Move and Public_AI_Skill
 * according to the status object's auto flags. Both pick targets through AI_TargetChange over the
 * level manager's merged target list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// Component on the ship object; it expects child transforms named WeaponSlot01 to WeaponSlot06,
/// each carrying a User_Weapon.
/// </summary>
public class User_Ship : MonoBehaviour
{
    /// <summary>
    /// Filled in InitStatus from the first ship row whose Ship_Index equals Index. Everything after
    /// that lookup reads it, so Index must match a row.
    /// </summary>
    public User_Ship_Table shipData = null;

    public Transform Target;
    public Transform AttackTarget;

    /// <summary>
    /// These references are assigned in InitStatus and are read by Update and the AI methods, so
    /// InitStatus must run before updateSequence is 1.
    /// </summary>
    public InShip_LoadDB LDB = null;
    public InShip_LevelManager LM = null;
    public InShip_SoundManager SM = null;
    public InShip_Status IS = null;
    public InShip_Skill _InShip_Skill = null;
    public ShipMoveControl SMC = null;

    /// <summary>
    /// Key used to find the ship row. Its first character is parsed as a digit for
    /// VolumeInitStatus, so it must start with 0 to 9.
    /// </summary>
    public string Index;

    public int ResearchCannonDamage = 0;
    public int ResearchCannonInterval = 0;
    public int ResearchCannonShieldDamage = 0;
    public int ResearchMissileDistance = 0;
    public int ResearchLaserPowerReduce = 0;
    public int ResearchLaserConfuseBasic = 0;
    public int ResearchLaserConfuseInterval = 0;
    public int ResearchLaserConfuseMax = 0;
    public int ResearchShieldDamageReduce = 0;
    public int ResearchShieldBasicPower = 0;
    public int ResearchShieldRetainPower = 0;
    public int ResearchWeaponPowerReduce = 0;
    
    /// <summary>
    /// Appended in InitStatus in the order of shipData.Enemy_AI_Index. Earlier entries win ties in
    /// Public_AI_Move, and AI_MovePatternNum indexes into this list.
    /// </summary>
    public List<Enemy_AIScript> Enemy_AI = new List<Enemy_AIScript>();
    /// <summary>
    /// Position i here is paired with skill slot i of _InShip_Skill._SetSkill in Public_AI_Skill.
    /// </summary>
    public List<Enemy_SkillAIScript> Enemy_Skill = new List<Enemy_SkillAIScript>();

    //Renderer Resource Reduce
    Renderer[] RenderList;
    /// <summary>
    /// The first DamagedRenderer call only caches the renderers. The shader value is first written
    /// on a later call.
    /// </summary>
    bool InitRenderList;
    /// <summary>
    /// Last hull value written to the shader, so materials are touched only when hull changes.
    /// Starting at 0 means the first real write happens unless hull is already 0.
    /// </summary>
    float LastHull = 0;

    //SpaceJunk Check
    bool FirstCheck = true;

    //Control =======================================================================
    public int updateSequence = -1;

    /// <summary>
    /// Per-skill random release threshold between 0.5 and 0.9, where 0 means no threshold has been
    /// chosen. Only six slots exist, so charge skills must sit at index 0 to 5.
    /// </summary>
    float[] chargeRateSelect = new float[6];

    //AI
    public int AI_MovePatternNum = 0;
    /// <summary>
    /// Time.time at which the current move pattern next re-rolls its target, orbit distance and
    /// turn order.
    /// </summary>
    public float AI_MovePatternTime = 0;

    void Start()
    {
    }

    /// <summary>
    /// Copies the ship row into IS.SC and IS. Hull and power start full, rewards and score start at
    /// zero, and every break-resist type starts inactive.
    /// </summary>
    void InShip_StatusComponent(float DifficultyLevel)
    {
        //InShip_Status 스테이터스 초기화
        IS.name = shipData.Ship_Name;
        // The mission link is cleared here, so a reused status object does not keep a mission
        // reference.
        IS.SC.MissionOS = null;
        IS.SC.maxHull = shipData.Health_Point;
        // The ship starts at full hull, which is also the level DamagedRenderer maps to the least
        // sliced look.
        IS.SC.varHull = IS.SC.maxHull;
        IS.SC.maxPower = shipData.Power_Point;
        IS.SC.varPower = shipData.Power_Point;
        IS.SC.rechargePower = shipData.Power_RecoveryInterval;
        IS.SC.ShieldDamageResist = shipData.DestroyPowerResist;
        IS.SC.varRewardGold = 0;
        IS.SC.varRewardParticle = 0;
        IS.SC.varResultScore = 0;

        //이동속성
        IS.SC.moveSpeed = shipData.MoveSpeed;
        IS.SC.moveAccel = shipData.MoveAccel;
        IS.SC.rotMotility = shipData.Rotate_Motility;
        IS.SC.rotAccel = shipData.Rotate_Accel;
        IS.SC.rotSpeed = shipData.Rotate_Speed;

        //브레이크
        IS.SC.BreakResistRate = shipData.BreakResist;
        // Each of the three break-resist types starts off with no accumulated value; only its cap
        // comes from the row.
        IS.SC.IsBreakeResistType01 = false;
        IS.SC.MaxBreakResistType01 = shipData.MaxBreakResistType01;
        IS.SC.VarBreakeResistType01 = 0f;
        IS.SC.IsBreakeResistType02 = false;
        IS.SC.MaxBreakResistType02 = shipData.MaxBreakResistType02;
        IS.SC.VarBreakeResistType02 = 0f;
        IS.SC.IsBreakeResistType03 = false;
        IS.SC.MaxBreakResistType03 = shipData.MaxBreakResistType03;
        IS.SC.VarBreakeResistType03 = 0f;
        IS.SC.BreakRecoveryTimeInterval = shipData.BreakRecoveryTime;

        IS.SC.WarpBreakRecovery = shipData.WarpBreakRecovery;

        //대공포 성능
        IS.SC.AntiaircraftGunViewRange = shipData.AntiaircraftGunViewRange;
        IS.SC.AntiaircraftGunBulletSpeed = shipData.AntiaircraftGunBulletSpeed;
        IS.SC.AntiaircraftGunUseDamage = shipData.AntiaircraftGunUseDamage;

        //사운드 설정
        IS.SC.IdleSoundIndex = shipData.IdleSoundIndex;
        IS.SC.DieSoundIndex = shipData.DieSoundIndex;
        IS.SC.BreakSoundIndex = shipData.BreakSoundIndex;

        IS.SC.SkillOnSoundIndex = shipData.SkillOnSoundIndex;
        IS.SC.SkillOffSoundIndex = shipData.SkillOffSoundIndex;

        IS.SC.AntiaircraftGunOnSoundIndex = shipData.AntiaircraftGunOnSoundIndex;

        //기타 설정
        IS.shipCode = Index;
    }

    /// <summary>
    /// The order of steps matters. References are stored and IS.InitStatus runs first, because
    /// IS.SMC and the skill component are read right after. Ship data must exist before the status
    /// copy, skill setup and weapon setup. updateSequence becomes 1 only at the end, so Update
    /// never runs the AI on a half-built ship.
    /// </summary>
    public void InitStatus(InShip_LoadDB LDB, InShip_LevelManager LM, InShip_Status IS, string Index, float DifficultyLevel)
    {
        //최초 값 복사
        this.LDB = LDB;
        this.LM = LM;
        // The sound manager comes from the level manager rather than from a parameter.
        SM = LM._SoundOBJ;
        this.IS = IS;
        // The status object is initialized before its SMC is read on the next lines.
        this.IS.InitStatus(LDB, LM, true);
        this.Index = Index;

        SMC = IS.SMC;

        _InShip_Skill = IS.GetComponent<InShip_Skill>();

        // Every later use in this method, including each weapon's InitStatus, receives 0
        // regardless of the argument.
        DifficultyLevel = 0;

        //함체 스테이터스 초기화
        for (int i = 0; i < LDB._ShipDB.UserShipDataList.Count; i++)
        {
            // Linear search over all user ship rows. The break at the end of this block makes the
            // first match win.
            if (LDB._ShipDB.UserShipDataList[i].Ship_Index == Index)
            {
                // A fresh object filled from the database row by CopyUserShipData, kept in
                // shipData.
                shipData = new User_Ship_Data();
                shipData.CopyUserShipData(LDB._ShipDB.UserShipDataList[i]);

                //함체의 AI를 복사
                for (int j = 0; j < shipData.Enemy_AI_Index.Count; j++)
                {
                    // For each AI index on the ship, the first AI row with that Index is copied.
                    // Indices with no row add nothing, and repeated indices add repeated scripts.
                    for (int k = 0; k < LDB._ShipDB.UserAIDataList.Count; k++)
                    {
                        if (LDB._ShipDB.UserAIDataList[k].Index == shipData.Enemy_AI_Index[j])
                        {
                            Enemy_AIScript TempScript = new Enemy_AIScript();
                            TempScript.Index = LDB._ShipDB.UserAIDataList[k].Index;
                            TempScript.TurnType = LDB._ShipDB.UserAIDataList[k].TurnType;
                            TempScript.TurnTargetType = LDB._ShipDB.UserAIDataList[k].TurnTargetType;

                            TempScript.TargetType = LDB._ShipDB.UserAIDataList[k].TargetType;

                            // The copy loops run over the new script's own array lengths, so the
                            // database row's arrays must be at least that long.
                            for (int n = 0; n < TempScript.ConditionType.Length; n++)
                            {
                                TempScript.ConditionType[n] = LDB._ShipDB.UserAIDataList[k].ConditionType[n];
                            }
                            for (int n = 0; n < TempScript.ConditionTypeValue.Length; n++)
                            {
                                TempScript.ConditionTypeValue[n] = LDB._ShipDB.UserAIDataList[k].ConditionTypeValue[n];
                            }

                            TempScript.MinTargetTiming = LDB._ShipDB.UserAIDataList[k].MinTargetTiming;
                            TempScript.MaxTargetTiming = LDB._ShipDB.UserAIDataList[k].MaxTargetTiming;

                            TempScript.MinDistance = LDB._ShipDB.UserAIDataList[k].MinDistance;
                            TempScript.MaxDistance = LDB._ShipDB.UserAIDataList[k].MaxDistance;

                            TempScript.DurationTime = LDB._ShipDB.UserAIDataList[k].DurationTime;
                            TempScript.DurationTimeInterval = LDB._ShipDB.UserAIDataList[k].DurationTimeInterval;
                            TempScript.LimitTime = LDB._ShipDB.UserAIDataList[k].LimitTime;
                            TempScript.LimitTimeInterval = LDB._ShipDB.UserAIDataList[k].LimitTimeInterval;

                            Enemy_AI.Add(TempScript);
                            // Stops at the first matching AI row so each listed index adds at most
                            // one script.
                            break;
                        }
                    }
                }

                //함체의 스킬을 복사
                for (int j = 0; j < shipData.Enemy_Skill_Index.Count; j++)
                {
                    // Same lookup for skill-AI rows, keyed by SkillIndex. Unmatched indices are
                    // skipped, which shifts later entries so they no longer line up with skill
                    // slots.
                    for (int k = 0; k < LDB._ShipDB.UserSkillAIDataList.Count; k++)
                    {
                        if (LDB._ShipDB.UserSkillAIDataList[k].SkillIndex == shipData.Enemy_Skill_Index[j])
                        {
                            Enemy_SkillAIScript TempScript = new Enemy_SkillAIScript();
                            TempScript.SkillIndex = LDB._ShipDB.UserSkillAIDataList[k].SkillIndex;
                            TempScript.SkillCheck = LDB._ShipDB.UserSkillAIDataList[k].SkillCheck;

                            TempScript.SkillOnCheckTime_Min = LDB._ShipDB.UserSkillAIDataList[k].SkillOnCheckTime_Min;
                            TempScript.SkillOnCheckTime_Max = LDB._ShipDB.UserSkillAIDataList[k].SkillOnCheckTime_Max;

                            TempScript.SkillOffCheckTime_Min = LDB._ShipDB.UserSkillAIDataList[k].SkillOffCheckTime_Min;
                            TempScript.SkillOffCheckTime_Max = LDB._ShipDB.UserSkillAIDataList[k].SkillOffCheckTime_Max;

                            for (int n = 0; n < TempScript.OnCondition.Length; n++)
                            {
                                TempScript.OnCondition[n] = LDB._ShipDB.UserSkillAIDataList[k].OnCondition[n];
                            }
                            for (int n = 0; n < TempScript.OffCondition.Length; n++)
                            {
                                TempScript.OffCondition[n] = LDB._ShipDB.UserSkillAIDataList[k].OffCondition[n];
                            }
                            TempScript.SkillRandomTime = LDB._ShipDB.UserSkillAIDataList[k].SkillRandomTime;

                            Enemy_Skill.Add(TempScript);
                            break;
                        }
                    }
                }

                // The ship row is found, so the remaining rows are not scanned.
                break;
            }
        }

        // Runs after the lookup because it reads shipData.
        InShip_StatusComponent(DifficultyLevel);


        // Runs after the move speed and rotation values have been written into IS.SC.
        IS.SMC.InitSmoothControlStatus();


        // Only the first character of Index is used. For example, an Index beginning with "3"
        // passes 3. A non-digit first character makes int.Parse throw, and an empty Index throws
        // on the indexer.
        IS.VolumeInitStatus(int.Parse(Index[0].ToString()));

        //AI세팅
        if (IS.IsControl)
        {
            // A player-controlled ship starts with both auto flags off, and any other ship starts
            // with both on. Update can later force them on.
            IS.IsAutoMove = false;
            IS.IsAutoSkill = false;
        }
        else
        {
            IS.IsAutoMove = true;
            IS.IsAutoSkill = true;
        }


        // Skill setup is skipped entirely when the status object has no InShip_Skill component.
        if (_InShip_Skill != null)
        {
            _InShip_Skill._GetSkills.useSkills.Clear();
            // The configured skill list is replaced by the ship row's Skill_Index before the skill
            // component initializes.
            _InShip_Skill._GetSkills.useSkills = shipData.Skill_Index;
            _InShip_Skill.InitStatus();
        }
        //장착된 무장을 탐색
        List<User_Ship_Weapon_Data> WeaponList = new List<User_Ship_Weapon_Data>();

        // Each weapon row is added at most once, because of the else-if chain. If two slots name
        // the same weapon, only one copy enters WeaponList.
        List<User_Ship_Weapon_Data> tempWeaponDB = LDB._WeaponDB.UserWeaponDataList;

        for (int i = 0; i < tempWeaponDB.Count; i++)
        {
            if (tempWeaponDB[i].Weapon_Index == shipData.WeaponSlot01)
            {
                // A new User_Ship_Weapon_Data is built from the row and added to the shared list
                // that every slot receives.
                WeaponList.Add(new User_Ship_Weapon_Data(tempWeaponDB[i]));
            }
            else if (tempWeaponDB[i].Weapon_Index == shipData.WeaponSlot02)
            {
                WeaponList.Add(new User_Ship_Weapon_Data(tempWeaponDB[i]));
            }
            else if (tempWeaponDB[i].Weapon_Index == shipData.WeaponSlot03)
            {
                WeaponList.Add(new User_Ship_Weapon_Data(tempWeaponDB[i]));
            }
            else if (tempWeaponDB[i].Weapon_Index == shipData.WeaponSlot04)
            {
                WeaponList.Add(new User_Ship_Weapon_Data(tempWeaponDB[i]));
            }
            else if (tempWeaponDB[i].Weapon_Index == shipData.WeaponSlot05)
            {
                WeaponList.Add(new User_Ship_Weapon_Data(tempWeaponDB[i]));
            }
            else if (tempWeaponDB[i].Weapon_Index == shipData.WeaponSlot06)
            {
                WeaponList.Add(new User_Ship_Weapon_Data(tempWeaponDB[i]));
            }
        }

        //무장세팅
        Transform[] WeaponSlot;
        // GetComponentsInChildren includes this object's own transform and skips inactive children
        // by default. A slot object that is inactive at this point is not set up.
        WeaponSlot = GetComponentsInChildren<Transform>();
        foreach (Transform SlotOBJ in WeaponSlot)
        {
            User_Weapon UW = null;

            if (SlotOBJ.name == "WeaponSlot01")
            {
                // The slot object must carry a User_Weapon, since the result is used without a
                // null check.
                UW = SlotOBJ.GetComponent<User_Weapon>();
                UW.Weapon_Index = shipData.WeaponSlot01;
                // Every slot gets the same full WeaponList and selects by the Weapon_Index set
                // just before.
                UW.InitStatus(LDB, IS, this, null, WeaponList, DifficultyLevel);
            }
            else if (SlotOBJ.name == "WeaponSlot02")
            {
                UW = SlotOBJ.GetComponent<User_Weapon>();
                UW.Weapon_Index = shipData.WeaponSlot02;
                UW.InitStatus(LDB, IS, this, null, WeaponList, DifficultyLevel);
            }
            else if (SlotOBJ.name == "WeaponSlot03")
            {
                UW = SlotOBJ.GetComponent<User_Weapon>();
                UW.Weapon_Index = shipData.WeaponSlot03;
                UW.InitStatus(LDB, IS, this, null, WeaponList, DifficultyLevel);
            }
            else if (SlotOBJ.name == "WeaponSlot04")
            {
                UW = SlotOBJ.GetComponent<User_Weapon>();
                UW.Weapon_Index = shipData.WeaponSlot04;
                UW.InitStatus(LDB, IS, this, null, WeaponList, DifficultyLevel);
            }
            else if (SlotOBJ.name == "WeaponSlot05")
            {
                UW = SlotOBJ.GetComponent<User_Weapon>();
                UW.Weapon_Index = shipData.WeaponSlot05;
                UW.InitStatus(LDB, IS, this, null, WeaponList, DifficultyLevel);
            }
            else if (SlotOBJ.name == "WeaponSlot06")
            {
                UW = SlotOBJ.GetComponent<User_Weapon>();
                UW.Weapon_Index = shipData.WeaponSlot06;
                UW.InitStatus(LDB, IS, this, null, WeaponList, DifficultyLevel);
            }
        }

        // Enables the main branch of Update from the next frame on.
        updateSequence = 1;

        // On its first call this only caches the renderers; the hull-based value is written on the
        // following call from Update.
        DamagedRenderer();
    }
    //Low LOD Renderer Resource Optimization
    public void DamagedRenderer()
    {
        // Applies only when save data exists and the graphic level is above 1. Otherwise renderers
        // are never cached or changed.
        if (XmlSaveLoad.Status_Data != null &&
            XmlSaveLoad.Status_Data.GraphicLevel > 1)
        {
            if (!InitRenderList)
            {
                InitRenderList = true;
                RenderList = GetComponentsInChildren<Renderer>();
            }
            else
            {
                // Writes the shader value only when hull has changed since the last write, which
                // avoids per-frame material writes.
                if (LastHull != IS.SC.varHull)
                {
                    LastHull = IS.SC.varHull;
                    // The slice amount maps hull to the range 0.25 to 0.6 of ui_MaxHull. For
                    // example, a hull of 500 against 1000 gives 0.5 × 0.35 + 0.25 = 0.425.
                    // Renderer.materials returns per-renderer material instances, so only this
                    // ship's look changes.
                    foreach (Renderer r in RenderList)
                    {
                        for (int i = 0; i < r.materials.Length; i++)
                            r.materials[i].SetFloat("_SliceAmount",
                                (IS.SC.varHull / (IS.SC.ui_MaxHull) * 0.35f) + 0.25f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs only while the status object exists and is active. Sequences -1 and 0 do nothing, so
    /// all work waits for InitStatus to set 1.
    /// </summary>
    void Update()
    {
        if (IS != null && IS.gameObject.activeSelf)
        {
            switch (updateSequence)
            {
                case -1:
                    {
                        break;
                    }
                case 0:
                    {
                        break;
                    }
                case 1:
                    {
                        if (IS.gameObject.activeSelf)
                        {
                            // Runs every frame, but it only changes materials when hull has moved.
                            DamagedRenderer();

                            //AI
                            if (IS.IsAutoMove)
                            {
                                //20151013 인게임 AI 갱신
                                Public_AI_Move();
                            }
                            else
                            {
                                //자동 회피 기능
                                SMC.CheckObstacleTypeChange(0);
                            }
                            // Skill AI runs whenever the auto-skill flag is set, independent of
                            // the move branch above.
                            if (IS.IsAutoSkill)
                            {
                                Public_AI_Skill();
                            }

                            // Once the level manager reaches sequence 2, both auto flags are
                            // forced on. From the next frame even a player-controlled ship is
                            // moved and casts by AI.
                            if (LM.updateSequence == 2)
                            {
                                IS.IsAutoMove = true;
                                IS.IsAutoSkill = true;
                            }
                        }

                        break;
                    }
            }
        }
    }
    
    void Public_AI()
    {
        Public_AI_Skill();
        Public_AI_Move();
    }

    /// <summary>
    /// Picks the active move pattern and then applies it. The pattern is re-chosen only when the
    /// current one's DurationCheck passes. Within a pattern, targets and orbit distance are
    /// re-rolled on a random timer, and each pattern's Index selects how the ship is steered
    /// through SMC.
    /// </summary>
    void Public_AI_Move()
    {
        // With no AI scripts, the ship receives no move orders from here.
        if (Enemy_AI.Count > 0)
        {
            //20151015 타입 변경중에는 아무일도 하지 않음
            if (Enemy_AI[AI_MovePatternNum].DurationCheck())
            {
                // Scripts are tried in list order. The first one whose ReUseCheck passes and whose
                // every condition passes becomes current and has its timers started, so earlier
                // entries have priority. If none qualifies, the previous pattern stays.
                for (int i = 0; i < Enemy_AI.Count; i++)
                {
                    if (Enemy_AI[i].ReUseCheck())
                    {
                        bool reUseCheck = true;

                        for (int ConditionCount = 0; ConditionCount < Enemy_AI[i].ConditionType.Length; ConditionCount++)
                        {
                            // A single false condition rejects the script, so all entries in
                            // ConditionType must hold.
                            if (Enemy_AI[i].ConditionCheck(Enemy_AI[i].ConditionType[ConditionCount], this, null))
                            {

                            }
                            else
                            {
                                reUseCheck = false;
                                break;
                            }
                        }

                        if (reUseCheck)
                        {
                            Enemy_AI[i].TimeStatusCheck();
                            AI_MovePatternNum = i;
                            break;
                        }
                    }
                }
            }


            // Any Index not listed below falls into the default branch, which shares its code with
            // 10201.
            switch (Enemy_AI[AI_MovePatternNum].Index)
            {
                case 10201://일반
                default:
                    {
                        // Re-rolls when the timer expires or when the current main target's parent
                        // object has gone inactive, so a destroyed target is replaced at once.
                        if (Time.time >= AI_MovePatternTime || (SMC.mainTargetInfo.objInfo.parent.gameObject.activeSelf == false))
                        {
                            // The next re-roll is a random time between MinTargetTiming and
                            // MaxTargetTiming. For example, 2 and 5 give a change 2 to 5 seconds
                            // from now, and the orbit radius is rolled the same way.
                            AI_MovePatternTime = Time.time + UnityEngine.Random.Range(Enemy_AI[AI_MovePatternNum].MinTargetTiming, Enemy_AI[AI_MovePatternNum].MaxTargetTiming);
                            SMC.smoothMove.orbitSpace = UnityEngine.Random.Range(Enemy_AI[AI_MovePatternNum].MinDistance, Enemy_AI[AI_MovePatternNum].MaxDistance);

                            int TurnTargetType = Enemy_AI[AI_MovePatternNum].TurnTargetType;
                            // A stored value of 0 is replaced by 5. The non-turning branch below
                            // overwrites it anyway.
                            if (TurnTargetType == 0) TurnTargetType = 5;
                            // No angle or distance limit is passed, so AI_TargetChange returns the
                            // closest qualifying target by surface depth, or null.
                            InShip_Status newTarget = AI_TargetChange(Enemy_AI[AI_MovePatternNum].TargetType, Vector3.zero, 0, 0);
                            SMC.mainTargetInfo.TargetChange(newTarget);
                            IS.SC.MoveAI_Num = Enemy_AI[AI_MovePatternNum].Index.ToString();
                            // When TurnType is true, the ship always gets order 1. Otherwise it
                            // gets obstacle type 5 if it is orbiting some other target and 0 if
                            // not. It then gets order 1 when the new target is farther than the
                            // rolled orbit radius, and order 3 when it is within it or there is no
                            // target.
                            if (Enemy_AI[AI_MovePatternNum].TurnType)
                            {
                                SMC.CheckObstacleTypeChange(TurnTargetType);
                                SMC.TurnOrderType(1, Enemy_AI[AI_MovePatternNum].TurnType);
                            }
                            else
                            {
                                if (SMC.orbitTarget != null && SMC.orbitTarget != newTarget)
                                    TurnTargetType = 5; //충돌회피
                                else TurnTargetType = 0;
                                SMC.CheckObstacleTypeChange(TurnTargetType);

                                if (newTarget != null && (Vector3.Distance(transform.position, newTarget.transform.position) > SMC.smoothMove.orbitSpace))
                                {
                                    SMC.TurnOrderType(1, Enemy_AI[AI_MovePatternNum].TurnType);
                                }
                                else
                                {
                                    SMC.TurnOrderType(3, Enemy_AI[AI_MovePatternNum].TurnType);
                                }
                            }
                        }

                        break;
                    }
                case 10401://Missile reverse-fire
                    {
                        if (Time.time >= AI_MovePatternTime)
                        {
                            AI_MovePatternTime = Time.time + UnityEngine.Random.Range(Enemy_AI[AI_MovePatternNum].MinTargetTiming, Enemy_AI[AI_MovePatternNum].MaxTargetTiming);
                            SMC.smoothMove.orbitSpace = UnityEngine.Random.Range(Enemy_AI[AI_MovePatternNum].MinDistance, Enemy_AI[AI_MovePatternNum].MaxDistance);

                            int TurnTargetType = Enemy_AI[AI_MovePatternNum].TurnTargetType;
                            if (TurnTargetType == 0) TurnTargetType = 5;
                            InShip_Status newTarget = AI_TargetChange(Enemy_AI[AI_MovePatternNum].TargetType, Vector3.zero, 0, 0);
                            IS.SC.MoveAI_Num = Enemy_AI[AI_MovePatternNum].Index.ToString();
                            // Aims at a point on the far side of the ship from the target, at 15
                            // times their offset. For example, a ship at the origin and a target
                            // at (10,0,0) give an aim point of (-150,0,0). With no target, the aim
                            // point is left unchanged.
                            if (newTarget != null) SMC.mainTargetInfo.TargetChange((transform.position + (transform.position - newTarget.transform.position) * 15));
                            SMC.TurnOrderType(1, Enemy_AI[AI_MovePatternNum].TurnType);
                        }
                        break;
                    }
                case 10702://Adv.Missile reverse-fire
                    {
                        // Same steering as 10401. This branch re-rolls only on the timer, not when
                        // the target goes inactive.
                        if (Time.time >= AI_MovePatternTime)
                        {
                            AI_MovePatternTime = Time.time + UnityEngine.Random.Range(Enemy_AI[AI_MovePatternNum].MinTargetTiming, Enemy_AI[AI_MovePatternNum].MaxTargetTiming);
                            SMC.smoothMove.orbitSpace = UnityEngine.Random.Range(Enemy_AI[AI_MovePatternNum].MinDistance, Enemy_AI[AI_MovePatternNum].MaxDistance);

                            int TurnTargetType = Enemy_AI[AI_MovePatternNum].TurnTargetType;
                            if (TurnTargetType == 0) TurnTargetType = 5;
                            InShip_Status newTarget = AI_TargetChange(Enemy_AI[AI_MovePatternNum].TargetType, Vector3.zero, 0, 0);
                            IS.SC.MoveAI_Num = Enemy_AI[AI_MovePatternNum].Index.ToString();
                            if (newTarget != null) SMC.mainTargetInfo.TargetChange((transform.position + (transform.position - newTarget.transform.position) * 15));
                            SMC.TurnOrderType(1, Enemy_AI[AI_MovePatternNum].TurnType);
                        }
                        break;
                    }
                case 20101://안전지역 귀환
                    {
                        if (Time.time >= AI_MovePatternTime)
                        {
                            // Re-evaluated once per second rather than on the pattern's random
                            // timing.
                            AI_MovePatternTime = Time.time + 1f;

                            SMC.smoothMove.orbitSpace = 0;

                            SMC.CheckObstacleTypeChange(5);


                            Transform targetTransform = null;


                            // The goal is the first mission entry whose ship object is named
                            // "10202". Without one, the ship gets order 2 instead.
                            for (int i = 0; i < LM.missionListData.Count; i++)
                            {
                                if (LM.missionListData[i].shipOBJ.name == "10202")
                                {
                                    targetTransform = LM.missionListData[i].shipOBJ.transform;
                                    break;
                                }
                            }

                            if (targetTransform != null)
                            {
                                // The ship's position is taken into the goal's local space, so the
                                // test box scales and rotates with the goal. Being within ±0.5 on
                                // all three axes counts as inside.
                                Vector3 targetPos = targetTransform.InverseTransformPoint(IS.transform.position);
                                Vector3 areaSize = Vector3.one * 0.4f;

                                bool isIncludeArea = true;
                                for (int i = 0; i < 3; i++)
                                {
                                    if (Mathf.Abs(targetPos[i]) > 0.5f)
                                    {
                                        isIncludeArea = false;
                                        break;
                                    }
                                }

                                // Tags the ship "Complete" the first time it is inside. The tag is
                                // never removed here.
                                if (isIncludeArea && transform.CompareTag("Complete") == false)
                                {
                                    transform.tag = "Complete";
                                }

                                // The aim point is clamped to ±0.4 local units, then moved back to
                                // world space and pushed 4 × max_Volume further along the line
                                // from the ship. For example, a local position of (1.2, 0, 0.1)
                                // becomes (0.4, 0, 0.1).
                                targetPos = new Vector3(
                                 Mathf.Clamp(targetPos.x, -areaSize.x, areaSize.x),
                                 Mathf.Clamp(targetPos.y, -areaSize.y, areaSize.y),
                                 Mathf.Clamp(targetPos.z, -areaSize.z, areaSize.z));
                                targetPos = targetTransform.TransformPoint(targetPos);
                                targetPos += ((targetPos - transform.position).normalized * IS.max_Volume * 4);

                                SMC.mainTargetInfo.TargetChange(targetPos);
                                SMC.TurnOrderType(1, Enemy_AI[AI_MovePatternNum].TurnType);
                            }
                            else
                            {
                                SMC.TurnOrderType(2, Enemy_AI[AI_MovePatternNum].TurnType);
                            }
                        }
                        break;
                    }
            }

        }
    }

    /// <summary>
    /// For each skill slot that has a skill-AI script, is researched and is off cooldown, this
    /// either casts or cancels based on the script's condition check. Between checks, a charging
    /// skill is released at a random point once its channel rate passes a random threshold.
    /// </summary>
    void Public_AI_Skill()
    {

        //20150820 루프 숫자 수정
        for (int i = 0; i < Enemy_Skill.Count; i++)
        {
            // The skill currently selected in the GUI is left to the player when this ship is the
            // last selected one.
            if (LM.lastSelect_IS != null && LM.lastSelect_IS == IS)
            {
                if (LM.gui_Setting.skillNum == i) continue;
            }

            //20151117 스킬 번호 넘어서는 인식 방지
            if (IS._InShip_Skill._SetSkill.Count <= i) continue;

            // Skills whose ResearchType is false are never used by the AI.
            if (IS._InShip_Skill._SetSkill[i].ResearchType == false)
            {
                continue;
            }
            Enemy_SkillAIScript ESAScript = Enemy_Skill[i];
            SkillFunction IS_SkillScript = _InShip_Skill._SetSkill[i];
            // Only skills whose reuseCheck passes are considered at all.
            if (IS_SkillScript.reuseCheck)
            {
                if (ESAScript.IsSkillAiCheckTime())
                {
                    InShip_Status targetIS = null;

                    if (IS_SkillScript.skillUI == null)
                    {
                        // With no skill UI there is no facing direction, so no angle filter
                        // applies and only type and range limit the target.
                        targetIS = AI_TargetChange(IS_SkillScript.useTarget, Vector3.zero, IS_SkillScript.useAngle, IS_SkillScript.useRange);
                    }
                    else
                    {
                        targetIS = AI_TargetChange(IS_SkillScript.useTarget, IS_SkillScript.skillUI.parent.forward, IS_SkillScript.useAngle, IS_SkillScript.useRange);
                    }
                    // A result of 1 casts when the skill has a toggle condition, and a result of 0
                    // selects with no target. Any other result does nothing this frame.
                    int ConditionResult = ESAScript.ConditionCheck(IS_SkillScript.toggleCondition, this, null);
                    if (ConditionResult == 1)
                    {
                        if (IS_SkillScript.toggleCondition)
                        {
                            _InShip_Skill.A_SkillType(i, null, Vector3.zero);
                            // Ranged, non-charging skills are then aimed at the chosen target, or
                            // fired with no target when none was found.
                            if (IS_SkillScript.useRange != 0 &&
                                IS_SkillScript.chargeType == false)
                            {
                                var newInshipUFO = targetIS;
                                if (newInshipUFO != null)
                                {
                                    _InShip_Skill.A_SkillSelect(i, newInshipUFO, newInshipUFO.transform.position);
                                }
                                else
                                {
                                    _InShip_Skill.A_SkillSelect(i, null, Vector3.zero);
                                }
                            }
                        }
                    }
                    else if (ConditionResult == 0)
                    {
                        _InShip_Skill.A_SkillSelect(i, null, Vector3.zero);
                    }
                }
                else
                {
                    if (IS_SkillScript.chargeType)
                    {
                        // A fresh threshold between 0.5 and 0.9 is rolled whenever the slot's
                        // value is 0, which is both at start and after each release.
                        if (chargeRateSelect[i] == 0)
                        {
                            chargeRateSelect[i] = UnityEngine.Random.Range(0.5f, 0.9f);
                        }

                        Vector3 randomPos = Vector3.zero;

                        // Releases once the channel rate exceeds the threshold, at a random
                        // horizontal direction scaled by rate × range. For example, a rate of 0.7
                        // and a range of 20 place the point 14 units from the ship. The integer
                        // rolls can both be 0, in which case the normalized vector is zero and the
                        // point is the ship's own position.
                        if (chargeRateSelect[i] < IS_SkillScript.channalTimeRate)
                        {
                            chargeRateSelect[i] = 0;
                            randomPos = new Vector3(UnityEngine.Random.Range(-10, 10), 0, UnityEngine.Random.Range(-10, 10)).normalized *  //랜덤 벡터
                                IS_SkillScript.channalTimeRate * IS_SkillScript.useRange + IS.transform.position;  //스킬 범위 벡터 1 ~ 10  (스킬전개 백분율 * 사거리)
                            _InShip_Skill.A_SkillSelect(i, null, randomPos);
                        }
                    }

                }
            }
        }
    }

    /// <summary>
    /// Returns the best target from the level manager's merged list that passes TargetCheck for the
    /// type. When standardFwdVec is nonzero, candidates must also lie within half of checkAngle of
    /// it. A checkDistance of 0 means no range limit. Otherwise a candidate's surface depth must be
    /// below checkDistance. The closest candidate wins, and null means none qualified.
    /// </summary>
    public InShip_Status AI_TargetChange(int targetType, Vector3 standardFwdVec, float checkAngle, float checkDistance)
    {
        // A type of 0 is treated as type 3.
        if (targetType == 0) { targetType = 3; }

        List<InShip_Status> orgTargetList = IS.LM.targetMergeListData;
        float minDistance = checkDistance;
        float clampedAngle = checkAngle * 0.5f;
        // A zero angle becomes 180 degrees, which accepts every direction.
        if (clampedAngle == 0) clampedAngle = 180;

        int newTargetNum = -1;


        List<InShip_Status> orgList = IS.LM.targetMergeListData;

        List<InShip_Status> newTargetList = new List<InShip_Status>();

        for (int i = 0; i < orgList.Count; i++)
        {
            InShip_Status tempIS = orgList[i];

            // TargetCheck decides which candidates qualify for this ship and type; the rest are
            // skipped.
            if (IS.LM.TargetCheck(tempIS, IS, targetType) == false)
            {
                continue;
            }

            // Direction and depth are measured from the parent's position, while the range-free
            // seed below uses this transform's position.
            Vector3 targetVector = tempIS.transform.position - transform.parent.position;
            if (standardFwdVec != Vector3.zero)
            {
                if (Vector3.Angle(standardFwdVec, targetVector) > clampedAngle)
                {
                    continue;
                }
            }

            //20150703 거리 체크가 0일때 거리 체크 없이 동륜순서로 체크
            if (minDistance == 0)
            {
                // With no range limit, the first qualifying candidate seeds minDistance with its
                // centre distance, and later candidates must beat it by surface depth.
                minDistance = Vector3.Distance(transform.position, tempIS.transform.position);
                newTargetNum = i;
            }
            else
            {
                // Surface depth is centre distance minus the target's max_Volume. For example, a
                // target 30 units away with a volume of 5 has depth 25 and replaces the current
                // pick only if 25 is smaller.
                float simpleViewDepth =targetVector.magnitude-tempIS.max_Volume;
                if (simpleViewDepth < minDistance)
                {
                    if (FirstCheck == false)
                    {
                        //갈까마귀 우주정크 방지
                        for (int j = 0; j < newTargetList.Count; j++)
                        {
                            if (newTargetList[j] != null)
                            {
                                //같은 리스트를 사용중이니 1번째 놈이 바뀌어있다
                                if (newTargetList[j] == orgTargetList[newTargetNum])
                                {
                                    //2번째 위치에 다시 넣는다
                                    newTargetList.Insert(j, tempIS);
                                }
                            }
                        }
                    }
                    minDistance = simpleViewDepth;
                    newTargetNum = i;
                }
            }
        }

        if (FirstCheck == false) return newTargetList[1];

        // The index refers to the same level-manager list that was scanned, so the returned entry
        // is the chosen candidate.
        if (newTargetNum >= 0)
        {
            return orgTargetList[newTargetNum];
        }
        else
        {
            return null;
        }
    }
}
