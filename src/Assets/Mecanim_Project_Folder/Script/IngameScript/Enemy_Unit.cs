/*
 * Runs one enemy unit in a turn-based battle. Start looks up the unit's stats, AI patterns and
 * weapon by Index in an XML table, builds its HP widget, and copies the event waypoints it has not
 * yet reached. Update then plays the unit's turn once IngameMng.Ready is set, choosing the logic
 * from the two Index characters at positions 3 and 4. Almost every branch climbs the same ladder,
 * one rung per frame: it plans a first order (StateChange[0]), carries it out until MoveAction,
 * AttackAction or a wait reports done (OrderEnd[0]), and repeats this for a second order. It then
 * applies burn and slow ticks, clears the flags and adds one to the shared IngameMng.TurnEndUnit.
 * The helper methods turn AI pattern choices into NavMesh walk points and attack points, and
 * Vector3.zero means "no target" throughout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
public class Enemy_Unit : MonoBehaviour
{
	/// <summary>
	/// Fetched from the main camera in Start. Its PU list, Ready flag and TurnEndUnit counter are
	/// what every turn branch below reads and updates.
	/// </summary>
	private GameMng IngameMng; // 게임메니저 스크립트를 받아오는 변수
	/// <summary>
	/// Start writes the weapon bones into this component, and AttackAction moves its AimTarget
	/// while a shot is still pending.
	/// </summary>
	private WeaponAIM AimScript; // 적 유닛 에이밍 스크립트를 받아오는 변수
	/// <summary>
	/// Stays false while the unit walks to its nearest deployment point from EnemyScript.EDSList;
	/// Update sets it to true on arrival.
	/// </summary>
	public bool InsCheck; // 생성되었는지 여부
	/// <summary>
	/// Supplies WayPoint, WayPointCheckDistance and EDSList, which Start and the deployment step
	/// read.
	/// </summary>
	public EnemyMng EnemyScript; // 적 매니지먼트 스크립트를 받아오는 변수
    /// <summary>
    /// Built in Start from EquipWeapon01. Its WeaponAttack returns true once an attack has
    /// finished, and the turn ladder treats that as the end of an order.
    /// </summary>
    public Enemy_Weapon MainWeapon; // 적 유닛 메인 무기
    /// <summary>
    /// Only the three Iota equipment branches create this, from EquipWeapon02. Type 09 turns reset
    /// its AttackStop, so those turns need it to be set.
    /// </summary>
    public Enemy_Weapon SubWeapon; // 적 유닛 서브 무기
	public string Name; // 적 유닛 이름
	/// <summary>
	/// Matched against the XML Index field. Characters 3 and 4 pick the turn logic and the death
	/// handling, and character 4 also decides whether the body is hidden after dying.
	/// </summary>
	public string Index; // 적 유닛 고유번호
    /// <summary>
    /// Start sets the health fields together from the scaled HP. Update compares CurrentHealth with
    /// zero on every frame to trigger death.
    /// </summary>
    public int MaxHealth; // 적 최대 HP
    public int CurrentHealth; // 적 현재 HP
    public int MaxShield; // 적 최대 실드
    public int CurrentShield; // 적 현재 실드
    public int[] Status = new int[3]; // 적 상태 (0 : 불 디버프, 1 : 전기 디버프, 2 : 설치형 AI 사용 여부) 
    /// <summary>
    /// Filled from MaxBreakResistType01 to 03 in the table.
    /// </summary>
    public int[] MaxStatus = new int[3]; // 적 최대 상태 수치    
	public int ViewDistance; // 시야
	public int TurnSpeed; // 회전 속도
	public float MoveSpeed; // 이동 속도
	public float MinMoveDistance; // 최소 이동 거리
	public float MoveDistance; // 이동 거리
	/// <summary>
	/// Amount subtracted from MoveSpeed during a turn. It is computed at a turn end from
	/// ElectricEffect, so it first applies on the following turn.
	/// </summary>
	public float MoveSpeedDebuff; // 느리게 만드는 스테이터스 수치
	public int BreakRecoveryTime; // 브레이크 회복 시간
	public int BreakRecovery; // 브레이크 회복 수치
    public int RewardGold; // 보상으로 주는 골드 값
    public int RewardParticle; // 보상으로 주는 파티클 값
    public int RewardScore; // 보상으로 주는 스코어 값
    /// <summary>
    /// Raises the lowest possible drop roll in ItemDrop by this many points. It is cleared after
    /// each roll.
    /// </summary>
    public int ItemDropBuff;
	/// <summary>
	/// Filled in Start from AIPattern00 to AIPattern14 in table order. The selection loops prefer
	/// earlier entries, and AIUnitUpdate falls back to the last entry.
	/// </summary>
	public List<IngameEnemyAI> AIList = new List<IngameEnemyAI>(); // 적 고유번호, 행동 제한 시간, 행동 조건, 목표 지점, 컨디션이 포함되어 있는 적 AI 리스트
    /// <summary>
    /// The point that AIUnitUpdate picked for the current order.
    /// </summary>
    public Vector3 CurrentTargetVec3; // 현재 목표지점
	public GameObject EnemyUI; // 적 체력 UI
	/// <summary>
	/// Set once in the death block, which then disables this component.
	/// </summary>
	public bool Dead; // 사망 여부
    /// <summary>
    /// True once this unit has added itself to IngameMng.TurnEndUnit. Every branch checks it, so
    /// the counter rises only once per unit, and nothing in this class sets it back to false.
    /// </summary>
    public bool TurnEnd; // 행동이 끝났는지 여부
    /// <summary>
    /// Index 0 and 1 are the turn's first and second orders. Each becomes true when the move,
    /// attack or wait chosen for that order finishes.
    /// </summary>
    public bool[] OrderEnd = new bool[2]; // 이동, 공격이 끝났는지
    /// <summary>
    /// Index 0 and 1 become true once the target for that order has been chosen, so planning runs
    /// on one frame and execution on the frames after it.
    /// </summary>
    public bool[] StateChange = new bool[2]; // 상태가 변했는지
    /// <summary>
    /// Vector3.zero means the order has no attack target.
    /// </summary>
    public Vector3[] AttackTarget = new Vector3[2]; // 공격 목표 지점
    public List<Transform> SearchPoint = new List<Transform>(); // 순찰 경로
    /// <summary>
    /// Vector3.zero means the order has no move target. Before InsCheck is set, index 0 also holds
    /// the deployment point.
    /// </summary>
    public Vector3[] MoveTarget = new Vector3[2]; // 이동 목표지점
	/// <summary>
	/// Waypoints still to be reached, in order. WayPointCheckFunc only ever tests the head of the
	/// list.
	/// </summary>
	public List<Transform> WayPointCheck = new List<Transform>(); // 이벤트 포인트 체크 리스트
	/// <summary>
	/// Check radius for the waypoint at the same position in WayPointCheck. Both lists are always
	/// added to and removed from together.
	/// </summary>
	public List<int> WayPointDistance = new List<int>();
	public bool VisionDebuff; // 시야 제한 여부
	public int VisionDebuffAmount; // 시야 제한 양
	/// <summary>
	/// MoveAction enables this and disables Obstacle while the unit walks, then swaps them back on
	/// arrival.
	/// </summary>
	public NavMeshAgent Agent;
	public NavMeshObstacle Obstacle;
	/// <summary>
	/// Holds the AIpattern number of the last chosen pattern, as a string.
	/// </summary>
	public string BeforeAIPattern;
	/// <summary>
	/// 3 minus the number of living player units whose line of sight from this unit is blocked. It
	/// is recomputed before each AIUnitUpdate plan.
	/// </summary>
	private int SafePoint;
	/// <summary>
	/// Index into AIList of the pattern chosen for the current order. AIUnitUpdate sets it to -1
	/// while it is still searching.
	/// </summary>
	private int AINum;
	/// <summary>
	/// Counts down a hide order. For type 07 it instead counts up to drive the fade shader.
	/// </summary>
	private float HidingTime; // 숨는 시간
	/// <summary>
	/// Shared by MoveAction and AttackAction. Each adds the frame time, waits 0.5 seconds before
	/// acting, and resets the timer when its order ends.
	/// </summary>
	private float UnitTimer;
	/// <summary>
	/// Last health value seen by the type 07 fade logic; a difference means the unit was hit.
	/// </summary>
	private float health; // (TechneDroneLaser) 오브젝트가 투명해지는 효과를 주기 위한 체력을 저장할 변수
	private Animator anim;
    private UIProgressBar HealthSlider;
    public GameObject DeadParticle;
    public bool MoveStop; // 이동을 멈출지
	/// <summary>
	/// Position on the previous MoveAction frame, used to estimate the unit's speed.
	/// </summary>
	private Vector3 lastposition;
	/// <summary>
	/// Latched once the unit has really started moving, so the standstill at the start of a walk is
	/// not taken for being stuck.
	/// </summary>
	private bool velocity_check;
	/// <summary>
	/// False while walking forward along SearchPoint, true while walking back.
	/// </summary>
	private bool SearchCheck; // 정찰 체크
	private int SearchSequence; // 정찰 포인트 번호
	/// <summary>
	/// Sound indices from the table. The value "0" means the unit has no such sound, and every play
	/// call checks for it.
	/// </summary>
	private string DieSound, IdleSound, WalkSound;
	/// <summary>
	/// Used only by type 09, which can run an attack and a move in the same order and ends the
	/// order when both are done.
	/// </summary>
	private bool AttackEndCheck, MoveEndCheck;
	private float IdleSoundTimer; // 대기중일 때 소리 내기
	/// <summary>
	/// Remaining turns of burn. One tick is taken at each turn end.
	/// </summary>
	private int FireAttack; // 불 디버프 공격
	/// <summary>
	/// Remaining turns of slow. One is used at each turn end.
	/// </summary>
	private int ElectricAttack; // 전기 디버프 공격
	/// <summary>
	/// Health lost per burn tick.
	/// </summary>
	private int FireEffect; // 불 디버프 효과
	/// <summary>
	/// Slow strength, as a percentage of MoveSpeed.
	/// </summary>
	private int ElectricEffect; // 전기 디버프 효과

	/// <summary>
	/// Plays the walk sound through the AudioSource on the Animator's object, at the effect volume
	/// from the saved settings.
	/// </summary>
	void Footstep ( )
	{
		if ( WalkSound != "0" )
			Ingame_Sound_Manager.Audio_Play( anim.gameObject.GetComponent<AudioSource>( ), WalkSound, XmlSaveLoad.Status_Data.EffectSoundVolume );
	}
	/// <summary>
	/// The components are fetched before the table is read, because table values go straight into
	/// Agent.speed and the weapon setup writes into AimScript.
	/// </summary>
	void Start () // 적 캐릭터 정보 초기화
	{
		// The game manager must sit on the main camera and an object named EnemyMng must exist,
		// otherwise these lookups fail.
		IngameMng = Camera.main.GetComponent<GameMng>();
		EnemyScript = GameObject.Find( "EnemyMng" ).GetComponent<EnemyMng>( );
		AimScript = GetComponent<WeaponAIM>();
		anim = GetComponent<Animator>();
		Agent = GetComponent<NavMeshAgent>();
        Obstacle = GetComponent<NavMeshObstacle>();
		// Registering here puts this unit in the EU count that the turret turn-end formula uses.
		IngameMng.EU.Add( this );
		// Infinity mode reads its own stats table, which is parsed with the same Status fields.
		TextAsset txttext;
		if ( !XmlSaveLoad.InfinityModeCheck )
			txttext = Resources.Load("XML/Enemy/Enemy_Status") as TextAsset;
		else
			txttext = Resources.Load("XML/Infinity/Infinite_Ingame_Enemy_Status") as TextAsset;
		XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(txttext.text);
        // The text is already parsed into xmlDoc, so the asset is released at once.
        Resources.UnloadAsset(txttext);
        XmlNodeList nodes = xmlDoc.GetElementsByTagName("Status");
        // Only the first Status node whose Index matches is applied, because the loop breaks after
        // it. With no match, the inspector values stay and MainWeapon stays null.
        foreach (XmlNode node in nodes)
	        if (node["Index"].InnerText == Index)
	        {
		        Name = node["Namekor"].InnerText;
                // Scaled HP is HP + round(HP × IncreaseHPFactor × PlayDistance × DifficultFactor).
                // For example, HP 100, factor 0.1, distance 3 and difficulty 1.5 give 100 + 45 =
                // 145, stored in all four health fields.
                health = MaxHealth = CurrentHealth = int.Parse(node["HP"].InnerText) + Mathf.RoundToInt ( int.Parse ( node[ "HP" ].InnerText ) * float.Parse ( node[ "IncreaseHPFactor" ].InnerText , CultureInfo.InvariantCulture) * XmlSaveLoad.Game_Data.PlayDistance * XmlSaveLoad.Game_Data.DifficultFactor );
                // The shield starts full.
                CurrentShield = MaxShield = int.Parse ( node[ "Shield" ].InnerText );
		        // The agent starts at MoveSpeed. The turn branches later subtract MoveSpeedDebuff
		        // from it.
		        Agent.speed = MoveSpeed = float.Parse(node["MoveSpeed"].InnerText, CultureInfo.InvariantCulture);
		        MinMoveDistance = float.Parse(node["MinMoveRange"].InnerText, CultureInfo.InvariantCulture);
		        MoveDistance = float.Parse(node["MoveRange"].InnerText, CultureInfo.InvariantCulture);
		        ViewDistance = int.Parse(node["ViewRange"].InnerText);
		        TurnSpeed = int.Parse(node["TurnSpeed"].InnerText);
		        RewardGold = int.Parse(node["RewardGold"].InnerText);
		        RewardParticle = int.Parse(node["RewardParticle"].InnerText);
		        RewardScore = int.Parse( node[ "ResultScore" ].InnerText );
		        // Break resistances for the three Status slots, which all start at zero just
		        // below.
		        MaxStatus[0] = int.Parse ( node[ "MaxBreakResistType01" ].InnerText );
                MaxStatus[1] = int.Parse(node["MaxBreakResistType02"].InnerText);
		        MaxStatus[2] = int.Parse( node[ "MaxBreakResistType03" ].InnerText );
		        BreakRecoveryTime = int.Parse( node[ "BreakRecoveryTime" ].InnerText );
		        BreakRecovery = int.Parse(node["BreakRecovery"].InnerText);
                Status[0] = Status[1] = Status[2] = 0;
                // Sound indices are kept as strings and compared with "0" before each play.
                DieSound = node[ "DieSoundIndex" ].InnerText;
                WalkSound = node[ "NormalStepSoundIndex" ].InnerText;
                IdleSound = node[ "IdleSoundIndex" ].InnerText;

				// This one unit index starts as a carving NavMesh obstacle instead of an agent, so
				// it blocks paths from the start.
				if ( Index == "5000301" )
				{
					GetComponent<NavMeshAgent>().enabled = false;
					GetComponent<NavMeshObstacle>().enabled = true;
					GetComponent<NavMeshObstacle>().carving = true;
				}
                // Pattern columns are AIPattern00 to AIPattern14. A "0" column is skipped, so list
                // positions need not match column numbers.
                for (int i = 0; i < 15; i++)
                {
                    if (node["AIPattern" + i.ToString("00")].InnerText != "0")
                    {
                        AIList.Add(new IngameEnemyAI(node["AIPattern" + i.ToString("00")].InnerText));
                    }
                }

                // The main weapon index picks the bone path of the weapon model, the Enemy_Weapon
                // subclass and the object's name. AttackAction, MoveAction and Rotation later
                // compare that name, so changing a name here changes how the unit attacks, walks
                // and turns.
                string MainEquip = node["EquipWeapon01"].InnerText, SubEquip = node["EquipWeapon02"].InnerText;
				if ( MainEquip == "1000201" || MainEquip == "1000202" || MainEquip == "1000203" )
				{
					// FindChild returns null when the prefab lacks this bone path, and .gameObject
					// then throws, so the prefab must match the weapon index.
					AimScript.MainWeaponObject = transform.FindChild( "Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Pistol_01" ).gameObject;
					AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("PistolLeft");
					AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("PistolRight");
					AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Pistol_DPosition");
					AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Pistol_SPosition");
					// The E position sits directly under the Bip002 root bone instead of beside
					// the weapon.
					AimScript.MainWeaponEPosition = transform.FindChild ( "Bip002/Pistol_EPosition" );
					AimScript.MainWeaponObject.SetActive ( true );
					MainWeapon = new Enemy_Pistol( MainEquip, transform );
					gameObject.name = "Droid";
				}
				else if ( MainEquip == "1000204" || MainEquip == "1000205" || MainEquip == "1000206" )
				{
					AimScript.MainWeaponObject = transform.FindChild( "Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Shotgun_01" ).gameObject;
					AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("ShotgunLeft");
					AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("ShotgunRight");
					AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Shotgun_DPosition");
					AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Shotgun_SPosition");
					AimScript.MainWeaponEPosition = transform.FindChild ( "Bip002/Shotgun_EPosition" );
					AimScript.MainWeaponObject.SetActive ( true );
					MainWeapon = new Enemy_Shotgun( MainEquip, transform );
					gameObject.name = "Droid";
				}
				else if ( MainEquip == "1000207" || MainEquip == "1000208" || MainEquip == "1000209" )
				{
					AimScript.MainWeaponObject = transform.FindChild( "Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Rifle_01" ).gameObject;
					AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("RifleLeft");
					AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("RifleRight");
					AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Rifle_DPosition");
					AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Rifle_SPosition");
					AimScript.MainWeaponEPosition = transform.FindChild ( "Bip002/Rifle_EPosition" );
					AimScript.MainWeaponObject.SetActive ( true );
					MainWeapon = new Enemy_Rifle( MainEquip, transform );
					gameObject.name = "Droid";
				}
				else if ( MainEquip == "1000210" || MainEquip == "1000211" || MainEquip == "1000212" )
				{
					AimScript.MainWeaponObject = transform.FindChild( "Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Minigun_01" ).gameObject;
					AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("Minigun01Left");
					AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("Minigun01Right");
					AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Minigun_DPosition");
					AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Minigun_SPosition");
					AimScript.MainWeaponEPosition = transform.FindChild ( "Bip002/Minigun_EPosition" );
					AimScript.MainWeaponObject.SetActive ( true );
					MainWeapon = new Enemy_Minigun( MainEquip, transform );
					gameObject.name = "Droid";
				}
				else if ( MainEquip == "1000213" || MainEquip == "1000214" || MainEquip == "1000215" )
				{
					AimScript.MainWeaponObject = transform.FindChild( "Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Sniper_01" ).gameObject;
					AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("SniperLeft");
					AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("SniperRight");
					AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("SniperRifle_DPosition");
					AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("SniperRifle_SPosition");
					AimScript.MainWeaponEPosition = transform.FindChild ( "Bip002/SniperRifle_EPosition" );
					AimScript.MainWeaponObject.SetActive ( true );
					MainWeapon = new Enemy_Sniper( MainEquip, transform );
					gameObject.name = "Droid";
				}
				else if ( MainEquip == "1000216" || MainEquip == "1000217" )
				{
					// Turret units are counted, so that the 5000301 turn branch can leave them out
					// when it decides that the other units have finished.
					MainWeapon = new Enemy_TurretMinigun( MainEquip, transform );
					gameObject.name = "Turret";
					IngameMng.EnemyTurretCount++;
					// The patrol points are detached so they keep their world positions instead of
					// moving with this unit.
					for ( int i = 0; i < SearchPoint.Count; i++ )
						SearchPoint[ i ].parent = null;
				}
				else if ( MainEquip == "1000220" )
				{
					MainWeapon = new Enemy_Boom( MainEquip, transform );
					gameObject.name = "Boom";
				}
				else if ( MainEquip == "1000218" )
				{
					MainWeapon = new Enemy_Flame( MainEquip, transform );
					gameObject.name = "Flame";
				}
				else if ( MainEquip == "1000221" )
				{
					MainWeapon = new Enemy_Electric( MainEquip, transform );
					gameObject.name = "Electric";
				}
				else if ( MainEquip == "1000219" )
				{
					MainWeapon = new Enemy_Sword( MainEquip, transform );
					gameObject.name = "Assassin";
				}
				else if ( MainEquip == "1000222" )
				{
					MainWeapon = new Enemy_Colossus_Chest ( MainEquip, transform );
					gameObject.name = "Colossus";
				}
				else if ( MainEquip == "1000301" )
				{
					MainWeapon = new Enemy_ZombieClaw( MainEquip, transform );
					gameObject.name = "Zombie";
				}
				else if ( MainEquip == "1000401" || MainEquip == "1000402" )
				{
					// Equipment 1000401 and 1000402 reuse the pistol setup but name the object
					// Pirate.
					AimScript.MainWeaponObject = transform.FindChild( "Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Pistol_01" ).gameObject;
					AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("PistolLeft");
					AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("PistolRight");
					AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Pistol_DPosition");
					AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Pistol_SPosition");
					AimScript.MainWeaponEPosition = transform.FindChild ( "Bip002/Pistol_EPosition" );
					AimScript.MainWeaponObject.SetActive ( true );
					MainWeapon = new Enemy_Pistol( MainEquip, transform );
					gameObject.name = "Pirate";
				}
				else if ( MainEquip == "1000403" || MainEquip == "1000404" )
				{
					AimScript.MainWeaponObject = transform.FindChild( "Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Shotgun_01" ).gameObject;
					AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("ShotgunLeft");
					AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("ShotgunRight");
					AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Shotgun_DPosition");
					AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Shotgun_SPosition");
					AimScript.MainWeaponEPosition = transform.FindChild ( "Bip002/Shotgun_EPosition" );
					AimScript.MainWeaponObject.SetActive ( true );
					MainWeapon = new Enemy_Shotgun( MainEquip, transform );
					gameObject.name = "Pirate";
				}
				else if ( MainEquip == "1000405" || MainEquip == "1000406" )
				{
					AimScript.MainWeaponObject = transform.FindChild( "Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Rifle_01" ).gameObject;
					AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("RifleLeft");
					AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("RifleRight");
					AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Rifle_DPosition");
					AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Rifle_SPosition");
					AimScript.MainWeaponEPosition = transform.FindChild ( "Bip002/Rifle_EPosition" );
					AimScript.MainWeaponObject.SetActive ( true );
					MainWeapon = new Enemy_Rifle( MainEquip, transform );
					gameObject.name = "Pirate";
				}
				else if ( MainEquip == "1000225" )
				{
					// These models use the Bip001 skeleton and also carry a sub weapon on the
					// Droid_Iota_Gun mount.
					AimScript.MainWeaponObject = transform.FindChild( "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Rifle_01" ).gameObject;
					AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("RifleLeft");
					AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("RifleRight");
					AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Rifle_DPosition");
					AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Rifle_SPosition");
					AimScript.MainWeaponEPosition = transform.FindChild ( "Bip001/Rifle_EPosition" );
					AimScript.MainWeaponObject.SetActive ( true );
					MainWeapon = new Enemy_Rifle( MainEquip, transform );
					// The sub weapon is rooted at the gun mount, whose Animator type 09 later
					// passes to AttackAction.
					SubWeapon = new Enemy_Iota_Subweapon ( SubEquip, transform.FindChild( "Bip001/Bip001 Pelvis/Bip001 Spine/Droid_Iota_Gun" ) );
					gameObject.name = "Iota";
				}
				else if ( MainEquip == "1000228" )
				{
					AimScript.MainWeaponObject = transform.FindChild( "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Shotgun_01" ).gameObject;
					AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("ShotgunLeft");
					AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("ShotgunRight");
					AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Shotgun_DPosition");
					AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("Shotgun_SPosition");
					AimScript.MainWeaponEPosition = transform.FindChild ( "Bip001/Shotgun_EPosition" );
					AimScript.MainWeaponObject.SetActive ( true );
					MainWeapon = new Enemy_Shotgun( MainEquip, transform );
					SubWeapon = new Enemy_Iota_Subweapon ( SubEquip, transform.FindChild( "Bip001/Bip001 Pelvis/Bip001 Spine/Droid_Iota_Gun" ) );
					gameObject.name = "Iota";
				}
				else if ( MainEquip == "1000229" )
				{
					AimScript.MainWeaponObject = transform.FindChild( "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Sniper_01" ).gameObject;
					AimScript.MainWeaponLeft = AimScript.MainWeaponObject.transform.FindChild("SniperLeft");
					AimScript.MainWeaponRight = AimScript.MainWeaponObject.transform.FindChild("SniperRight");
					AimScript.MainWeaponDPosition = AimScript.MainWeaponObject.transform.parent.FindChild("SniperRifle_DPosition");
					AimScript.MainWeaponSPosition = AimScript.MainWeaponObject.transform.parent.FindChild("SniperRifle_SPosition");
					AimScript.MainWeaponEPosition = transform.FindChild ( "Bip001/SniperRifle_EPosition" );
					AimScript.MainWeaponObject.SetActive ( true );
					MainWeapon = new Enemy_Sniper( MainEquip, transform );
					SubWeapon = new Enemy_Iota_Subweapon ( SubEquip, transform.FindChild( "Bip001/Bip001 Pelvis/Bip001 Spine/Droid_Iota_Gun" ) );
					gameObject.name = "Iota";
				}
				// Stops after the matching unit.
				break;
            }

        // The HP widget is created even when no row matched.
        EnemyUI = Instantiate(Resources.Load("Prefab/InGame/UI/Enemy_HP") as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		// A Name of "0" means the unit gets a random name and keeps the TumblebugHP child. Units
		// with a name lose that child.
		if ( Name == "0" )
        {
            txttext = Resources.Load("XML/Enemy/Game_Enemy_RandomName") as TextAsset;
            xmlDoc.LoadXml(txttext.text);
            // Reads the children of the first EnemyRandomName element.
            nodes = xmlDoc.GetElementsByTagName("EnemyRandomName")[0].ChildNodes;
            // Integer Random.Range excludes its upper bound, so children 1 to Count-1 can be
            // picked and child 0 never is.
            int num = UnityEngine.Random.Range(1, nodes.Count);
            Name = nodes[num].InnerText;
        }
        else
            Destroy ( EnemyUI.transform.FindChild( "TumblebugHP" ).gameObject );
        EnemyUI.transform.FindChild("NameLabel").GetComponent<UILabel>().text = Name;
        // The widget follows the Enemy_UITarget child, which the death and fade code later switch
        // off.
        EnemyUI.GetComponent<UIFollowTarget> ().target = transform.FindChild ( "Enemy_UITarget" );
        // Reparenting keeps the world scale, so localScale is reset to one afterwards.
        EnemyUI.transform.parent = GameObject.Find("UI Root").transform;
        EnemyUI.transform.localScale = UnityEngine.Vector3.one;
		// Update writes the health ratio into this bar.
		HealthSlider = EnemyUI.GetComponentInChildren<UIProgressBar>();

		// Copies the waypoints in order, but any waypoint whose range already contains the unit
		// clears everything gathered so far. For example, with five waypoints and the unit inside
		// the range of the third, the lists end up holding the fourth and the fifth.
		for ( int i = 0; i < EnemyScript.WayPoint.Count; i++ )
			if ( Vector3.Distance( transform.position, EnemyScript.WayPoint[ i ].position ) > EnemyScript.WayPointCheckDistance[ i ]  )
			{
				WayPointCheck.Add ( EnemyScript.WayPoint[ i ] );
				WayPointDistance.Add ( EnemyScript.WayPointCheckDistance[ i ] );
			}
			else
			{
				WayPointCheck.Clear ( );
				WayPointDistance.Clear ( );
			}
	}

	void WayPointCheckFunc ( ) // 적 유닛 이벤트 포인트 체크 함수
	{
        // Only the head is tested and at most one waypoint is removed per call, so the route
        // advances by at most one point per planning step.
        if (WayPointCheck.Count != 0 && Vector3.Distance(WayPointCheck[0].position, transform.position) <= WayPointDistance[0] ) // 적 유닛과 이벤트 포인트 사이 거리가 체크 거리 이하일 때 if문 실행
		{
			WayPointCheck.RemoveAt ( 0 );
			WayPointDistance.RemoveAt ( 0 );
		}
	}

	/// <summary>
	/// Plays the death slow motion and later turns off the body's colliders. The death block starts
	/// it once.
	/// </summary>
	IEnumerator EnemyDieSlow ()
	{
        float Timer = 0;
        // When IngameMng.SlowCheck is set, the time scale and the overlay are left alone, both
        // here and on restore.
        if ( !IngameMng.SlowCheck )
        {
            Time.timeScale = 0.4f;
            UnityEngine.GameObject.Find("UI Root").transform.FindChild("04_SlowMode/Slow").GetComponent<TweenAlpha>().PlayForward();
        }
        // The colliders are collected now, before any of them is disabled or the object is hidden.
        Collider [ ] Coll = GetComponentsInChildren<Collider> ( );
		// Adds a fixed 0.02 per frame instead of the frame time, so the slow phase lasts about 100
		// frames whatever the frame rate.
		do
		{
			Timer += 0.02f;
			yield return null;
		} while ( Timer <= 2 );
		// A time scale of 0 set during the wait is kept.
		if ( !IngameMng.SlowCheck && Time.timeScale != 0 )
        {
            Time.timeScale = 1;
            UnityEngine.GameObject.Find("UI Root").transform.FindChild("04_SlowMode/Slow").GetComponent<TweenAlpha>().PlayReverse();
        }
		// Units whose Index has '6' at position 4 are hidden as soon as the slow phase ends.
		if ( Index[ 4 ] == '6' )
			gameObject.SetActive( false );
		// WaitForSeconds counts scaled time.
		yield return new WaitForSeconds ( 4 );
		for ( int i = 0; i < Coll.Length; i++ )
			Coll[ i ].enabled = false;
	}

	/// <summary>
	/// Stores the burn; a new hit replaces any burn still running instead of adding to it. For
	/// example, Effect 5 with TurnTiming 3 removes 5 health at each of the next three turn ends, 15
	/// in all, and the fourth turn end clears FireEffect.
	/// </summary>
	public void FireWeaponAttack ( int Effect, int TurnTiming )
	{
		FireAttack = TurnTiming;
		FireEffect = Effect;
	}

	/// <summary>
	/// Stores the slow, replacing any slow still running. The turn-end step turns Effect into
	/// MoveSpeedDebuff. With MoveSpeed 4 and Effect 25, the agent runs at 3 on the three turns
	/// after the first turn end, and the next turn end restores full speed.
	/// </summary>
	public void ElectricWeaponAttack ( int Effect, int TurnTiming )
	{
		ElectricAttack = TurnTiming;
		ElectricEffect = Effect;
	}
	
	/// <summary>
	/// Runs every frame: idle sound, deployment walk, view angle, death check, then the per-type
	/// turn logic.
	/// </summary>
	void Update ( )
	{
		if ( IdleSound != "0" )
		{
			IdleSoundTimer -= Time.deltaTime;
			if ( IdleSoundTimer <= 0 )
			{
				// Integer range, so the next idle sound plays 3 to 9 seconds later.
				IdleSoundTimer = UnityEngine.Random.Range ( 3, 10 );
				Ingame_Sound_Manager.Audio_Play( anim.gameObject.GetComponent<AudioSource>( ), IdleSound, XmlSaveLoad.Status_Data.EffectSoundVolume );
			}
		}
		// Before its first turn the unit walks to the closest deployment point. This repeats every
		// frame until it arrives, alongside the turn logic below.
		if ( !InsCheck )
		{
			if ( MoveTarget[ 0 ] == Vector3.zero )
			{
				// Starting bound for the nearest-point search; points 20000 or more away are never
				// chosen.
				float ER =  20000;
				for ( int i = 0; i < EnemyScript.EDSList.Count; i++ )
				{
					if ( Vector3.Distance( transform.position, EnemyScript.EDSList[ i ].position ) < ER )
					{
						MoveTarget[ 0 ] = EnemyScript.EDSList[ i ].position;
						ER = Vector3.Distance( transform.position, EnemyScript.EDSList[ i ].position );
					}
				}
			}
			else if ( MoveAction ( anim, MoveTarget[ 0 ] ) )
			{
				// Clearing the target leaves MoveTarget[0] free for the turn logic.
				MoveTarget [ 0 ] = Vector3.zero;
				InsCheck = true;
			}
		}
		if ( MainWeapon != null )
		{
			// The debuff widens the weapon angle. MaxAngle 60 with VisionDebuffAmount 50 gives 60
			// + 30 = 90, and the int cast drops any fraction.
			if ( VisionDebuff )
				MainWeapon.Angle = MainWeapon.MaxAngle + (int)( MainWeapon.MaxAngle * ( VisionDebuffAmount * 0.01f ) );
			else
				MainWeapon.Angle = MainWeapon.MaxAngle;
		}

        if (CurrentHealth <= 0) // 적 유닛 HP가 0일 때 if문 실행
		{
			// Death is handled once: the block ends by disabling this component, which stops
			// further Update calls.
			StartCoroutine ( EnemyDieSlow( ) );
			IngameMng.DeadEnemy++;
			IngameMng.Score += RewardScore;
			// A unit that dies during its turn still counts as finished, but it is not counted
			// twice if it had already ended its turn.
			if ( !TurnEnd )
				IngameMng.TurnEndUnit += 1;
			TurnEnd = true;
			// Rewards go into the saved game data at the moment of death.
			XmlSaveLoad.Game_Data.RewardGold += RewardGold;
			XmlSaveLoad.Game_Data.RewardParticle += RewardParticle;
		    ItemDrop();
            if ( MainWeapon != null )
				MainWeapon.AttackStop = true;
			// Only the collider on this object is turned off now. The coroutine disables the child
			// colliders four seconds later.
			GetComponent<Collider> ( ).enabled = false;
			if ( DieSound != "0" )
				Ingame_Sound_Manager.Audio_Play( anim.gameObject.GetComponent<AudioSource>( ), DieSound, XmlSaveLoad.Status_Data.EffectSoundVolume );
            if (DeadParticle != null)
                DeadParticle.SetActive(true);
            // Per-type death effects, keyed by the same two Index characters as the turn switch
            // below.
            switch ( Index.Substring( 3, 2 ) )
			{
                // Type 00 plays its position tween backwards.
                case "00":
                        GetComponent<TweenPosition>().PlayReverse();
                    break;
                // Type 01 reports the achievement on every death once the stored count reaches
                // 100. Its weapon then drops as a physics object: it gets a collider and a
                // non-kinematic rigidbody, leaves the body, and aiming stops.
                case "01":
                    XmlSaveLoad.Status_Data.TechneDeadCount++;
                    if (Platform_Manager.PM != null && XmlSaveLoad.Status_Data.TechneDeadCount >= 100) Platform_Manager.PM.Platform_ReportAchievement("ACHIEVEMENT_ID_TECHNE_DEAD_100");
					AimScript.MainWeaponObject.GetComponent<Collider> ( ).enabled = true;
					AimScript.MainWeaponObject.GetComponent<Rigidbody> ( ).isKinematic = false;
					AimScript.MainWeaponObject.transform.parent = null;
					AimScript.enabled = false;
					break;
				// Turrets undo the count added in Start, which keeps the 5000301 turn-end
				// threshold in step with the living turrets.
				case "03":
					anim.enabled = true;
					transform.GetComponentInChildren<Ingame_LaserScript> ( ).transform.parent.gameObject.SetActive( false );
					anim.SetTrigger ( "DeadTrigger" );
					IngameMng.EnemyTurretCount--;
					break;
                // The drone body gets its collider back and starts falling under physics.
                case "04":
                    transform.FindChild("SD_Drone").GetComponent<BoxCollider> ( ).enabled = true;
					transform.FindChild("SD_Drone").GetComponent<Rigidbody>().isKinematic = false;
					break;
				case "05":
					Ingame_Sound_Manager.Audio_Off ( gameObject );
                    break;
                case "06":
                    break;
                case "07":
					if ( Platform_Manager.PM != null )
						Platform_Manager.PM.Platform_ReportAchievement ( "ACHIEVEMENT_ID_XT010_DEAD" );
					break;
				// Colossus lasers are switched off before the death animation. Types 08 and 09
				// both add to IotaKill.
				case "08":
					anim.enabled = true;
					IngameMng.IotaKill++;
					foreach ( ColossusLaser cl in GetComponentsInChildren<ColossusLaser> ( ) )
						cl.enabled = false;
					anim.SetTrigger ( "DeadTrigger" );
					break;
				// Gravity is turned on and both turn flags and layer 1 are cleared before the
				// death trigger fires.
				case "09":
					anim.enabled = true;
					GetComponent<Rigidbody> ( ).useGravity = true;
					anim.SetBool ( "LeftRotation", false );
					anim.SetBool ( "RightRotation", false );
					anim.SetLayerWeight ( 1, 0 );
					IngameMng.IotaKill++;
					anim.SetTrigger ( "DeadTrigger" );
					break;
				// Type 14 bodies are retagged Obstacle.
				case "14":
					tag = "Obstacle";
					break;
			}
            // The death block does not return, so the type switch below still runs this frame. The
            // branches that check TurnEnd do nothing there.
            transform.FindChild("Enemy_UITarget").gameObject.SetActive(false);
            // Both navigation components are turned off, so the body neither walks nor carves the
            // NavMesh.
            GetComponent<NavMeshAgent>().enabled = GetComponent<NavMeshObstacle>().enabled = false;
			Dead = true;
            CurrentHealth = 0;
            EnemyUI.SetActive(false);
			enabled = false;
		}
        else
            HealthSlider.value = (float)CurrentHealth / (float)MaxHealth; // HealthSlider 값 = 유닛 현재 HP / 유닛 최대 HP 계산 식
		// Picks the turn logic from Index characters 3 and 4. Each branch advances one step per
		// frame and finishes by adding one to IngameMng.TurnEndUnit.
		switch ( Index.Substring( 3, 2 ) )
		{
			case "00": // 일반 유닛
				// Type 00 takes no action and ends its turn as soon as the round is ready.
				if ( !TurnEnd && IngameMng.Ready ) // 턴이 끝나지 않을 때 if문 실행
				{
                    IngameMng.TurnEndUnit++;
                    TurnEnd = true;
                }
				break;
			// Types 01 and 30 use the pattern-driven AIUnitUpdate.
			case "01": // 테크네
				if ( !TurnEnd && IngameMng.Ready ) // 턴이 끝나지 않을 때 if문 실행
				{
					AIUnitUpdate ( );
                }
                break;
			case "03": // 터렛 미니건
				// The 5000301 turret keeps scanning and firing through the round, and ends its
				// turn only after enough other units have finished theirs.
				if ( Index == "5000301" )
				{
					if ( !TurnEnd && IngameMng.Ready ) // 턴이 끝나지 않을 때 if문 실행
					{
						// This branch never sets OrderEnd[0], so this block runs every frame until
						// the turn ends.
						if ( !OrderEnd[ 0 ] )
						{
							// A found target is fired at until WeaponAttack reports the attack
							// finished, then scanning starts again.
							if ( AttackTarget[1] != Vector3.zero )
							{
								OrderEnd[ 1 ] = MainWeapon.WeaponAttack( AimScript, anim, IngameMng.PlayerBulletPool );
								if ( OrderEnd[ 1 ] )
									AttackTarget[ 1 ] = Vector3.zero;
							}
							else
								AttackTarget[ 1 ] = Searching( anim );
						}
						// The threshold is all player and enemy units minus the turrets. For
						// example, 3 player units and 5 enemies with 2 turrets give 6. Once six
						// units have finished, each turret ends, and the first turret's own
						// increment also lets the second one pass.
						if ( IngameMng.TurnEndUnit >= IngameMng.PU.Count + IngameMng.EU.Count - IngameMng.EnemyTurretCount )
						{
							// Burn tick: one hit of FireEffect per turn end while turns remain;
							// after that the effect is cleared.
							if ( FireAttack > 0 )
							{
								CurrentHealth -= FireEffect;
								FireAttack--;
							}
							else
								FireEffect = 0;
							// Slow tick: sets the debuff for the next turn, or restores full speed
							// once no turns remain.
							if ( ElectricAttack > 0 )
							{
								MoveSpeedDebuff = MoveSpeed * ElectricEffect * 0.01f;
								ElectricAttack--;
							}
							else
							{
								Agent.speed = MoveSpeed;
								ElectricEffect = 0;
								MoveSpeedDebuff = 0;
							}
							// Unlike the other branches, this one leaves AttackStop set to true at
							// turn end.
							MainWeapon.AttackStop = true;
							IngameMng.TurnEndUnit++;
							TurnEnd = true;
							OrderEnd[1] = false;
						}
					}
				}
				else
				{
					// Patrolling turrets scan while walking the SearchPoint route and stop to fire
					// once a player unit is seen.
					if ( !TurnEnd && IngameMng.Ready )
					{
						// Applied every frame, so a slow set at the last turn end takes effect
						// during this turn.
						Agent.speed = MoveSpeed - MoveSpeedDebuff;
						// The first step only clears MoveStop; the first order starts on the next
						// frame.
						if ( !StateChange[ 0 ] )
                        {
							MoveStop = false;
							StateChange[ 0 ] = true;
						}
						else if ( !OrderEnd[ 0 ] )
						{
							if ( AttackTarget[ 0 ] == Vector3.zero )
							{
								// Searching also turns the weapon mount while nothing is in view.
								AttackTarget[ 0 ] = Searching ( anim );
								if ( MoveTarget[ 0 ] == Vector3.zero )
									MoveTarget[ 0 ] = SearchMove ( );
								// At the current patrol point the target becomes the unit's own
								// position, so MoveAction finishes after its 0.5-second wait.
								if ( Vector3.Distance( SearchPoint[ SearchSequence ].position, transform.position ) <= 0.5f )
                                    MoveTarget[ 0 ] = transform.position;
                                OrderEnd[0] = MoveAction( anim, MoveTarget[0] );
                            }
                            else if (AttackTarget[0] != Vector3.zero)
                            {
                                // Once set, the attack target stays for this order, and the turret
                                // fires until the weapon reports the attack done.
                                OrderEnd[ 0 ] = MainWeapon.WeaponAttack( AimScript, anim, IngameMng.PlayerBulletPool );
                            }
						}
						else if ( !StateChange[ 1 ] )
                        {
                            // The second order starts on the next frame and repeats the
                            // scan-or-fire logic with index 1.
                            StateChange[1] = true;
                        }
						else if ( !OrderEnd[ 1 ] )
						{
							if ( AttackTarget[ 1 ] == Vector3.zero )
							{
								AttackTarget[ 1 ] = Searching ( anim );
								if ( MoveTarget[1] == Vector3.zero )
									MoveTarget[ 1 ] = SearchMove ( );
								if ( Vector3.Distance( SearchPoint[ SearchSequence ].position, transform.position ) <= 0.5f )
									MoveTarget[ 1 ] = transform.position;
								OrderEnd[ 1 ] = MoveAction( anim, MoveTarget[ 1 ] );
                            }
                            else if (AttackTarget[1] != Vector3.zero)
                            {
                                OrderEnd[ 1 ] = MainWeapon.WeaponAttack( AimScript, anim, IngameMng.PlayerBulletPool );
                            }
						}
						else if ( OrderEnd[ 1 ] )
                        {
							if ( FireAttack > 0 )
							{
								CurrentHealth -= FireEffect;
								FireAttack--;
							}
							else
								FireEffect = 0;
							if ( ElectricAttack > 0 )
							{
								MoveSpeedDebuff = MoveSpeed * ElectricEffect * 0.01f;
								ElectricAttack--;
							}
							else
							{
								Agent.speed = MoveSpeed;
								ElectricEffect = 0;
								MoveSpeedDebuff = 0;
							}
							// Resets both orders and all targets so the next turn plans from
							// scratch.
							TurnEnd = true;
							MainWeapon.AttackStop = MoveStop = false;
							MoveTarget[ 0 ] = MoveTarget [ 1 ] = AttackTarget[ 0 ] = AttackTarget[ 1 ] = Vector3.zero;
							OrderEnd[ 0 ] = OrderEnd[ 1 ] = StateChange[ 0 ] = StateChange[ 1 ] = false;
                            IngameMng.TurnEndUnit += 1;
						}
					}
				}
				break;
			case "04": // SD 드론 미니건
				if ( !TurnEnd && IngameMng.Ready ) // 턴이 끝나지 않을 때 if문 실행
				{
                    Agent.speed = MoveSpeed - MoveSpeedDebuff;
					// Drone plan: carving is off during the turn and back on at turn end. The
					// drone moves only when no player unit is within weapon range.
					if ( !StateChange[ 0 ] )
                        {
                            MoveStop = false;
                            Obstacle.carving = false;
                            WayPointCheckFunc();
                            bool OverlapCheck = false;
                            for ( int i = 0; i < IngameMng.PU.Count; i++ )
                                if (Vector3.Distance(IngameMng.PU[i].transform.position, transform.position) <= MainWeapon.Distance)
                                    OverlapCheck = true;
                            // With a player unit in range, MoveTarget stays zero, and the next
                            // step reads that as an order to attack.
                            if (!OverlapCheck)
                                MoveTarget[0] = MoveSetting(WayPointCheck.Count != 0 ? WayPointCheck[0] : null);
                            StateChange[0] = true;
                        }
					else if ( !OrderEnd[ 0 ] )
                    {
                        // A zero move target means attack in place.
                        if ( MoveTarget[ 0 ] == Vector3.zero )
                            OrderEnd[ 0 ] = MainWeapon.WeaponAttack( AimScript, anim, IngameMng.PlayerBulletPool );
                        else
                            OrderEnd[ 0 ] = MoveAction(anim, MoveTarget[0]);
                    }
					else if ( !StateChange[ 1 ] )
                    {
                        WayPointCheckFunc();
                        bool OverlapCheck = false;
                        for (int i = 0; i < IngameMng.PU.Count; i++)
                            if (Vector3.Distance(IngameMng.PU[i].transform.position, transform.position) <= MainWeapon.Distance)
                                OverlapCheck = true;
                        if (!OverlapCheck)
                            MoveTarget[1] = MoveSetting(WayPointCheck.Count != 0 ? WayPointCheck[0] : null);
                        StateChange[1] = true;
                    }
					else if ( !OrderEnd[ 1 ] )
                    {
                        if (MoveTarget[ 1 ] == Vector3.zero)
                            OrderEnd[1] = MainWeapon.WeaponAttack( AimScript, anim, IngameMng.PlayerBulletPool );
                        else
                            OrderEnd[1] = MoveAction(anim, MoveTarget[1]);
                    }
					else if ( OrderEnd[ 1 ] )
                    {
						// With carving back on, the idle drone is a NavMesh obstacle for other
						// units.
						Obstacle.carving = true;
						if ( FireAttack > 0 )
						{
							CurrentHealth -= FireEffect;
							FireAttack--;
						}
						else
							FireEffect = 0;
						if ( ElectricAttack > 0 )
						{
							MoveSpeedDebuff = MoveSpeed * ElectricEffect * 0.01f;
							ElectricAttack--;
						}
						else
						{
							Agent.speed = MoveSpeed;
							ElectricEffect = 0;
							MoveSpeedDebuff = 0;
						}
						TurnEnd = true;
                        MainWeapon.AttackStop = MoveStop = false;
                        OrderEnd[ 0 ] = OrderEnd[ 1 ] = StateChange[ 0 ] = StateChange[ 1 ] = false;
                        MoveTarget[0] = MoveTarget[1] = Vector3.zero;
                        IngameMng.TurnEndUnit += 1;
                    }
                }
                break;
			case "05": // 다크나이트 대포
				if ( !TurnEnd && IngameMng.Ready ) // 턴이 끝나지 않을 때 if문 실행
				{
					Agent.speed = MoveSpeed - MoveSpeedDebuff;
					if ( !StateChange[ 0 ] )
					{
                        MoveStop = false;
						Obstacle.carving = false;
						WayPointCheckFunc();
						// Only living player units within weapon range count as being in range.
						bool OverlapCheck = false;
						for ( int i = 0; i < IngameMng.PU.Count; i++ )
							if ( !IngameMng.PU[ i ].Dead && Vector3.Distance( IngameMng.PU[ i ].transform.position, transform.position ) <= MainWeapon.Distance )
								OverlapCheck = true;
						// In range, the unit attacks a jittered point near the closest unit with a
						// clear line. Otherwise it moves toward the next waypoint or the nearest
						// player unit.
						if ( OverlapCheck )
							AttackTarget[ 0 ] = UserUnit_Distance_Search( );
						else
							MoveTarget[ 0 ] = MoveSetting ( WayPointCheck.Count != 0 ? WayPointCheck [ 0 ] : null );
						StateChange[ 0 ] = true;
					}
					else if ( !OrderEnd[ 0 ] )
					{
						// The attack takes precedence over the move. With neither set, the order
						// ends at once.
						if ( AttackTarget[ 0 ] != Vector3.zero )
							OrderEnd[ 0 ] = AttackAction ( AttackTarget[ 0 ], anim );
						else if ( MoveTarget[ 0 ] != Vector3.zero )
							OrderEnd[ 0 ] = MoveAction ( anim, MoveTarget[ 0 ] );
						else
							OrderEnd[ 0 ] = true;
					}
					else if ( !StateChange[ 1 ])
					{
						WayPointCheckFunc();
						bool OverlapCheck = false;
						for ( int i = 0; i < IngameMng.PU.Count; i++ )
							if ( !IngameMng.PU[ i ].Dead && Vector3.Distance( IngameMng.PU[ i ].transform.position, transform.position ) <= MainWeapon.Distance )
								OverlapCheck = true;
						if ( OverlapCheck )
							AttackTarget[ 1 ] = UserUnit_Distance_Search( );
						else
							MoveTarget[ 1 ] = MoveSetting ( WayPointCheck.Count != 0 ? WayPointCheck[ 0 ] : null );
						StateChange[ 1 ] = true;
					}
					else if ( !OrderEnd[ 1 ] )
					{
						if ( AttackTarget[1] != Vector3.zero )
							OrderEnd[ 1 ] = AttackAction ( AttackTarget[ 1 ], anim );
						else if ( MoveTarget[1] != Vector3.zero )
							OrderEnd[ 1 ] = MoveAction ( anim, MoveTarget[ 1 ] );
						else
							OrderEnd[ 1 ] = true;
					}
					else if ( OrderEnd[ 1 ] )
					{
						Obstacle.carving = true;
						if ( FireAttack > 0 )
						{
							CurrentHealth -= FireEffect;
							FireAttack--;
						}
						else
							FireEffect = 0;
						if ( ElectricAttack > 0 )
						{
							MoveSpeedDebuff = MoveSpeed * ElectricEffect * 0.01f;
							ElectricAttack--;
						}
						else
						{
							Agent.speed = MoveSpeed;
							ElectricEffect = 0;
							MoveSpeedDebuff = 0;
						}
						TurnEnd = true;
                        MainWeapon.AttackStop = MoveStop = false;
                        OrderEnd[ 0 ] = OrderEnd[ 1 ] = StateChange[ 0 ] = StateChange[ 1 ] = false;
                        MoveTarget[ 0 ] = MoveTarget[ 1 ] = AttackTarget[ 0 ] = AttackTarget[ 1 ] = Vector3.zero;
                        IngameMng.TurnEndUnit += 1;
                    }
                }
                break;
			case "06": // 나이트 킹 플레임 or 배타들
				// Type 06 only moves during its turn. Its weapon is still called on every ready
				// frame, even after TurnEnd, so the weapon itself decides when to fire.
				if ( IngameMng.Ready )
				{
					// The speed is refreshed even after the turn ends, because this line sits
					// outside the TurnEnd test.
					Agent.speed = MoveSpeed - MoveSpeedDebuff;
					if ( !TurnEnd )
					{
						if ( !StateChange[ 0 ] )
						{
							MoveStop = false;
							Obstacle.carving = false;
							WayPointCheckFunc();
							// Both orders are plain moves toward the next waypoint or the nearest
							// player unit.
							MoveTarget[0] = MoveSetting(WayPointCheck.Count != 0 ? WayPointCheck[0] : null);
							StateChange[0] = true;
						}
						else if ( !OrderEnd[ 0 ] )
							OrderEnd[0] = MoveAction( anim, MoveTarget[0] );
						else if ( !StateChange[ 1 ] )
                            {
                                WayPointCheckFunc();
                                MoveTarget[1] = MoveSetting(WayPointCheck.Count != 0 ? WayPointCheck[0] : null);
                                StateChange[1] = true;
                            }
						else if ( !OrderEnd[ 1 ] )
                            OrderEnd[1] = MoveAction( anim, MoveTarget[1] );
						else if ( OrderEnd[ 1 ] )
						{
							Obstacle.carving = true;
							if ( FireAttack > 0 )
							{
								CurrentHealth -= FireEffect;
								FireAttack--;
							}
							else
								FireEffect = 0;
							if ( ElectricAttack > 0 )
							{
								MoveSpeedDebuff = MoveSpeed * ElectricEffect * 0.01f;
								ElectricAttack--;
							}
							else
							{
								Agent.speed = MoveSpeed;
								ElectricEffect = 0;
								MoveSpeedDebuff = 0;
							}
							TurnEnd = true;
                            MainWeapon.AttackStop = MoveStop = false;
                            OrderEnd[ 0 ] = OrderEnd[ 1 ] = StateChange[ 0 ] = StateChange[ 1 ] = false;
                            MoveTarget[0] = MoveTarget[1] = Vector3.zero;
                            IngameMng.TurnEndUnit += 1;
                        }
                    }
					MainWeapon.WeaponAttack( AimScript, anim, IngameMng.PlayerBulletPool );
				}
				break;
			case "07": // 딘 XT-010
				// Type 07 fades out over time and becomes visible again when hit.
				if ( health != CurrentHealth )
				{
					// A hit restarts the timer at -3 with the shader slice at 0, so the unit stays
					// visible for several seconds before it fades again.
					HidingTime = -3;
					transform.FindChild ( "Object063" ).GetComponent<Renderer> ( ).material.SetFloat ( "_SliceAmount", 0 );
					health = CurrentHealth;
				}
				// The fade runs while HidingTime is at most 3. The slice amount is HidingTime ×
				// 0.35, so at 2.4 it is 0.84 and the HP widget hides, and at 3 it reaches 1.05 and
				// stops changing.
				if ( HidingTime <= 3 && health > 0 )
				{
					HidingTime += Time.deltaTime;
					transform.FindChild ( "Object063" ).GetComponent<Renderer> ( ).material.SetFloat ( "_SliceAmount", HidingTime * 0.35f );
					if ( HidingTime >= 2.4f )
					{
						EnemyUI.SetActive ( false );
						transform.FindChild ( "Enemy_UITarget" ).gameObject.SetActive ( false );
                    }
					else
					{
						EnemyUI.SetActive ( true );
						transform.FindChild ( "Enemy_UITarget" ).gameObject.SetActive ( true );
					}
				}
				if ( !TurnEnd && IngameMng.Ready ) // 턴이 끝나지 않을 때 if문 실행
				{
					// The animator's RunSpeed parameter scales the agent speed, so walking follows
					// the run animation.
					Agent.speed = anim.GetFloat ( "RunSpeed" ) * ( MoveSpeed - MoveSpeedDebuff );
					if ( !StateChange[ 0 ] )
					{
						MoveStop = false;
						Obstacle.carving = false;
						WayPointCheckFunc ( );
						bool OverlapCheck = false;
						for ( int i = 0; i < IngameMng.PU.Count; i++ )
							if ( !IngameMng.PU[ i ].Dead && Vector3.Distance( IngameMng.PU[ i ].transform.position, transform.position ) <= MainWeapon.Distance )
								OverlapCheck = true;
						if ( OverlapCheck )
							AttackTarget[ 0 ] = UserUnit_Distance_Search ( );
						else
							MoveTarget[ 0 ] = MoveSetting ( WayPointCheck.Count != 0 ? WayPointCheck[ 0 ] : null );
						StateChange[ 0 ] = true;
					}
					else if ( !OrderEnd[ 0 ] )
					{
						if ( AttackTarget[ 0 ] != Vector3.zero )
						{
							// Attacking restarts the fade at 0, so the widget stays shown for 2.4
							// seconds.
							HidingTime = 0;
							OrderEnd[ 0 ] = AttackAction ( AttackTarget[ 0 ], anim );
						}
						else if ( MoveTarget[ 0 ] != Vector3.zero )
							OrderEnd[ 0 ] = MoveAction ( anim, MoveTarget[ 0 ] );
						else
							OrderEnd[ 0 ] = true;
						// When any living player unit comes within weapon range during the order,
						// the move target becomes the unit's own position, so the walk ends there
						// on a later frame.
						for ( int i = 0; i < IngameMng.PU.Count; i++ )
							if ( !IngameMng.PU[ i ].Dead && Vector3.Distance( IngameMng.PU[ i ].transform.position, transform.position ) <= MainWeapon.Distance )
								MoveTarget[ 0 ] = transform.position;
					}
					else if ( !StateChange[ 1 ])
                   {
						WayPointCheckFunc();
						bool OverlapCheck = false;
						for ( int i = 0; i < IngameMng.PU.Count; i++ )
							if ( !IngameMng.PU[ i ].Dead && Vector3.Distance( IngameMng.PU[ i ].transform.position, transform.position ) <= MainWeapon.Distance )
								OverlapCheck = true;
						if ( OverlapCheck )
							AttackTarget[ 1 ] = UserUnit_Distance_Search ( );
						else
							MoveTarget[ 1 ] = MoveSetting( WayPointCheck.Count != 0 ? WayPointCheck[ 0 ] : null );
						StateChange[ 1 ] = true;
					}
					else if ( !OrderEnd[ 1 ] )
					{
						if ( AttackTarget[ 1 ] != Vector3.zero )
						{
							HidingTime = 0;
							OrderEnd[ 1 ] = AttackAction( AttackTarget[1], anim );
						}
						else if ( MoveTarget[ 1 ] != Vector3.zero )
							OrderEnd[ 1 ] = MoveAction( anim, MoveTarget[ 1 ] );
						else
							OrderEnd[ 1 ] = true;
						for ( int i = 0; i < IngameMng.PU.Count; i++ )
							if ( !IngameMng.PU[ i ].Dead && Vector3.Distance( IngameMng.PU[ i ].transform.position, transform.position ) <= MainWeapon.Distance )
								MoveTarget[ 1 ] = transform.position;
					}
					else if ( OrderEnd[ 1 ] )
					{
						Obstacle.carving = true;
						if ( FireAttack > 0 )
						{
							CurrentHealth -= FireEffect;
							FireAttack--;
						}
						else
							FireEffect = 0;
						if ( ElectricAttack > 0 )
						{
							MoveSpeedDebuff = MoveSpeed * ElectricEffect * 0.01f;
							ElectricAttack--;
						}
						else
						{
							Agent.speed = MoveSpeed;
							ElectricEffect = 0;
							MoveSpeedDebuff = 0;
						}
						TurnEnd = true;
                        MainWeapon.AttackStop = MoveStop = false;
                        OrderEnd[ 0 ] = OrderEnd[ 1 ] = StateChange[ 0 ] = StateChange[ 1 ] = false;
                        MoveTarget[ 0 ] = MoveTarget[ 1 ] = AttackTarget[ 0 ] = AttackTarget[ 1 ] = Vector3.zero;
                        IngameMng.TurnEndUnit += 1;
                    }
                }
                break;
			case "08": // 아이오타 콜로서스
				if ( !TurnEnd && IngameMng.Ready ) // 턴이 끝나지 않을 때 if문 실행
				{
					// Colossus speed follows the RunSpeed animator parameter, like type 07.
					Agent.speed = anim.GetFloat ( "RunSpeed" ) * ( MoveSpeed - MoveSpeedDebuff );
					if ( !StateChange[ 0 ] )
					{
						MoveStop = false;
						Obstacle.carving = false;
						// The target is the nearest living player unit; because the test is <=, a
						// later unit wins a tie.
						float ER = 20000;
						bool Check = false;
						Vector3 Target = Vector3.zero;
						for ( int i = 0; i < IngameMng.PU.Count; i++ )
							if ( !IngameMng.PU[i].Dead && Vector3.Distance( transform.position, IngameMng.PU[ i ].transform.position ) <= ER )
							{
								ER = Vector3.Distance( transform.position, IngameMng.PU[ i ].transform.position );
								Target = IngameMng.PU[ i ].transform.position;
							}
						WayPointCheckFunc();
						// A pattern still on cooldown only counts down and is skipped. Every other
						// pattern also counts down, into negative values. The first pattern whose
						// chained conditions all pass is chosen, and its cooldown is reset to
						// AIPatternLimitTime.
						for ( int i = 0; i < AIList.Count; i++ )
						{
							if ( AIList[i].CurrentAIPatternLimitTime > 0 )
							{
								AIList[ i ].CurrentAIPatternLimitTime--;
								continue;
							}
							AIList[ i ].CurrentAIPatternLimitTime--;
							// Conditions form a chain of up to three. A condition number of 0 in
							// slot 1 or 2 ends the chain early with a pass.
							if ( !Check && AIList[ i ].ConditionCheck ( AIList[ i ].AIpatternNum[ 0 ], this, 0, IngameMng ) )
							{
								if ( AIList[ i ].AIpatternNum[ 1 ] == 0 )
								{
									AINum = i;
									AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
									Check = true;
								}
								else if ( AIList[ i ].ConditionCheck ( AIList[ i ].AIpatternNum[ 1 ], this, 1, IngameMng ) )
								{
									if ( AIList[ i ].AIpatternNum[ 2 ] == 0 )
									{
										AINum = i;
										AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
										Check = true;
									}
									else if ( AIList[ i ].ConditionCheck ( AIList[ i ].AIpatternNum[ 2 ], this, 2, IngameMng ) )
									{
										AINum = i;
										AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
										Check = true;
									}
								}
							}
						}
						// When no pattern passes, AINum keeps its previous value, and that
						// pattern's point rule is reused.
						switch ( AIList[ AINum ].PointConditionType )
						{
							// Rule 0 targets the unit's own position, so the move order ends after
							// MoveAction's wait.
							case 0:
								MoveTarget[ 0 ] = transform.position;
								break;
							case 1:
								// Moves a random share of MoveDistance straight toward the target,
								// without a NavMesh check. With MoveDistance 10 and a roll of 0.6,
								// the point is 6 units toward it.
								float Value = UnityEngine.Random.Range ( AIList[ AINum ].EffectMinValue, AIList[ AINum ].EffectMaxValue );
								MoveTarget[ 0 ] = transform.position + Vector3.Normalize ( Target - transform.position ) * ( Value * MoveDistance );
								break;
							case 3: // 사거리 충족 시
								AttackTarget[ 0 ] = Target;
								break;
							// Sets both targets. The execution step below then runs only the
							// attack, because it tries the attack first.
							case 4: // 사거리 미충족 시
								float Value2 = UnityEngine.Random.Range ( AIList[ AINum ].EffectMinValue, AIList[ AINum ].EffectMaxValue );
								MoveTarget[ 0 ] = transform.position + Vector3.Normalize ( Target - transform.position ) * ( Value2 * MoveDistance );
								AttackTarget[ 0 ] = Target;
								break;
						}
						StateChange[ 0 ] = true;
					}
					else if ( !OrderEnd[ 0 ] )
					{
						// The attack takes precedence when both targets are set.
						if ( AttackTarget[ 0 ] != Vector3.zero )
							OrderEnd[0] = AttackAction( AttackTarget[0], anim );
						else if ( MoveTarget[ 0 ] != Vector3.zero )
							OrderEnd[0] = MoveAction( anim, MoveTarget[0] );
					}
					else if ( !StateChange[ 1 ] )
					{
						// The second order repeats the same search with index 1.
						float ER = 20000;
						bool Check = false;
						Vector3 Target = Vector3.zero;
						for ( int i = 0; i < IngameMng.PU.Count; i++ )
							if ( !IngameMng.PU [ i ].Dead && Vector3.Distance( transform.position, IngameMng.PU[ i ].transform.position ) <= ER )
							{
								ER = Vector3.Distance( transform.position, IngameMng.PU[ i ].transform.position );
								Target = IngameMng.PU[ i ].transform.position;
							}
						WayPointCheckFunc();
						for ( int i = 0; i < AIList.Count; i++ )
						{
							if ( AIList[i].CurrentAIPatternLimitTime > 0 )
							{
								AIList[ i ].CurrentAIPatternLimitTime--;
								continue;
							}
							AIList[ i ].CurrentAIPatternLimitTime--;
							if ( !Check && AIList[ i ].ConditionCheck ( AIList[ i ].AIpatternNum[ 0 ], this, 0, IngameMng ) )
							{
								if ( AIList[ i ].AIpatternNum[ 1 ] == 0 )
								{
									AINum = i;
									AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
									Check = true;
								}
								else if ( AIList[ i ].ConditionCheck ( AIList[ i ].AIpatternNum[ 1 ], this, 1, IngameMng ) )
								{
									if ( AIList[ i ].AIpatternNum[ 2 ] == 0 )
									{
										AINum = i;
										AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
										Check = true;
									}
									else if ( AIList[ i ].ConditionCheck ( AIList[ i ].AIpatternNum[ 2 ], this, 2, IngameMng ) )
									{
										AINum = i;
										AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
										Check = true;
									}
								}
							}
						}
						switch ( AIList[ AINum ].PointConditionType )
						{
							case 0:
								MoveTarget[ 1 ] = transform.position;
								break;
							case 1:
								float Value = UnityEngine.Random.Range ( AIList[ AINum ].EffectMinValue, AIList[ AINum ].EffectMaxValue );
								MoveTarget[ 1 ] = transform.position + Vector3.Normalize ( Target - transform.position ) * ( Value * MoveDistance );
								break;
							case 3: // 사거리 충족 시
								AttackTarget[ 1 ] = Target;
								break;
							case 4: // 사거리 미충족 시
								float Value2 = UnityEngine.Random.Range ( AIList[ AINum ].EffectMinValue, AIList[ AINum ].EffectMaxValue );
								MoveTarget[ 1 ] = transform.position + Vector3.Normalize ( Target - transform.position ) * ( Value2 * MoveDistance );
								AttackTarget[ 1 ] = Target;
								break;
						}
						StateChange[ 1 ] = true;
					}
					else if ( !OrderEnd[ 1 ] )
					{
						if ( AttackTarget[1] != Vector3.zero )
							OrderEnd[1] = AttackAction( AttackTarget[1], anim );
						else if ( MoveTarget[1] != Vector3.zero )
							OrderEnd[1] = MoveAction( anim, MoveTarget[1] );
					}
					else if ( OrderEnd[ 1 ] )
					{
						Obstacle.carving = true;
						if ( FireAttack > 0 )
						{
							CurrentHealth -= FireEffect;
							FireAttack--;
						}
						else
							FireEffect = 0;
						if ( ElectricAttack > 0 )
						{
							MoveSpeedDebuff = MoveSpeed * ElectricEffect * 0.01f;
							ElectricAttack--;
						}
						else
						{
							Agent.speed = MoveSpeed;
							ElectricEffect = 0;
							MoveSpeedDebuff = 0;
						}
						TurnEnd = true;
						MainWeapon.AttackStop = MoveStop = false;
						StateChange[0] = StateChange[1] = OrderEnd[ 0 ] = OrderEnd[ 1 ] = false;
						MoveTarget[0] = MoveTarget[1] = AttackTarget[0] = AttackTarget[1] = Vector3.zero;
                        IngameMng.TurnEndUnit += 1;
                    }
                }
                break;
			case "09": // 아이오타 아머
				if ( !TurnEnd && IngameMng.Ready ) // 턴이 끝나지 않을 때 if문 실행
				{
					Agent.speed = anim.GetFloat ( "RunSpeed" ) * ( MoveSpeed - MoveSpeedDebuff );
					if ( !StateChange[ 0 ] )
					{
						MoveStop = false;
						Obstacle.carving = false;
						// Type 09 can run an attack and a move together, so both completion flags
						// start cleared.
						AttackEndCheck = MoveEndCheck = false;
						float ER = 20000;
						bool Check = false;
						Vector3 Target = Vector3.zero;
						for ( int i = 0; i < IngameMng.PU.Count; i++ )
							if ( !IngameMng.PU[i].Dead && Vector3.Distance( transform.position, IngameMng.PU[ i ].transform.position ) <= ER )
							{
								ER = Vector3.Distance( transform.position, IngameMng.PU[ i ].transform.position );
								Target = IngameMng.PU[ i ].transform.position;
							}
						WayPointCheckFunc();
						for ( int i = 0; i < AIList.Count; i++ )
						{
							if ( AIList[i].CurrentAIPatternLimitTime > 0 )
							{
								AIList[ i ].CurrentAIPatternLimitTime--;
								continue;
							}
							AIList[ i ].CurrentAIPatternLimitTime--;
							if ( !Check && AIList[ i ].ConditionCheck ( AIList[ i ].AIpatternNum[ 0 ], this, 0, IngameMng ) )
							{
								if ( AIList[ i ].AIpatternNum[ 1 ] == 0 )
								{
									AINum = i;
									AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
									Check = true;
								}
								else if ( AIList[ i ].ConditionCheck ( AIList[ i ].AIpatternNum[ 1 ], this, 1, IngameMng ) )
								{
									if ( AIList[ i ].AIpatternNum[ 2 ] == 0 )
									{
										AINum = i;
										AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
										Check = true;
									}
									else if ( AIList[ i ].ConditionCheck ( AIList[ i ].AIpatternNum[ 2 ], this, 2, IngameMng ) )
									{
										AINum = i;
										AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
										Check = true;
									}
								}
							}
						}
						// When a chosen pattern has condition number 72, the play count of every
						// pattern whose AIpattern equals that slot's AIpatternConditionMin is
						// reset. Only the first such slot is handled.
						if ( AIList[ AINum ].AIpatternNum[ 0 ] == 72 )
						{
							for ( int i = 0; i < AIList.Count; i++ )
								if ( AIList[ i ].AIpattern == AIList[ AINum ].AIpatternConditionMin[ 0 ]  )
									AIList[ i ].AIPatternPlayCount = 0;
						}
						else if ( AIList[ AINum ].AIpatternNum[ 1 ] == 72 )
                        {
                            for (int i = 0; i < AIList.Count; i++)
                                if ( AIList[ i ].AIpattern == AIList[ AINum ].AIpatternConditionMin[ 1 ] )
                                    AIList[ i ].AIPatternPlayCount = 0;
                        }
						else if ( AIList[ AINum ].AIpatternNum[ 2 ] == 72 )
                        {
                            for (int i = 0; i < AIList.Count; i++)
                                if ( AIList[ i ].AIpattern == AIList[ AINum ].AIpatternConditionMin[ 2 ] )
                                    AIList[ i ].AIPatternPlayCount = 0;
                        }
						BeforeAIPattern = AIList[ AINum ].AIpattern.ToString();
						switch ( AIList[ AINum ].PointConditionType )
						{
							// Rule 0 stays in place and waits for a random HidingTime.
							case 0:
								MoveTarget[ 0 ] = transform.position;
								HidingTime = UnityEngine.Random.Range ( AIList[ AINum ].EffectMinValue, AIList[ AINum ].EffectMaxValue );
								break;
							case 1:
								float Value = UnityEngine.Random.Range ( AIList[ AINum ].EffectMinValue, AIList[ AINum ].EffectMaxValue );
								MoveTarget[ 0 ] = transform.position + Vector3.Normalize ( Target - transform.position ) * ( Value * MoveDistance );
								break;
							case 3: // 사거리 충족 시
								AttackTarget[ 0 ] = Target;
								break;
							case 4: // 사거리 미충족 시
								float Value2 = UnityEngine.Random.Range ( AIList[ AINum ].EffectMinValue, AIList[ AINum ].EffectMaxValue );
								MoveTarget[ 0 ] = transform.position + Vector3.Normalize ( Target - transform.position ) * ( Value2 * MoveDistance );
								AttackTarget[ 0 ] = Target;
								break;
						}
						// Counts how often this pattern has run; the 72 rule above can reset this
						// count.
						AIList[ AINum ].AIPatternPlayCount++;
						StateChange[0] = true;
					}
					else if ( !OrderEnd[ 0 ] )
					{
						// Hide order: the mount's Mount flag is set to false on every frame until
						// the wait runs out.
						if ( HidingTime > 0 )
                        {
							transform.FindChild ( "Bip001/Bip001 Pelvis/Bip001 Spine/Droid_Iota_Gun" ).GetComponent<Animator>().SetBool ( "Mount", false );
							HidingTime -= Time.deltaTime;
							if ( HidingTime <= 0 )
							{
								HidingTime = 0;
								OrderEnd[ 0 ] = true;
							}
						}
						else
                        {
							// Pattern 10211 attacks with the body Animator, which AttackAction
							// routes to the main weapon. Every other pattern passes the gun
							// mount's Animator, which AttackAction routes to the sub weapon.
							if ( AttackTarget[ 0 ] != Vector3.zero && !AttackEndCheck )
							{
								if ( AIList[ AINum ].AIpattern == 10211 )
									AttackEndCheck = AttackAction( AttackTarget[ 0 ], anim );
                                else
									AttackEndCheck = AttackAction( AttackTarget[ 0 ], transform.FindChild( "Bip001/Bip001 Pelvis/Bip001 Spine/Droid_Iota_Gun" ).GetComponent<Animator>( ) );
							}
							else
								AttackEndCheck = true;
							// Pattern 10213 turns on the spot toward the point instead of walking.
							if ( MoveTarget[ 0 ] != Vector3.zero && !MoveEndCheck )
							{
								if ( AIList[ AINum ].AIpattern == 10213 )
									MoveEndCheck = Rotation( MoveTarget[ 0 ], anim );
                                else
                                    MoveEndCheck = MoveAction(anim, MoveTarget[0]);
                            }
							else
								MoveEndCheck = true;
							// AttackAction and MoveAction both add to the shared UnitTimer, so
							// while both run, the 0.5-second wait passes in half the time. The
							// order ends only when both are done.
							if ( MoveEndCheck && AttackEndCheck )
							{
								MainWeapon.AttackStop = false;
								SubWeapon.AttackStop = false;
								OrderEnd[ 0 ] = true;
							}
						}
					}
					else if ( !StateChange[ 1 ] )
					{
						AttackEndCheck = MoveEndCheck = false;
						float ER = 20000;
						bool Check = false;
						Vector3 Target = Vector3.zero;
						for ( int i = 0; i < IngameMng.PU.Count; i++ )
							if ( !IngameMng.PU[i].Dead && Vector3.Distance( transform.position, IngameMng.PU[ i ].transform.position ) <= ER )
							{
								ER = Vector3.Distance( transform.position, IngameMng.PU[ i ].transform.position );
								Target = IngameMng.PU[ i ].transform.position;
							}
						WayPointCheckFunc();
						for ( int i = 0; i < AIList.Count; i++ )
						{
							if ( AIList[i].CurrentAIPatternLimitTime > 0 )
							{
								AIList[ i ].CurrentAIPatternLimitTime--;
								continue;
							}
							AIList[ i ].CurrentAIPatternLimitTime--;
							if ( !Check && AIList[ i ].ConditionCheck ( AIList[ i ].AIpatternNum[ 0 ], this, 0, IngameMng ) )
							{
								if ( AIList[ i ].AIpatternNum[ 1 ] == 0 )
								{
									AINum = i;
									AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
									Check = true;
								}
								else if ( AIList[ i ].ConditionCheck ( AIList[ i ].AIpatternNum[ 1 ], this, 1, IngameMng ) )
								{
									if ( AIList[ i ].AIpatternNum[ 2 ] == 0 )
									{
										AINum = i;
										AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
										Check = true;
									}
									else if ( AIList[ i ].ConditionCheck ( AIList[ i ].AIpatternNum[ 2 ], this, 2, IngameMng ) )
									{
										AINum = i;
										AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
										Check = true;
									}
								}
							}
						}
						if ( AIList[ AINum ].AIpatternNum[ 0 ] == 72 )
						{
							for ( int i = 0; i < AIList.Count; i++ )
								if ( AIList[ i ].AIpattern == AIList[ AINum ].AIpatternConditionMin[ 0 ]  )
									AIList[ i ].AIPatternPlayCount = 0;
						}
						else if ( AIList[ AINum ].AIpatternNum[ 1 ] == 72 )
                        {
                            for (int i = 0; i < AIList.Count; i++)
                                if ( AIList[ i ].AIpattern == AIList[ AINum ].AIpatternConditionMin[ 1 ] )
                                    AIList[ i ].AIPatternPlayCount = 0;
                        }
						else if ( AIList[ AINum ].AIpatternNum[ 2 ] == 72 )
                        {
                            for (int i = 0; i < AIList.Count; i++)
                                if ( AIList[ i ].AIpattern == AIList[ AINum ].AIpatternConditionMin[ 2 ] )
                                    AIList[ i ].AIPatternPlayCount = 0;
                        }
						BeforeAIPattern = AIList[ AINum ].AIpattern.ToString();
						switch ( AIList[ AINum ].PointConditionType )
						{
							case 0:
								MoveTarget[ 1 ] = transform.position;
								HidingTime = UnityEngine.Random.Range ( AIList[ AINum ].EffectMinValue, AIList[ AINum ].EffectMaxValue );
								break;
							case 1:
								float Value = UnityEngine.Random.Range ( AIList[ AINum ].EffectMinValue, AIList[ AINum ].EffectMaxValue );
								MoveTarget[ 1 ] = transform.position + Vector3.Normalize ( Target - transform.position ) * ( Value * MoveDistance );
								break;
							case 3: // 사거리 충족 시
								AttackTarget[ 1 ] = Target;
								break;
							case 4: // 사거리 미충족 시
								float Value2 = UnityEngine.Random.Range ( AIList[ AINum ].EffectMinValue, AIList[ AINum ].EffectMaxValue );
								MoveTarget[ 1 ] = transform.position + Vector3.Normalize ( Target - transform.position ) * ( Value2 * MoveDistance );
								AttackTarget[ 1 ] = Target;
								break;
						}
						AIList[ AINum ].AIPatternPlayCount++;
						StateChange[ 1 ] = true;
					}
					else if ( !OrderEnd[ 1 ] )
					{
						if ( HidingTime > 0 )
                        {
							transform.FindChild ( "Bip001/Bip001 Pelvis/Bip001 Spine/Droid_Iota_Gun" ).GetComponent<Animator>().SetBool ( "Mount", false );
							HidingTime -= Time.deltaTime;
							if ( HidingTime <= 0 )
							{
								HidingTime = 0;
								OrderEnd[ 1 ] = true;
							}
						}
						else
                        {
							if ( AttackTarget[ 1 ] != Vector3.zero && !AttackEndCheck )
							{
								if ( AIList[ AINum ].AIpattern == 10211 )
									AttackEndCheck = AttackAction( AttackTarget[ 1 ], anim );
                                else
									AttackEndCheck = AttackAction( AttackTarget[ 1 ], transform.FindChild( "Bip001/Bip001 Pelvis/Bip001 Spine/Droid_Iota_Gun" ).GetComponent<Animator>( ) );
							}
							else
								AttackEndCheck = true;
							if ( MoveTarget[ 1 ] != Vector3.zero && !MoveEndCheck )
							{
								if ( AIList[ AINum ].AIpattern == 10213 )
									MoveEndCheck = Rotation( MoveTarget[ 1 ], anim );
                                else
									MoveEndCheck = MoveAction ( anim, MoveTarget[ 1 ] );
							}
							else
								MoveEndCheck = true;
							if ( MoveEndCheck && AttackEndCheck )
							{
								MainWeapon.AttackStop = false;
								SubWeapon.AttackStop = false;
								OrderEnd[1] = true;
							}
						}
					}
					else if ( OrderEnd[ 1 ] )
					{
						// Type 09 ends its turn as a carving obstacle with the agent off.
						// MoveAction enables the agent again when the unit next walks.
						Agent.enabled = false;
						Obstacle.enabled = true;
						Obstacle.carving = true;
						if ( FireAttack > 0 )
						{
							CurrentHealth -= FireEffect;
							FireAttack--;
						}
						else
							FireEffect = 0;
						if ( ElectricAttack > 0 )
						{
							MoveSpeedDebuff = MoveSpeed * ElectricEffect * 0.01f;
							ElectricAttack--;
						}
						else
						{
							Agent.speed = MoveSpeed;
							ElectricEffect = 0;
							MoveSpeedDebuff = 0;
						}
						TurnEnd = true;
						MainWeapon.AttackStop = MoveStop = false;
						StateChange[ 0 ] = StateChange[ 1 ] = OrderEnd[ 0 ] = OrderEnd[ 1 ] = false;
						MoveTarget[ 0 ] = MoveTarget[ 1 ] = AttackTarget[ 0 ] = AttackTarget[ 1 ] = Vector3.zero;
						IngameMng.TurnEndUnit += 1;
					}
				}
				break;
			case "20": // 마인드 셋T-1000 이모탈
				if ( !TurnEnd && IngameMng.Ready ) // 턴이 끝나지 않을 때 if문 실행
				{
					// Uses the runCurve animator parameter, not RunSpeed, to scale the speed.
					Agent.speed = anim.GetFloat( "runCurve" ) * ( MoveSpeed - MoveSpeedDebuff );
					if ( !StateChange[ 0 ] )
					{
						MoveStop = false;
						Obstacle.carving = false;
						WayPointCheckFunc();
						bool OverlapCheck = false;
						for ( int i = 0; i < IngameMng.PU.Count; i++ )
							if ( !IngameMng.PU[ i ].Dead && Vector3.Distance( IngameMng.PU[ i ].transform.position, transform.position ) <= MainWeapon.Distance )
								OverlapCheck = true;
						if ( OverlapCheck )
							AttackTarget[ 0 ] = UserUnit_Distance_Search();
						else
							MoveTarget[ 0 ] = MoveSetting( WayPointCheck.Count != 0 ? WayPointCheck[0] : null);
						// UserUnit_Distance_Search never returns Vector3.zero because it sets y to
						// 1. So this only runs in the out-of-range case, where it replaces the
						// first random MoveSetting pick.
						if (AttackTarget[0] == Vector3.zero)
							MoveTarget[ 0 ] = MoveSetting(WayPointCheck.Count != 0 ? WayPointCheck[0] : null); 
                        StateChange[0] = true;
                    }
					else if ( !OrderEnd[ 0 ] )
					{
						if ( AttackTarget[ 0 ] != Vector3.zero )
							OrderEnd[ 0 ] = AttackAction( AttackTarget[ 0 ], anim );
                        else if (MoveTarget[0] != Vector3.zero)
                            OrderEnd[0] = MoveAction( anim, MoveTarget[0] );
						else
							OrderEnd[ 0 ] = true;
						// As with type 07, a living player unit in weapon range turns the walk
						// into a stop at the current position.
						for ( int i = 0; i < IngameMng.PU.Count; i++ )
							if ( !IngameMng.PU[ i ].Dead && Vector3.Distance( IngameMng.PU[ i ].transform.position, transform.position ) <= MainWeapon.Distance )
								MoveTarget[ 0 ] = transform.position;
					}
					else if ( !StateChange[ 1 ] )
					{
						WayPointCheckFunc();
						bool OverlapCheck = false;
						for ( int i = 0; i < IngameMng.PU.Count; i++ )
							if ( !IngameMng.PU[ i ].Dead && Vector3.Distance( IngameMng.PU[ i ].transform.position, transform.position ) <= MainWeapon.Distance )
								OverlapCheck = true;
						if ( OverlapCheck )
							AttackTarget[ 1 ] = UserUnit_Distance_Search();
						else
							MoveTarget[ 1 ] = MoveSetting( WayPointCheck.Count != 0 ? WayPointCheck[0] : null);
						if (AttackTarget[1] == Vector3.zero)
							MoveTarget[ 1 ] = MoveSetting(WayPointCheck.Count != 0 ? WayPointCheck[0] : null); 
                        StateChange[1] = true;
                    }
					else if ( !OrderEnd[ 1 ] )
					{
						if ( AttackTarget[ 1 ] != Vector3.zero )
							OrderEnd[ 1 ] = AttackAction( AttackTarget[ 1 ], anim );
                        else if (MoveTarget[1] != Vector3.zero)
                            OrderEnd[1] = MoveAction( anim, MoveTarget[1] );
						else
							OrderEnd[ 1 ] = true;
						for ( int i = 0; i < IngameMng.PU.Count; i++ )
							if ( !IngameMng.PU[ i ].Dead && Vector3.Distance( IngameMng.PU[ i ].transform.position, transform.position ) <= MainWeapon.Distance )
								MoveTarget[ 1 ] = transform.position;
					}
					else if ( OrderEnd[ 1 ] )
					{
						Obstacle.carving = true;
						if ( FireAttack > 0 )
						{
							CurrentHealth -= FireEffect;
							FireAttack--;
						}
						else
							FireEffect = 0;
						if ( ElectricAttack > 0 )
						{
							MoveSpeedDebuff = MoveSpeed * ElectricEffect * 0.01f;
							ElectricAttack--;
						}
						else
						{
							Agent.speed = MoveSpeed;
							ElectricEffect = 0;
							MoveSpeedDebuff = 0;
						}
						TurnEnd = true;
                        MainWeapon.AttackStop = MoveStop = false;
                        OrderEnd[ 0 ] = OrderEnd[ 1 ] = StateChange[ 0 ] = StateChange[ 1 ] = false;
                        MoveTarget[ 0 ] = MoveTarget[ 1 ] = AttackTarget[ 0 ] = AttackTarget[ 1 ] = Vector3.zero;
                        IngameMng.TurnEndUnit += 1;
                    }
                }
                break;
			case "30": // T-1000 이모탈
				if ( !TurnEnd && IngameMng.Ready ) // 턴이 끝나지 않을 때 if문 실행
				{
					AIUnitUpdate ( );
                }
                break;
            case "14":
                if (!TurnEnd && IngameMng.Ready) // 턴이 끝나지 않을 때 if문 실행
				{
					// Type 14 wanders: each order picks a random reachable point around the unit.
					if (!StateChange[0])
					{
						MoveStop = false;
						Obstacle.carving = false;
						float distance = 0;
						do
						{
							// For example, a distance of 3 puts the point anywhere in a 6 by 6
							// square centred on the unit, at its current height.
							distance = UnityEngine.Random.Range(MinMoveDistance, MoveDistance);
							MoveTarget[0] = new Vector3(transform.position.x + UnityEngine.Random.Range(-distance, distance), transform.position.y, transform.position.z + UnityEngine.Random.Range(-distance, distance));
                            NavMeshPath NP = new NavMeshPath();
							// A point with no path is zeroed, and the do-while loop draws again.
							if (!NavMesh.CalculatePath(transform.position, MoveTarget[0], -1, NP))
								MoveTarget[0] = Vector3.zero;
                        } while (MoveTarget[0] == Vector3.zero);
						if (MoveTarget[0] != Vector3.zero)
							StateChange[0] = true;
                    }
					else if (!OrderEnd[0])
						OrderEnd[0] = MoveAction( anim, MoveTarget[0] );
					else if (!StateChange[1])
					{
						float distance = 0;
						do
						{
							distance = UnityEngine.Random.Range(MinMoveDistance, MoveDistance);
							MoveTarget[1] = new Vector3(transform.position.x + UnityEngine.Random.Range(-distance, distance), transform.position.y, transform.position.z + UnityEngine.Random.Range(-distance, distance));
							NavMeshPath NP = new NavMeshPath();
							if (!NavMesh.CalculatePath(transform.position, MoveTarget[1], -1, NP))
								MoveTarget[1] = Vector3.zero;
						} while (MoveTarget[1] == Vector3.zero);
						if (MoveTarget[1] != Vector3.zero)
							StateChange[1] = true;
                    }
					else if (!OrderEnd[1])
						OrderEnd[1] = MoveAction( anim, MoveTarget[1] );
					else if (OrderEnd[1])
					{
						Obstacle.carving = true;
						if (FireAttack > 0)
						{
							CurrentHealth -= FireEffect;
							FireAttack--;
						}
						else
							FireEffect = 0;
						if (ElectricAttack > 0)
						{
							MoveSpeedDebuff = MoveSpeed * ElectricEffect * 0.01f;
							ElectricAttack--;
						}
						else
						{
							Agent.speed = MoveSpeed;
							ElectricEffect = 0;
							MoveSpeedDebuff = 0;
						}
						// The type 14 turn end leaves MainWeapon untouched.
						TurnEnd = true;
                        MoveStop = false;
                        OrderEnd[0] = OrderEnd[1] = StateChange[0] = StateChange[1] = false;
                        MoveTarget[0] = MoveTarget[1] = AttackTarget[0] = AttackTarget[1] = Vector3.zero;
                        IngameMng.TurnEndUnit += 1;
                    }
                }
				break;
		}

    }

    /// <summary>
    /// Pattern-driven turn for types 01 and 30, using the same two-order ladder as Update. Each
    /// order is planned on one frame and carried out on the following frames.
    /// </summary>
    void AIUnitUpdate ( )
	{
		// The speed follows the RunSpeed animator parameter minus any slow.
		Agent.speed = anim.GetFloat("RunSpeed") * (MoveSpeed - MoveSpeedDebuff);

        if (!StateChange[0])
		{
			MoveStop = false;
			Obstacle.carving = false;
			// -1 marks that no pattern has been chosen yet.
			AINum = -1;
			RaycastHit Raycast;
			bool Check = false;
			Vector3 Target = Vector3.zero;
			SafePoint = 0;

			// SafePoint counts living player units whose line from this unit hits a different
			// object first; a line that hits nothing is not counted. For example, 3 player units
			// with 2 of them blocked give SafePoint 1.
			for ( int i = 0; i < IngameMng.PU.Count; i++ )
				if ( !IngameMng.PU[ i ].Dead && Physics.Linecast ( transform.position, IngameMng.PU[ i ].transform.position, out Raycast ) &&
				(GameObject)Raycast.transform.root.gameObject != (GameObject)IngameMng.PU [ i ].gameObject )
					SafePoint++;
			SafePoint = 3 - SafePoint;
			// The waypoint route advances before any condition is tested.
			WayPointCheckFunc();
			for ( int i = 0; i < AIList.Count; i++ )
			{
				if ( AIList[ i ].CurrentAIPatternLimitTime > 0 )
				{
                    AIList[i].CurrentAIPatternLimitTime--;
					continue;
				}
				AIList[ i ].CurrentAIPatternLimitTime--;
				if ( !Check && AIList[ i ].ConditionCheck ( AIList [ i ].AIpatternNum [ 0 ], this, 0, IngameMng ) )
				{
					if ( AIList[ i ].AIpatternNum[ 1 ] == 0 )
					{
						// A pattern whose AIpattern has 3 or 4 as its fourth digit is taken
						// without a point. Every other pattern also needs PointChoice to return a
						// non-zero point. For example, 10213 needs a point and 10033 does not.
						if ( AIList[ i ].AIpattern.ToString()[ 3 ] != '3' && AIList[ i ].AIpattern.ToString()[ 3 ] != '4' )
						{
							Target = AIList[ i ].PointChoice( this, IngameMng );
							if ( Target != Vector3.zero )
							{
								AINum = i;
								AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
								Check = true;
							}
						}
                        else
						{
							AINum = i;
							AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
							Check = true;
						}
					}
					else if ( AIList[ i ].ConditionCheck ( AIList[ i ].AIpatternNum[ 1 ], this, 1, IngameMng ) )
					{
						if ( AIList[ i ].AIpatternNum[ 2 ] == 0 )
						{
							if ( AIList [ i ].AIpattern.ToString()[ 3 ] != '3' && AIList[ i ].AIpattern.ToString()[ 3 ] != '4' )
							{
								Target = AIList[ i ].PointChoice( this, IngameMng );
								if ( Target != Vector3.zero )
								{
									AINum = i;
									AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
									Check = true;
								}
							}
                            else
							{
								AINum = i;
								AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
								Check = true;
							}
						}
						else if ( AIList[ i ].ConditionCheck ( AIList[ i ].AIpatternNum[ 2 ], this, 2, IngameMng ) )
						{
							if ( AIList[ i ].AIpattern.ToString()[ 3 ] != '3' && AIList[ i ].AIpattern.ToString()[ 3 ] != '4' )
							{
								Target = AIList[ i ].PointChoice( this, IngameMng );
								if ( Target != Vector3.zero )
								{
									AINum = i;
									AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
									Check = true;
								}
							}
                            else
							{
								AINum = i;
								AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
								Check = true;
							}
						}
					}
				}
			}
			// If nothing passed, the unit aims MoveDistance straight ahead and uses the last
			// pattern, so AIList must not be empty.
			if ( AINum == -1 )
			{
				Target = transform.position + transform.forward * MoveDistance;
                AINum = AIList.Count - 1;
			}
			if ( AIList[ AINum ].AIpatternNum[ 0 ] == 72 )
			{
				for ( int i = 0; i < AIList.Count; i++ )
					if ( AIList[ i ].AIpattern == AIList[ AINum ].AIpatternConditionMin[ 0 ]  )
						AIList[ i ].AIPatternPlayCount = 0;
			}
			else if ( AIList[ AINum ].AIpatternNum[ 1 ] == 72 )
            {
                for (int i = 0; i < AIList.Count; i++)
                    if ( AIList[ i ].AIpattern == AIList[ AINum ].AIpatternConditionMin[ 1 ] )
                        AIList[ i ].AIPatternPlayCount = 0;
            }
			else if ( AIList[ AINum ].AIpatternNum[ 2 ] == 72 )
            {
                for (int i = 0; i < AIList.Count; i++)
                    if ( AIList[ i ].AIpattern == AIList[ AINum ].AIpatternConditionMin[ 2 ] )
                        AIList[ i ].AIPatternPlayCount = 0;
            }
			BeforeAIPattern = AIList[ AINum ].AIpattern.ToString();
			CurrentTargetVec3 = Target;
			// Point rules for the first order: 0 hide, 1 move up to a share of MoveDistance toward
			// the point, 2 move toward a point 20 units away in that direction, 3 attack a
			// searched target, 5 play an attack animation only, 6 attack a mission object.
			switch ( AIList[ AINum ].PointConditionType )
			{
				case 0:
					MoveTarget[ 0 ] = Target;
					HidingTime = UnityEngine.Random.Range ( AIList[ AINum ].EffectMinValue, AIList[ AINum ].EffectMaxValue );
					break;
				case 1:
					MoveTarget[ 0 ] = MoveSetting ( Target, UnityEngine.Random.Range ( AIList[ AINum ].EffectMinValue, AIList[ AINum ].EffectMaxValue ) );
					break;
				case 2:
					// With the aim point 20 units out, MoveSetting walks the rolled share of
					// MoveDistance unless that share exceeds 20.
					MoveTarget[ 0 ] = MoveSetting ( transform.position + Vector3.Normalize ( Target - transform.position ) * 20, UnityEngine.Random.Range ( AIList[ AINum ].EffectMinValue, AIList[ AINum ].EffectMaxValue ) );
					break;
				case 3:
					AttackTarget[ 0 ] = AttackSetting(AIList [AINum]);
					// The trigger follows the weapon index: the pistol indices fire PistolTrigger,
					// the minigun indices fire MinigunTrigger, and all others fire OtherTrigger.
					if ( MainWeapon.Index == "1000201" || MainWeapon.Index == "1000202" || MainWeapon.Index == "1000203" || MainWeapon.Index == "1000401" || MainWeapon.Index == "1000402" )
						anim.SetTrigger ( "PistolTrigger" );
					else if ( MainWeapon.Index == "1000210" || MainWeapon.Index == "1000211" || MainWeapon.Index == "1000212" )
						anim.SetTrigger ( "MinigunTrigger" );
                    else
						anim.SetTrigger ( "OtherTrigger" );
                    break;
				// Rule 5 only fires the trigger. AttackTarget[0] stays zero and is passed to
				// AttackAction unchanged.
				case 5: // 공격 트리거
					if ( MainWeapon.Index == "1000201" || MainWeapon.Index == "1000202" || MainWeapon.Index == "1000203" || MainWeapon.Index == "1000401" || MainWeapon.Index == "1000402" )
						anim.SetTrigger ( "PistolTrigger" );
					else if ( MainWeapon.Index == "1000210" || MainWeapon.Index == "1000211" || MainWeapon.Index == "1000212" )
						anim.SetTrigger ( "MinigunTrigger" );
                    else
						anim.SetTrigger ( "OtherTrigger" );
                    break;
				case 6:
					AttackTarget[ 0 ] = MissionObject_Setting(AIList [AINum]);
					if ( MainWeapon.Index == "1000201" || MainWeapon.Index == "1000202" || MainWeapon.Index == "1000203" || MainWeapon.Index == "1000401" || MainWeapon.Index == "1000402" )
						anim.SetTrigger ( "PistolTrigger" );
					else if ( MainWeapon.Index == "1000210" || MainWeapon.Index == "1000211" || MainWeapon.Index == "1000212" )
						anim.SetTrigger ( "MinigunTrigger" );
                    else
						anim.SetTrigger ( "OtherTrigger" );
					break;
			}
			AIList[ AINum ].AIPatternPlayCount++;
			StateChange[ 0 ] = true;
		}
		else if (!OrderEnd[0])
		{
			// Execution by point rule: 0 waits out HidingTime, 3, 5 and 6 attack, and any other
			// rule walks to MoveTarget[0].
			switch ( AIList[ AINum ].PointConditionType )
			{
				case 0: // 숨기
					HidingTime -= Time.deltaTime;
					if ( HidingTime <= 0 )
                        {
                            HidingTime = 0;
                            OrderEnd[0] = true;
                        }
					break;
				case 3: // 목표 지점 사거리 충족 이후
					OrderEnd[0] = AttackAction( AttackTarget[ 0 ], anim );
					break;
				case 5: // 트리거
					OrderEnd[0] = AttackAction ( AttackTarget[ 0 ], anim );
					break;
				case 6: // 미션 오브젝트 사거리 충족 이후
					OrderEnd[0] = AttackAction ( AttackTarget[ 0 ], anim );
					break;
				default: // 목표 지점 사거리 미충족 이후
					OrderEnd[0] = MoveAction( anim, MoveTarget[ 0 ] );
					break;
			}
		}
		else if ( !StateChange[ 1 ] )
		{
			// Second-order planning repeats the first order's search with index 1.
			AINum = -1;
			RaycastHit Raycast;
			bool Check = false;
			Vector3 Target = Vector3.zero;
			SafePoint = 0;

			for ( int i = 0; i < IngameMng.PU.Count; i++ )
				if ( !IngameMng.PU[ i ].Dead && Physics.Linecast ( transform.position, IngameMng.PU[ i ].transform.position, out Raycast ) &&
				(GameObject)Raycast.transform.root.gameObject != (GameObject)IngameMng.PU [ i ].gameObject )
					SafePoint++;
			SafePoint = 3 - SafePoint;
			WayPointCheckFunc();
			for ( int i = 0; i < AIList.Count; i++ )
			{
				// Patterns 10033, 10036 and 10039 cannot be chosen for the second order, but their
				// cooldowns still count down.
				if ( AIList[ i ].CurrentAIPatternLimitTime > 0 ||
					AIList[ i ].AIpattern == 10033 || AIList[ i ].AIpattern == 10036 || AIList[ i ].AIpattern == 10039 )
				{
                    AIList[i].CurrentAIPatternLimitTime--;
					continue;
				}
				AIList[ i ].CurrentAIPatternLimitTime--;
				if ( !Check && AIList[ i ].ConditionCheck ( AIList [ i ].AIpatternNum[ 0 ], this, 0, IngameMng ) )
				{
					if ( AIList[ i ].AIpatternNum[ 1 ] == 0 )
					{
						if ( AIList[ i ].AIpattern.ToString()[ 3 ] != '3' && AIList[ i ].AIpattern.ToString()[ 3 ] != '4' )
						{
							Target = AIList[ i ].PointChoice( this, IngameMng );
							if ( Target != Vector3.zero )
							{
								AINum = i;
								AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
								Check = true;
							}
						}
                        else
						{
							AINum = i;
							AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
							Check = true;
						}
					}
					else if ( AIList[ i ].ConditionCheck ( AIList[ i ].AIpatternNum[ 1 ], this, 1, IngameMng ) )
					{
						if ( AIList[ i ].AIpatternNum[ 2 ] == 0 )
						{
							if ( AIList [ i ].AIpattern.ToString()[ 3 ] != '3' && AIList[ i ].AIpattern.ToString()[ 3 ] != '4' )
							{
								Target = AIList[ i ].PointChoice( this, IngameMng );
								if ( Target != Vector3.zero )
								{
									AINum = i;
									AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
									Check = true;
								}
							}
                            else
							{
								AINum = i;
								AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
								Check = true;
							}
						}
						else if ( AIList[ i ].ConditionCheck ( AIList[ i ].AIpatternNum[ 2 ], this, 2, IngameMng ) )
						{
							if ( AIList[ i ].AIpattern.ToString()[ 3 ] != '3' && AIList[ i ].AIpattern.ToString()[ 3 ] != '4' )
							{
								Target = AIList[ i ].PointChoice( this, IngameMng );
								if ( Target != Vector3.zero )
								{
									AINum = i;
									AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
									Check = true;
								}
							}
                            else
							{
								AINum = i;
								AIList[ i ].CurrentAIPatternLimitTime = AIList[ i ].AIPatternLimitTime;
								Check = true;
							}
						}
					}
				}
			}
			if ( AINum == -1 )
			{
				Target = transform.position + transform.forward * MoveDistance;
                AINum = AIList.Count - 1;
			}
			if (AIList[AINum].AIpatternNum[0] == 72) // 전 단계에서 수행 된 경우 수행 횟수 0으로 설정
			{
				for (int i = 0; i < AIList.Count; i++)
					if (AIList[i].AIpattern == AIList[AINum].AIpatternConditionMin[0])
						AIList[i].AIPatternPlayCount = 0;
			}
			else if (AIList[AINum].AIpatternNum[1] == 72) // 전 단계에서 수행 된 경우 수행 횟수 0으로 설정
			{
				for (int i = 0; i < AIList.Count; i++)
					if (AIList[i].AIpattern == AIList[AINum].AIpatternConditionMin[1])
						AIList[i].AIPatternPlayCount = 0;
			}
			else if (AIList[AINum].AIpatternNum[2] == 72) // 전 단계에서 수행 된 경우 수행 횟수 0으로 설정
			{
				for (int i = 0; i < AIList.Count; i++)
					if (AIList[i].AIpattern == AIList[AINum].AIpatternConditionMin[2])
						AIList[i].AIPatternPlayCount = 0;
			}
			BeforeAIPattern = AIList[AINum].AIpattern.ToString();
			CurrentTargetVec3 = Target; // 적 유닛 AI 중 조건이 만족한 것으로 무엇을 수행할 건지 설정
			switch ( AIList[ AINum ].PointConditionType ) // 포인트를 정하는 번호에 따라 목표 지점 설정
			{
				case 0:
					MoveTarget[ 1 ] = Target;
					HidingTime = UnityEngine.Random.Range ( AIList[ AINum ].EffectMinValue, AIList[ AINum ].EffectMaxValue );
					break;
				case 1:
					MoveTarget[ 1 ] = MoveSetting ( Target, UnityEngine.Random.Range ( AIList[ AINum ].EffectMinValue, AIList[ AINum ].EffectMaxValue ) );
					break;
				case 2:
					MoveTarget[ 1 ] = MoveSetting ( transform.position + Vector3.Normalize ( Target - transform.position ) * 20, UnityEngine.Random.Range ( AIList[ AINum ].EffectMinValue, AIList[ AINum ].EffectMaxValue ) );
					break;
				case 3:
					AttackTarget[ 1 ] = AttackSetting(AIList [AINum]);
					if ( MainWeapon.Index == "1000201" || MainWeapon.Index == "1000202" || MainWeapon.Index == "1000203" || MainWeapon.Index == "1000401" || MainWeapon.Index == "1000402" )
						anim.SetTrigger ( "PistolTrigger" );
					else if ( MainWeapon.Index == "1000210" || MainWeapon.Index == "1000211" || MainWeapon.Index == "1000212" )
						anim.SetTrigger ( "MinigunTrigger" );
                    else
						anim.SetTrigger ( "OtherTrigger" );
                    break;
				case 6:
					AttackTarget[ 1 ] = MissionObject_Setting(AIList [AINum]);
					if ( MainWeapon.Index == "1000201" || MainWeapon.Index == "1000202" || MainWeapon.Index == "1000203" || MainWeapon.Index == "1000401" || MainWeapon.Index == "1000402" )
						anim.SetTrigger ( "PistolTrigger" );
					else if ( MainWeapon.Index == "1000210" || MainWeapon.Index == "1000211" || MainWeapon.Index == "1000212" )
						anim.SetTrigger ( "MinigunTrigger" );
                    else
						anim.SetTrigger ( "OtherTrigger" );
                    break;
			}
			AIList[ AINum ].AIPatternPlayCount++;
			StateChange[ 1 ] = true;
		}
		else if ( !OrderEnd[ 1 ] )
		{
			switch ( AIList[ AINum ].PointConditionType )
			{
				case 0: // 숨기
					HidingTime -= Time.deltaTime;
					if ( HidingTime <= 0 )
                        {
                            HidingTime = 0;
                            OrderEnd[1] = true;
                        }
					break;
				case 3: // 목표 지점 사거리 충족 이후
					OrderEnd[ 1 ] = AttackAction( AttackTarget[ 1 ], anim );
					break;
				case 6: // 미션 오브젝트 사거리 충족 이후
					OrderEnd[ 1 ] = AttackAction( AttackTarget[ 1 ], anim );
					break;
				default: // 목표 지점 사거리 미충족 이후
					OrderEnd[ 1 ] = MoveAction( anim, MoveTarget[ 1 ] );
					break;
			}
		}
		else if ( OrderEnd[ 1 ] )
		{
			// Turn end for the pattern-driven types: burn and slow ticks, then the flags and
			// targets are cleared for the next turn.
			Obstacle.carving = true;
			if ( FireAttack > 0 )
			{
				CurrentHealth -= FireEffect;
				FireAttack--;
			}
			else
				FireEffect = 0;
			if ( ElectricAttack > 0 )
			{
				MoveSpeedDebuff = MoveSpeed * ElectricEffect * 0.01f;
				ElectricAttack--;
			}
			else
			{
				Agent.speed = MoveSpeed;
				ElectricEffect = 0;
				MoveSpeedDebuff = 0;
			}
			TurnEnd = true;
			IngameMng.TurnEndUnit++;
			MainWeapon.AttackStop = MoveStop = false;
			StateChange[0] = StateChange[1] = OrderEnd[0] = OrderEnd[1] = false;
			MoveTarget[0] = MoveTarget[1] = AttackTarget[0] = AttackTarget[1] = Vector3.zero;
		}
	}

	/// <summary>
	/// Picks the next walk point toward a waypoint or, when Target is null, toward the nearest
	/// living player unit. The step is a random length between MinMoveDistance and MoveDistance,
	/// snapped to the NavMesh path.
	/// </summary>
	Vector3 MoveSetting ( Transform Target )
	{
		// Only player units closer than 2000 are considered. If none is, Vec1 stays at the origin.
		float ER = 2000;
		Vector3 Vec1 = Vector3.zero, Vec2 = Vector3.zero;
		if ( Target == null )
			for ( int i = 0; i < IngameMng.PU.Count; i++ )
			{
				if ( !IngameMng.PU [ i ].Dead && ER > Vector3.Distance ( IngameMng.PU[ i ].transform.position, transform.position ) )
				{
					ER = Vector3.Distance ( IngameMng.PU[ i ].transform.position, transform.position );
					Vec1 = IngameMng.PU[ i ].transform.position;
				}
			}
		else
			Vec1 = Target.position;
		int Posx = UnityEngine.Random.Range ( -100, 100 );
		int Posy = UnityEngine.Random.Range ( -100, 100 );
		int Num = 0;
		Num = UnityEngine.Random.Range ( 0, 200 );
		// Jitters the aim point. Posx and Posy run from -100 to 99 and Num from 0 to 199, so each
		// axis moves by up to about 1.97 units; y is fixed at 1.
		Vec1 = new Vector3 ( Vec1.x + Posx * 0.01f * ( Num * 0.01f ), 1, Vec1.z + Posy * 0.01f * ( Num * 0.01f ) );
		// The step is rolled in tenths. With MinMoveDistance 2 and MoveDistance 5, the roll is 20
		// to 50, which gives a step of 2.0 to 5.0 units.
		int Distance = (int)UnityEngine.Random.Range ( MinMoveDistance * 10, MoveDistance * 10 );
		Vec2 = transform.position + Vector3.Normalize ( Vec1 - transform.position ) * (Distance * 0.1f);
		NavMeshPath Path = new NavMeshPath ();
		NavMesh.CalculatePath ( transform.position, Vec2, -1, Path );
		// A path with two or more corners gives its last corner. Otherwise the path to the aim
		// point itself is tried, and its third corner is used when it has more than two. If both
		// fail, the raw step point is returned.
		if ( Path.corners.Length >= 2 )
			Vec2 = Path.corners[ Path.corners.Length - 1 ];
		else
		{
			NavMesh.CalculatePath ( transform.position, Vec1, -1, Path );
			if ( Path.corners.Length > 2 )
				Vec2 = Path.corners[ 2 ];
		}
		return Vec2;
	}

	/// <summary>
	/// Returns a point at most distance × MoveDistance away along the line to TargetVec3. It
	/// returns Vector3.zero when TargetVec3 is zero, which callers treat as no move.
	/// </summary>
	Vector3 MoveSetting ( Vector3 TargetVec3, float distance )
	{
		Vector3 Vec = Vector3.zero;
		if ( TargetVec3 != Vector3.zero )
		{
			 // For example, MoveDistance 10 and distance 0.6 limit the step to 6 units. A target
			 // 15 away gives a point 6 units toward it, while a target 4 away is returned as it
			 // is.
			 if ( Vector3.Distance( TargetVec3, transform.position ) >= distance * MoveDistance )
			{
				Vec = transform.position + Vector3.Normalize ( TargetVec3 - transform.position ) * ( distance * MoveDistance );
				NavMeshPath Path = new NavMeshPath ();
				NavMesh.CalculatePath ( transform.position, Vec, -1, Path );
				// If the clamped point has no usable path, the first turn of the path to the
				// target is used. With neither, the unsnapped point is returned.
				if ( Path.corners.Length >= 2 )
					Vec = Path.corners[ Path.corners.Length - 1 ];
				else
				{
					NavMesh.CalculatePath ( transform.position, TargetVec3, -1, Path );
					if ( Path.corners.Length >= 2 )
						Vec = Path.corners[ 1 ];
				}
			}
			else
				Vec = TargetVec3;
		}
		return Vec;
	}

	/// <summary>
	/// Tries the search rules in AttackAISearch in order until one yields a non-zero point: 1 is
	/// the nearest visible player unit, 2 the visible unit with the least health, 3
	/// Obstacle_Search. Any other value yields nothing. If no rule finds a target, indexing past
	/// the end of AttackAISearch throws.
	/// </summary>
	Vector3 AttackSetting ( IngameEnemyAI ai )
	{
		Vector3 Target = Vector3.zero;
		int num = -1;
		do
		{
			num++;
			switch ( ai.AttackAISearch[ num ] )
			{
				case 1: // 가까운 적
					RaycastHit Raycast;
					float MinDis = 20000;
					for ( int i = 0; i < IngameMng.PU.Count; i++ )
					{
						// Both ends of the line are raised to height 5.5. A unit counts as visible
						// only when the line's first hit has that unit as its root object.
						Vector3 AV3 = new Vector3( transform.position.x, 5.5f, transform.position.z);
						Vector3 PUPos = new Vector3(IngameMng.PU[i].transform.position.x, 5.5f, IngameMng.PU[i].transform.position.z);
						if (!IngameMng.PU[i].Dead && Physics.Linecast( AV3, PUPos, out Raycast) &&
						(GameObject)Raycast.transform.root.gameObject == (GameObject)IngameMng.PU[i].gameObject &&
						Vector3.Distance( transform.position, IngameMng.PU[ i ].transform.position ) <= MinDis )
						{
							MinDis = Vector3.Distance( transform.position, IngameMng.PU[ i ].transform.position );
							Target = IngameMng.PU[ i ].transform.position;
						}
					}
					break;
				// Ties keep the earlier unit, because the health test is strict.
				case 2: // 가장 약한 적
					int MinHP = 20000;
					for ( int i = 0; i < IngameMng.PU.Count; i++ )
					{
						Vector3 AV3 = new Vector3(transform.position.x, 5.5f, transform.position.z);
						Vector3 PUPos = new Vector3(IngameMng.PU[i].transform.position.x, 5.5f, IngameMng.PU[i].transform.position.z);
						if (!IngameMng.PU[i].Dead && Physics.Linecast( AV3, PUPos, out Raycast) &&
						(GameObject)Raycast.transform.root.gameObject == (GameObject)IngameMng.PU [ i ].gameObject &&
						IngameMng.PU[ i ].CurrentHealth < MinHP )
						{
							MinHP = IngameMng.PU[ i ].CurrentHealth ;
							Target = IngameMng.PU[ i ].transform.position ;
						}
					}
					break;
				case 3: // 장애물
					Target = Obstacle_Search ();
					break;
			}
		} while ( Target == Vector3.zero );
		return Target;
	}

	/// <summary>
	/// Works like AttackSetting but without a line-of-sight test, and returns the unit's Transform.
	/// It loops over the same rules until one of them gives a unit.
	/// </summary>
	Transform AimingAttackSetting ( IngameEnemyAI ai )
	{
		Transform Target = null;
		int num = -1;
		do
		{
			num++;
			switch ( ai.AttackAISearch[ num ] )
			{
				case 1: // 가까운 적
					float MinDis = 20000;
					for ( int i = 0; i < IngameMng.PU.Count; i++ )
						if ( !IngameMng.PU[ i ].Dead && Vector3.Distance( transform.position, IngameMng.PU[ i ].transform.position ) <= MinDis )
						{
							MinDis = Vector3.Distance( transform.position, IngameMng.PU[ i ].transform.position );
							Target = IngameMng.PU[ i ].transform;
						}
					break;
				case 2: // 가장 약한 적
					int MinHP = 20000;
					for ( int i = 0; i < IngameMng.PU.Count; i++ )
						if ( !IngameMng.PU[ i ].Dead && IngameMng.PU[ i ].CurrentHealth < MinHP )
						{
							MinHP = IngameMng.PU[ i ].CurrentHealth ;
							Target = IngameMng.PU[ i ].transform ;
						}
					break;
			}
		} while ( Target == null );
		return Target;
	}

	/// <summary>
	/// Carries out an attack toward attack_target and returns true on the frame the weapon
	/// finishes. The first 0.5 seconds of UnitTimer are a wait. The branch is chosen by the name of
	/// the Animator's object, which is either the body named in Start or the Droid_Iota_Gun mount.
	/// </summary>
	bool AttackAction ( Vector3 attack_target, Animator anim )
	{
		UnitTimer += Time.deltaTime;
		if ( UnitTimer >= 0.5f )
		{
			if ( anim.gameObject.name.Equals ( "Iota" ) )
			{
                // Keeping this unit's own height makes the turn happen around the vertical axis
                // only.
                transform.LookAt(new Vector3(attack_target.x, transform.position.y, attack_target.z));
                // While the weapon is still working, the aim point moves to the target at height
                // 5.5.
                if (!MainWeapon.WeaponAttack(AimScript, anim, IngameMng.PlayerBulletPool))
                {
                    AimScript.AimTarget = new Vector3 ( attack_target.x, 5.5f, attack_target.z );
                }
                else
                {
                    UnitTimer = 0;
					return true;
				}
			}
			else if ( anim.gameObject.name.Equals ( "Droid_Iota_Gun" ) )
			{
				// The gun mount fires the sub weapon without an aim component.
				if ( SubWeapon.WeaponAttack ( null, anim, IngameMng.PlayerBulletPool ) )
				{
					UnitTimer = 0;
					return true;
				}
			}
			else if ( anim.gameObject.name.Equals ( "Colossus" ) )
			{
				// Colossus turns toward the target first. The weapon is not called until Rotation
				// reports that the body is within 2 degrees.
				if ( Rotation( attack_target, anim ) && MainWeapon.WeaponAttack( AimScript, anim, IngameMng.PlayerBulletPool ) )
				{
					UnitTimer = 0;
					return true;
				}
			}
			else if ( anim.gameObject.name.Equals ( "Flame" ) || anim.gameObject.name.Equals ( "Assassin" ) )
			{
				transform.LookAt( new Vector3( attack_target.x, transform.position.y, attack_target.z ) );
				if ( MainWeapon.WeaponAttack( AimScript, anim, IngameMng.PlayerBulletPool ) )
				{
					UnitTimer = 0;
					return true;
				}
			}
			else if ( anim.gameObject.name.Equals ( "Zombie" ) )
			{
				// Random.Range(1, 3) on ints gives 1 or 2, which picks one of two attack
				// animations.
				anim.SetInteger ( "AttackRandom", UnityEngine.Random.Range ( 1, 3 ) );
				transform.LookAt( new Vector3( attack_target.x, transform.position.y, attack_target.z ) );
				// Zombie attacks pass no aim component and no bullet pool.
				if ( MainWeapon.WeaponAttack( null, anim, null ) )
				{
					UnitTimer = 0;
					return true;
				}
			}
			else // ( 일반 유닛, 다크나이트, 폭탄, 전기멧돼지, 터렛 )
			{
                transform.LookAt(new Vector3(attack_target.x, transform.position.y, attack_target.z));
                if (!MainWeapon.WeaponAttack(AimScript, anim, IngameMng.PlayerBulletPool))
                {
                    AimScript.AimTarget = new Vector3 ( attack_target.x, 5.5f, attack_target.z );
                }
                else
				{
					UnitTimer = 0;
					return true;
                }
			}
		}
		// False while waiting or while the weapon is still busy.
		return false;
	}

	/// <summary>
	/// Direct version of the aiming attack, with no wait and no use of UnitTimer.
	/// </summary>
	bool AimingAttack_Action ( Transform attack_target, Animator anim )
	{
		transform.LookAt( new Vector3( attack_target.position.x, transform.position.y, attack_target.position.z ) );
		if ( !MainWeapon.WeaponAttack( AimScript, anim, IngameMng.PlayerBulletPool ) )
		{
			AimScript.AimTarget = new Vector3( attack_target.position.x, 5.5f, attack_target.position.z );
		}
		else
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Walks toward destination and returns true once the unit arrives, is stopped through
	/// MoveStop, or stalls. Every call enables the agent and disables the obstacle, and finishing
	/// does the reverse, so an idle unit is an obstacle and a walking unit is an agent.
	/// </summary>
	public bool MoveAction( Animator anim, Vector3 destination )
	{
		UnitTimer += Time.deltaTime;
		Obstacle.enabled = false;
		Agent.enabled = true;
		// During the first 0.5 seconds only the position is recorded, so the speed estimate below
		// starts from a fresh reference point.
		if ( UnitTimer >= 0.5f )
		{
            Vector3 currentposition = transform.position;
			float distancelength = Vector3.Distance(lastposition, currentposition);
			lastposition = currentposition;
			// Speed from the last frame's movement: 0.008 units in a 0.02-second frame gives 0.4.
			float velocity = Mathf.Abs(distancelength) / Time.deltaTime;
			if ( anim != null && anim.gameObject.name.Equals("Zombie") && anim.GetFloat("RunEnd") >= 0.95f)
			{
				anim.SetInteger("RunRandom", UnityEngine.Random.Range(1, 3));
			}
			// The destination is set again on every frame.
			Agent.destination = destination;
			// The stall test is armed once the speed reaches 1 or after 1.5 seconds, so a unit
			// that has not started moving yet is not judged stuck.
			if ( !velocity_check )
				if ( velocity >= 1f || UnitTimer > 1.5f )
					velocity_check = true;
			// Objects named Electric or Watcher skip the Run flag.
			if ( gameObject.name != "Electric" && gameObject.name != "Watcher" )
				anim.SetBool ( "Run", true );
			// && binds tighter than ||, so a stall counts only when the test is armed and the
			// speed is 0.5 or less. For example, the 0.4 above ends the walk once armed.
			if ( Vector3.Distance( transform.position, destination ) <= 0.5f || MoveStop || velocity_check && velocity <= 0.5f )
			{
				Agent.enabled = false;
				velocity_check = false;
				Obstacle.enabled = true;
				UnitTimer = 0;
				if ( gameObject.name != "Electric" && gameObject.name != "Watcher" )
					anim.SetBool ( "Run", false );
				return true;
			}
		}
		else
			lastposition = transform.position;
		return false;
	}

	/// <summary>
	/// Finds the nearest living player unit within ViewDistance that is in clear view at height
	/// 5.5, comparing root objects on both sides. Returns Vector3.zero when no unit qualifies.
	/// </summary>
	Vector3 Obstacle_Search()
	{
		RaycastHit Raycast;
		float MinDis = 2000;
		Vector3 Target = Vector3.zero;
		for ( int i = 0; i < IngameMng.PU.Count; i++ )
		{
			Vector3 AV3 = new Vector3(transform.position.x, 5.5f, transform.position.z);
			Vector3 PUPos = new Vector3(IngameMng.PU[i].transform.position.x, 5.5f, IngameMng.PU[i].transform.position.z);
			if (!IngameMng.PU[i].Dead && Vector3.Distance(IngameMng.PU[i].transform.position, transform.position) <= ViewDistance &&
			Physics.Linecast( AV3, PUPos, out Raycast) &&
			(GameObject)Raycast.transform.root.gameObject == (GameObject)IngameMng.PU[ i ].transform.root.gameObject &&
			Vector3.Distance( transform.position, IngameMng.PU[ i ].transform.position ) <= MinDis )
			{
				MinDis = Vector3.Distance( transform.position, IngameMng.PU[ i ].transform.position );
				Target = IngameMng.PU[ i ].transform.position;
			}
		}
		return Target;
	}

	/// <summary>
	/// Finds the nearest living player unit within weapon range for which a raised line toward it
	/// hits anything, then returns a point jittered around that unit at height 1.
	/// </summary>
	Vector3 UserUnit_Distance_Search()
	{
		RaycastHit Raycast;
		float MinDis = MainWeapon.Distance;
		Vector3 Target = Vector3.zero, Target2 = Vector3.zero;
		// MinDis starts at the weapon range and shrinks with each closer match.
		for ( int i = 0; i < IngameMng.PU.Count; i++ )
			if ( !IngameMng.PU[ i ].Dead && Vector3.Distance( IngameMng.PU[ i ].transform.position, transform.position ) <= MinDis &&
			Physics.Linecast( transform.position + new Vector3 ( 0,5.5f, 0), IngameMng.PU[ i ].transform.position + new Vector3 ( 0, 5.5f, 0 ), out Raycast ) )
			{
				MinDis = Vector3.Distance( IngameMng.PU[ i ].transform.position, transform.position );
				Target = IngameMng.PU[ i ].transform.position;
			}
		// x and y run from -100 to 99, so the point moves by up to one unit on each axis.
		int x = UnityEngine.Random.Range ( -100, 100 );
		int y = UnityEngine.Random.Range ( -100, 100 );
		// Because y is 1, the result is never Vector3.zero, even when no unit matched and the
		// point lies near the origin.
		Target2 = new Vector3( Target.x + x * 0.01f, 1, Target.z + y * 0.01f );
		return Target2;
	}

	/// <summary>
	/// Turret scan: casts along the weapon mount's forward direction up to the weapon range. A hit
	/// whose root is tagged Player turns the mount onto it and returns its position. Otherwise the
	/// mount turns by TurnSpeed degrees per second and the result is zero.
	/// </summary>
	Vector3 Searching ( Animator anim )
	{
		RaycastHit Raycast;
		if ( Physics.Raycast( MainWeapon.AttackObj.transform.position, MainWeapon.AttackObj.transform.parent.forward, out Raycast, MainWeapon.Distance ) && Raycast.transform.root.tag == "Player" )
		{
			MainWeapon.AttackObj.transform.parent.LookAt( new Vector3( Raycast.transform.position.x, MainWeapon.AttackObj.transform.position.y, Raycast.transform.position.z ) );
			return Raycast.transform.position;
		}
		else
		{
			MainWeapon.AttackObj.transform.parent.Rotate ( Vector3.up * Time.deltaTime * MainWeapon.TurnSpeed );
			return Vector3.zero;
		}
	}

	/// <summary>
	/// Back-and-forth patrol over SearchPoint: the unit walks the points upward, then back down,
	/// moving a random distance between MinMoveDistance and MoveDistance each time. With three
	/// points, the visiting order is 0, 1, 2, 1, 0, 1, and so on.
	/// </summary>
	Vector3 SearchMove()
	{
		Vector3 Target = Vector3.zero;
		if ( !SearchCheck )
        {
            float distance = UnityEngine.Random.Range(MinMoveDistance * 100, MoveDistance * 100);
            distance *= 0.01f;
            // On reaching the current point, the sequence advances and this call returns
            // Vector3.zero.
            if ( Vector3.Distance( transform.position, SearchPoint[ SearchSequence ].position ) <= 0.5f )
			{
				SearchSequence++;
				// Passing the last point switches to the return walk and steps back to that point.
				if ( SearchSequence == SearchPoint.Count)
				{
					SearchCheck = true;
					SearchSequence--;
				}
			}
			else
				Target = transform.position + Vector3.Normalize( SearchPoint[ SearchSequence ].position - transform.position ) * distance;
        }
		else
		{
            float distance = UnityEngine.Random.Range(MinMoveDistance * 100, MoveDistance * 100);
            distance *= 0.01f;
            if ( Vector3.Distance( transform.position, SearchPoint[ SearchSequence ].position ) <= 0.5f )
			{
				// Reaching point 0 switches back to the forward walk.
				SearchSequence--;
				if ( SearchSequence == 0 )
					SearchCheck = false;
			}
			else
				Target = transform.position + Vector3.Normalize( SearchPoint[ SearchSequence ].position - transform.position ) * distance;
		}
		return Target;
    }

	/// <summary>
	/// Turns the body toward attack_target on the horizontal plane at TurnSpeed degrees per second,
	/// and returns true once within 2 degrees. It acts only for objects named Colossus or Iota and
	/// returns false for any other object.
	/// </summary>
	bool Rotation ( Vector3 attack_target, Animator anim )
	{
		Vector3 attaack_target = new Vector3(attack_target.x, transform.position.y, attack_target.z);
		float angle = Vector3.Angle( transform.forward, attaack_target - transform.position );
		if ( anim.gameObject.name.Equals( "Colossus" ) )
		{
			if ( angle > 2 )
			{
				anim.SetBool ( "Rotate", true );
				// The sign of the target's local x decides whether to turn right or left. For
				// example, TurnSpeed 90 at 0.02 seconds per frame turns 1.8 degrees, so a
				// 45-degree turn takes about 24 frames.
				Vector3 LocalTarget = transform.InverseTransformPoint( attaack_target );
				if ( LocalTarget.x > 0 )
					transform.Rotate( transform.up * Time.deltaTime * TurnSpeed);
				else
					transform.Rotate( -transform.up * Time.deltaTime * TurnSpeed);
			}
			else
			{
				anim.SetBool( "Rotate", false );
				return true;
			}
		}
        else if ( anim.gameObject.name.Equals( "Iota" ) )
        {
			if ( angle > 2 )
			{
				Vector3 LocalTarget = transform.InverseTransformPoint( attaack_target );
				if ( LocalTarget.x > 0 )
				{
					anim.SetBool( "RightRotation", true );
					transform.Rotate( transform.up * Time.deltaTime * TurnSpeed );
				}
				else
				{
					anim.SetBool ( "LeftRotation", true );
					transform.Rotate( -transform.up * Time.deltaTime * TurnSpeed);
				}
			}
			else
			{
				anim.SetBool( "LeftRotation", false );
				anim.SetBool( "RightRotation", false );
				return true;
			}
        }
		return false;
    }

	/// <summary>
	/// Finds the nearest mission object that has an IngameMissionObject component, is not dead, and
	/// whose raised line of sight first hits a collider tagged MissionCollider. Returns
	/// Vector3.zero when none does.
	/// </summary>
	Vector3 MissionObject_Setting ( IngameEnemyAI ai )
	{
		Vector3 Target = Vector3.zero;
		float MinDis = 20000;
		RaycastHit Raycast;
		for ( int j = 0; j < IngameMng.MissionObject.Count; j++ )
		{
			Vector3 AV3 = new Vector3(transform.position.x, 5.5f, transform.position.z);
			Vector3 PUPos = new Vector3(IngameMng.MissionObject[j].transform.position.x, 5.5f, IngameMng.MissionObject[j].transform.position.z);
			if ( IngameMng.MissionObject[ j ].GetComponent<IngameMissionObject>() != null && !IngameMng.MissionObject[ j ].GetComponent<IngameMissionObject>().Dead &&
			Vector3.Distance( IngameMng.MissionObject[ j ].transform.position, transform.position ) <= MinDis &&
			Physics.Linecast( AV3, PUPos, out Raycast ) &&
			Raycast.transform.CompareTag( "MissionCollider" ) )
			{
				MinDis = Vector3.Distance( transform.position, IngameMng.MissionObject[ j ].transform.position );
				Target = IngameMng.MissionObject[ j ].transform.position;
			}
		}
		return Target;
	}

	/// <summary>
	/// Rolls one drop from this unit's row in the drop table and adds the item to
	/// IngameMng.DropItemList. Units without a row drop nothing.
	/// </summary>
	void ItemDrop ( )
	{
		TextAsset txttext = Resources.Load ( "XML/Enemy/Ingame_ItemRandomDrop_Enemy" ) as TextAsset;
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(txttext.text);
		XmlNodeList nodes = xmlDoc.GetElementsByTagName("Enemy");
		foreach (XmlNode node in nodes)
			if ( node[ "EnemyIndex" ].InnerText == Index )
			{
				// Integer roll from 1 + ItemDropBuff to 100; the buff is used once.
				int Rand = UnityEngine.Random.Range ( 1 + ItemDropBuff, 101 );
				ItemDropBuff = 0;
				List<int> ItemRate = new List<int> ();
				ItemRate.Add ( 0 );
				// The rates are cumulative thresholds read from DropRate01 upward, stopping at the
				// first 0. ItemRate[0] is the 0 added above.
				for ( int i = 1; i <= int.Parse ( node[ "DropItemCount" ].InnerText ) + 1; i++ )
				{
					if ( int.Parse ( node[ "DropRate0" + i ].InnerText ) != 0 )
						ItemRate.Add ( int.Parse ( node[ "DropRate0" + i ].InnerText ) );
					else
						break;
				}
				// Drop i is taken when the roll is above rate i-1 and at or below rate i, starting
				// from i = 2, so rolls up to the first rate drop nothing. For example, rates 40,
				// 70 and 100 give no drop for 1 to 40, DropItemIndex02 for 41 to 70 and
				// DropItemIndex03 for 71 to 100. A buff of 30 raises the lowest roll to 31.
				for ( int i = 2 ; i < ItemRate.Count ; i++ )
				{
					if ( ItemRate [ i - 1 ] < Rand && ItemRate [ i ] >= Rand )
					{
						// Item families: 10001 gives one fixed equipment index. 10002, 10003 and
						// 10005 append a random two-digit number from 01 up to 09, 13 and 08.
						// 10004 always appends 01. Other values drop nothing.
						switch ( int.Parse ( node[ "DropItemIndex0" + i ].InnerText ) )
                        {
                            case 10001 : IngameMng.DropItemList.Add(new Equip ("1000101",true ) ); break;
							case 10002 : IngameMng.DropItemList.Add(new Equip ("10002" + UnityEngine.Random.Range ( 1, 10 ).ToString ("00"), true ) ); break;
							case 10003 : IngameMng.DropItemList.Add(new Equip ("10003" + UnityEngine.Random.Range ( 1, 14 ).ToString ("00"), true ) ); break;
							case 10004 : IngameMng.DropItemList.Add(new Equip ("10004" + UnityEngine.Random.Range ( 1, 2 ).ToString ("00"), true ) ); break;
							case 10005 : IngameMng.DropItemList.Add(new Equip ("10005" + UnityEngine.Random.Range ( 1, 9 ).ToString ("00"), true ) ); break;
						}
					}
				}
			}
	}
}
