/*
 * Builds and runs one AI-driven enemy ship. InitStatus finds the ship's table row by Index and,
 * for indexes starting with 3, assembles the body from randomly chosen front, mid and back parts
 * whose stats are merged in. It then fills the movement and skill AI lists, copies the stats into
 * the status component and sets up the weapon slots. Update does work only once InitStatus has set
 * updateSyquence to 1 and the status object is active: it refreshes the damage shader and, while
 * automatic control is on, runs the skill and movement AI. Both AI paths pick targets through
 * AI_TargetChange and steer through ShipMoveControl (SMC).
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy_Ship : MonoBehaviour {

    /// <summary>
    /// Assigned only in InitStatus, when a table row's Ship_Index equals Index; for assembled ships
    /// it is then replaced by the result of each part merge, and all later setup reads this final
    /// value.
    /// </summary>
    public Enemy_Ship_Table shipData;
    // 함선 타겟
    public Transform AttackTarget;

    /// <summary>
    /// InShip_Status 가져오기
    /// </summary>
    public InShip_LoadDB LDB;
    /// <summary>
    /// LM, SM, IS and _InShip_Skill are all assigned in InitStatus: SM is taken from LM._SoundOBJ
    /// and _InShip_Skill is the InShip_Skill component found on the status object.
    /// </summary>
    public InShip_LevelManager LM;
    public InShip_SoundManager SM;
    public InShip_Status IS;
    public InShip_Skill _InShip_Skill;

    /// <summary>
    /// AI 정보 가져오기
    /// </summary>
    public List<Enemy_AIScript> Enemy_AI = new List<Enemy_AIScript>();
    /// <summary>
    /// Enemy_AI keeps the table's Enemy_AI_Index order, which is the priority order Public_AI_Move
    /// scans. Entry i of Enemy_Skill is paired with skill slot i of _InShip_Skill._SetSkill in
    /// Public_AI_Skill.
    /// </summary>
    public List<Enemy_SkillAIScript> Enemy_Skill = new List<Enemy_SkillAIScript>();

    /// <summary>
    /// 움직임 컨트롤 가져오기
    /// </summary>
    public ShipMoveControl SMC;

    /// <summary>
    /// Filled on the first DamagedRenderer call made at a graphics level above 1; it holds the
    /// Renderers that were on active children at that moment.
    /// </summary>
    private Renderer[] RenderList;
    private bool InitRenderList = false;

    /// <summary>
    /// Hull value last written to the materials; starting at 0, a first refresh happens as soon as
    /// the hull reads anything other than 0.
    /// </summary>
    private float LastHull;

    /// <summary>
    /// 함선 인덱스
    /// </summary>
    public string Index;
    /// <summary>
    /// 업데이트 순서
    /// </summary>
    public int updateSyquence = -1;// -1 업데이트 미사용,0 아직 초기화 안됨,1  플레이 중

    /// <summary>
    /// AI 타겟 변환 스위치
    /// </summary>
    const int E_ST01 = 0;//디폴트
    /// <summary>
    /// AI_TargetChange turns E_ST01 into E_ST04 before passing the type to LM.TargetCheck, so the
    /// default behaves like E_ST04.
    /// </summary>
    const int E_ST02 = 1;//유닛 외 타겟
    const int E_ST03 = 2;//유닛
    const int E_ST04 = 3;//유닛, 유닛 외 타겟

    /// <summary>
    /// 회전 타겟 타입
    /// </summary>
    const int TT_T01 = 0;
    /// <summary>
    /// Public_AI_Move substitutes TT_T06 when a table turn target type equals TT_T01, before
    /// handing it to SMC.CheckObstacleTypeChange.
    /// </summary>
    const int TT_T06 = 5;

    /// <summary>
    /// 이동 명령 타입
    /// </summary>
    const int TurnOrder_T02 = 1;
    /// <summary>
    /// Passed to SMC.TurnOrderType: T02 is used when a destination or target has been set, T03 when
    /// a mission anchor is not found, and T04 in the orbit case when the target is already within
    /// orbitSpace.
    /// </summary>
    const int TurnOrder_T03 = 2;
    const int TurnOrder_T04 = 3;
    
    #region AI 이동 패턴

    /// <summary>
    /// 현재 이동하는 AI 패턴 번호
    /// </summary>
    public int AI_MovePatternNum = 0;
    /// <summary>
    /// AI 패턴 이동 시간
    /// </summary>
    public float AI_MovePatternTime = 0.0f;

    /// <summary>
    /// 스킬 차지 변수
    /// </summary>
    private float[] chargeRateSelect = new float[6] { 0f, 0f, 0f, 0f, 0f, 0f };

    #endregion

    /// <summary>
    /// While true, AI_TargetChange returns the single best match from the merged target list and
    /// does not read TargetFirstMove.
    /// </summary>
    private bool FirstCheck = true;

    void Start() {

    }

    /// <summary>
    /// 함선 스펙
    /// </summary>
    void InShip_StatusComponent(float DifficultyLevel)
    {
        // Only a ship index whose first character is 3 gets a name drawn from ShipRandomName; the
        // integer Random.Range excludes its upper bound, so any list entry can be picked.
        if (Index[0].ToString() == "3")
        {
            IS.name = LDB._ShipDB.ShipRandomName[Random.Range(0, LDB._ShipDB.ShipRandomName.Count)];
        }
        else
        {
            IS.name = shipData.Ship_Name;
        }
        // Enemy ships start with no mission object attached.
        IS.SC.MissionOS = null;
        // Hull scales linearly with difficulty. For example, Health_Point 1000, IncreaseHPFactor
        // 0.5 and DifficultyLevel 2 give 1000 * (0.5 * 2 + 1) = 2000; DifficultyLevel 0 leaves the
        // base value.
        IS.SC.maxHull = shipData.Health_Point * (shipData.IncreaseHPFactor * DifficultyLevel + 1);
        // Ships start at full hull and full power.
        IS.SC.varHull = IS.SC.maxHull;
        IS.SC.maxPower = shipData.Power_Point;
        IS.SC.varPower = shipData.Power_Point;
        IS.SC.rechargePower = shipData.Power_RecoveryInterval;
        IS.SC.ShieldDamageResist = shipData.DestroyPowerResist;
        // The int casts drop any fractional part of the reward and score values.
        IS.SC.varRewardGold = (int)shipData.RewardGold;
        IS.SC.varRewardParticle = (int)shipData.RewardParticle;
        IS.SC.varResultScore = (int)shipData.ResultScore;

        IS.SC.moveSpeed = shipData.MoveSpeed;
        IS.SC.moveAccel = shipData.MoveAccel;
        IS.SC.rotMotility = shipData.Rotate_Motility;
        IS.SC.rotAccel = shipData.Rotate_Accel;
        IS.SC.rotSpeed = shipData.Rotate_Speed;

        // The three break-resist flags are cleared and their counters zeroed, so each ship starts
        // with no buildup; only the maxima and the recovery interval come from the table.
        IS.SC.BreakResistRate = shipData.BreakResist;
        IS.SC.IsBreakeResistType01 = false;
        IS.SC.MaxBreakResistType01 = shipData.MaxBreakResistType01;
        IS.SC.VarBreakeResistType01 = 0;
        IS.SC.IsBreakeResistType02 = false;
        IS.SC.MaxBreakResistType02 = shipData.MaxBreakResistType02;
        IS.SC.VarBreakeResistType02 = 0;
        IS.SC.IsBreakeResistType03 = false;
        IS.SC.MaxBreakResistType03 = shipData.MaxBreakResistType03;
        IS.SC.VarBreakeResistType03 = 0;
        IS.SC.BreakRecoveryTimeInterval = shipData.BreakRecoveryTime;
        IS.SC.AntiaircraftGunViewRange = shipData.AntiaircraftGunViewRange;
        IS.SC.AntiaircraftGunBulletSpeed = shipData.AntiaircraftGunBulletSpeed;
        IS.SC.AntiaircraftGunUseDamage = shipData.AntiaircraftGunUseDamage;

        IS.SC.IdleSoundIndex = shipData.IdleSoundIndex;
        IS.SC.DieSoundIndex = shipData.DieSoundIndex;
        IS.SC.BreakSoundIndex = shipData.BreakSoundIndex;
        IS.SC.SkillOnSoundIndex = shipData.SkillOnSoundIndex;
        IS.SC.SkillOffSoundIndex = shipData.SkillOffSoundIndex;
        IS.SC.AntiaircraftGunOnSoundIndex = shipData.AntiaircraftGunOnSoundIndex;

        // Stores the raw table index on the status object.
        IS.shipCode = Index;
    }

    /// <summary>
    /// Call order matters: IS.InitStatus runs first, so that IS.SMC and the skill component can be
    /// read afterwards. Stats are applied after the table lookup, so they use the merged part data.
    /// Weapons are set up last, then updateSyquence = 1 lets Update start the AI. DifficultyLevel
    /// feeds both the hull formula and every weapon's InitStatus.
    /// </summary>
    public void InitStatus(InShip_LoadDB LDB, InShip_LevelManager LM, InShip_Status IS, string Index, float DifficultyLevel)
    {
        this.LDB = LDB;
        this.LM = LM;
        this.SM = LM._SoundOBJ;
        this.IS = IS;
        this.IS.InitStatus(LDB, LM, false);
        this.Index = Index;

        SMC = IS.SMC;

        _InShip_Skill = IS.GetComponent<InShip_Skill>();

        // For load events the difficulty is multiplied by the saved factor. For example, 2 * 1.5 =
        // 3, and that value then reaches the HP formula and the weapons.
        if(LM.IsLoadEvent == true)
        {
            DifficultyLevel *= XmlSaveLoad.Game_Data.DifficultFactor;
        }

        // Linear search of the enemy table; the break at the end of the body means only the first
        // row with a matching Ship_Index is used.
        for (int i = 0; i < LDB._ShipDB.EnemyShipDataList.Count; i++)
        {
            if (LDB._ShipDB.EnemyShipDataList[i].Ship_Index == Index)
            {
                // A new Enemy_Ship_Data is created and filled from the matched row, and shipData
                // then refers to it rather than to the list entry.
                shipData = new Enemy_Ship_Data();
                shipData.CopyEnemyShipData(LDB._ShipDB.EnemyShipDataList[i]);

                // Assembly: each child named Front, Mid or Back holds alternative parts. One
                // random grandchild is activated and moved up to this ship's parent, so it
                // survives when its holder is destroyed. Its stats come from the random-part table
                // at slot 0, 1 or 2, matched by object name.
                if (Index[0].ToString() == "3")
                {
                    Transform FrontObj = null, MidObj = null, BackObj = null;

                    // Moving the chosen part to transform.parent takes it off the holder, not off
                    // this transform, so this loop's childCount and indexes stay as they were
                    // while it runs.
                    for (int j = 0; j < transform.childCount; j++)
                    {
                        Transform childObj = transform.GetChild(j);

                        switch (childObj.name)
                        {
                            case "Front":
                                FrontObj = childObj.GetChild(Random.Range(0, childObj.childCount));
                                FrontObj.gameObject.SetActive(true);
                                FrontObj.parent = transform.parent;

                                // Every entry whose Ship_Index equals the chosen part's name is
                                // merged in, each merge producing a new shipData from the current
                                // one.
                                for (int k = 0; k < LDB._ShipDB.EnemyRandomShipDataList[0].Count; k++)
                                {
                                    if (LDB._ShipDB.EnemyRandomShipDataList[0][k].Ship_Index == FrontObj.name)
                                    {
                                        Enemy_Ship_Data compareData = new Enemy_Ship_Data(LDB._ShipDB.EnemyRandomShipDataList[0][k]);
                                        shipData = shipData.MergeAandBEnemyShipData(compareData);
                                    }
                                }
                                Destroy(childObj.gameObject);
                                break;
                            case "Mid":
                                MidObj = childObj.GetChild(Random.Range(0, childObj.childCount));
                                MidObj.gameObject.SetActive(true);
                                MidObj.parent = transform.parent;

                                for (int k = 0; k < LDB._ShipDB.EnemyRandomShipDataList[1].Count; k++)
                                {
                                    if (LDB._ShipDB.EnemyRandomShipDataList[1][k].Ship_Index == MidObj.name)
                                    {
                                        Enemy_Ship_Data compareData = new Enemy_Ship_Data(LDB._ShipDB.EnemyRandomShipDataList[1][k]);
                                        shipData = shipData.MergeAandBEnemyShipData(compareData);
                                    }
                                }
                                Destroy(childObj.gameObject);
                                break;
                            case "Back":
                                BackObj = childObj.GetChild(Random.Range(0, childObj.childCount));
                                BackObj.gameObject.SetActive(true);
                                BackObj.parent = transform.parent;

                                for (int k = 0; k < LDB._ShipDB.EnemyRandomShipDataList[2].Count; k++)
                                {
                                    if (LDB._ShipDB.EnemyRandomShipDataList[2][k].Ship_Index == BackObj.name)
                                    {
                                        Enemy_Ship_Data compareData = new Enemy_Ship_Data(LDB._ShipDB.EnemyRandomShipDataList[2][k]);
                                        shipData = shipData.MergeAandBEnemyShipData(compareData);
                                    }
                                }
                                Destroy(childObj.gameObject);
                                break;
                        }
                    }

                    // This needs the Mid part found above. Mid is reattached under this ship; then
                    // the Front and Back parts are moved to the pivot positions inside Mid,
                    // parented to it, and the pivots are removed. Only position is copied, so each
                    // part keeps its own rotation.
                    MidObj.parent = transform;
                    for (int j = 0; j < MidObj.childCount; j++)
                    {
                        Transform attachObj = MidObj.GetChild(j);

                        switch (attachObj.name)
                        {
                            case "Front Attach Pivot":
                                FrontObj.position = attachObj.transform.position;
                                FrontObj.parent = MidObj;
                                Destroy(attachObj.gameObject);
                                break;
                            case "Back Attach Pivot":
                                BackObj.position = attachObj.transform.position;
                                BackObj.parent = MidObj;
                                Destroy(attachObj.gameObject);
                                break;
                        }
                    }
                }


                // The skill component's list is emptied, replaced by the table's Skill_Index list
                // and rebuilt. _SetSkill then follows Skill_Index order, which Public_AI_Skill
                // relies on when pairing slots with Enemy_Skill.
                if (_InShip_Skill != null)
                {
                    _InShip_Skill._GetSkills.useSkills.Clear();
                    _InShip_Skill._GetSkills.useSkills = shipData.Skill_Index;
                    _InShip_Skill.InitStatus();
                }

                // AI 정보 초기화
                for (int j = 0; j < shipData.Enemy_AI_Index.Count; j++)
                {
                    // Each AI index is matched against the AI table, and the first matching row is
                    // copied field by field into a new Enemy_AIScript. An index with no row is
                    // skipped, so Enemy_AI can be shorter than Enemy_AI_Index.
                    for (int k = 0; k < LDB._ShipDB.EnemyAIDataList.Count; k++)
                    {
                        if (LDB._ShipDB.EnemyAIDataList[k].Index == shipData.Enemy_AI_Index[j])
                        {
                            Enemy_AIScript AI = new Enemy_AIScript();
                            AI.Index = LDB._ShipDB.EnemyAIDataList[k].Index;
                            AI.TurnType = LDB._ShipDB.EnemyAIDataList[k].TurnType;
                            AI.TurnTargetType = LDB._ShipDB.EnemyAIDataList[k].TurnTargetType;
                            AI.TargetType = LDB._ShipDB.EnemyAIDataList[k].TargetType;

                            // The condition arrays are copied element by element up to the new
                            // script's own array lengths, so the table arrays must be at least
                            // that long.
                            for (int l = 0; l < AI.ConditionType.Length; l++)
                            {
                                AI.ConditionType[l] = LDB._ShipDB.EnemyAIDataList[k].ConditionType[l];
                            }
                            for (int l = 0; l < AI.ConditionTypeValue.Length; l++)
                            {
                                AI.ConditionTypeValue[l] = LDB._ShipDB.EnemyAIDataList[k].ConditionTypeValue[l];
                            }

                            AI.MinTargetTiming = LDB._ShipDB.EnemyAIDataList[k].MinTargetTiming;
                            AI.MaxTargetTiming = LDB._ShipDB.EnemyAIDataList[k].MaxTargetTiming;
                            AI.MinDistance = LDB._ShipDB.EnemyAIDataList[k].MinDistance;
                            AI.MaxDistance = LDB._ShipDB.EnemyAIDataList[k].MaxDistance;
                            AI.DurationTime = LDB._ShipDB.EnemyAIDataList[k].DurationTime;
                            AI.DurationTimeInterval = LDB._ShipDB.EnemyAIDataList[k].DurationTimeInterval;
                            AI.LimitTime = LDB._ShipDB.EnemyAIDataList[k].LimitTime;
                            AI.LimitTimeInterval = LDB._ShipDB.EnemyAIDataList[k].LimitTimeInterval;

                            Enemy_AI.Add(AI);
                            break;
                        }
                    }
                }
                
                // AI 정보 초기화
                for (int j = 0; j < shipData.Enemy_Skill_Index.Count; j++)
                {
                    // Same lookup for skill AI rows, keyed by SkillIndex. An unmatched index adds
                    // nothing, so the later Enemy_Skill entries then line up with earlier skill
                    // slots.
                    for (int k = 0; k < LDB._ShipDB.EnemySkillAIDataList.Count; k++)
                    {
                        if (LDB._ShipDB.EnemySkillAIDataList[k].SkillIndex == shipData.Enemy_Skill_Index[j])
                        {
                            Enemy_SkillAIScript AI = new Enemy_SkillAIScript();
                            AI.SkillIndex = LDB._ShipDB.EnemySkillAIDataList[k].SkillIndex;

                            AI.SkillCheck = LDB._ShipDB.EnemySkillAIDataList[k].SkillCheck;
                            AI.SkillOnCheckTime_Min = LDB._ShipDB.EnemySkillAIDataList[k].SkillOnCheckTime_Min;
                            AI.SkillOnCheckTime_Max = LDB._ShipDB.EnemySkillAIDataList[k].SkillOnCheckTime_Max;
                            AI.SkillOffCheckTime_Min = LDB._ShipDB.EnemySkillAIDataList[k].SkillOffCheckTime_Min;
                            AI.SkillOffCheckTime_Max = LDB._ShipDB.EnemySkillAIDataList[k].SkillOffCheckTime_Max;

                            for (int l = 0; l < AI.OnCondition.Length; l++)
                            {
                                AI.OnCondition[l] = LDB._ShipDB.EnemySkillAIDataList[k].OnCondition[l];
                            }
                            for (int l = 0; l < AI.OffCondition.Length; l++)
                            {
                                AI.OffCondition[l] = LDB._ShipDB.EnemySkillAIDataList[k].OffCondition[l];
                            }
                            AI.SkillRandomTime = LDB._ShipDB.EnemySkillAIDataList[k].SkillRandomTime;

                            Enemy_Skill.Add(AI);
                            break;
                        }
                    }
                }
                // Stops after the first matching ship row, so duplicate indexes further down the
                // table are ignored.
                break;
            }
        }
        
        // 적 함선 스펙 조율
        InShip_StatusComponent(DifficultyLevel);
        IS.SMC.InitSmoothControlStatus();
        // The first character of Index is parsed as a number, e.g. "3..." passes 3; int.Parse
        // throws if that character is not a digit.
        IS.VolumeInitStatus(int.Parse(Index[0].ToString()));

        // ********************************** 멀티 조정 **********************************
        if (IS.IsControl)
        {
            IS.IsAutoMove = false;
            IS.IsAutoSkill = false;
        }
        else
        {
            IS.IsAutoMove = true;
            IS.IsAutoSkill = true;
        }
        // ********************************** 멀티 조정 **********************************

        // 무기2
        List<User_Ship_Weapon_Data> EnemyCurrentWeaponDataData = new List<User_Ship_Weapon_Data>();
        List<User_Ship_Weapon_Data> CopyWeapon = LDB._WeaponDB.EnemyWeaponDataList;
        for (int i = 0; i < CopyWeapon.Count; i++)
        {
            if (CopyWeapon[i].Weapon_Index == shipData.WeaponSlot01)
            {
                EnemyCurrentWeaponDataData.Add(new User_Ship_Weapon_Data(CopyWeapon[i]));
            }
            else if (CopyWeapon[i].Weapon_Index == shipData.WeaponSlot02)
            {
                EnemyCurrentWeaponDataData.Add(new User_Ship_Weapon_Data(CopyWeapon[i]));
            }
            else if (CopyWeapon[i].Weapon_Index == shipData.WeaponSlot03)
            {
                EnemyCurrentWeaponDataData.Add(new User_Ship_Weapon_Data(CopyWeapon[i]));
            }
            else if (CopyWeapon[i].Weapon_Index == shipData.WeaponSlot04)
            {
                EnemyCurrentWeaponDataData.Add(new User_Ship_Weapon_Data(CopyWeapon[i]));
            }
            else if (CopyWeapon[i].Weapon_Index == shipData.WeaponSlot05)
            {
                EnemyCurrentWeaponDataData.Add(new User_Ship_Weapon_Data(CopyWeapon[i]));
            }
            else if (CopyWeapon[i].Weapon_Index == shipData.WeaponSlot06)
            {
                EnemyCurrentWeaponDataData.Add(new User_Ship_Weapon_Data(CopyWeapon[i]));
            }
        }

        // GetComponentsInChildren<Transform> includes this object and its active descendants. Each
        // object named WeaponSlot01 to WeaponSlot06 must carry a User_Weapon, which receives its
        // slot's index, this ship as owner and the shared list of copied weapon data.
        Transform[] TargetWeaponObject = GetComponentsInChildren<Transform>();
        for (int i = 0; i < TargetWeaponObject.Length; i++)
        {
            User_Weapon TargetWeapon = null;
            if (TargetWeaponObject[i].name == "WeaponSlot01")
            {
                TargetWeapon = TargetWeaponObject[i].GetComponent<User_Weapon>();
                TargetWeapon.Weapon_Index = shipData.WeaponSlot01;
                TargetWeapon.InitStatus(LDB, IS, null, this, EnemyCurrentWeaponDataData, DifficultyLevel);
            }
            else if (TargetWeaponObject[i].name == "WeaponSlot02")
            {
                TargetWeapon = TargetWeaponObject[i].GetComponent<User_Weapon>();
                TargetWeapon.Weapon_Index = shipData.WeaponSlot02;
                TargetWeapon.InitStatus(LDB, IS, null, this, EnemyCurrentWeaponDataData, DifficultyLevel);
            }
            else if (TargetWeaponObject[i].name == "WeaponSlot03")
            {
                TargetWeapon = TargetWeaponObject[i].GetComponent<User_Weapon>();
                TargetWeapon.Weapon_Index = shipData.WeaponSlot03;
                TargetWeapon.InitStatus(LDB, IS, null, this, EnemyCurrentWeaponDataData, DifficultyLevel);
            }
            else if (TargetWeaponObject[i].name == "WeaponSlot04")
            {
                TargetWeapon = TargetWeaponObject[i].GetComponent<User_Weapon>();
                TargetWeapon.Weapon_Index = shipData.WeaponSlot04;
                TargetWeapon.InitStatus(LDB, IS, null, this, EnemyCurrentWeaponDataData, DifficultyLevel);
            }
            else if (TargetWeaponObject[i].name == "WeaponSlot05")
            {
                TargetWeapon = TargetWeaponObject[i].GetComponent<User_Weapon>();
                TargetWeapon.Weapon_Index = shipData.WeaponSlot05;
                TargetWeapon.InitStatus(LDB, IS, null, this, EnemyCurrentWeaponDataData, DifficultyLevel);
            }
            else if (TargetWeaponObject[i].name == "WeaponSlot06")
            {
                TargetWeapon = TargetWeaponObject[i].GetComponent<User_Weapon>();
                TargetWeapon.Weapon_Index = shipData.WeaponSlot06;
                TargetWeapon.InitStatus(LDB, IS, null, this, EnemyCurrentWeaponDataData, DifficultyLevel);
            }
        }

        // From here on, Update runs the AI each frame.
        updateSyquence = 1;
        // At graphics levels above 1 this first call only caches the renderers; the shader value
        // is written on later calls, once the hull differs from LastHull.
        DamagedRenderer();
    }


    /// <summary>
    /// Writes _SliceAmount = hull / ui_MaxHull * 0.35 + 0.25 on every material, so full hull gives
    /// 0.6, half gives 0.425 and zero gives 0.25. It writes only when the hull changed since the
    /// last write. Renderer.materials returns per-renderer material instances, so each ship changes
    /// its own copies. Nothing happens without status data or at graphics level 1 or below.
    /// </summary>
    public void DamagedRenderer()
    {
        if(XmlSaveLoad.Status_Data != null)
        {
            if( XmlSaveLoad.Status_Data.GraphicLevel > 1)
            {
                if (InitRenderList == false)
                {
                    InitRenderList = true;
                    RenderList = this.GetComponentsInChildren<Renderer>();
                }
                else
                {
                    // An exact float comparison is enough here: it only needs to skip frames where
                    // the hull value did not change.
                    if(LastHull != IS.SC.varHull)
                    {
                        LastHull = IS.SC.varHull;
                        foreach (Renderer _Render in RenderList)
                        {
                            for (int i = 0; i < _Render.materials.Length; i++)
                            {
                                _Render.materials[i].SetFloat("_SliceAmount", (IS.SC.varHull / IS.SC.ui_MaxHull) * 0.35f + 0.25f);
                            }
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Cases -1 and 0, and any other value, do nothing, so the AI runs only after InitStatus has
    /// finished. Skills are processed after movement each frame.
    /// </summary>
    void Update()
    {
        if(IS != null)
        {
            if (IS.gameObject.activeSelf)
            {
                switch (updateSyquence)
                {
                    case -1:
                        break;
                    case 0:
                        break;
                    case 1:
                        if (IS.gameObject.activeSelf)
                        {
                            DamagedRenderer();
                            if (IS.IsAutoMove)
                            {
                                Public_AI_Move();
                            }
                            else
                            {
                                // Under manual movement, SMC still gets 0 each frame, the same
                                // value as TT_T01.
                                SMC.CheckObstacleTypeChange(0);
                            }
                            if (IS.IsAutoSkill)
                            {
                                Public_AI_Skill();
                            }
                            else
                            {

                            }
                        }
                        break;
                }
            }
        }
    }

    // 매인 ai
    void Public_AI()
    {
        Public_AI_Skill();
        Public_AI_Move();
    }

    // 스킬 ai
    void Public_AI_Skill()
    {
        for (int i = 0; i < Enemy_Skill.Count; i++)
        {
            if (IS._InShip_Skill._SetSkill.Count <= i)
            {
                break;
            }

            Enemy_SkillAIScript _SkillAI = Enemy_Skill[i];
            SkillFunction _SetSkill = _InShip_Skill._SetSkill[i];

            if (_SetSkill.reuseCheck)
            {
                
                bool checkTime = _SkillAI.IsSkillAiCheckTime();
                if (checkTime)
                {
                    InShip_Status tempStatus = null;
                    
                    // Without a skill UI, Vector3.zero turns off the angle filter in
                    // AI_TargetChange; otherwise candidates are limited to the cone around the UI
                    // parent's forward.
                    if (_SetSkill.skillUI == null)
                    {
                        tempStatus = AI_TargetChange(_SetSkill.useTarget, Vector3.zero, _SetSkill.useAngle, _SetSkill.useRange);
                    }
                    else
                    {
                        tempStatus = AI_TargetChange(_SetSkill.useTarget, _SetSkill.skillUI.parent.forward, _SetSkill.useAngle, _SetSkill.useRange);
                    }
                    

                    // ConditionCheck receives the current toggle state; any result other than 0 or
                    // 1 leaves the skill alone this tick.
                    int rst = _SkillAI.ConditionCheck(_SetSkill.toggleCondition, null, this);
                    if (rst == 1)
                    {
                        if (_SetSkill.toggleCondition == true)
                        {
                            _InShip_Skill.A_SkillType(i, null, Vector3.zero);

                            // Skills with range 0, and charge skills, get no target selection
                            // here; charge skills are released in the branch below.
                            if(_SetSkill.useRange != 0 && _SetSkill.chargeType == false)
                            {
                                InShip_Status TargetShip = tempStatus;
                                if (TargetShip != null)
                                {
                                    _InShip_Skill.A_SkillSelect(i, TargetShip, TargetShip.transform.position);
                                }
                                else
                                {
                                    _InShip_Skill.A_SkillSelect(i, null, Vector3.zero);
                                }

                            }
                        }
                    }
                    else if (rst == 0)
                    {
                        _InShip_Skill.A_SkillSelect(i, null, Vector3.zero);
                    }

                }
                else
                {
                    // One threshold per slot is kept in chargeRateSelect, which has six entries,
                    // so only slots 0 to 5 can use this path.
                    if(_SetSkill.chargeType)
                    {
                        if(chargeRateSelect[i] == 0)
                        {
                            // A value of 0 means no threshold has been drawn yet; a new one is
                            // drawn in [0.5, 0.9] after each release.
                            chargeRateSelect[i] = Random.Range(0.5f, 0.9f);
                        }

                        Vector3 CV_Mouse = Vector3.zero;
                        // Example: with threshold 0.7, channalTimeRate 0.75 and useRange 20, the
                        // skill is released at a point 0.75 * 20 = 15 units from the ship in a
                        // random horizontal direction. The integer ranges give -10 to 9; if both
                        // come out 0, normalized gives a zero vector and the point is the ship's
                        // own position.
                        if (chargeRateSelect[i] < _SetSkill.channalTimeRate)
                        {
                            chargeRateSelect[i] = 0;
                            CV_Mouse = new Vector3(Random.Range(-10, 10), 0, Random.Range(-10, 10)).normalized * _SetSkill.channalTimeRate * _SetSkill.useRange + IS.transform.position;
                            _InShip_Skill.A_SkillSelect(i, null, CV_Mouse);
                        }
                    }
                }
            }
        }
    }

    // 이동 ai
    void Public_AI_Move()
    {
        if (Enemy_AI.Count > 0)
        {

            #region
            // 지속시간 체크
            if (Enemy_AI[AI_MovePatternNum].DurationCheck())
            {
                // 지속시간이 오버되면 우선순위에 따라 조건이 맞는 AI 가져오기
                for (int i = 0; i < Enemy_AI.Count; i++)
                {
                    if (Enemy_AI[i].ReUseCheck())
                    {
                        bool ConditionCheckCount = true;
                        for (int j = 0; j < Enemy_AI[i].ConditionType.Length; j++)
                        {
                            // All condition types must pass; an empty ConditionType array counts
                            // as passing.
                            if (Enemy_AI[i].ConditionCheck(Enemy_AI[i].ConditionType[j], null, this) == false)
                            {
                                ConditionCheckCount = false;
                                break;
                            }
                        }

                        if (ConditionCheckCount == true)
                        {
                            // TimeStatusCheck is called only on the newly chosen pattern.
                            Enemy_AI[i].TimeStatusCheck();
                            AI_MovePatternNum = i;
                            break;
                        }
                    }
                }
            }
            #endregion


            #region
            switch (Enemy_AI[AI_MovePatternNum].Index)
            {
                //랜덤 공전
                default:
                    // Also re-plans early when the current main target's parent object has been
                    // deactivated, so a lost target does not wait for the timer.
                    if (Time.time >= AI_MovePatternTime || SMC.mainTargetInfo.objInfo.parent.gameObject.activeSelf == false)
                    {

                        // The next re-plan time and the orbit distance are each drawn from the
                        // pattern's min and max range.
                        AI_MovePatternTime = Time.time + Random.Range(Enemy_AI[AI_MovePatternNum].MinTargetTiming, Enemy_AI[AI_MovePatternNum].MaxTargetTiming);
                            SMC.smoothMove.orbitSpace = Random.Range(
                                Enemy_AI[AI_MovePatternNum].MinDistance, Enemy_AI[AI_MovePatternNum].MaxDistance
                                );

                            int CT_TargetType = Enemy_AI[AI_MovePatternNum].TargetType;
                            InShip_Status TargetShip = null;

                            // Distance and angle limits of 0 make AI_TargetChange return the
                            // closest matching ship, or null when none matches.
                            TargetShip = AI_TargetChange(CT_TargetType, Vector3.zero, 0, 0);

                            int TurnTargetType = Enemy_AI[AI_MovePatternNum].TurnTargetType;
                            if (TurnTargetType == TT_T01)
                            {
                                TurnTargetType = TT_T06;
                            }

                            // The target is set even when it is null.
                            SMC.mainTargetInfo.TargetChange(TargetShip);
                            IS.SC.MoveAI_Num = Enemy_AI[AI_MovePatternNum].Index.ToString();
                            // When TurnType is set, the table's turn target type is used with
                            // order T02. Otherwise the type is TT_T06 if a different orbit target
                            // is already set, else TT_T01, and the order is T02 while farther than
                            // orbitSpace from the target and T04 once within it.
                            if (Enemy_AI[AI_MovePatternNum].TurnType == true)
                            {
                                SMC.CheckObstacleTypeChange(TurnTargetType);
                                SMC.TurnOrderType(TurnOrder_T02, Enemy_AI[AI_MovePatternNum].TurnType);
                            }
                            else
                            {
                                if (SMC.orbitTarget != null && SMC.orbitTarget != TargetShip)
                                {
                                    TurnTargetType = TT_T06;
                                }
                                else
                                {
                                    TurnTargetType = TT_T01;
                                }
                                SMC.CheckObstacleTypeChange(TurnTargetType);

                                if (TargetShip != null && Vector3.Distance(transform.position, TargetShip.transform.position) > SMC.smoothMove.orbitSpace)
                                {
                                    SMC.TurnOrderType(TurnOrder_T02, Enemy_AI[AI_MovePatternNum].TurnType);
                                }
                                else
                                {
                                    SMC.TurnOrderType(TurnOrder_T04, Enemy_AI[AI_MovePatternNum].TurnType);
                                }
                            }
                    }
                    break;
                 
                // 도망
                case 10202:
                    // The destination is the target's position mirrored through this ship and
                    // scaled by 15: a target 10 units east gives a point 150 units west. With no
                    // target the previous destination is kept, but the move order is still issued.
                    if (Time.time >= AI_MovePatternTime)
                    {
                        AI_MovePatternTime = Time.time + Random.Range(Enemy_AI[AI_MovePatternNum].MinTargetTiming, Enemy_AI[AI_MovePatternNum].MaxTargetTiming);
                        SMC.smoothMove.orbitSpace = Random.Range(
                            Enemy_AI[AI_MovePatternNum].MinDistance, Enemy_AI[AI_MovePatternNum].MaxDistance
                            );

                        int CT_TargetType = Enemy_AI[AI_MovePatternNum].TargetType;
                        InShip_Status TargetShip = null;

                        TargetShip = AI_TargetChange(CT_TargetType, Vector3.zero, 0, 0);

                        int TurnTargetType = Enemy_AI[AI_MovePatternNum].TurnTargetType;
                        if (TurnTargetType == TT_T01)
                        {
                            TurnTargetType = TT_T06;
                        }

                        IS.SC.MoveAI_Num = Enemy_AI[AI_MovePatternNum].Index.ToString();
                        if (TargetShip != null)
                        {
                            SMC.mainTargetInfo.TargetChange(transform.position + ((transform.position - TargetShip.transform.position) * 15f));
                        }
                        SMC.TurnOrderType(TurnOrder_T02, Enemy_AI[AI_MovePatternNum].TurnType);
                    }
                    break;

                // 공격 미션
                case 11401:
                    // Re-plans once a second. It looks for the first mission object with a fixed
                    // name and converts this ship's position into that object's local space, which
                    // includes its scale. Inside the unit box (every axis within ±0.5) the ship is
                    // tagged Complete. The point is then clamped to ±0.4 and converted back, so
                    // the ship heads for the closest spot inside a slightly smaller box; local
                    // (0.9, 0, 0.1) becomes (0.4, 0, 0.1). If no anchor is found, the order is
                    // T03.
                    if (Time.time >= AI_MovePatternTime)  // 1초
                    {
                        AI_MovePatternTime = Time.time + 1f;
                        SMC.smoothMove.orbitSpace = 0;
                        SMC.CheckObstacleTypeChange(TT_T06);

                        Transform _LinkPoint = null;
                        for (int i = 0; i < LM.missionListData.Count; i++)
                        {
                            if (LM.missionListData[i].shipOBJ.name == "10502")
                            {
                                _LinkPoint = LM.missionListData[i].shipOBJ.transform;
                                break;
                            }
                        }

                        if (_LinkPoint != null)
                        {
                            Vector3 CV_Mouse = _LinkPoint.InverseTransformPoint(IS.transform.position);
                            Vector3 _Size = Vector3.one * 0.4f;


                            bool AreaCheck = true;

                            for (int i = 0; i < 3; i++)
                            {
                                if (Mathf.Abs(CV_Mouse[i]) > 0.5f)
                                {
                                    AreaCheck = false;
                                    break;
                                }
                            }

                            if (AreaCheck == true)
                            {
                                if (transform.CompareTag("Complete") == false)
                                {
                                    transform.tag = "Complete";
                                }
                            }

                            CV_Mouse = new Vector3(
                                    Mathf.Clamp(CV_Mouse.x, -_Size.x, _Size.x),
                                    Mathf.Clamp(CV_Mouse.y, -_Size.y, _Size.y),
                                    Mathf.Clamp(CV_Mouse.z, -_Size.z, _Size.z)
                                    );

                            CV_Mouse = _LinkPoint.TransformPoint(CV_Mouse);

                            SMC.mainTargetInfo.TargetChange(CV_Mouse);
                            SMC.TurnOrderType(TurnOrder_T02, Enemy_AI[AI_MovePatternNum].TurnType);
                        }
                        else
                        {
                            SMC.TurnOrderType(TurnOrder_T03, Enemy_AI[AI_MovePatternNum].TurnType);
                        }
                    }
                    break;

                // 방어 미션
                case 12001:
                    // Same anchor and box handling as the attack mission case, including the
                    // Complete tag, but the destination is pushed past the clamped point.
                    if (Time.time >= AI_MovePatternTime)  // 1초
                    {
                        AI_MovePatternTime = Time.time + 1f;
                        SMC.smoothMove.orbitSpace = 0;
                        SMC.CheckObstacleTypeChange(TT_T06);

                        Transform _LinkPoint = null;
                        for (int i = 0; i < LM.missionListData.Count; i++)
                        {
                            if (LM.missionListData[i].shipOBJ.name == "10502")
                            {
                                _LinkPoint = LM.missionListData[i].shipOBJ.transform;
                                break;
                            }
                        }

                        if (_LinkPoint != null)
                        {
                            Vector3 CV_Mouse = _LinkPoint.InverseTransformPoint(IS.transform.position);
                            Vector3 _Size = Vector3.one * 0.4f;


                            bool AreaCheck = true;

                            for (int i = 0; i < 3; i++)
                            {
                                if (Mathf.Abs(CV_Mouse[i]) > 0.5f)
                                {
                                    AreaCheck = false;
                                    break;
                                }
                            }

                            if (AreaCheck == true)
                            {
                                if (transform.CompareTag("Complete") == false)
                                {
                                    transform.tag = "Complete";
                                }
                            }

                            CV_Mouse = new Vector3(
                                    Mathf.Clamp(CV_Mouse.x, -_Size.x, _Size.x),
                                    Mathf.Clamp(CV_Mouse.y, -_Size.y, _Size.y),
                                    Mathf.Clamp(CV_Mouse.z, -_Size.z, _Size.z)
                                    );

                            CV_Mouse = _LinkPoint.TransformPoint(CV_Mouse);

                            // The push is 4 * max_Volume along the direction from this ship to the
                            // clamped point; max_Volume 5 moves the destination 20 units past it.
                            CV_Mouse += (CV_Mouse - transform.position).normalized * IS.max_Volume * 4;
                            SMC.mainTargetInfo.TargetChange(CV_Mouse);
                            SMC.TurnOrderType(TurnOrder_T02, Enemy_AI[AI_MovePatternNum].TurnType);
                        }
                        else
                        {
                            SMC.TurnOrderType(TurnOrder_T03, Enemy_AI[AI_MovePatternNum].TurnType);
                        }
                    }
                    break;

                // 정찰 미션
                case 12101:
                    // Once a second, the nearest mission object with any of three fixed names is
                    // chosen as the target, compared by squared distance, with 0 meaning nothing
                    // has been found yet. If none exists, the order is T03.
                    if (Time.time >= AI_MovePatternTime)  // 1초
                    {
                        AI_MovePatternTime = Time.time + 1f;
                        SMC.smoothMove.orbitSpace = 0;
                        SMC.CheckObstacleTypeChange(TT_T06);


                        InShip_Status TmpStatus = null;
                        float _TmpDis = 0;
                        Vector3 _TmpPos = Vector3.zero;

                        for (int i = 0; i < LM.missionListData.Count; i++)
                        {
                            if (LM.missionListData[i].shipOBJ.name == "060110101" || LM.missionListData[i].shipOBJ.name == "060110201" || LM.missionListData[i].shipOBJ.name == "060110301")
                            {
                                _TmpPos = LM.missionListData[i].shipOBJ.transform.position - IS.transform.position;

                                if (_TmpDis == 0)
                                {
                                    _TmpDis = _TmpPos.sqrMagnitude;
                                    TmpStatus = LM.missionListData[i].shipStatus;
                                }
                                else if (_TmpDis > _TmpPos.sqrMagnitude)
                                {
                                    _TmpDis = _TmpPos.sqrMagnitude;
                                    TmpStatus = LM.missionListData[i].shipStatus;
                                }
                                else
                                {

                                }
                            }
                        }

                        IS.SC.MoveAI_Num = Enemy_AI[AI_MovePatternNum].Index.ToString();
                        if (TmpStatus != null)
                        {
                            SMC.mainTargetInfo.TargetChange(TmpStatus);
                            SMC.CheckObstacleTypeChange(TT_T06);
                            SMC.TurnOrderType(TurnOrder_T02, Enemy_AI[AI_MovePatternNum].TurnType);
                        }
                        else
                        {
                            SMC.TurnOrderType(TurnOrder_T03, Enemy_AI[AI_MovePatternNum].TurnType);
                        }
                    }
                    break;
            }
            #endregion 
        }
    }

    /// <summary>
    /// AI 타겟 체인지
    /// </summary>
    /// <param name="targetType"></param>타겟 조건
    /// <param name="standardFwdVec">기준점 벡터</param>
    /// <param name="checkAngle">범위 안의 각도</param>
    public InShip_Status AI_TargetChange(int targetType, Vector3 standardFwdVec, float checkAngle, float checkDistance)
    {
        if (targetType == E_ST01)
        {
            targetType = E_ST04;
        }
        List<InShip_Status> TargetMergeListData = IS.LM.targetMergeListData;

        float targetDistance = checkDistance;
        float targetAngle = checkAngle * 0.5f;

        // A zero angle means no angle limit; the check also only runs when a forward vector is
        // given.
        if (targetAngle == 0)
            targetAngle = 180.0f;

        int targetNum = -1;

        List<InShip_Status> TargetFirstMove = new List<InShip_Status>();

        for (int i = 0; i < TargetMergeListData.Count; i++)
        {
            InShip_Status GetStatus = TargetMergeListData[i];


         

            if (IS.LM.TargetCheck(GetStatus, IS, targetType))
            {
                Vector3 distance = GetStatus.transform.position - transform.parent.position;
                {
                    if (standardFwdVec != Vector3.zero && Vector3.Angle(standardFwdVec, (distance)) > targetAngle)
                    {

                        continue;
                    }
                }

                if (targetDistance == 0)
                {
                    targetDistance = Vector3.Distance(transform.position, GetStatus.transform.position);
                    targetNum = i;
                }
                else
                {
                    // Surface distance, so a large ship whose hull is closer wins over a small
                    // ship whose centre is closer. Any candidate must beat the current best, which
                    // starts at checkDistance, to be kept.
                    float tmp = distance.magnitude - GetStatus.max_Volume;
                    if (tmp < targetDistance)
                    {
                        if (FirstCheck == false)
                        {
                            for(int j=0; j<TargetFirstMove.Count; j++)
                            {
                                if (TargetFirstMove[j] == TargetMergeListData[targetNum])
                                {
                                    TargetFirstMove.Insert(j, GetStatus);
                                }
                            }
                        }

                        targetDistance = tmp;
                        targetNum = i;
                    }
                }
            }
        }

        // With FirstCheck true, the last candidate that improved the distance is returned, or null
        // if none passed the filters.
        if (FirstCheck == false)
        {
            return TargetFirstMove[1];
        }
        else
        {
            if (targetNum >= 0)
            {
                return TargetMergeListData[targetNum];
            }
            else
            {
                return null;
            }
        }
    }
}
