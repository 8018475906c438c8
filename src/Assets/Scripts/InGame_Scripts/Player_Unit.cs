/*
 * Runs one player-side unit for a whole battle. Start loads its stats, weapons, accessory, supply
 * and skills from its save slot and wires up its UI. Update runs every frame: it expires shields,
 * handles death, refreshes the health and ammo UI and applies pending damage. While no UI panel
 * has input, it turns mouse drags into orders for the two turn slots in TurnBehaviour. Once the
 * game manager reports Ready, it runs slot 0 and then slot 1 through Move_Action, Attack_Action or
 * SupplyAction, calling each frame until it returns 0, and then does end-of-turn upkeep. Timer and
 * SupplyIns are shared by all actions, so only one action may be in progress at a time.
 */
using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// 인게임 상황에서 유닛이 가지는 기능들을 관리하는 클래스
/// </summary>
public class Player_Unit : MonoBehaviour
{
    /// <summary>
    /// Taken from the main camera in Start. It supplies the mouse raycast hit, the Ready, UICheck
    /// and SupplyCheck flags, the PU and EU unit lists, the obstacle checkers and the TurnEndUnit
    /// counter that this unit increments once per turn.
    /// </summary>
    private GameMng IngameMng;
    /// <summary>
    /// Found on the "UI Root" object in Start. This unit writes to its tray entry (indexed by
    /// SlotNum), the move, order, attack and supply frames, and the cancel buttons.
    /// </summary>
    private InGame_Button_Manager ButtonMng;

    #region 유닛 무기
    /// <summary>
    /// Start always assigns SubWeapon, either as a Pistol or as a SkanCircle_Weapon. MainWeapon
    /// stays null unless the slot-1 equip index matches a case in Start, which is why many paths
    /// null-check it.
    /// </summary>
    public Player_Weapon SubWeapon; //보조무기
    public Player_Weapon MainWeapon; //주무기
    #endregion

    #region 유닛 장비
    /// <summary>
    /// Start fills the equipment fields from the save slot's UnitEquip list: entry 2 is Accessory,
    /// entry 3 is Armor and entry 4 is Supply.
    /// </summary>
    public Equip Armor;
    public Equip Accessory;
    public Equip Supply;
    #endregion

    #region 유닛 상태
    /// <summary>
    /// Must be set before Start runs, because it indexes XmlSaveLoad.Game_Data.UnitInfo for every
    /// loaded value. Outside infinity mode, a death of a unit with a value below 3 raises the
    /// team-dead flag instead of decrementing PUCount.
    /// </summary>
    public int XmlSlotNum; //유닛 정보 슬롯
    /// <summary>
    /// Indexes ButtonMng.UnitTray. The tray entry's fillAmount, color and status icons mirror this
    /// unit's state.
    /// </summary>
    public int SlotNum; //슬롯 번호
    /// <summary>
    /// Start reads the characters at positions 4 and 5 to choose the weapon setup, and other code
    /// compares the whole string to fixed values, so it must be at least six characters long.
    /// </summary>
    public string Index; //인덱스
    //체력
    public int MaxHealth;
    /// <summary>
    /// Update treats a value of 0 or less as death on the next frame, and the death branch then
    /// pins it to 0.
    /// </summary>
    public int CurrentHealth;
    //방어막
    public int MaxShield;
    /// <summary>
    /// Incoming Damage is moved onto the shield first, and only the overflow reaches health. The
    /// health label shows health plus shield in gold while this is nonzero.
    /// </summary>
    public int CurrentShield;
    //이동속도
    public float MoveSpeed;
    /// <summary>
    /// The limit for one movement leg. A single drag can plan up to twice this distance, split
    /// across the two turn slots.
    /// </summary>
    public float MoveDistance;
    //기본 명중, 회피, 치명타 확률
    public int DefaultDamage;
    /// <summary>
    /// Fracture lowers this directly and adds the same rounded amount back when the effect ends, so
    /// it is not a fixed base value while fracture is active.
    /// </summary>
    public int DefaultDodge;
    /// <summary>
    /// Loaded from the save slot. This class only reads it during loading.
    /// </summary>
    public int DefaultCritical;
    //공포상태, 파열상태, 출혈상태
    public int PanicStatus;
    /// <summary>
    /// The fracture gauge; it uses the same trigger, clamp and half-max reset rules as the panic
    /// gauge.
    /// </summary>
    public int FractureStatus;
    /// <summary>
    /// The bleed gauge; it uses the same trigger, clamp and half-max reset rules as the panic
    /// gauge.
    /// </summary>
    public int BleedStatus;
    //각 상태 최대치
    public int PanicMaxStatus;
    /// <summary>
    /// Fracture threshold; the same rules apply as for PanicMaxStatus.
    /// </summary>
    public int FractureMaxStatus;
    /// <summary>
    /// Bleed threshold; the same rules apply as for PanicMaxStatus.
    /// </summary>
    public int BleedMaxStatus;
    //아이템 발동 확률(전역)
    public int ItemDrop;
    //보조무기 시야각, 명중, 회피 감소
    public float MainWeaponAngleDebuff;
    /// <summary>
    /// Sub-weapon counterpart of MainWeaponAngleDebuff; panic sets it to half of
    /// SubWeapon.CurrentAngle.
    /// </summary>
    public float SubWeaponAngleDebuff;
    /// <summary>
    /// Subtracted from MoveSpeed when Update recomputes Agent.speed each frame. Fracture sets it to
    /// half of the current agent speed.
    /// </summary>
    public float MoveSpeedDebuff;
    /// <summary>
    /// Added to MoveSpeed when Agent.speed is recomputed. The accessory effect "208" sets it at
    /// turn start.
    /// </summary>
    public float MoveSpeedBuff;
    /// <summary>
    /// The exact dodge amount fracture removed from DefaultDodge, kept so the same rounded amount
    /// can be added back.
    /// </summary>
    public float DodgeDebuff;
    //지속뎀
    public float DotDamage;
    #endregion

    #region 유닛 체크
    //공포상태, 파열상태, 출혈상태 턴 체크
    public int PanicCheck;
    /// <summary>
    /// Turn countdown for active fracture, with the same 2-turn cycle as PanicCheck.
    /// </summary>
    public int FractureCheck;
    /// <summary>
    /// Turn countdown for active bleed, with the same 2-turn cycle as PanicCheck.
    /// </summary>
    public int BleedCheck;
    //방어막 턴 체크
    public float ShieldItemCheck;

    //캐릭터 사망 체크     
    public bool Dead;
    //적 사망시 행동체크
    public bool KillEffect;

    /// <summary>
    /// Guards the once-per-turn increment of IngameMng.TurnEndUnit, both at the normal end of a
    /// turn and on death. While it is true, Update skips the action phase.
    /// </summary>
    public bool TurnEnd; //턴종료 체크
    #endregion


    #region 기타
    //GUI 이미지
    public GameObject UnitUI;

    //공격 방어가 동시에 발생하면 방어막 뎀만 닳음
    public int ShieldDamage;
    //적 유닛 공격시 데미지
    public int Damage;

    //사운드 이펙트
    public string DieSound;
    /// <summary>
    /// A sound key loaded from the save slot. It is played once at the start of each reload order,
    /// when Timer is still 0.
    /// </summary>
    public string ReloadSound;
    #endregion

    #region 유닛 UI 설정
    // 유닛 체력 및 총알 UI
    private UIProgressBar HealthSlider;
    /// <summary>
    /// Shows health, or health plus shield, over MaxHealth. NGUI color tags colour the first
    /// number.
    /// </summary>
    private UILabel HealthLabel;
    /// <summary>
    /// Shows the held weapon's magazine and reserve; which weapon is shown depends on SelectWeapon.
    /// </summary>
    private UILabel WeaponBulletLabel;

    //파열물
    private UISprite[] BreakStat = new UISprite[3]; //0은 공포, 1은 파열, 2는 출혈 상태 알림
    #endregion

    #region 유닛 행동
    //(턴) 종류
    public int[] TurnBehaviour = new int[2];

    #region 공격
    /// <summary>
    /// Start sets this from the unit's own Animator. Its GameObject's AudioSource is used for every
    /// sound this class plays.
    /// </summary>
    public Animator anim;   //유닛 애니메이션 관련 변수
    
    /// <summary>
    /// 공격설정 진행 상황을 의미    
    /// </summary>
    public bool AttackSettingCheck;
    /// <summary>
    /// 지정사격 설정 진행 상황을 의미    
    /// </summary>
    public bool AimingSettingCheck;
    /// <summary>
    /// 총알 사격중 상황을 의미    
    /// </summary>
    public bool BulletSettingCheck;
    /// <summary>
    /// 0번이 보조무기, 1번이 주무기 총알을 몇발 쐈는지 확인    
    /// </summary>
    public int[] AttackBullet = new int[2];
    /// <summary>
    /// 현재 선택된 무기 (0: 보조무기, 1: 주무기)    
    /// </summary>
    public int SelectWeapon; //인벤토리의 무기를 선택할시 적용
    /// <summary>
    /// 무기 공격 스크립트
    /// </summary>
    private WeaponAIM AimScript;
    /// <summary>
    /// 시간 체크하는 변수 
    /// </summary>
    public float Timer;
    /// <summary>
    /// 공격 사거리를 미리 보여주는 오브젝트
    /// </summary>
    public FOV2DVisionCone[] AttackArea = new FOV2DVisionCone[2];
    /// <summary>
    /// 공격 방향을 정하는 오브젝트
    /// </summary>
    public GameObject[] AttackObject = new GameObject[2];
    /// <summary>
    /// 지정사격의 타겟(GameObject)
    /// </summary>
    public Transform[] AimTarget = new Transform[2];
    /// <summary>
    /// 지정사격의 타겟(타겟 원형 오브젝트)
    /// </summary>
    public Transform[] AimingTarget_Circle = new Transform[2];
    /// <summary>
    /// [0] : 공격 턴에 주무기(1) or 보조무기(0)로 공격
    /// [1] : 방어 턴에 기본공격수행    
    /// </summary>
    public int[] AttackWeaponNum = new int[2];
    #endregion

    #region 이동
    /// <summary>
    /// 이동 방향을 정하는 오브젝트
    /// </summary>
    public GameObject[] MoveObject = new GameObject[2];
    /// <summary>
    /// 이동 가능한 부분 체크 Bool(맵)
    /// </summary>
    public bool MoveSettingCheck;

    /// <summary>
    /// 네비게이션 매쉬 에이전트
    /// </summary>
    public NavMeshAgent Agent;
    /// <summary>
    /// 이동 타겟 Vecter3
    /// </summary>
    public Vector3[] MoveTarget = new Vector3[2];
    /// <summary>
    /// 이동 방향 표시 라인 오브젝트
    /// </summary>
    public LineRenderer[] MoveLine = new LineRenderer[2];
    /// <summary>
    /// 이하 준비단계의 변수 배열 초기화    
    /// </summary>
    private Vector3[] TempVector = new Vector3[2];
    /// <summary>
    /// 두 번째 턴 이동 경로
    /// </summary>
    private Vector3[] T2_MovePath;
    /// <summary>
    /// 이동 시작 후 속도 체크
    /// </summary>
    private bool velocity_check;
    /// <summary>
    /// 이전 프레임 위치
    /// </summary>
    private Vector3 lastposition;
    #endregion

    #region 재장전
    /// <summary>
    /// 보조무기 총알 갯수
    /// </summary>
    public int SubWeaponReloadBullet;
    /// <summary>
    /// 주무기 총알 갯수
    /// </summary>
    public int MainWeaponReloadBullet;

    /// <summary>
    /// Switched off before the NavMeshAgent is enabled for a move and back on after arrival, so the
    /// unit is never both an agent and an obstacle. Its carving is off while orders run and on
    /// after the turn ends.
    /// </summary>
    public NavMeshObstacle Obstacle;

    public int[] ReloadBullet = new int[2];
    /// <summary>
    /// TurnBehaviour의 재장전 이닛
    /// </summary>
    public int[] TurnReloadWeapon = new int[2];

    #endregion

    #region 보급품 사용
    /// <summary>
    /// True while the player drags to place an area supply on the floor. The supply branch of
    /// Update handles it.
    /// </summary>
    public bool ActiveSupplySettingCheck;
    /// <summary>
    /// True while a unit-targeted supply waits for SupplyTarget to be filled. The order commits in
    /// the first frame a target is present.
    /// </summary>
    public bool TargetSupplySettingCheck;
    /// <summary>
    /// 잔여 사용 횟수
    /// </summary>
    public int RemainSupplyCount;

    //원형 이펙트
    public Transform[] SupplyTarget_Circle = new Transform[2];

    //범위 이펙트
    public GameObject[] SupplyObject = new GameObject[2];

    //보급품 대상 유닛
    public Transform[] SupplyTarget = new Transform[2];

    //보급품 위치 저장
    public Vector3[] SupplyVec3 = new Vector3[2];
    #endregion

    #endregion

    #region 스킬
    //스킬 스크립트
    private PlayerUnitSkill SkillScript;

    /// <summary>
    /// 피해량 감소
    /// </summary>
    public int DamageReduce;

    /// <summary>
    /// 피해량 증가
    /// </summary>
    public int DamageGain;

    /// <summary>
    /// 아이템 Damageto 영향
    /// </summary>
    public int ItemDamageBuff;

    /// <summary>
    /// 피해를 입힌 턴 체크
    /// </summary>
    public int DamageCount;

    /// <summary>
    /// 근접무기 피해
    /// </summary>
    public int MeleeWeaponDamageBuff;

    /// <summary>
    /// 치명타 적용 확률
    /// </summary>
    public int CriticalBuff;

    /// <summary>
    /// 회피 적용 확률
    /// </summary>
    public int DodgeBuff;

    /// <summary>
    /// 샷건 다중 발사
    /// </summary>
    public int ShotgunFireBuff;

    /// <summary>
    /// 재화 획득 적용
    /// </summary>
    public int GetGoldBuff;

    /// <summary>
    /// 의뢰서 포인트 획득 적용
    /// </summary>
    public int GetParticleBuff;

    /// <summary>
    /// 잔탄수 보정
    /// </summary>
    public float RemainMagazineBuff;

    /// <summary>
    /// 자동보충무기 변환 시간 보정
    /// </summary>
    public float NoBulletBuff;

    /// <summary>
    /// 유닛 살해 기록 관련
    /// </summary>
    public bool KillUnit;

    /// <summary>
    /// 명령 횟수 감소 관련
    /// </summary>
    public bool OrderDecrease;

    /// <summary>
    /// 스킬 발동 기록 체크
    /// </summary>
    private bool SpecialCheck;

    /// <summary>
    /// 설치 보급품 체크
    /// </summary>
    private bool SupplyIns;
    #endregion

    private void Footstep()
    {
    }

    /// <summary>
    /// Loads the unit from its save slot, builds weapon objects bound to the matching model bones
    /// and applies accessory effects. It then applies passive skills and caches tray icons. Weapon
    /// and magazine values are adjusted in a fixed order: weapon creation, then accessory
    /// percentages, then the passive-skill reserve bonus.
    /// </summary>
    void Start()
    {
        #region 기본값 할당
        // These lookups assume the main camera, "UI Root" and the listed components all exist.
        // Nothing below checks for null.
        IngameMng = Camera.main.GetComponent<GameMng>();
        ButtonMng = GameObject.Find("UI Root").GetComponent<InGame_Button_Manager>();
        anim = GetComponent<Animator>();
        AimScript = GetComponent<WeaponAIM>();
        Agent = GetComponent<NavMeshAgent>();
        Obstacle = GetComponent<NavMeshObstacle>();

        // MoveObject entries must be assigned before Start, because each one's child LineRenderer
        // draws the path of one turn slot.
        MoveLine[0] = MoveObject[0].GetComponentInChildren<LineRenderer>();
        MoveLine[1] = MoveObject[1].GetComponentInChildren<LineRenderer>();

        // Every stat below is copied out of the slot's UnitInfo entry, so later changes to these
        // fields do not write back to the save data.
        Index = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitIndex;
        MaxHealth = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitMaxHealth;
        CurrentHealth = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitCurrentHealth;
        CurrentShield = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitCurrentShield;
        // MoveSpeed keeps the base speed, and the agent starts at that same value. Update later
        // overwrites Agent.speed every frame with MoveSpeed plus buff minus debuff.
        Agent.speed = MoveSpeed = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitMoveSpeed;
        MoveDistance = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitMoveRange;

        DefaultDamage = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].DefaultDamage;
        DefaultDodge = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].DefaultDodge;
        DefaultCritical = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].DefaultCritical;

        PanicMaxStatus = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].PanicMaxStatus;
        PanicStatus = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].PanicStatus;
        FractureMaxStatus = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].FractureMaxStatus;
        FractureStatus = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].FractureStatus;
        BleedMaxStatus = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].BleedMaxStatus;
        BleedStatus = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].BleedStatus;

        ItemDrop = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].DefaultItemDrop;
        DieSound = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].DieSoundIndex;
        ReloadSound = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].ReloadSoundIndex;//effect 
        #endregion

        #region 기본 설정
        // 유닛 체력 UI 받아오기
        HealthSlider = UnitUI.transform.FindChild("HPSlider").GetComponent<UIProgressBar>();
        // Found by child name under UnitUI, so renaming these children in the prefab breaks Start.
        HealthLabel = UnitUI.transform.FindChild("HealthLabel").GetComponent<UILabel>();
        WeaponBulletLabel = UnitUI.transform.FindChild("BulletLabel").GetComponent<UILabel>();

        //플레어어 무기 장착 부분
        if (Index[4] == '1' && Index[5] != '2')
        {
            // When the fifth character of Index is '1' and the sixth is not '2', the pistol model
            // and its firing points are bound from the rig and a Pistol is built from equip slot
            // 0. Any other Index gets a SkanCircle_Weapon, with no model binding and no main
            // weapon.
            AimScript.SubWeaponObject = transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Pistol_01").gameObject;
            AimScript.SubWeaponLeft = AimScript.SubWeaponObject.transform.FindChild("PistolLeft");
            AimScript.SubWeaponRight = AimScript.SubWeaponObject.transform.FindChild("PistolRight");
            AimScript.SubWeaponDPosition = AimScript.SubWeaponObject.transform.parent.FindChild("Pistol_DPosition");
            AimScript.SubWeaponSPosition = AimScript.SubWeaponObject.transform.parent.FindChild("Pistol_SPosition");
            AimScript.SubWeaponEPosition = transform.FindChild("Bip002/Pistol_EPosition");
            AimScript.SubWeaponObject.SetActive(true);
            //무기 클래스 생성
            SubWeapon = new Pistol(XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitEquip[0],transform);
            // The end-point tween's duration is set to the weapon's BulletSpeed, so a larger value
            // gives a slower projectile travel animation.
            AimScript.SubWeaponEPosition.GetComponent<TweenPosition>().duration = SubWeapon.BulletSpeed;
            // Chooses the main weapon by the slot-1 equip index. Each case binds the model and its
            // Left, Right, D, S and E points, builds the weapon, calls WeaponChange, records the
            // magazine as the reload target and sets SelectWeapon to 1. An unmatched index leaves
            // MainWeapon null and SelectWeapon at 0.
            switch (XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitEquip[1].EquipIndex)
            {
                case "1000201":
                    // For "1000201", the shotgun is built everywhere except the level "10005101N".
                    // That level gets a Rifle built from equip "1000202" instead. The same level
                    // name also stops reloads from spending main-weapon reserve.
                    if (Application.loadedLevelName != "10005101N")
                    {
                        AimScript.MainWeaponObject = transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Shotgun_01").gameObject;
                        AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("ShotgunLeft");
                        AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("ShotgunRight");
                        AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Shotgun_DPosition");
                        AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Shotgun_SPosition");
                        AimScript.MainWeaponEPosition = transform.FindChild("Bip002/Shotgun_EPosition");
                        MainWeapon = new Shotgun(XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitEquip[1],transform);
                        AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().duration = MainWeapon.BulletSpeed;
                        // WeaponChange runs before Magazine is read. MainWeaponReloadBullet then
                        // holds the magazine size that later reloads refill to, computed as this
                        // value minus the current Magazine.
                        MainWeapon.WeaponChange(AimScript);
                        MainWeaponReloadBullet = MainWeapon.Magazine;
                        SelectWeapon = 1;
                    }
                    else
                    {
                        AimScript.MainWeaponObject = transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Rifle_01").gameObject;
                        AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("RifleLeft");
                        AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("RifleRight");
                        AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Rifle_DPosition");
                        AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Rifle_SPosition");
                        AimScript.MainWeaponEPosition = transform.FindChild("Bip002/Rifle_EPosition");
                        // A fresh Equip is built from a fixed index here instead of using the
                        // saved slot-1 entry, so this rifle's stats do not come from the save
                        // data.
                        MainWeapon = new Rifle(new Equip("1000202"), transform);
                        AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().duration = MainWeapon.BulletSpeed;
                        MainWeapon.WeaponChange(AimScript);
                        MainWeaponReloadBullet = MainWeapon.Magazine;
                        SelectWeapon = 1;
                    }
                    break;
                case "1000202":
                    AimScript.MainWeaponObject = transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Rifle_01").gameObject;
                    AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("RifleLeft");
                    AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("RifleRight");
                    AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Rifle_DPosition");
                    AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Rifle_SPosition");
                    AimScript.MainWeaponEPosition = transform.FindChild("Bip002/Rifle_EPosition");
                    MainWeapon = new Rifle(XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitEquip[1],transform);
                    AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().duration = MainWeapon.BulletSpeed;
                    MainWeapon.WeaponChange(AimScript);
                    MainWeaponReloadBullet = MainWeapon.Magazine;
                    SelectWeapon = 1;
                    break;
                case "1000203":
                    AimScript.MainWeaponObject = transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Minigun_02").gameObject;
                    AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("Minigun02Left");
                    AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("Minigun02Right");
                    AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Minigun_DPosition");
                    AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Minigun_SPosition");
                    AimScript.MainWeaponEPosition = transform.FindChild("Bip002/Minigun_EPosition");
                    MainWeapon = new Minigun(XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitEquip[1],transform);
                    AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().duration = MainWeapon.BulletSpeed;
                    MainWeapon.WeaponChange(AimScript);
                    MainWeaponReloadBullet = MainWeapon.Magazine;
                    SelectWeapon = 1;
                    break;
                case "1000216":
                    AimScript.MainWeaponObject = transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Railgun").gameObject;
                    AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("RailgunLeft");
                    AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("RailgunRight");
                    AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Railgun_DPosition");
                    AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Railgun_SPosition");
                    AimScript.MainWeaponEPosition = transform.FindChild("Bip002/Railgun_EPosition");
                    MainWeapon = new Minigun(XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitEquip[1], transform);
                    AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().duration = MainWeapon.BulletSpeed;
                    MainWeapon.WeaponChange(AimScript);
                    MainWeaponReloadBullet = MainWeapon.Magazine;
                    SelectWeapon = 1;
                    break;
                case "1000204":
                    AimScript.MainWeaponObject = transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Sniper_01").gameObject;
                    AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("SniperLeft");
                    AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("SniperRight");
                    AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("SniperRifle_DPosition");
                    AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("SniperRifle_SPosition");
                    AimScript.MainWeaponEPosition = transform.FindChild("Bip002/SniperRifle_EPosition");
                    MainWeapon = new Sniper_Rifle(XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitEquip[1],transform);
                    AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().duration = MainWeapon.BulletSpeed;
                    MainWeapon.WeaponChange(AimScript);
                    MainWeaponReloadBullet = MainWeapon.Magazine;
                    SelectWeapon = 1;
                    break;
                case "1000205":
                    AimScript.MainWeaponObject = transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/EMPgun_01").gameObject;
                    AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("EMPgunLeft");
                    AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("EMPgunRight");
                    AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Taser_DPosition");
                    AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Taser_SPosition");
                    AimScript.MainWeaponEPosition = transform.FindChild("Bip002/Taser_EPosition");
                    MainWeapon = new Taser(XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitEquip[1],transform);
                    AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().duration = MainWeapon.BulletSpeed;
                    MainWeapon.WeaponChange(AimScript);
                    MainWeaponReloadBullet = MainWeapon.Magazine;
                    SelectWeapon = 1;
                    break;
                case "1000213":
                    AimScript.MainWeaponObject = transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/MovingBreaker").gameObject;
                    AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("MBreakerLeft");
                    AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("MBreakerRight");
                    AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("MBreaker_DPosition");
                    AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("MBreaker_SPosition");
                    AimScript.MainWeaponEPosition = transform.FindChild("Bip002/MBreaker_EPosition");
                    MainWeapon = new MBreaker(XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitEquip[1],transform);
                    AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().duration = MainWeapon.BulletSpeed;
                    MainWeapon.WeaponChange(AimScript);
                    MainWeaponReloadBullet = MainWeapon.Magazine;
                    SelectWeapon = 1;
                    break;
                case "1000217":
                    AimScript.MainWeaponObject = transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/HommingLaser_01").gameObject;
                    AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("HommingLeft");
                    AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("HommingRight");
                    AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("HommingLaser_DPosition");
                    AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("HommingLaser_SPosition");
                    AimScript.MainWeaponEPosition = transform.FindChild("Bip002/HommingLaser_EPosition");
                    MainWeapon = new HommingLaser(XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitEquip[1],transform);
                    AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().duration = MainWeapon.BulletSpeed;
                    MainWeapon.WeaponChange(AimScript);
                    MainWeaponReloadBullet = MainWeapon.Magazine;
                    SelectWeapon = 1;
                    break;
                case "1000206":
                    AimScript.MainWeaponObject = transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/GrenadeLauncher_01").gameObject;
                    AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("GlauncherLeft");
                    AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("GlauncherRight");
                    AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("GL_DPosition");
                    AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("GL_SPosition");
                    AimScript.MainWeaponEPosition = transform.FindChild("Bip002/GL_EPosition");
                    MainWeapon = new Rocket(XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitEquip[1],transform);
                    AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().duration = MainWeapon.BulletSpeed;
                    MainWeapon.WeaponChange(AimScript);
                    MainWeaponReloadBullet = MainWeapon.Magazine;
                    SelectWeapon = 1;
                    break;
                case "1000207":
                    AimScript.MainWeaponObject = transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/LaserRifle_01").gameObject;
                    AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("BeamGunLeft");
                    AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("BeamGunRight");
                    AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Laser_DPosition");
                    AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Laser_SPosition");
                    AimScript.MainWeaponEPosition = transform.FindChild("Bip002/Laser_EPosition");
                    MainWeapon = new Laser(XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitEquip[1],transform);
                    AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().duration = MainWeapon.BulletSpeed;
                    MainWeapon.WeaponChange(AimScript);
                    MainWeaponReloadBullet = MainWeapon.Magazine;
                    SelectWeapon = 1;
                    break;
                case "1000208":
                    AimScript.MainWeaponObject = transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/FlameThrower_01").gameObject;
                    AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("FlamerLeft");
                    AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("FlamerRight");
                    AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Flame_DPosition");
                    AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Flame_SPosition");
                    AimScript.MainWeaponEPosition = transform.FindChild("Bip002/Flame_EPosition");
                    MainWeapon = new FlameThrower(XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitEquip[1],transform);
                    AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().duration = MainWeapon.BulletSpeed;
                    MainWeapon.WeaponChange(AimScript);
                    MainWeaponReloadBullet = MainWeapon.Magazine;
                    SelectWeapon = 1;
                    break;
                case "1000209":
                    AimScript.MainWeaponObject = transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Shield_01").gameObject;
                    AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("ShieldLeft");
                    AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("ShieldRight");
                    AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Shield_DPosition");
                    AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Shield_SPosition");
                    AimScript.MainWeaponEPosition = transform.FindChild("Bip002/Shield_EPosition");
                    // Unlike the other cases, no TweenPosition duration is set for this weapon.
                    MainWeapon = new Shield(XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitEquip[1],transform);
                    MainWeapon.WeaponChange(AimScript);
                    MainWeaponReloadBullet = MainWeapon.Magazine;
                    SelectWeapon = 1;
                    break;
                case "0":
                    if (MainWeapon != null)
                        MainWeapon.Index = "0";
                    break;
            }
        }
        else
            SubWeapon = new SkanCircle_Weapon(XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitEquip[0],transform);

        // Slot 2 of the save entry. A null EquipIndex means no accessory, and then both this loop
        // and the turn-start accessory switch are skipped.
        Accessory = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitEquip[2];
        if (Accessory.EquipIndex != null)
            for (int i = 0; i < 2; i++)
            {
                // Both basic-effect entries, 0 and 1, are applied here. The turn-start switch in
                // Update looks only at entry 1.
                switch (Accessory.EquipBasicEffect[i].Index)
                {
                    //액세서리 명중률 적용(현재)
                    case "101":
                        // Narrows the aim angle by a percentage, rounded to an int. Example:
                        // CurrentAngle 30 with Value 20 becomes 30 - round(6) = 24. The result is
                        // then clamped to MinAngle.
                        SubWeapon.CurrentAngle -= Mathf.RoundToInt(SubWeapon.CurrentAngle * Accessory.EquipBasicEffect[i].Value * 0.01f);
                        if (MainWeapon != null)
                            MainWeapon.CurrentAngle -= Mathf.RoundToInt(MainWeapon.CurrentAngle * Accessory.EquipBasicEffect[i].Value * 0.01f);
                        if (SubWeapon.CurrentAngle < SubWeapon.MinAngle)
                            SubWeapon.CurrentAngle = SubWeapon.MinAngle;
                        if (MainWeapon != null && MainWeapon.CurrentAngle < MainWeapon.MinAngle)
                            MainWeapon.CurrentAngle = MainWeapon.MinAngle;
                        break;
                    //피해 감소
                    case "206":
                        // Percentages add up. Update later removes round(Damage × DamageReduce ×
                        // 0.01) from each hit.
                        DamageReduce += Accessory.EquipBasicEffect[i].Value;
                        break;
                    //탄수 적용
                    case "209":
                        // Grows the loaded magazine by a percentage: 10 rounds with Value 50
                        // becomes 15. SubWeaponReloadBullet is captured after this loop, so the
                        // sub weapon's reload target includes the bonus. MainWeaponReloadBullet
                        // was recorded earlier in the weapon switch.
                        SubWeapon.Magazine += Mathf.RoundToInt(SubWeapon.Magazine * Accessory.EquipBasicEffect[i].Value * 0.01f);
                        if (MainWeapon != null)
                            MainWeapon.Magazine += Mathf.RoundToInt(MainWeapon.Magazine * Accessory.EquipBasicEffect[i].Value * 0.01f);
                        break;
                    //잔탄수 보정
                    case "211":
                        // Grows the reserve cap and sets the current reserve to the same number.
                        // Example: MaxMagazine 60 with Value 10 gives 66 for both.
                        SubWeapon.RemainMaxMagazine = SubWeapon.MaxMagazine += Mathf.RoundToInt(SubWeapon.MaxMagazine * Accessory.EquipBasicEffect[i].Value * 0.01f);
                        if (MainWeapon != null)
                            MainWeapon.RemainMaxMagazine = MainWeapon.MaxMagazine += Mathf.RoundToInt(MainWeapon.MaxMagazine * Accessory.EquipBasicEffect[i].Value * 0.01f);
                        break;
                    default:
                        break;
                }
            }

        //플레이어 갑옷, 보급품 할당 부분
        Armor = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitEquip[3];
        // Slot 4 is the supply. Its EquipUseCount seeds RemainSupplyCount, and each committed
        // supply order decrements that count.
        Supply = XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitEquip[4];

        // Read after the accessory loop, so a "209" magazine bonus is part of the sub weapon's
        // reload target.
        SubWeaponReloadBullet = SubWeapon.Magazine;
        RemainSupplyCount = Supply.EquipUseCount;
        #endregion

        #region 스킬 할당
        // The back-reference MPU is set before the passive skills are applied, and
        // RemainMagazineBuff is read only after that loop.
        SkillScript = GetComponent<PlayerUnitSkill>();
        SkillScript.MPU = this;
        for (int i = 0; i < XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitSkillList.Count; i++)
            SkillScript.PassiveSkillEffect(XmlSaveLoad.Game_Data.UnitInfo[XmlSlotNum].UnitSkillList[i]);
        // RemainMagazineBuff is a fraction, not a percent: MaxMagazine 60 with 0.2 becomes 72.
        // RemainMaxMagazine is not raised here, so the current reserve does not change.
        if (MainWeapon != null)
            MainWeapon.MaxMagazine += Mathf.RoundToInt(MainWeapon.MaxMagazine * RemainMagazineBuff);
        #endregion

        #region 파열 스킬 참조
        // 파열 능력 리모컨 참조
        BreakStat[0] = ButtonMng.UnitTray[SlotNum].transform.FindChild("PanicIcon").GetComponent<UISprite>();
        // Cached icons used by BreakUpdate and the turn-end countdown to light or gray each break
        // effect. Update's per-frame icon coloring finds the same children again by name.
        BreakStat[1] = ButtonMng.UnitTray[SlotNum].transform.FindChild("FractureIcon").GetComponent<UISprite>();
        BreakStat[2] = ButtonMng.UnitTray[SlotNum].transform.FindChild("BleedIcon").GetComponent<UISprite>(); 
        #endregion
    }

    /// <summary>
    /// Runs every frame in this order: shield expiry, death or UI and damage upkeep, order input,
    /// then order execution once IngameMng.Ready is true. Death disables the component, so the
    /// frame in which death is handled is the last one to run.
    /// </summary>
    void Update()
    {
        #region 유닛 기본 UI

        #region 보급품 효과
        // Counts down only during the action phase. ShieldItemCheck is decremented by frame time,
        // so TurnTiming values set by the shield supply work as seconds of Ready time here.
        if(IngameMng.Ready)
        {
            if (ShieldItemCheck > 0)
                ShieldItemCheck -= Time.deltaTime;
            // Fires when the timer overshoots below 0 or the shield has been used up. Shield and
            // max shield are zeroed and the shield particles stopped, which also repeats on each
            // Ready frame for a unit without a shield.
            if (ShieldItemCheck < 0 || CurrentShield <= 0)
            {
                foreach (ParticleSystem p in transform.FindChild("ElectricShield").GetComponentsInChildren<ParticleSystem>())
                    p.Stop();
                MaxShield = CurrentShield = 0;
                ShieldItemCheck = 0;
            }
        }
        #endregion

        //캐릭터 사망시
        if (CurrentHealth <= 0)
        {
            // The TurnEnd guard keeps a unit that dies mid-turn from being counted in TurnEndUnit
            // a second time.
            if (!TurnEnd)
            {
                IngameMng.TurnEndUnit++;
                TurnEnd = true;
            }
            // Clears every planned-order visual this unit owns: move markers and lines, attack
            // cones and aimed-shot circles and lines.
            ButtonMng.UnitTray[SlotNum].fillAmount = 0;
            MoveObject[0].SetActive(false);
            MoveObject[1].SetActive(false);
            MoveLine[0].SetVertexCount(0);
            MoveLine[1].SetVertexCount(0);
            AttackArea[0].gameObject.SetActive(false);
            AttackArea[1].gameObject.SetActive(false);
            AimingTarget_Circle[0].gameObject.SetActive(false);
            AimingTarget_Circle[1].gameObject.SetActive(false);
            AimingTarget_Circle[0].GetComponent<LineRenderer>().SetVertexCount(0);
            AimingTarget_Circle[1].GetComponent<LineRenderer>().SetVertexCount(0);
            // The unit's Index is used directly as the sprite name on the game-over frame's unit
            // icon.
            ButtonMng.ResultFrame.transform.FindChild("GameOverFrame/Unit/Icon").GetComponent<UISprite>().spriteName = Index;
            // Outside infinity mode, a death in save slots 0–2 flags a team death with this tray
            // slot. Any other death only lowers the living-unit count.
            if (!XmlSaveLoad.InfinityModeCheck && XmlSlotNum < 3)
            {
                IngameMng.ChindyTeamDeadCheck = true;
                IngameMng.ChindyTeamDeadNum = SlotNum;
            }
            else
                IngameMng.PUCount--;
            Ingame_Sound_Manager.Audio_Play(anim.gameObject.GetComponent<AudioSource>(), DieSound, XmlSaveLoad.Status_Data.EffectSoundVolume);
            // The collider is turned off here and again in the combined assignment below, so both
            // lines leave it disabled.
            GetComponent<Collider>().enabled = false;
            if (Index == "2000121")
                transform.FindChild("Skan_Circle_Body").GetComponent<TweenPosition>().enabled = false;
            // Drops the held weapon: its collider is enabled, its Rigidbody made non-kinematic and
            // it is unparented so physics lets it fall away from the body.
            if (SelectWeapon == 0 && Index != "2000121")
            {
                AimScript.SubWeaponObject.GetComponent<MeshCollider>().enabled = true;
                AimScript.SubWeaponObject.GetComponent<Rigidbody>().isKinematic = false;
                AimScript.SubWeaponObject.transform.parent = null;
            }
            else if (SelectWeapon == 1)
            {
                // Weapon "1000207" has its "Laser Particle" child switched off instead of having
                // its collider enabled. The Rigidbody release and unparenting apply to every main
                // weapon.
                if (MainWeapon.Index == "1000207")
                    AimScript.MainWeaponObject.transform.FindChild("Laser Particle").gameObject.SetActive(false);
                else
                    AimScript.MainWeaponObject.GetComponent<Collider>().enabled = true;
                AimScript.MainWeaponObject.GetComponent<Rigidbody>().isKinematic = false;
                AimScript.MainWeaponObject.transform.parent = null;
            }
            transform.FindChild("Shadow").gameObject.SetActive(false);
            UnitUI.SetActive(false);
            // Turns off the collider, obstacle, agent and aim script. Setting enabled to false
            // then stops Update itself, so this branch runs only once.
            GetComponent<Collider>().enabled = Obstacle.enabled = Agent.enabled = AimScript.enabled = false;
            Dead = true;
            CurrentHealth = 0;
            enabled = false;
        }
        else
        {
            //유닛 체력 UI 보이기
            float CHPtoMHP = (CurrentHealth / (float)MaxHealth);
            // Example: 45 of 150 gives 0.3 on both the slider and the tray fill.
            HealthSlider.value = CHPtoMHP;
            //턴버튼 연동
            ButtonMng.UnitTray[SlotNum].fillAmount = CHPtoMHP;
            // Strictly greater than 30 %. With 45 of 150 the threshold is 45, so the tray turns
            // red.
            if (CurrentHealth > (MaxHealth * 0.3f))
                ButtonMng.UnitTray[SlotNum].color = Color.white;
            else
                ButtonMng.UnitTray[SlotNum].color = Color.red;
            #region 파열 이펙트 표시
            // Each icon is white while its gauge is at or above its max and gray otherwise. The
            // lookups repeat by name every frame.
            if (PanicStatus >= PanicMaxStatus)
                ButtonMng.UnitTray[SlotNum].transform.FindChild("PanicIcon").GetComponent<UISprite>().color = Color.white;
            else
                ButtonMng.UnitTray[SlotNum].transform.FindChild("PanicIcon").GetComponent<UISprite>().color = Color.gray;

            if (FractureStatus >= FractureMaxStatus)
                ButtonMng.UnitTray[SlotNum].transform.FindChild("FractureIcon").GetComponent<UISprite>().color = Color.white;
            else
                ButtonMng.UnitTray[SlotNum].transform.FindChild("FractureIcon").GetComponent<UISprite>().color = Color.gray;

            if (BleedStatus >= BleedMaxStatus)
                ButtonMng.UnitTray[SlotNum].transform.FindChild("BleedIcon").GetComponent<UISprite>().color = Color.white;
            else
                ButtonMng.UnitTray[SlotNum].transform.FindChild("BleedIcon").GetComponent<UISprite>().color = Color.gray; 
            #endregion

            // Shield is shown added to health in gold. Health 80, shield 30 and max 100 gives
            // "[FFBF00]110[-] / 100".
            if (CurrentShield != 0)
                HealthLabel.text = "[FFBF00]" + (CurrentHealth + CurrentShield) + "[-] / " + MaxHealth;
            else
                HealthLabel.text = "[FFFFFF]" + CurrentHealth + "[-] / " + MaxHealth;


            // The sub weapon shows "-" in place of reserve, except for Index "2000121", which
            // shows SubWeapon.RemainMaxMagazine.
            if (SelectWeapon == 0)
            {
                //드론은 잔여 탄수 표시
                if (Index != "2000121")
                    WeaponBulletLabel.text = SubWeapon.Magazine + " / - ";
                else
                    WeaponBulletLabel.text = SubWeapon.Magazine + " / " + SubWeapon.RemainMaxMagazine;
            }
            else if (SelectWeapon == 1)
                WeaponBulletLabel.text = MainWeapon.Magazine + " / " + MainWeapon.RemainMaxMagazine;

            #region GUI 체력 및 이동속도 표시
            //기본 이속(MoveSpeed) = 기본 이속 + 아이템 효과
            //현재 이속(Agent.speed) = Agent에 할당 되는 이속            
            Agent.speed = MoveSpeed + MoveSpeedBuff - MoveSpeedDebuff;
            #endregion

            #region 데미지 처리
            #region 방어막 설정
            // Damage that arrives while a shield is up is moved into ShieldDamage. Example: shield
            // 20 and damage 50 leaves the shield at -30, so Damage becomes 30 and the shield 0.
            // The block below then applies the 30 to health in the same frame.
            if (CurrentShield > 0 && Damage > 0)
            {
                ShieldDamage = Damage;
                Damage = 0;
            }
            if (ShieldDamage > 0)
            {
                CurrentShield -= ShieldDamage;
                ShieldDamage = 0;
                if (CurrentShield <= 0)
                {
                    Damage += Mathf.Abs(CurrentShield);
                    CurrentShield = 0;
                }
                // DamageCount rises once for the shield hit and again if any overflow reaches
                // health, so one hit can count twice.
                DamageCount++;
            }
            #endregion

            // Applies whatever is in Damage. Other code and the bleed tick at turn end fill that
            // field, and it is reset to 0 once used.
            if (Damage > 0)
            {
                DamageCount++;
                if (DamageReduce != 0)
                    Damage = Damage - Mathf.RoundToInt(Damage * DamageReduce * 0.01f);
                // DamageGain adds up health damage taken after reduction. The accessory effects
                // "204", "208" and "212" consume it at the next turn start and reset it.
                DamageGain += Damage;
                UnitUI.GetComponent<HUDText>().Add("-" + Damage, Color.red, 0);
                // A lethal hit switches every child Rigidbody to physics and disables the collider
                // and Animator before health drops. The death branch then finishes cleanup on the
                // next frame.
                if (CurrentHealth <= Damage)
                {
                    Component[] c = GetComponentsInChildren(typeof(Rigidbody));
                    foreach (Rigidbody rig in c)
                    {
                        rig.isKinematic = false;
                    }
                    GetComponent<Collider>().enabled = false;
                    GetComponent<Animator>().enabled = false;
                }
                CurrentHealth -= Damage;
                Damage = 0;
            }
            #endregion
        }
        #endregion

        #region 이동 설정
        // Input is read only when no UI panel holds it. The setting modes are exclusive, checked
        // in order: move, directional attack, aimed shot, area supply, then targeted supply.
        if (!IngameMng.UICheck)
        {
            if (MoveSettingCheck)
            {
                // Hover preview for the obstacle checkers. With MoveDistance 10, a cursor 6 away
                // puts checker 0 on it and parks checker 1 at y 100. At 15 away, checker 0 sits 10
                // along the line and checker 1 on the cursor. At 25 away, both sit 10 apart along
                // the line, 10 and 20 out.
                float distance = Vector3.Distance(IngameMng.hit.point, transform.position);
                if (distance < MoveDistance)
                {
                    IngameMng.Obstacle_Checker[0].position = IngameMng.hit.point;
                    IngameMng.Obstacle_Checker[1].position = new Vector3(0, 100, 0);
                }
                else if (distance < MoveDistance * 2)
                {
                    IngameMng.Obstacle_Checker[0].position = transform.position + Vector3.Normalize(IngameMng.hit.point - transform.position) * MoveDistance;
                    IngameMng.Obstacle_Checker[1].position = IngameMng.hit.point;
                }
                else
                {
                    IngameMng.Obstacle_Checker[0].position = transform.position + Vector3.Normalize(IngameMng.hit.point - transform.position) * MoveDistance;
                    IngameMng.Obstacle_Checker[1].position = IngameMng.Obstacle_Checker[0].position + Vector3.Normalize(IngameMng.hit.point - IngameMng.Obstacle_Checker[0].position) * MoveDistance;
                }
                // While the button is held on an object named "floor", the leg end points in
                // TempVector are updated. An endpoint flagged blocked by IngameMng.Obstacle_Check
                // keeps its last unblocked value.
                if (Input.GetMouseButton(0) && IngameMng.hit.transform != null && IngameMng.hit.transform.name == "floor")
                {
                    ButtonMng.MoveFrame.transform.FindChild("CancelButton").GetComponent<Collider>().enabled = false;
                    if (distance < MoveDistance)
                    {
                        // When slot 0 already holds an aimed shot (2), only the second leg is
                        // planned, starting from the current position.
                        if (TurnBehaviour[0] == 2)
                        {
                            if (!IngameMng.Obstacle_Check[1])
                                TempVector[1] = IngameMng.hit.point;
                        }
                        else
                        {
                            // A short drag plans a single leg, so any earlier second leg is erased
                            // and its cancel button is set back to the "Alpha" sprite.
                            TempVector[1] = Vector3.zero;
                            MoveLine[1].SetVertexCount(0);
                            MoveObject[1].transform.position = new Vector3(0, 100, 0);
                            ButtonMng.OrderCancelButton[1].GetComponent<UISprite>().spriteName = "Alpha";
                            if(!IngameMng.Obstacle_Check[0])
                                TempVector[0] = IngameMng.hit.point;
                        }
                    }
                    else if (distance < MoveDistance * 2)
                    {
                        if (TurnBehaviour[0] == 2)
                        {
                            if (!IngameMng.Obstacle_Check[1])
                                TempVector[1] = transform.position + Vector3.Normalize(IngameMng.hit.point - transform.position) * MoveDistance;
                        }
                        else
                        {
                            if(!IngameMng.Obstacle_Check[0])
                                TempVector[0] = transform.position + Vector3.Normalize(IngameMng.hit.point - transform.position) * MoveDistance;

                            if (!IngameMng.Obstacle_Check[1])
                            {
                                // The second leg is capped at MoveDistance from the first leg's
                                // end point rather than from the unit.
                                if (Vector3.Distance(TempVector[0], IngameMng.hit.point) <= MoveDistance)
                                    TempVector[1] = IngameMng.hit.point;
                                else
                                    TempVector[1] = TempVector[0] + Vector3.Normalize(IngameMng.hit.point - TempVector[0]) * MoveDistance;
                            }
                        }
                    }
                    else
                    {
                        if(!IngameMng.Obstacle_Check[0])
                            TempVector[0] = transform.position + Vector3.Normalize(IngameMng.hit.point - transform.position) * MoveDistance;
                        
                        if(!IngameMng.Obstacle_Check[1])
                            TempVector[1] = TempVector[0] + Vector3.Normalize(IngameMng.hit.point - TempVector[0]) * MoveDistance;
                    }
                    // Sequence 1 plans both legs while slot 0 is free. Sequence 2 replans only the
                    // second leg once slot 0 holds another order.
                    if (TurnBehaviour[0] == 0)
                        Move_Setting(1, ButtonMng.OrderCancelButton[0], ButtonMng.OrderCancelButton[1], TempVector[0], TempVector[1]);
                    else if (TurnBehaviour[1] == 0)
                        Move_Setting(2, ButtonMng.OrderCancelButton[0], ButtonMng.OrderCancelButton[1], TempVector[0], TempVector[1]);
                }
                // On release, slot 1 is checked before slot 0. Both can be committed in the same
                // release when both targets exist. A committed slot becomes 3 (move), the move UI
                // closes and the unit's order UI is refreshed.
                if (Input.GetMouseButtonUp(0))
                {
                    if (TurnBehaviour[1] == 0 && MoveTarget[1] != Vector3.zero)
                    {
                        ButtonMng.MoveFrame.transform.FindChild("CancelButton").GetComponent<Collider>().enabled = true;
                        IngameMng.CameraMovingCheck = true;
                        ButtonMng.MoveArea[0].gameObject.SetActive(false);
                        ButtonMng.MoveArea[1].gameObject.SetActive(false);
                        ButtonMng.OrderCancelButton[1].GetComponent<UISprite>().spriteName = "40_Ingame_Move_Icon";
                        ButtonMng.OrderCancelButton[1].parent.FindChild("PlusIcon").gameObject.SetActive(false);
                        ButtonMng.MoveFrame.SetActive(false);
                        TurnBehaviour[1] = 3;
                        MoveSettingCheck = false;
                        IngameMng.ClickUISetting(IngameMng.SelectUnitNum);
                        TempVector[0] = TempVector[1] = Vector3.zero;
                    }
                    if (TurnBehaviour[0] == 0 && MoveTarget[0] != Vector3.zero)
                    {
                        ButtonMng.MoveFrame.transform.FindChild("CancelButton").GetComponent<Collider>().enabled = true;
                        IngameMng.CameraMovingCheck = true;
                        ButtonMng.MoveArea[0].gameObject.SetActive(false);
                        ButtonMng.MoveArea[1].gameObject.SetActive(false);
                        ButtonMng.OrderCancelButton[0].GetComponent<UISprite>().spriteName = "40_Ingame_Move_Icon";
                        ButtonMng.OrderCancelButton[0].parent.FindChild("PlusIcon").gameObject.SetActive(false);
                        ButtonMng.MoveFrame.SetActive(false);
                        TurnBehaviour[0] = 3;
                        MoveSettingCheck = false;
                        IngameMng.ClickUISetting(IngameMng.SelectUnitNum);
                        TempVector[0] = TempVector[1] = Vector3.zero;
                    }
                }
            }
            #endregion

            #region 공격 설정
            else if (AttackSettingCheck)
            {
                // While the button is held on the floor, the cone preview turns toward the cursor
                // for the first free slot.
                if (Input.GetMouseButton(0) && IngameMng.hit.transform.name == "floor")
                {
                    if (TurnBehaviour[0] == 0)
                    {
                        // For Index with '2' in position six, or main weapon "1000214", the cone's
                        // angle equals the magazine count. For slot 1 it is reduced by the rounds
                        // allotted to slot 0: magazine 30 with AttackBullet[0] 12 gives 18.
                        if (Index[5] == '2')
                            AttackArea[0].eyes.fovAngle = SubWeapon.Magazine;
                        else if (SelectWeapon == 1 && MainWeapon != null && MainWeapon.Index == "1000214")
                            AttackArea[0].eyes.fovAngle = MainWeapon.Magazine;
                        AttackArea[0].UpdateArea();
                        AttackArea[0].gameObject.SetActive(true);
                        Attack_Setting(1);
                    }
                    else if (TurnBehaviour[1] == 0)
                    {
                        if (Index[5] == '2')
                            AttackArea[1].eyes.fovAngle = SubWeapon.Magazine - AttackBullet[0];
                        else if (SelectWeapon == 1 && MainWeapon != null && MainWeapon.Index == "1000214")
                            AttackArea[1].eyes.fovAngle = MainWeapon.Magazine - AttackBullet[0];
                        AttackArea[1].UpdateArea();
                        AttackArea[1].gameObject.SetActive(true);
                        Attack_Setting(2);
                    }
                }
                // A rotation of exactly identity means "no direction chosen". Attack_Action
                // restores it after firing. On release the mode moves on to bullet setting and
                // shows the attack frame.
                if (Input.GetMouseButtonUp(0))
                {
                    if (TurnBehaviour[1] == 0 && AttackObject[1].transform.rotation != Quaternion.identity)
                    {
                        AttackSettingCheck = false;
                        BulletSettingCheck = true;
                        IngameMng.CameraMovingCheck = true;
                        ButtonMng.OrderFrame.transform.FindChild("SubWeaponButton").gameObject.SetActive(false);
                        ButtonMng.OrderFrame.transform.FindChild("MainWeaponButton").gameObject.SetActive(false);
                        ButtonMng.AttackDirectionFrame.SetActive(false);
                        ButtonMng.AttackFrame.SetActive(true);
                        ButtonMng.OrderFrame.SetActive(false);
                    }
                    else if (TurnBehaviour[0] == 0 && AttackObject[0].transform.rotation != Quaternion.identity)
                    {
                        AttackSettingCheck = false;
                        BulletSettingCheck = true;
                        IngameMng.CameraMovingCheck = true;
                        ButtonMng.OrderFrame.transform.FindChild("SubWeaponButton").gameObject.SetActive(false);
                        ButtonMng.OrderFrame.transform.FindChild("MainWeaponButton").gameObject.SetActive(false);
                        ButtonMng.AttackDirectionFrame.SetActive(false);
                        ButtonMng.AttackFrame.SetActive(true);
                        ButtonMng.OrderFrame.SetActive(false);
                    }
                }
            }
            #endregion

            #region 지정사격 설정
            else if (AimingSettingCheck)
            {
                // The range comes from the selected weapon's Distance. If slot 0 is a planned
                // move, range is measured from its end point.
                int AttackDistance = 0;
                if (SelectWeapon == 0)
                    AttackDistance = SubWeapon.Distance;
                else if (SelectWeapon == 1)
                    AttackDistance = MainWeapon.Distance;
                Vector3 Pos = Vector3.zero;
                if (MoveTarget[0] != Vector3.zero)
                    Pos = MoveTarget[0];
                else
                    Pos = transform.position;
                // Only a click on an enemy's root, within range, sets a target. A dead enemy
                // returns from Update at once, which also skips this frame's order execution.
                if (Input.GetMouseButtonDown(0) && IngameMng.hit.transform.root.tag == "Enemy" && Vector3.Distance(Pos, IngameMng.hit.transform.root.position) < AttackDistance)
                {
                    if (IngameMng.hit.transform.root.GetComponent<Enemy_Unit>().Dead)
                        return;
                    if (TurnBehaviour[0] == 0)
                    {
                        AimTarget[0] = IngameMng.hit.transform.root;
                        AimingTarget_Circle[0].position = IngameMng.hit.transform.root.position;
                        LineRenderer lr1 = AimingTarget_Circle[0].GetComponent<LineRenderer>();
                        lr1.SetVertexCount(2);
                        lr1.SetPosition(0, transform.position);
                        lr1.SetPosition(1, IngameMng.hit.transform.root.position);
                    }
                    else if (TurnBehaviour[1] == 0)
                    {
                        AimTarget[1] = IngameMng.hit.transform.root;
                        // If slot 0 is a move (3), the aim line for slot 1 starts at the move's
                        // end point so the preview matches where the shot will be taken.
                        if (TurnBehaviour[0] == 3)
                        {
                            AimingTarget_Circle[1].position = IngameMng.hit.transform.root.position;
                            LineRenderer lr2 = AimingTarget_Circle[1].GetComponent<LineRenderer>();
                            lr2.SetVertexCount(2);
                            lr2.SetPosition(0, MoveTarget[0]);
                            lr2.SetPosition(1, IngameMng.hit.transform.root.position);
                        }
                        else
                        {
                            AimingTarget_Circle[1].position = IngameMng.hit.transform.root.position;
                            LineRenderer lr2 = AimingTarget_Circle[1].GetComponent<LineRenderer>();
                            lr2.SetVertexCount(2);
                            lr2.SetPosition(0, transform.position);
                            lr2.SetPosition(1, IngameMng.hit.transform.root.position);
                        }
                    }
                }
                if (Input.GetMouseButtonUp(0))
                {
                    // Releasing with a target moves on to bullet setting and hides the "TargetObj"
                    // marker on every enemy in EU.
                    if (TurnBehaviour[1] == 0 && AimTarget[1] != null)
                    {
                        AimingSettingCheck = false;
                        BulletSettingCheck = true;
                        IngameMng.CameraMovingCheck = true;
                        ButtonMng.OrderFrame.transform.FindChild("SubWeaponButton").gameObject.SetActive(false);
                        ButtonMng.OrderFrame.transform.FindChild("MainWeaponButton").gameObject.SetActive(false);
                        ButtonMng.AttackTargetFrame.SetActive(false);
                        ButtonMng.AttackFrame.SetActive(true);
                        ButtonMng.OrderFrame.SetActive(false);
                        for (int i = 0; i < IngameMng.EU.Count; i++)
                            IngameMng.EU[i].transform.FindChild("TargetObj").gameObject.SetActive(false);
                    }
                    else if (TurnBehaviour[0] == 0 && AimTarget[0] != null)
                    {
                        AimingSettingCheck = false;
                        BulletSettingCheck = true;
                        IngameMng.CameraMovingCheck = true;
                        ButtonMng.OrderFrame.transform.FindChild("SubWeaponButton").gameObject.SetActive(false);
                        ButtonMng.OrderFrame.transform.FindChild("MainWeaponButton").gameObject.SetActive(false);
                        ButtonMng.AttackTargetFrame.SetActive(false);
                        ButtonMng.AttackFrame.SetActive(true);
                        ButtonMng.OrderFrame.SetActive(false);
                        for (int i = 0; i < IngameMng.EU.Count; i++)
                            IngameMng.EU[i].transform.FindChild("TargetObj").gameObject.SetActive(false);
                    }
                }
            }
            #endregion

            #region 보급품 사용
            else if (ActiveSupplySettingCheck)
            {
                // Places the supply at the cursor, clamped to EquipDistance from the origin.
                // Example: EquipDistance 8 and a cursor 12 away puts it 8 along the line. Slot 1
                // measures from MoveTarget[0] when a move is planned.
                if (Input.GetMouseButton(0) && IngameMng.hit.transform.name == "floor")
                {
                    if (TurnBehaviour[0] == 0)
                    {
                        if (Vector3.Distance(IngameMng.hit.point, transform.position) < Supply.EquipDistance)
                            ButtonMng.SupplyCollider.transform.position = IngameMng.hit.point;
                        else
                            ButtonMng.SupplyCollider.transform.position = transform.position + Vector3.Normalize(IngameMng.hit.point - transform.position) * Supply.EquipDistance;
                        // While IngameMng.SupplyCheck is true, the stored position is left
                        // unchanged.
                        if (!IngameMng.SupplyCheck)
                            SupplyVec3[0] = ButtonMng.SupplyCollider.position;
                    }
                    else
                    {
                        if (MoveTarget[0] != Vector3.zero)
                        {
                            if (Vector3.Distance(IngameMng.hit.point, MoveTarget[0]) < Supply.EquipDistance)
                                ButtonMng.SupplyCollider.transform.position = IngameMng.hit.point;
                            else
                                ButtonMng.SupplyCollider.transform.position = MoveTarget[0] + Vector3.Normalize(IngameMng.hit.point - MoveTarget[0]) * Supply.EquipDistance;
                        }
                        else
                        {
                            if (Vector3.Distance(IngameMng.hit.point, transform.position) < Supply.EquipDistance)
                                ButtonMng.SupplyCollider.transform.position = IngameMng.hit.point;
                            else
                                ButtonMng.SupplyCollider.transform.position = transform.position + Vector3.Normalize(IngameMng.hit.point - transform.position) * Supply.EquipDistance;
                        }
                        if (!IngameMng.SupplyCheck)
                            SupplyVec3[1] = ButtonMng.SupplyCollider.position;
                    }
                    // The preview uses slot 1's position first. Its scale is twice the explosion
                    // radius so the disc matches the blast, except supply "1000509", which always
                    // uses 6 by 6.
                    if (SupplyVec3[1] != Vector3.zero)
                    {
                        SupplyObject[1].transform.position = SupplyVec3[1];
                        SupplyObject[1].SetActive(true);
                        if (Supply.EquipIndex == "1000509")
                            SupplyObject[1].transform.localScale = new Vector3(6, 6, 1);
                        else
                            SupplyObject[1].transform.localScale = new Vector3(Supply.EquipExplosionDistance * 2, Supply.EquipExplosionDistance * 2, 0);
                    }
                    else if (SupplyVec3[0] != Vector3.zero)
                    {
                        SupplyObject[0].transform.position = SupplyVec3[0];
                        SupplyObject[0].SetActive(true);
                        if (Supply.EquipIndex == "1000509")
                            SupplyObject[0].transform.localScale = new Vector3(6, 6, 1);
                        else
                            SupplyObject[0].transform.localScale = new Vector3(Supply.EquipExplosionDistance * 2, Supply.EquipExplosionDistance * 2, 0);
                    }
                }
                if (Input.GetMouseButtonUp(0))
                {
                    // Commits the supply as code 5 and spends one use right away. Slot 1 is
                    // checked first, so a slot-0 order is committed only when slot 1 has no stored
                    // position.
                    if (TurnBehaviour[1] == 0 && SupplyVec3[1] != Vector3.zero)
                    {
                        IngameMng.CameraMovingCheck = true;
                        TurnBehaviour[1] = 5;
                        RemainSupplyCount--;
                        IngameMng.ClickUISetting(IngameMng.SelectUnitNum);
                        ActiveSupplySettingCheck = false;
                        ButtonMng.SupplyArea.gameObject.SetActive(false);
                        ButtonMng.transform.FindChild("02_ActionBar/ActiveTargetFrame").gameObject.SetActive(false);
                    }
                    else if (TurnBehaviour[0] == 0 && SupplyVec3[0] != Vector3.zero)
                    {
                        IngameMng.CameraMovingCheck = true;
                        TurnBehaviour[0] = 5;
                        RemainSupplyCount--;
                        IngameMng.ClickUISetting(IngameMng.SelectUnitNum);
                        ActiveSupplySettingCheck = false;
                        ButtonMng.SupplyArea.gameObject.SetActive(false);
                        ButtonMng.transform.FindChild("02_ActionBar/ActiveTargetFrame").gameObject.SetActive(false);
                    }
                }
            }
            else if (TargetSupplySettingCheck)
            {
                // No release is needed here: the order commits in the first frame a target unit is
                // present. The line is drawn from the current position and the "Target" markers on
                // all PU units are hidden.
                if (TurnBehaviour[1] == 0 && SupplyTarget[1] != null)
                {
                    SupplyTarget_Circle[1].position = SupplyTarget[1].position;
                    LineRenderer lr2 = SupplyTarget_Circle[1].GetComponent<LineRenderer>();
                    lr2.SetVertexCount(2);
                    lr2.SetPosition(0, transform.position);
                    lr2.SetPosition(1, SupplyTarget[1].position);
                    for (int i = 0; i < IngameMng.PU.Count; ++i)
                        IngameMng.PU[i].transform.FindChild("Target").gameObject.SetActive(false);
                    IngameMng.CameraMovingCheck = true;
                    TurnBehaviour[1] = 5;
                    RemainSupplyCount--;
                    IngameMng.ClickUISetting(IngameMng.SelectUnitNum);
                    TargetSupplySettingCheck = false;
                    ButtonMng.SupplyArea.gameObject.SetActive(false);
                    ButtonMng.transform.FindChild("02_ActionBar/SupplyTargetFrame").gameObject.SetActive(false);
                }
                else if (TurnBehaviour[0] == 0 && SupplyTarget[0] != null)
                {
                    SupplyTarget_Circle[0].position = SupplyTarget[0].position;
                    LineRenderer lr2 = SupplyTarget_Circle[0].GetComponent<LineRenderer>();
                    lr2.SetVertexCount(2);
                    lr2.SetPosition(0, transform.position);
                    lr2.SetPosition(1, SupplyTarget[0].position);
                    for (int i = 0; i < IngameMng.PU.Count; ++i)
                        IngameMng.PU[i].transform.FindChild("Target").gameObject.SetActive(false);
                    IngameMng.CameraMovingCheck = true;
                    TurnBehaviour[0] = 5;
                    RemainSupplyCount--;
                    IngameMng.ClickUISetting(IngameMng.SelectUnitNum);
                    TargetSupplySettingCheck = false;
                    ButtonMng.SupplyArea.gameObject.SetActive(false);
                    ButtonMng.transform.FindChild("02_ActionBar/SupplyTargetFrame").gameObject.SetActive(false);
                }
            } 
            #endregion
        }

        #region 유닛행동
        // Action phase: runs only while the manager is Ready and until this unit reaches its turn
        // end.
        if (IngameMng.Ready && !TurnEnd)
        {
            #region 스킬 1회 발동
            // SpecialCheck makes active skills and the accessory's turn-start effect apply once
            // per turn. It is cleared again in the turn-end block.
            if (!SpecialCheck)
            {
                #region 액티브
                for (int i = 0; i < SkillScript.UnitSkillList.Count; ++i)
                    SkillScript.ActiveSkillApply(SkillScript.UnitSkillList[i]);
                #endregion

                #region 액세서리
                if (Accessory.EquipIndex != null)
                {
                    // Only basic effect 1 has a turn-start action. Effect 0 is applied only in
                    // Start.
                    switch (Accessory.EquipBasicEffect[1].Index)
                    {
                        //액세서리 시작시 최대체력의 퍼센트-회복 적용
                        case "201":
                            Ingame_Sound_Manager.Audio_Play(anim.gameObject.GetComponent<AudioSource>(), Accessory.FireOnSound, XmlSaveLoad.Status_Data.EffectSoundVolume);
                            foreach (ParticleSystem p in transform.FindChild("TurnHeal").GetComponentsInChildren<ParticleSystem>())
                                p.Play();
                            // Heals a percent of MaxHealth: max 200 with Value 10 gives 20. If
                            // that overshoots, the HUD shows only the gap to max and health is set
                            // to max.
                            int HealPoint= Mathf.RoundToInt(MaxHealth * Accessory.EquipBasicEffect[1].Value * 0.01f);
                            if (CurrentHealth + HealPoint > MaxHealth)
                            {
                                UnitUI.transform.FindChild("StatusHud").GetComponent<HUDText>().Add("+ " + (MaxHealth - CurrentHealth).ToString(), Color.green, 0);
                                CurrentHealth = MaxHealth;
                            }
                            else
                            {
                                UnitUI.transform.FindChild("StatusHud").GetComponent<HUDText>().Add("+ " + HealPoint.ToString(), Color.green, 0);
                                CurrentHealth += HealPoint;
                            }
                            if (CurrentHealth > MaxHealth)
                                CurrentHealth = MaxHealth;
                            break;
                        //가한 피해 퍼센테이지 회복
                        case "204":
                            foreach (ParticleSystem p in transform.FindChild("TurnHeal").GetComponentsInChildren<ParticleSystem>())
                                p.Play();                            
                            // Heals a percent of the damage taken since it was last consumed: 50
                            // with Value 20 gives 10. The accumulator is then cleared.
                            HealPoint = Mathf.RoundToInt(DamageGain * Accessory.EquipBasicEffect[1].Value * 0.01f);
                            if (CurrentHealth + HealPoint > MaxHealth)
                            {
                                UnitUI.transform.FindChild("StatusHud").GetComponent<HUDText>().Add("+ " + (MaxHealth - CurrentHealth).ToString(), Color.green, 0);
                                CurrentHealth = MaxHealth;
                            }
                            else
                            {
                                UnitUI.transform.FindChild("StatusHud").GetComponent<HUDText>().Add("+ " + HealPoint.ToString(), Color.green, 0);
                                CurrentHealth += HealPoint;
                            }
                            DamageGain = 0;
                            break;
                        //사거리 이내 아군 유닛 퍼센테이지 회복
                        case "205":
                            // Every unit in PU within the effect's Distance is healed, this unit
                            // included since its distance is 0. The heal is a percent of each
                            // target's current health: 80 with Value 10 gives 8.
                            for (int i = 0; i < IngameMng.PU.Count; ++i)
                            {
                                if (Vector3.Distance(transform.position, IngameMng.PU[i].transform.position) <= Accessory.EquipBasicEffect[1].Distance)
                                {
                                    foreach (ParticleSystem p in IngameMng.PU[i].transform.FindChild("TurnHeal").GetComponentsInChildren<ParticleSystem>())
                                        p.Play();
                                    HealPoint = Mathf.RoundToInt(IngameMng.PU[i].CurrentHealth * Accessory.EquipBasicEffect[1].Value * 0.01f);
                                    if (IngameMng.PU[i].CurrentHealth + HealPoint > IngameMng.PU[i].MaxHealth)
                                    {
                                        IngameMng.PU[i].UnitUI.transform.FindChild("StatusHud").GetComponent<HUDText>().Add("+ " + (IngameMng.PU[i].MaxHealth - IngameMng.PU[i].CurrentHealth).ToString(), Color.green, 0);
                                        IngameMng.PU[i].CurrentHealth = IngameMng.PU[i].MaxHealth;
                                    }
                                    else
                                    {
                                        IngameMng.PU[i].UnitUI.transform.FindChild("StatusHud").GetComponent<HUDText>().Add("+ " + HealPoint.ToString(), Color.green, 0);
                                        IngameMng.PU[i].CurrentHealth += HealPoint;
                                    }
                                }
                            }
                            break;
                        //가진 피해를 퍼센트로 이속 보정
                        case "208":
                            // When KillUnit is set, the buff is MoveSpeed × round(DamageGain ×
                            // Value × 0.01) × 0.01. Example: DamageGain 50 and Value 40 give
                            // round(20) = 20, so the buff is 20 % of MoveSpeed. Otherwise the buff
                            // is cleared.
                            if (KillUnit)
                                MoveSpeedBuff = MoveSpeed * Mathf.RoundToInt(DamageGain * Accessory.EquipBasicEffect[1].Value * 0.01f) * 0.01f;
                            else
                                MoveSpeedBuff = 0;
                            DamageGain = 0;
                            break;
                        case "212":
                            // Adds a rounded percent of the damage taken to ItemDamageBuff, which
                            // keeps growing across turns, then clears the accumulator.
                            ItemDamageBuff += Mathf.RoundToInt(DamageGain * Accessory.EquipBasicEffect[1].Value * 0.01f);
                            DamageGain = 0;
                            break;
                    }
                }
                #endregion
                SpecialCheck = true;
            }
            #endregion
            // Slot 0 runs until its action returns 0, and only then does slot 1 start. Carving is
            // off so the unit's own obstacle does not cut the navmesh it may be moving on.
            if (TurnBehaviour[0] != 0)
            {
                Obstacle.carving = false;
                // Slot 1's cone is refreshed every frame while slot 0 runs, even when slot 1 is
                // not an attack.
                AttackArea[1].UpdateArea();
                switch (TurnBehaviour[0])
                {
                    #region 공격
                    // 1 is a directional attack and 2 an aimed shot. Attack_Action returns its
                    // behaviour code until the weapon reports it has finished, then 0.
                    case 1:
                        AttackArea[0].gameObject.SetActive(false);
                        TurnBehaviour[0] = Attack_Action(1, 1);
                        break;
                    case 2:
                        TurnBehaviour[0] = Attack_Action(2, 1);
                        break;
                    #endregion
                    #region 이동
                    case 3:
                        // Move_Action returns 3 while moving and 0 on arrival. Meanwhile, slot 1's
                        // aimed-shot line and supply line are redrawn to follow their targets.
                        TurnBehaviour[0] = Move_Action(1);
                        LineRenderer LR;
                        if (TurnBehaviour[1] == 2)
                        {
                            AimingTarget_Circle[1].position = AimTarget[1].position;
                            LR = AimingTarget_Circle[1].GetComponent<LineRenderer>();
                            LR.SetVertexCount(2);
                            LR.SetPosition(0, MoveTarget[0]);
                            LR.SetPosition(1, AimTarget[1].position);
                        }
                        if (SupplyTarget[1] != null)
                        {
                            SupplyTarget_Circle[1].position = SupplyTarget[1].position;
                            LR = SupplyTarget_Circle[1].GetComponent<LineRenderer>();
                            LR.SetPosition(0, transform.position);
                            LR.SetPosition(1, SupplyTarget[1].position);
                        }
                        break;
                    #endregion
                    #region 재장전
                    // Reload takes several frames. The sound plays only on the first frame, when
                    // Timer is 0, and the weapon swap happens before the timer is compared to
                    // ReloadTime.
                    case 4:
                        //재장전 사운드
                        if (Timer == 0)
                            Ingame_Sound_Manager.Audio_Play(anim.gameObject.GetComponent<AudioSource>(), ReloadSound, XmlSaveLoad.Status_Data.EffectSoundVolume);
                        Timer += Time.deltaTime;
                        UnitUI.transform.FindChild("INGAME_EFFECT_TEXT_03").GetComponent<UILabel>().enabled = true;
                        
                        //움직인 후 무기 변경된게 아니라면 무기 변경
                        if (SelectWeapon != TurnReloadWeapon[0])
                        {
                            if (SelectWeapon == 1)
                                SubWeapon.WeaponChange(AimScript);
                            else if (SelectWeapon == 0)
                                MainWeapon.WeaponChange(AimScript);
                            SelectWeapon = TurnReloadWeapon[0];
                        }

                        //보조무기 재장전
                        if (SelectWeapon == 0 && Timer >= SubWeapon.ReloadTime)
                        {
                            // back is the number of rounds missing from the reload target. For a
                            // sixth Index character of '2', the sub weapon draws from reserve:
                            // magazine 4 of 12 with reserve 5 gives 9 and 0. Any other sub weapon
                            // refills fully without using reserve.
                            int back = SubWeaponReloadBullet - SubWeapon.Magazine;
                            if (Index[5] == '2')
                            {
                                if (SubWeapon.RemainMaxMagazine >= back)
                                {
                                    SubWeapon.Magazine += back;
                                    SubWeapon.RemainMaxMagazine -= back;
                                }
                                else
                                {
                                    SubWeapon.Magazine += SubWeapon.RemainMaxMagazine;
                                    SubWeapon.RemainMaxMagazine = 0;
                                }
                            }
                            else
                                SubWeapon.Magazine += back;
                            UnitUI.transform.FindChild("INGAME_EFFECT_TEXT_03").GetComponent<UILabel>().enabled = false;
                            Timer = 0;
                            TurnBehaviour[0] = 0;
                        }
                        else if (SelectWeapon == 1 && Timer >= MainWeapon.ReloadTime)
                        {
                            // The main weapon always draws from reserve. Magazine 10 of 30 with
                            // reserve 50 gives 30 and 30. With reserve 15 it gives 25 and 0. In
                            // level "10005101N" a full refill leaves the reserve untouched.
                            int back = MainWeaponReloadBullet - MainWeapon.Magazine;
                            if (MainWeapon.RemainMaxMagazine >= back)
                            {
                                MainWeapon.Magazine += back;
                                if(Application.loadedLevelName != "10005101N")
                                    MainWeapon.RemainMaxMagazine -= back;
                            }
                            else
                            {
                                MainWeapon.Magazine += MainWeapon.RemainMaxMagazine;
                                MainWeapon.RemainMaxMagazine = 0;
                            }
                            UnitUI.transform.FindChild("INGAME_EFFECT_TEXT_03").GetComponent<UILabel>().enabled = false;
                            Timer = 0;
                            TurnBehaviour[0] = 0;
                        }
                        break;
                    #endregion
                    #region 보급품 사용
                    #region 이동 후 포물선 이펙트 끝점 고정
                    case 5:
                        // Keeps both supply lines' end points on their target units while the
                        // action runs.
                        if (SupplyTarget[0] != null)
                        {
                            SupplyTarget_Circle[0].position = SupplyTarget[0].position;
                            LR = SupplyTarget_Circle[0].GetComponent<LineRenderer>();
                            LR.SetPosition(1, SupplyTarget[0].position);
                        }
                        if (SupplyTarget[1] != null)
                        {
                            SupplyTarget_Circle[1].position = SupplyTarget[1].position;
                            LR = SupplyTarget_Circle[1].GetComponent<LineRenderer>();
                            LR.SetPosition(1, SupplyTarget[1].position);
                        }
                        TurnBehaviour[0] = SupplyAction(1);
                        break;
                    #endregion
                    #endregion
                }
            }
            else if (TurnBehaviour[1] != 0)
            {
                switch (TurnBehaviour[1])
                {
                    #region 공격 방어
                    case 1:
                        AttackArea[1].gameObject.SetActive(false);
                        TurnBehaviour[1] = Attack_Action(1, 2);
                        break;
                    case 2:
                        TurnBehaviour[1] = Attack_Action(2, 2);
                        break;
                    #endregion
                    #region 이동
                    case 3:
                        TurnBehaviour[1] = Move_Action(2);
                        break;
                    #endregion
                    #region 재장전
                    case 4:
                        //재장전 사운드
                        if (Timer == 0)
                            Ingame_Sound_Manager.Audio_Play(anim.gameObject.GetComponent<AudioSource>(), ReloadSound, XmlSaveLoad.Status_Data.EffectSoundVolume);
                        Timer += Time.deltaTime;
                        // Slot 1 toggles the reload text's GameObject, while slot 0 toggles the
                        // label component. Code that shows or hides this text should keep the two
                        // in line.
                        UnitUI.transform.FindChild("INGAME_EFFECT_TEXT_03").gameObject.SetActive(true);

                        //움직인 후 무기 변경된게 아니라면 무기 변경
                        if (SelectWeapon != TurnReloadWeapon[1])
                        {
                            if (SelectWeapon == 1)
                                SubWeapon.WeaponChange(AimScript);
                            else if (SelectWeapon == 0)
                                MainWeapon.WeaponChange(AimScript);
                            SelectWeapon = TurnReloadWeapon[1];
                        }

                        //보조무기 재장전
                        if (SelectWeapon == 0 && Timer >= SubWeapon.ReloadTime)
                        {
                            int back = SubWeaponReloadBullet - SubWeapon.Magazine;
                            if (Index[5] == '2')
                            {
                                if (SubWeapon.RemainMaxMagazine >= back)
                                {
                                    SubWeapon.Magazine += back;
                                    SubWeapon.RemainMaxMagazine -= back;
                                }
                                else
                                {
                                    SubWeapon.Magazine += SubWeapon.RemainMaxMagazine;
                                    SubWeapon.RemainMaxMagazine = 0;
                                }
                            }
                            else
                                SubWeapon.Magazine += back;
                            UnitUI.transform.FindChild("INGAME_EFFECT_TEXT_03").gameObject.SetActive(false);
                            Timer = 0;
                            TurnBehaviour[1] = 0;
                        }
                        else if (SelectWeapon == 1 && Timer >= MainWeapon.ReloadTime)
                        {
                            int back = MainWeaponReloadBullet - MainWeapon.Magazine;
                            if (MainWeapon.RemainMaxMagazine >= back)
                            {
                                MainWeapon.Magazine += back;
                                if (Application.loadedLevelName != "10005101N")
                                    MainWeapon.RemainMaxMagazine -= back;
                            }
                            else
                            {
                                MainWeapon.Magazine += MainWeapon.RemainMaxMagazine;
                                MainWeapon.RemainMaxMagazine = 0;
                            }
                            UnitUI.transform.FindChild("INGAME_EFFECT_TEXT_03").gameObject.SetActive(false);
                            Timer = 0;
                            TurnBehaviour[1] = 0;
                        }
                        break;
                    #endregion
                    #region 보급품 사용
                    #region 이동 후 포물선 이펙트 끝점 고정
                    case 5:
                        if (SupplyTarget[1] != null)
                        {
                            SupplyTarget_Circle[1].position = SupplyTarget[1].position;
                            LineRenderer lr2 = SupplyTarget_Circle[1].GetComponent<LineRenderer>();
                            lr2.SetPosition(1, SupplyTarget[1].position);
                        }
                        TurnBehaviour[1] = SupplyAction(2);
                        break;
                    #endregion
                    #endregion
                    #region 돌아가기
                    // Code 9 only clears the slot without doing anything.
                    case 9:
                        TurnBehaviour[1] = 0;
                        break;
                    #endregion
                }
            }
            else
            {
                // Both slots are idle, so the turn ends: carving resumes, gauges are clamped to
                // their max, the unit is counted once in TurnEndUnit, and all planned targets and
                // bullet counts are cleared.
                Obstacle.carving = true;
                #region 행동 리셋
                if (PanicStatus > PanicMaxStatus)
                    PanicStatus = PanicMaxStatus;
                if (FractureStatus > FractureMaxStatus)
                    FractureStatus = FractureMaxStatus;
                if (BleedStatus > BleedMaxStatus)
                    BleedStatus = BleedMaxStatus;
                TurnEnd = true;
                IngameMng.TurnEndUnit++;
                SpecialCheck = false;
                MoveTarget[0] = MoveTarget[1] = SupplyVec3[0] = SupplyVec3[1] = Vector3.zero;
                AttackBullet[0] = AttackBullet[1] = 0;
                AimTarget[0] = AimTarget[1] = SupplyTarget[0] = SupplyTarget[1] = null;
                #endregion
                #region 저항일 때
                // New break effects are triggered before the countdowns below run. A fresh effect
                // set to 2 is therefore lowered to 1 this same turn end and cleared at the next,
                // so it lasts one full turn.
                BreakUpdate();
                // 출혈 상태 일때 지속뎀
                if (DotDamage != 0.0f)
                    Damage = Mathf.RoundToInt(DotDamage);
                #endregion
                #region 파열 효과
                if (PanicCheck > 0)
                {
                    PanicCheck--;
                    if (PanicCheck == 0)
                    {
                        BreakStat[0].color = Color.gray;
                        if (MainWeapon != null)
                            MainWeaponAngleDebuff = 0.0f;
                        SubWeaponAngleDebuff = 0.0f;
                        // Resets the gauge to half its max using Mathf.RoundToInt, which rounds .5
                        // to even: a max of 5 gives 2 and a max of 7 gives 4.
                        PanicStatus = Mathf.RoundToInt(PanicMaxStatus * 0.5f);
                    }
                }
                if (FractureCheck > 0)
                {
                    FractureCheck--;
                    if (FractureCheck == 0)
                    {
                        BreakStat[1].color = Color.gray;
                        // Adds back the same rounded amount that fracture subtracted, so
                        // DefaultDodge returns to its value from before fracture.
                        DefaultDodge += Mathf.RoundToInt(DodgeDebuff);
                        MoveSpeedDebuff = DodgeDebuff = 0.0f;
                        FractureStatus = Mathf.RoundToInt(FractureMaxStatus * 0.5f);
                    }
                }
                if (BleedCheck > 0)
                {
                    BleedCheck--;
                    if (BleedCheck == 0)
                    {
                        BreakStat[2].color = Color.gray;
                        DotDamage = 0.0f;
                        BleedStatus = Mathf.RoundToInt(BleedMaxStatus * 0.5f);
                    }
                }
                #endregion
                #region 스킬
                // Undoes what ActiveSkillApply did this turn. The apply loop runs again next turn
                // once SpecialCheck is false.
                for (int i=0;i<SkillScript.UnitSkillList.Count;++i)
                    SkillScript.ActiveSkillRevert(SkillScript.UnitSkillList[i]);
                #endregion
            }
        }
        #endregion
    }

    #region 파열 BreakUpdate()
    /// <summary>
    /// Called once per turn end. It starts each break effect whose gauge has reached its max and
    /// that is not already active (countdown 0), shows its text on the status HUD, lights its tray
    /// icon and sets a 2-turn countdown.
    /// </summary>
    void BreakUpdate()
    {
        #region 공포
        if (PanicCheck == 0 && PanicStatus >= PanicMaxStatus)
        {
            // Both weapons lose half their current aim angle. The panic countdown in Update sets
            // the debuffs back to 0.
            if (MainWeapon != null)
                MainWeaponAngleDebuff = MainWeapon.CurrentAngle * 0.5f;
            SubWeaponAngleDebuff = SubWeapon.CurrentAngle * 0.5f;
            UnitUI.transform.FindChild("StatusHud").GetComponent<HUDText>().Add(XmlSaveLoad.XmlScript.StringConvert("Resource_String_Game", "INGAME_EFFECT_BREAK_TEXT_01") + "!!", Color.red, 0);
            BreakStat[0].color = Color.white;
            PanicCheck = 2;
        }
        #endregion

        #region 파열
        if (FractureCheck == 0 && FractureStatus >= FractureMaxStatus)
        {
            // Uses the agent speed from the last frame, which already includes buffs and debuffs,
            // so this halves the current effective speed.
            MoveSpeedDebuff = Agent.speed * 0.5f;
            // Removes 30 % of dodge including DodgeBuff. Example: DefaultDodge 20 and DodgeBuff 10
            // give 9, so DefaultDodge becomes 11.
            DodgeDebuff = (DefaultDodge + DodgeBuff) * 0.3f;
            UnitUI.transform.FindChild("StatusHud").GetComponent<HUDText>().Add(XmlSaveLoad.XmlScript.StringConvert("Resource_String_Game", "INGAME_EFFECT_BREAK_TEXT_02") + "!!", Color.red, 0);
            DefaultDodge = DefaultDodge - Mathf.RoundToInt(DodgeDebuff);
            BreakStat[1].color = Color.white;
            FractureCheck = 2;
        }
        #endregion

        #region 출혈
        if (BleedCheck == 0 && BleedStatus >= BleedMaxStatus)
        {
            // A fixed 20 per tick. Turn-end code copies this into Damage while it is nonzero.
            DotDamage = 20;
            UnitUI.transform.FindChild("StatusHud").GetComponent<HUDText>().Add(XmlSaveLoad.XmlScript.StringConvert("Resource_String_Game", "INGAME_EFFECT_BREAK_TEXT_03") + "!!", Color.red, 0);
            BreakStat[2].color = Color.white;
            BleedCheck = 2;
        }
        #endregion
    } 
    #endregion

    #region 이동 Move_Setting(int sequence, Transform turn_1, Transform turn_2, Vector3 tempvec1, Vector3 tempvec2)
    /// <summary>
    /// 이동범위 설정 함수
    /// </summary>
    /// <param name="sequence"> 시퀀스(1:두 턴의 이동 범위 설정, 2:두 번째 턴 이동 범위 설정) </param>
    /// <param name="turn_1"> 첫 번째 턴 버튼 </param>
    /// <param name="turn_2"> 두 번째 턴 버튼 </param>
    private void Move_Setting(int sequence, Transform turn_1, Transform turn_2, Vector3 tempvec1, Vector3 tempvec2)
    {
        // Sequence 1 routes up to two legs over the navmesh and draws them. MoveTarget[0] becomes
        // the last path corner, which may differ from the requested point. Line points are
        // flattened to the unit's height. A failed path clears its leg, while a path with fewer
        // than two corners leaves the previous plan as it was.
        Vector3 vec1 = tempvec1;
        Vector3 vec2 = tempvec2;
        if (sequence == 1)
        {
            if (vec1 != Vector3.zero)
            {
                NavMeshPath path1 = new NavMeshPath();
                // Area mask -1 allows every navmesh area.
                if (NavMesh.CalculatePath(transform.position, vec1, -1, path1))
                {
                    if (path1.corners.Length >= 2)
                    {
                        MoveLine[0].SetVertexCount(path1.corners.Length);
                        MoveLine[0].SetPosition(0, transform.position);
                        MoveTarget[0] = path1.corners[path1.corners.Length - 1];
                        MoveObject[0].transform.position = new Vector3(MoveTarget[0].x, transform.position.y, MoveTarget[0].z);
                        for (int i = 1; i < path1.corners.Length; i++)
                            MoveLine[0].SetPosition(i, new Vector3(path1.corners[i].x, transform.position.y, path1.corners[i].z));
                    }
                }
                else
                {
                    MoveTarget[0] = Vector3.zero;
                    MoveObject[0].transform.position = new Vector3(0, 100, 0);
                    MoveLine[0].SetVertexCount(0);
                }
            }
            // The second leg is routed only when both requested points exist and the first leg
            // produced a target. Its corners are also stored in T2_MovePath, with the first entry
            // set to MoveTarget[0].
            if (vec1 != Vector3.zero && vec2 != Vector3.zero && MoveTarget[0] != Vector3.zero)
            {
                NavMeshPath path2 = new NavMeshPath();
                MoveLine[1].SetVertexCount(1);
                MoveLine[1].SetPosition(0, MoveObject[0].transform.position);
                if (NavMesh.CalculatePath(MoveTarget[0], vec2, -1, path2))
                {
                    if (path2.corners.Length >= 2)
                    {
                        MoveLine[1].SetVertexCount(path2.corners.Length);
                        T2_MovePath = new Vector3[path2.corners.Length];
                        T2_MovePath[0] = MoveTarget[0];
                        MoveTarget[1] = path2.corners[path2.corners.Length - 1];
                        MoveObject[1].transform.position = new Vector3(MoveTarget[1].x, transform.position.y, MoveTarget[1].z);
                        for (int i = 1; i < path2.corners.Length; i++)
                        {
                            T2_MovePath[i] = new Vector3(path2.corners[i].x, transform.position.y, path2.corners[i].z);
                            MoveLine[1].SetPosition(i, T2_MovePath[i]);
                        }
                    }
                }
                else
                {
                    MoveTarget[1] = Vector3.zero;
                    MoveObject[1].transform.position = new Vector3(0, 100, 0);
                    MoveLine[1].SetVertexCount(0);
                }
            }
            else
            {
                MoveTarget[1] = Vector3.zero;
                MoveObject[1].transform.position = new Vector3(0, 100, 0);
                MoveLine[1].SetVertexCount(0);
            }
        }
        else if (sequence == 2)
        {
            // Sequence 2 ignores the given end points and clamps the cursor to MoveDistance from
            // the first leg's end, or from the unit when there is no first leg. MoveTarget[1] is
            // then the clamped point, not the path's last corner.
            float distance;
            if (MoveTarget[0] != Vector3.zero)
            {
                distance = Vector3.Distance(IngameMng.hit.point, MoveTarget[0]);
                if (distance < MoveDistance)
                    vec2 = IngameMng.hit.point;
                else
                    vec2 = MoveTarget[0] + Vector3.Normalize(IngameMng.hit.point - MoveTarget[0]) * MoveDistance;
                if (vec2 != Vector3.zero)
                {
                    NavMeshPath path2 = new NavMeshPath();
                    if (NavMesh.CalculatePath(MoveTarget[0], vec2, -1, path2))
                    {
                        if (path2.corners.Length >= 2)
                        {
                            MoveLine[1].SetVertexCount(path2.corners.Length);
                            T2_MovePath = new Vector3[path2.corners.Length];
                            MoveLine[1].SetPosition(0, MoveObject[0].transform.position);
                            T2_MovePath[0] = MoveTarget[0];
                            for (int i = 1; i < path2.corners.Length; i++)
                            {
                                T2_MovePath[i] = new Vector3(path2.corners[i].x, transform.position.y, path2.corners[i].z);
                                MoveLine[1].SetPosition(i, T2_MovePath[i]);
                            }
                        }
                        MoveTarget[1] = vec2;
                        MoveObject[1].transform.position = new Vector3(MoveTarget[1].x, transform.position.y, MoveTarget[1].z);
                    }
                }
            }
            else
            {
                distance = Vector3.Distance(IngameMng.hit.point, transform.position);
                if (distance < MoveDistance)
                    vec2 = IngameMng.hit.point;
                else
                    vec2 = transform.position + Vector3.Normalize(IngameMng.hit.point - transform.position) * MoveDistance;
                if (vec2 != Vector3.zero)
                {
                    NavMeshPath path2 = new NavMeshPath();
                    if (NavMesh.CalculatePath(transform.position, vec2, -1, path2))
                    {
                        if (path2.corners.Length >= 2)
                        {
                            MoveLine[1].SetVertexCount(path2.corners.Length);
                            T2_MovePath = new Vector3[path2.corners.Length];
                            MoveLine[1].SetPosition(0, transform.position);
                            T2_MovePath[0] = transform.position;
                            for (int i = 1; i < path2.corners.Length; i++)
                            {
                                T2_MovePath[i] = new Vector3(path2.corners[i].x, transform.position.y, path2.corners[i].z);
                                MoveLine[1].SetPosition(i, T2_MovePath[i]);
                            }
                        }
                        MoveTarget[1] = vec2;
                        MoveObject[1].transform.position = new Vector3(MoveTarget[1].x, transform.position.y, MoveTarget[1].z);
                    }
                }
            }
        }
    } 
    #endregion

    #region 이동 함수 Move_Action(int turn)
    //turn은 1 이면 첫 번째 턴 2면 두 번째 턴
    private int Move_Action(int turn)
    {
        // Called once per frame while a move order runs, and returns 3 until it finishes, then 0.
        // During the first 0.5 s of Timer it only records lastposition, so the speed check starts
        // from a real previous position.
        Timer += Time.deltaTime;
        // The obstacle is disabled before the agent is enabled, because one object should not act
        // as both.
        Obstacle.enabled = false;
        Agent.enabled = true;
        // For Index "2000103", skill entry 3 is activated every frame of the move and deactivated
        // on arrival.
        if(Index == "2000103")
            SkillScript.SkillActive(SkillScript.UnitSkillList[3]);
        if (Timer >= 0.5f)
        {            
            if (turn == 0)
            {
                if (TurnBehaviour[1] == 5)
                    SupplyTarget_Circle[1].GetComponent<LineRenderer>().SetPosition(1, transform.position);
            }
            #region 적 경로 상관여부 체크
            // Any enemy waypoint within its own check distance of this unit is disabled through
            // the enemy script.
            for (int i = 0; i < IngameMng.EnemyScript.WayPoint.Count; ++i)
            {
                if (Vector3.Distance(IngameMng.EnemyScript.WayPoint[i].position, transform.position) < IngameMng.EnemyScript.WayPointCheckDistance[i])
                    IngameMng.EnemyScript.WayPointDisabled(IngameMng.EnemyScript.WayPoint[i]);
            } 
            #endregion            
            Vector3 currentPosition = transform.position;
            float distanceMoved = Vector3.Distance(lastposition, currentPosition);
            lastposition = currentPosition;
            // Frame speed is the distance moved divided by deltaTime. velocity_check latches once
            // it reaches 0.5, so a later drop to 0.5 or less counts as stopped rather than not yet
            // started.
            var speed = Mathf.Abs(distanceMoved) / Time.deltaTime;
            if (Index != "2000121")
                anim.SetBool("Run", true);            
            // The destination is set again every frame, and the path line is redrawn from the
            // agent's current corners.
            Agent.destination = MoveTarget[turn - 1];
            if (Agent.path.corners.Length >= 2)
            {
                for (int i = 1; i < Agent.path.corners.Length; ++i)
                {
                    if (i <= Agent.path.corners.Length - 1)
                    {
                        MoveLine[turn - 1].SetVertexCount(Agent.path.corners.Length);
                        MoveLine[turn - 1].SetPosition(0, transform.position);
                        MoveLine[turn - 1].SetPosition(i, Agent.path.corners[i]);
                    }
                }
            }
            if (!velocity_check && speed >= 0.5)
                velocity_check = true;
            // Arrival means being within 0.5 units of the target, or having moved and then slowed
            // down. Either way the agent hands back to the obstacle, the marker and line are
            // cleared, the target is zeroed and Timer is reset.
            if (Vector3.Distance(transform.position, MoveTarget[turn - 1]) <= 0.5f || (velocity_check && speed <= 0.5f))
            {
                if (turn == 1 && MoveTarget[turn] == Vector3.zero)
                    MoveObject[turn].transform.position = new Vector3(0, 100, 0);
                velocity_check = Agent.enabled = false;
                Obstacle.enabled = true;
                MoveObject[turn - 1].transform.position = new Vector3(0, 100, 0);
                MoveLine[turn - 1].SetVertexCount(0);
                MoveTarget[turn - 1] = Vector3.zero;
                if (Index != "2000121")
                    anim.SetBool("Run", false);
                Timer = 0;
                if (Index == "2000103")
                    SkillScript.SkillDeActive(SkillScript.UnitSkillList[3]);
                return 0;
            }
        }
        else
            lastposition = transform.position;
        return 3;
    }
    #endregion

    #region 공격 Attack_Setting(int turn)
    /// <summary>
    /// 공격 방향 조절 함수
    /// </summary>
    private void Attack_Setting(int turn)
    {
        // Places the direction object 5.5 units up and turns it toward the cursor on a flat plane,
        // then copies that rotation to the cone. Slot 2 aims from the first move's end point, and
        // there the height is world 5.5 rather than 5.5 above the unit.
        if (turn == 2)
        {
            if (MoveTarget[0] != Vector3.zero)
            {
                AttackObject[1].transform.position = new Vector3(MoveTarget[0].x, 5.5f, MoveTarget[0].z);
                AttackObject[1].transform.LookAt(new Vector3(IngameMng.hit.point.x, AttackObject[1].transform.position.y, IngameMng.hit.point.z));
                AttackArea[1].transform.position = MoveTarget[0] + new Vector3(0, 0.2f, 0);
                AttackArea[1].transform.rotation = AttackObject[1].transform.rotation;
                AttackArea[1].UpdateArea();
            }
            else
            {
                AttackObject[1].transform.position = transform.position + new Vector3(0, 5.5f, 0);
                AttackObject[1].transform.LookAt(new Vector3(IngameMng.hit.point.x, AttackObject[1].transform.position.y, IngameMng.hit.point.z));
                AttackArea[1].transform.position = transform.position + new Vector3(0, 0.2f, 0);
                AttackArea[1].transform.rotation = AttackObject[1].transform.rotation;
                AttackArea[1].UpdateArea();
            }
        }
        else if (turn == 1)
        {
            AttackObject[0].transform.position = transform.position + new Vector3(0, 5.5f, 0);
            AttackObject[0].transform.LookAt(new Vector3(IngameMng.hit.point.x, AttackObject[0].transform.position.y, IngameMng.hit.point.z));
            AttackArea[0].transform.position = transform.position + new Vector3(0, 0.2f, 0);
            AttackArea[0].transform.rotation = AttackObject[0].transform.rotation;
            AttackArea[0].UpdateArea();
        }
    }  
    #endregion

    #region 공격 Attack_Action(int behaviour, int turn)
    /// <summary>
    /// 공격 함수
    /// </summary>
    /// <param name="turn">턴(1:첫 번째 턴 2:두 번째 턴)</param>
    private int Attack_Action(int behaviour, int turn)
    {
        // Called each frame while an attack order runs. It returns the behaviour code until the
        // weapon's WeaponAttack returns true, then 0. Behaviour 1 fires along the stored direction
        // and behaviour 2 tracks AimTarget. The slot's bullet count goes to the weapon, and
        // switching calls WeaponChange on the incoming weapon.
        if (behaviour == 1)
        {
            if (AttackWeaponNum[turn - 1] == 0)
            {
                if (AttackWeaponNum[turn - 1] != SelectWeapon)
                {
                    SelectWeapon = AttackWeaponNum[turn - 1];
                    SubWeapon.WeaponChange(AimScript);
                }
                transform.rotation = AttackObject[turn - 1].transform.rotation;
                if (SubWeapon.WeaponAttack(AimScript, this, AttackBullet[turn - 1], IngameMng))
                {
                    // Restores identity, which the input code reads as "no direction chosen", so
                    // the next turn starts with no direction.
                    AttackObject[turn - 1].transform.rotation = Quaternion.identity;
                    return 0;
                }
                // The aim point sits one weapon Distance out along the direction object's forward
                // axis.
                AimScript.AimTarget = AttackObject[turn - 1].transform.position + AttackObject[turn - 1].transform.forward * SubWeapon.Distance;
            }
            else if (AttackWeaponNum[turn - 1] == 1)
            {
                if (AttackWeaponNum[turn - 1] != SelectWeapon)
                {
                    SelectWeapon = AttackWeaponNum[turn - 1];
                    MainWeapon.WeaponChange(AimScript);
                }
                transform.rotation = AttackObject[turn - 1].transform.rotation;
                if (MainWeapon.WeaponAttack(AimScript, this, AttackBullet[turn - 1], IngameMng))
                {
                    AttackObject[turn - 1].transform.rotation = Quaternion.identity;
                    return 0;
                }
                AimScript.AimTarget = AttackObject[turn - 1].transform.position + AttackObject[turn - 1].transform.forward * MainWeapon.Distance;
            }
        }
        else if (behaviour == 2)
        {
            // For Index "2000103", skill entry 3 is activated on every aimed-shot frame and
            // deactivated when the shot finishes.
            if(Index == "2000103")
                SkillScript.SkillActive(SkillScript.UnitSkillList[3]);
            #region 지정사격 타겟 추적

            // Slot 1's aim line is redrawn from the unit to the target each frame, even while slot
            // 0 is still firing.
            if (AimTarget[1] != null)
            {
                AimingTarget_Circle[1].position = AimTarget[1].position;
                LineRenderer lr2 = AimingTarget_Circle[1].GetComponent<LineRenderer>();
                lr2.SetVertexCount(2);
                lr2.SetPosition(0, transform.position);
                lr2.SetPosition(1, AimTarget[1].position);
            }

            LineRenderer lr = AimingTarget_Circle[turn - 1].GetComponent<LineRenderer>();
            #endregion

            #region 타겟 추적중 자기 무기로 적 공격
            if (AttackWeaponNum[turn - 1] == 0)
            {
                if (AttackWeaponNum[turn - 1] != SelectWeapon)
                {
                    SelectWeapon = AttackWeaponNum[turn - 1];
                    SubWeapon.WeaponChange(AimScript);
                }
                // Turns to face the target on a flat plane, then aims one weapon Distance straight
                // ahead at height 5.5, so the shot follows a moving target.
                transform.LookAt(new Vector3(AimTarget[turn - 1].position.x, transform.position.y, AimTarget[turn - 1].position.z));
                if (SubWeapon.WeaponAttack(AimScript, this, AttackBullet[turn - 1], IngameMng))
                {
                    // When the shot finishes, the circle and both line ends are parked at y 100
                    // and the direction resets to identity.
                    AimingTarget_Circle[turn - 1].position = new Vector3(0, 100, 0);
                    lr.SetPosition(0, new Vector3(0, 100, 0));
                    lr.SetPosition(1, new Vector3(0, 100, 0));
                    AttackObject[turn - 1].transform.rotation = Quaternion.identity;
                    if (Index == "2000103")
                        SkillScript.SkillDeActive(SkillScript.UnitSkillList[3]);
                    return 0;
                }
                AimingTarget_Circle[turn - 1].position = AimTarget[turn - 1].position;
                lr.SetPosition(0, transform.position);
                lr.SetPosition(1, AimTarget[turn - 1].position);
                Vector3 RL = transform.position + transform.forward * SubWeapon.Distance;
                AimScript.AimTarget = new Vector3(RL.x, 5.5f, RL.z);
            }
            else if (AttackWeaponNum[turn - 1] == 1)
            {
                if (AttackWeaponNum[turn - 1] != SelectWeapon)
                {
                    SelectWeapon = AttackWeaponNum[turn - 1];
                    MainWeapon.WeaponChange(AimScript);
                }
                transform.LookAt(new Vector3(AimTarget[turn - 1].position.x, transform.position.y, AimTarget[turn - 1].position.z));
                if (MainWeapon.WeaponAttack(AimScript, this, AttackBullet[turn - 1], IngameMng))
                {
                    AimingTarget_Circle[turn - 1].position = new Vector3(0, 100, 0);
                    lr.SetPosition(0, new Vector3(0, 100, 0));
                    lr.SetPosition(1, new Vector3(0, 100, 0));
                    AttackObject[turn - 1].transform.rotation = Quaternion.identity;
                    if (Index == "2000103")
                        SkillScript.SkillDeActive(SkillScript.UnitSkillList[3]);
                    return 0;
                }
                AimingTarget_Circle[turn - 1].position = AimTarget[turn - 1].position;
                lr.SetPosition(0, transform.position);
                lr.SetPosition(1, AimTarget[turn - 1].position);
                Vector3 RL = transform.position + transform.forward * MainWeapon.Distance;
                AimScript.AimTarget = new Vector3(RL.x, 5.5f, RL.z);
            } 
            #endregion
            #region 현재 타겟이 죽은 상태이면 공격 해제
            // A target whose Enemy_Unit component is disabled only has its circle and line hidden
            // here. The order keeps returning its code until the weapon finishes.
            if (!AimTarget[turn - 1].GetComponent<Enemy_Unit>().enabled)
            {
                AimingTarget_Circle[turn - 1].position = new Vector3(0, 100, 0);
                lr.SetPosition(0, new Vector3(0, 100, 0));
                lr.SetPosition(1, new Vector3(0, 100, 0));
            } 
            #endregion
        }
        return behaviour;
    }
    #endregion

    #region 보급품 SupplyAction(int turn)
    /// <summary>
    /// 보급품 함수
    /// </summary>
    /// <param name="turn">턴(1:첫 번째 턴 2:두 번째 턴)</param>
    private int SupplyAction(int turn)
    {
        #region 처음
        // Runs each frame while a supply order is active and returns 5 until done, then 0. On the
        // first frame (Timer 0) the weapon models are hidden and the animation triggers. The
        // effect fires once, guarded by SupplyIns, and at EquipCurrentAimtime + 1.5 the current
        // weapon is re-equipped and the shared state reset.
        if (Timer == 0)
        {
            AimScript.SubWeaponObject.SetActive(false);
            if (AimScript.MainWeaponObject != null)
                AimScript.MainWeaponObject.SetActive(false);
        }
        #endregion

        #region 수류탄 EMP
        // "1000501" and "1000503" spawn a thrown object at EquipCurrentAimtime + 0.3. Creation and
        // completion are separate else-if branches, so they always fall on different frames.
        if (Supply.EquipIndex == "1000501" || Supply.EquipIndex == "1000503")
        {
            transform.LookAt(SupplyVec3[turn - 1]);
            #region Throw 시작 모션
            if (Timer == 0)
            {
                anim.SetTrigger("ThrowTrigger");
                AimScript.Throw = true;
            }
            #endregion
            #region Throw 시간 뒤 수류탄 생성
            if (!SupplyIns && Timer >= (Supply.EquipCurrentAimtime + 0.3f))
            {
                GameObject Supply_Object = null;
                if (Supply.EquipIndex == "1000501")
                    Supply_Object = Resources.Load("Prefab/InGame/C4") as GameObject;
                else if (Supply.EquipIndex == "1000503")
                    Supply_Object = Resources.Load("Prefab/InGame/FragGrenade") as GameObject;
                Mine Mine = (Instantiate(Supply_Object, anim.transform.position + new Vector3(0, 5.5f, 0), Quaternion.identity) as GameObject).GetComponent<Mine>();
                // The ratio of throw distance to the supply's max distance chooses p_interval.
                // Example with max 10: a throw of 3 (0.3) gives 0.057, 5 (0.5) gives 0.037 and 9
                // (0.9) gives 0.017.
                float LvL = Vector3.Distance(anim.transform.position, SupplyVec3[turn - 1]) / Supply.EquipDistance;
                if (LvL < 0.33f)
                    Mine.p_interval = 0.057f;
                else if (LvL < 0.66f)
                    Mine.p_interval = 0.037f;
                else
                    Mine.p_interval = 0.017f;
                // The mine carries its damage, blast radius, sound, start and target points, and
                // the thrower's tray slot.
                Mine.ObjIndex = Supply.EquipIndex;
                Mine.Damage = Supply.EquipDamage;
                Mine.Distance = Supply.EquipExplosionDistance;
                Mine.FireOnSound = Supply.FireOnSound;
                Mine.StartVec3 = transform.position + new Vector3(0, 5.5f, 0);
                Mine.TargetVec3 = SupplyVec3[turn - 1];
                Mine.InsUnit = SlotNum;
                SupplyIns = true;
            }
            #endregion
            #region 대기 후 무기로 무기 변경
            else if (SupplyIns && Timer >= (Supply.EquipCurrentAimtime) + 1.5f)
            {
                if (SelectWeapon == 0)
                    SubWeapon.WeaponChange(AimScript);
                else if (SelectWeapon == 1)
                    MainWeapon.WeaponChange(AimScript);
                // The range preview is moved to y 100 and hidden only for the supplies that used
                // it: thrown items and the mortar.
                SupplyObject[turn - 1].transform.position = new Vector3(0, 100, 0);
                SupplyObject[turn - 1].SetActive(false);
                Timer = 0;
                AimScript.Throw = SupplyIns = false;                
                return 0;
            } 
            #endregion
        }
        #endregion

        #region 수류탄 EMP 이펙트
        else if (Supply.EquipIndex == "1000505" || Supply.EquipIndex == "1000506" || Supply.EquipIndex == "1000508")
        {
            transform.LookAt(SupplyVec3[turn - 1]);
            #region Throw 시작 모션
            if (Timer == 0)
            {
                anim.SetTrigger("ThrowTrigger");
                AimScript.Throw = true;
            }
            #endregion
            #region Throw 시간 뒤 수류탄 생성
            // "1000505", "1000506" and "1000508" follow the same throw flow but spawn at
            // EquipCurrentAimtime + 0.5 and use an EffectGrenade.
            if (!SupplyIns && Timer >= (Supply.EquipCurrentAimtime + 0.5f))
            {
                GameObject Supply_Object = null;
                if (Supply.EquipIndex == "1000505")
                    Supply_Object = Resources.Load("Prefab/InGame/EMPgrenade") as GameObject;
                else if (Supply.EquipIndex == "1000506")
                    Supply_Object = Resources.Load("Prefab/InGame/SmokeGrenade") as GameObject;
                else if (Supply.EquipIndex == "1000508")
                    Supply_Object = Resources.Load("Prefab/InGame/ElectricGrd") as GameObject;
                EffectGrenade EffectMine = (Instantiate(Supply_Object, anim.transform.position + new Vector3(0, 5.5f, 0), Quaternion.identity) as GameObject).GetComponent<EffectGrenade>();
                float LvL = Vector3.Distance(anim.transform.position, SupplyVec3[turn - 1]) / Supply.EquipDistance;
                if (LvL < 0.33f)
                    EffectMine.p_interval = 0.057f;
                else if (LvL < 0.66f)
                    EffectMine.p_interval = 0.037f;
                else
                    EffectMine.p_interval = 0.017f;
                EffectMine.Supply = Supply;
                // The grenade gets the whole Equip and a timer taken from basic effect 0's
                // TurnTiming.
                EffectMine.Timer = Supply.EquipBasicEffect[0].TurnTiming;
                EffectMine.FireOnSound = Supply.FireOnSound;
                EffectMine.StartVec3 = transform.position + new Vector3(0, 5.5f, 0);
                EffectMine.TargetVec3 = SupplyVec3[turn - 1];
                EffectMine.InsUnit = SlotNum;
                SupplyIns = true;
            }
            #endregion
            #region 대기 후 무기로 무기 변경
            else if (SupplyIns && Timer >= (Supply.EquipCurrentAimtime) + 1.5f)
            {
                if (SelectWeapon == 0)
                    SubWeapon.WeaponChange(AimScript);
                else if (SelectWeapon == 1)
                    MainWeapon.WeaponChange(AimScript);
                SupplyObject[turn - 1].transform.position = new Vector3(0, 100, 0);
                SupplyObject[turn - 1].SetActive(false);
                Timer = 0;
                AimScript.Throw = SupplyIns = false;                
                return 0;
            } 
            #endregion
        }
        #endregion

        #region 회복 스킬
        else if (Supply.EquipIndex == "1000502")
        {
            // The heal supply faces a target unit rather than a ground point. The animation is
            // slowed to 0.6 and reset to 1.0 when the order finishes.
            transform.LookAt(SupplyTarget[turn - 1]);
            #region SpecialTrigger 시작 모션
            if (Timer == 0)
            {
                anim.speed = 0.6f;
                anim.SetTrigger("SpecialTrigger");
                AimScript.Throw = true;
            }
            #endregion
            #region SpecialTrigger 시작 모션 뒤 aimtime 이후 회복 효과 시전
            if (!SupplyIns && Timer >= Supply.EquipCurrentAimtime)
            {
                foreach (ParticleSystem p in SupplyTarget[turn - 1].FindChild("Heal").GetComponentsInChildren<ParticleSystem>())
                    p.Play();
                Ingame_Sound_Manager.Audio_Play(anim.gameObject.GetComponent<AudioSource>(), Supply.FireOnSound, XmlSaveLoad.Status_Data.EffectSoundVolume);
                Player_Unit player = SupplyTarget[turn - 1].GetComponent<Player_Unit>();
                player.UnitUI.transform.FindChild("StatusHud").GetComponent<HUDText>().Add(XmlSaveLoad.XmlScript.StringConvert("Resource_String_Game", "INGAME_EFFECT_TEXT_04") + Supply.EquipBasicEffect[0].Value + XmlSaveLoad.XmlScript.StringConvert("Resource_String_Game", "INGAME_EFFECT_TEXT_05"), new Color(2.0f / 255.0f, 247.0f / 255.0f, 198.0f / 255.0f), 0);
                // Adds the flat value from effect 0 to the target, capped at the target's
                // MaxHealth.
                player.CurrentHealth += Supply.EquipBasicEffect[0].Value;
                if (player.CurrentHealth > player.MaxHealth)
                    player.CurrentHealth = player.MaxHealth;
                SupplyIns = true;
            }
            #endregion
            #region 대기 후 무기로 무기 변경
            else if (SupplyIns && Timer >= (Supply.EquipCurrentAimtime) + 1.5f)
            {
                SupplyTarget_Circle[turn - 1].position = new Vector3(0, 100, 0);
                LineRenderer lr = SupplyTarget_Circle[turn - 1].GetComponent<LineRenderer>();
                lr.SetVertexCount(0);
                anim.speed = 1.0f;
                if (SelectWeapon == 0)
                    SubWeapon.WeaponChange(AimScript);
                else if (SelectWeapon == 1)
                    MainWeapon.WeaponChange(AimScript);
                Timer = 0;
                AimScript.Throw = SupplyIns = false;                
                return 0;
            } 
            #endregion
        }
        #endregion

        #region 재장전 스킬
        else if (Supply.EquipIndex == "1000504")
        {
            // The reload supply triggers the animation but does not change anim.speed or
            // AimScript.Throw.
            transform.LookAt(SupplyTarget[turn - 1]);
            #region SpecialTrigger 시작 모션
            if (Timer == 0)
                anim.SetTrigger("SpecialTrigger");
            #endregion
            #region SpecialTrigger 시작 모션 뒤 aimtime 이후 재장전 효과 시전
            if (!SupplyIns && Timer >= Supply.EquipCurrentAimtime)
            {
                foreach (ParticleSystem p in SupplyTarget[turn - 1].FindChild("Reloading").GetComponentsInChildren<ParticleSystem>())
                    p.Play();
                Ingame_Sound_Manager.Audio_Play(anim.gameObject.GetComponent<AudioSource>(), Supply.FireOnSound, XmlSaveLoad.Status_Data.EffectSoundVolume);
                Player_Unit player = SupplyTarget[turn - 1].GetComponent<Player_Unit>();
                player.UnitUI.transform.FindChild("StatusHud").GetComponent<HUDText>().Add(XmlSaveLoad.XmlScript.StringConvert("Resource_String_Game", "INGAME_EFFECT_TEXT_06"), new Color(2.0f / 255.0f, 247.0f / 255.0f, 198.0f / 255.0f), 0);
                if (player.MainWeapon != null)
                    player.MainWeapon.RemainMaxMagazine = player.MainWeapon.MaxMagazine;
                SupplyIns = true;
            }
            #endregion
            #region 대기 후 무기로 무기 변경
            else if (SupplyIns && Timer >= (Supply.EquipCurrentAimtime) + 1.5f)
            {
                SupplyTarget_Circle[turn - 1].position = new Vector3(0, 100, 0);
                LineRenderer lr = SupplyTarget_Circle[turn - 1].GetComponent<LineRenderer>();
                lr.SetVertexCount(0);
                if (SelectWeapon == 0)
                    SubWeapon.WeaponChange(AimScript);
                else if (SelectWeapon == 1)
                    MainWeapon.WeaponChange(AimScript);
                Timer = 0;
                AimScript.Throw = SupplyIns = false;                
                return 0;
            }
            #endregion
        }
        #endregion

        #region 방어막 스킬
        else if (Supply.EquipIndex == "1000507")
        {
            transform.LookAt(SupplyTarget[turn - 1]);

            #region SpecialTrigger 시작 모션
            if (Timer == 0)
            {
                anim.speed = 0.6f;
                anim.SetTrigger("SpecialTrigger");
                AimScript.Throw = true;
            }
            #endregion

            #region SpecialTrigger 시작 모션 뒤 aimtime 이후 방어막 효과 시전
            if (!SupplyIns && Timer >= Supply.EquipCurrentAimtime)
            {
                foreach (ParticleSystem p in SupplyTarget[turn - 1].FindChild("ElectricShield").GetComponentsInChildren<ParticleSystem>())
                    p.Play();
                Ingame_Sound_Manager.Audio_Play(anim.gameObject.GetComponent<AudioSource>(), Supply.FireOnSound, XmlSaveLoad.Status_Data.EffectSoundVolume);
                Player_Unit player = SupplyTarget[turn - 1].GetComponent<Player_Unit>();
                player.UnitUI.transform.FindChild("StatusHud").GetComponent<HUDText>().Add(XmlSaveLoad.XmlScript.StringConvert("Resource_String_Game", "INGAME_EFFECT_TEXT_07"), new Color(2.0f / 255.0f, 247.0f / 255.0f, 198.0f / 255.0f), 0);
                // Sets both CurrentShield and MaxShield to effect 0's Value and starts
                // ShieldItemCheck from its TurnTiming. Update counts that down and clears the
                // shield when it runs out.
                player.CurrentShield = player.MaxShield = Supply.EquipBasicEffect[0].Value;
                player.ShieldItemCheck = Supply.EquipBasicEffect[0].TurnTiming;
                SupplyIns = true;
            }
            #endregion

            #region 대기 후 무기로 무기 변경
            else if (SupplyIns && Timer >= (Supply.EquipCurrentAimtime) + 1.5f)
            {
                SupplyTarget_Circle[turn - 1].position = new Vector3(0, 100, 0);
                LineRenderer lr = SupplyTarget_Circle[turn - 1].GetComponent<LineRenderer>();
                lr.SetVertexCount(0);
                anim.speed = 1.0f;
                if (SelectWeapon == 0)
                    SubWeapon.WeaponChange(AimScript);
                else if (SelectWeapon == 1)
                    MainWeapon.WeaponChange(AimScript);
                Timer = 0;
                AimScript.Throw = SupplyIns = false;                
                return 0;
            } 
            #endregion
        }
        #endregion

        #region 포격
        else if (Supply.EquipIndex == "1000509")
        {
            transform.LookAt(SupplyVec3[turn - 1]);
            #region SpecialTrigger 시작 모션
            if (Timer == 0)
            {
                anim.speed = 0.6f;
                anim.SetTrigger("SpecialTrigger");
                AimScript.Throw = true;
            }
            #endregion
            #region SpecialTrigger 시작 모션 뒤 aimtime 이후 포탄 생성
            if (!SupplyIns && Timer >= Supply.EquipCurrentAimtime)
            {
                GameObject Supply_Object = null;
                Supply_Object = Resources.Load("Prefab/InGame/Mortar") as GameObject;
                Ingame_Sound_Manager.Audio_Play(anim.gameObject.GetComponent<AudioSource>(), Supply.FireOnSound, XmlSaveLoad.Status_Data.EffectSoundVolume);
                // The mortar is instantiated at the unit's hand height and then moved straight to
                // the chosen point with the unit's facing.
                MortarScript Mortar = (Instantiate(Supply_Object, anim.transform.position + new Vector3(0, 5.5f, 0), Quaternion.identity) as GameObject).GetComponent<MortarScript>();
                Mortar.transform.position = SupplyVec3[turn - 1];
                Mortar.transform.rotation = transform.rotation;
                Mortar.Damage = Supply.EquipDamage;
                Mortar.Distance = Supply.EquipExplosionDistance;
                // ExplodeDistance is EquipShield rounded to an int, and the mortar's FireOnSound
                // is the supply's FireStartSound.
                Mortar.ExplodeDistance = Mathf.RoundToInt(Supply.EquipShield);
                Mortar.Aimtime = Supply.EquipCurrentAimtime;
                Mortar.BulletSpeed = Supply.EquipBulletSpeed;
                Mortar.Ammo = Supply.EquipMagazine;
                Mortar.FireOnSound = Supply.FireStartSound;
                SupplyIns = true;
            }
            #endregion

            #region 대기 후 무기로 무기 변경
            else if (SupplyIns && Timer >= (Supply.EquipCurrentAimtime) + 1.5f)
            {
                if (SelectWeapon == 0)
                    SubWeapon.WeaponChange(AimScript);
                else if (SelectWeapon == 1)
                    MainWeapon.WeaponChange(AimScript);
                SupplyObject[turn - 1].transform.position = new Vector3(0, 100, 0);
                SupplyObject[turn - 1].SetActive(false);
                Timer = 0;
                AimScript.Throw = SupplyIns = false;                
                return 0;
            } 
            #endregion
        }
        #endregion
        // Timer advances only on frames that do not finish, so each finishing branch resets it to
        // 0 itself. A supply index matching no branch keeps returning 5.
        Timer += Time.deltaTime;
        return 5;
    }
    #endregion
}
