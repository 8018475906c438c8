/*
 * Runs the equipped skills of one ship. SkillSetting copies the database entries listed in
 * _GetSkills.useSkills into _SetSkill, and from then on one slot number indexes _SetSkill,
 * _SkillRange, skillOBJs.skillOBJ and IS.SC.SkillOnSoundIndex together. The entry points
 * A_SkillTypeByControl, A_SkillSelectByControl and A_SkillSelect route a request by indexCode and
 * by the ship's tag to an A_Skill...Toggle method, which turns that slot on or off. Each frame,
 * Update passes every slot to SkillUseControl, which routes it to the matching ...UseControl
 * method to end cooldowns, drain power and force skills off, and then refreshes powerCheck. State
 * between calls lives in the per-slot flags reuseCheck, toggleCondition, powerCheck and
 * channalCheck, and in the Time.time stamps coolTime, usePowerTime, channalTime and durationTime.
 */
using UnityEngine; // 유니티 관련 기본 요소(클래스) 선언

using System.Collections.Generic;


/// <summary>
/// Skill controller for one ship. The ...Component methods must wire IS, SMC, SM and LDB before
/// InitStatus runs, because SkillSetting, Update and the skill methods read these fields without
/// checking them for null.
/// </summary>
public class InShip_Skill : MonoBehaviour {
	/// <summary>
	/// Serialized input. useSkills holds the indexCodes to equip, in the order the slots will take.
	/// SkillSetting reads this list once.
	/// </summary>
	[System.Serializable] public class GetSkills{
		public List<int>useSkills;
		public List<SkillFunction>_GetSkillsInfo;
		public GetSkills(){
			_GetSkillsInfo = new List<SkillFunction>();
		}
	}
	/// <summary>
	/// SkillSetting sets this field to null when it finishes, so any read after InitStatus finds
	/// null.
	/// </summary>
	public GetSkills _GetSkills; // 장착 스킬의 정보

	/// <summary>
	/// skillOBJ is indexed by slot number, the same index as _SetSkill. A null entry means the slot
	/// has no effect object, and the Toggle methods then skip instantiating one.
	/// </summary>
	[System.Serializable] public class A_SkillOBJs{
		public GameObject[] skillOBJ; // 스킬 파티클 오브젝트
		public A_SkillOBJs(){
		}
	}
	public A_SkillOBJs skillOBJs;

	/// <summary>
	/// Holds the runtime copies built by SkillSetting. A slot's index here is the skillNum passed
	/// to every method below. reuseCheck is true once the cooldown is over. toggleCondition is true
	/// while the skill is off and false while it runs. powerCheck is refreshed every frame by
	/// SkillUseControl.
	/// </summary>
	public List<SkillFunction>_SetSkill = new List<SkillFunction>(); // 장착 스킬 리스트
	/// <summary>
	/// SkillSetting adds one list per slot, in step with _SetSkill, so the indexes match. UIControl
	/// shows a slot's objects only while that slot is running.
	/// </summary>
	public List<List<GameObject>>_SkillRange = new List<List<GameObject>>(); // 스킬 사정거리 표시 리스트
	/// <summary>
	/// Update does nothing while this is -1 or 0. InitStatus sets it to 1, and any value other than
	/// -1 or 0 turns on per-frame slot processing.
	/// </summary>
	public int updateSyquence = -1;
	/// <summary>
	/// The slot whose range indicator UIControl sizes, or -1 when there is none.
	/// A_SkillTypeByControl sets it, and A_SkillSelectByControl clears it when the same slot is
	/// chosen twice.
	/// </summary>
	private int selectSkillNum = -1;
	
	public ShipMoveControl SMC; // 기체 이동 제어
	public InShip_Status IS; // 기체 Status 정보 접근
	public InShip_SoundManager SM; // 기체 Sound 정보 접근
	public InShip_LoadDB LDB;
	
	/// <summary>
	/// World point that Update passes to UIControl. When uiRotCheck is set, the indicator turns
	/// toward this point while Fire1 is held.
	/// </summary>
	public Vector3 touchPoint;
	/// <summary>
	/// A_SkillTypeByControl sets this only for code 11205. It makes the range indicator follow
	/// touchPoint instead of the ship's heading.
	/// </summary>
	bool uiRotCheck;
	/// <summary>
	/// True while UIControl is sizing and turning the selected slot's skillUI indicator.
	/// </summary>
	bool IsSelectUI;
	
	/// <summary>
	/// Helper objects for charge-type skills. There is one of each per component, created on the
	/// first channel that needs it and reused by every slot of the same kind.
	/// </summary>
	private InShip_WarpOBJ _WarpOBJ;
	private InShip_ExplosionOBJ _ExplosionOBJ;
	/// <summary>
	/// Each of these fields holds the component of the last mine or container object created. One
	/// field serves all slots.
	/// </summary>
	private InShip_MineOBJ _InShip_MineOBJ;
	private InShip_Container _InShip_Container;
	/// <summary>
	/// Must run before InitStatus. The movement buffs, siege stop and traction control all write
	/// through SMC.
	/// </summary>
	public void ShipMoveControlComponent(){
		SMC = GetComponent("ShipMoveControl") as ShipMoveControl;
	}
	/// <summary>
	/// Must run before InShip_SoundManagerComponent, which reads IS.LM, and before InitStatus,
	/// because SkillSetting reads IS.SC.ThisTag.
	/// </summary>
	public void InShip_StatusComponent(){
		IS = GetComponent("InShip_Status") as InShip_Status;
	}
	/// <summary>
	/// Reads IS.LM._SoundOBJ, so InShip_StatusComponent has to run first. A_SkillSelect plays
	/// activation sounds through SM.
	/// </summary>
	public void InShip_SoundManagerComponent(){
		SM = IS.LM._SoundOBJ;
	}
	/// <summary>
	/// Looks up InShip_LoadDB on the root of the hierarchy. InitStatus does nothing while LDB is
	/// null.
	/// </summary>
	public void InShip_LoadDBComponent(){
		LDB = transform.root.GetComponent("InShip_LoadDB") as InShip_LoadDB;
	}

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Builds _SetSkill in two passes. The first pass collects every database entry whose indexCode
	/// appears in useSkills, reading user_Skills when IS.SC.ThisTag is "Player" and other_Skills
	/// otherwise. The second pass walks useSkills in order and copies the first collected match for
	/// each code into a fresh SkillFunction, so slot order follows useSkills, not database order.
	/// For example, useSkills {11206, 11205} gives slot 0 = 11206 and slot 1 = 11205. A code with
	/// no database match gets no slot, and every later slot moves down by one index.
	/// </summary>
	void SkillSetting(){
		List<int>allySkills = new List<int>();
		int checkSkillCount = 0;
		List<SkillFunction>getSkills = new List<SkillFunction>();
		if(IS.SC.ThisTag=="Player"){
			for(int i = 0; i < LDB._SkillDB.user_Skills.Count; i++){ // 모든 스킬을 갖고온다.
				for(int j =0; j < _GetSkills.useSkills.Count; j++){
					if(LDB._SkillDB.user_Skills[i].indexCode == _GetSkills.useSkills[j]){
						getSkills.Add(LDB._SkillDB.user_Skills[i]);
						allySkills.Add(LDB._SkillDB.user_Skills[i].indexCode);
						checkSkillCount++;
					}
					// Ends the inner scan when the running count is exactly six. The outer loop
					// over the database still moves on to its next entry.
					if(checkSkillCount == 6){
						break;
					}
				}
			}
		}else{
			for(int i = 0; i < LDB._SkillDB.other_Skills.Count; i++){ // 모든 스킬을 갖고온다.
				for(int j =0; j < _GetSkills.useSkills.Count; j++){
					if(LDB._SkillDB.other_Skills[i].indexCode == _GetSkills.useSkills[j]){
						getSkills.Add(LDB._SkillDB.other_Skills[i]);
						allySkills.Add(LDB._SkillDB.other_Skills[i].indexCode);
						checkSkillCount++;
					}
					if(checkSkillCount == 6){
						break;
					}
				}
			}
		}
		// Each useSkills entry gets its own slot, including repeated codes. The break below stops
		// at the first collected match for that entry.
		for(int i = 0 ; i < _GetSkills.useSkills.Count ; i++){ // 장착 스킬에 맞는 스킬을 검색해서 배열에 넣어준다.
			for(int j =0; j < getSkills.Count ; j ++){
				if(getSkills[j].indexCode == _GetSkills.useSkills[i]){
					allySkills.Remove(getSkills[j].indexCode);
					// Copies the fixed data from the database entry and resets the runtime state.
					// Every timer starts at 0, toggleCondition starts true (off), and powerCheck
					// starts false until SkillUseControl first runs. Each slot gets its own empty
					// skillOBJ, conjunctSkillsNum and WeaponList. reuseCheck is taken from the
					// database entry, so that value decides whether the slot can be used before
					// any cooldown has run.
					SkillFunction userSkill = new SkillFunction();
					userSkill.indexCode = getSkills[j].indexCode;
					userSkill.SkillTarget = null;
					userSkill.SkillTargetPos = Vector3.zero;
					userSkill.skillUI = getSkills[j].skillUI;
					userSkill.skillOBJ = new List<GameObject>();
					userSkill.conjunctSkillsNum = new List<int>();
				    userSkill.conjunctCondition = false;
				    userSkill.reuseCheck = getSkills[j].reuseCheck;
				    userSkill.ResearchType = getSkills[j].ResearchType;
					userSkill.skillUseName = getSkills[j].skillUseName;
					userSkill.skillName = getSkills[j].skillName;
					userSkill.skillDescription = getSkills[j].skillDescription;
					userSkill.weaponType = getSkills[j].weaponType;
					userSkill.colorType = getSkills[j].colorType;
					userSkill.OnEffectText = getSkills[j].OnEffectText;
					userSkill.OffEffectText = getSkills[j].OffEffectText;
					userSkill.toggleType = getSkills[j].toggleType;
					userSkill.toggleCondition = true;
					userSkill.chargeType = getSkills[j].chargeType;
					userSkill.coolTime = 0f;
					userSkill.coolTimeInterval = getSkills[j].coolTimeInterval;
					userSkill.powerCheck = false;
					userSkill.usePower = getSkills[j].usePower;
					userSkill.usePowerInterval = getSkills[j].usePowerInterval;
					userSkill.usePowerTime=0f;
					userSkill.usePowerTimeInterval = getSkills[j].usePowerTimeInterval;
					userSkill.useRange = getSkills[j].useRange;
					userSkill.useAngle = getSkills[j].useAngle;
					userSkill.effRange = getSkills[j].effRange;
				    userSkill.waitTime=0f;
					userSkill.waitTimeInterval = getSkills[j].waitTimeInterval;
					userSkill.effSpeed = getSkills[j].effSpeed;
					userSkill.useTarget = getSkills[j].useTarget;
					userSkill.effTarget = getSkills[j].effTarget;
					userSkill.channalCheck=false;
					userSkill.channalTime=0f;
					userSkill.channalTimeInterval = getSkills[j].channalTimeInterval;
					userSkill.channalTimeRate=0f;
					userSkill.durationTime = 0f;
					userSkill.durationTimeInterval = getSkills[j].durationTimeInterval;
					userSkill.effType01 = getSkills[j].effType01;
					userSkill.effValue01 = getSkills[j].effValue01;
					userSkill.effTime01=0f;
					userSkill.effTimeInterval01 = getSkills[j].effTimeInterval01;
					userSkill.effType02 = getSkills[j].effType02;
					userSkill.effValue02 = getSkills[j].effValue02;
					userSkill.effTime02 = 0f;
					userSkill.effTimeInterval02 = getSkills[j].effTimeInterval02;
					userSkill.effType03 = getSkills[j].effType03;
					userSkill.effValue03 = getSkills[j].effValue03;
					userSkill.effTime03 = 0f;
					userSkill.effTimeInterval03 = getSkills[j].effTimeInterval03;
					userSkill.ObjectIndex = getSkills[j].ObjectIndex;
					userSkill.ObjectMaxCount = getSkills[j].ObjectMaxCount;
					userSkill.ObjectChargeTimeInterval = getSkills[j].ObjectChargeTimeInterval;
					userSkill.WeaponList = new List<User_Weapon>();
					userSkill.ObjectStatus = getSkills[j].ObjectStatus;
					// _SkillRange gets a matching empty list so both lists keep the same slot
					// indexes.
					_SetSkill.Add(userSkill);
					_SkillRange.Add(new List<GameObject>());
					break;
				}
			}
		}
		// After this line _GetSkills is null. SkillSetting cannot run again unless a new
		// _GetSkills is assigned first.
		_GetSkills = null;
	}

	/// <summary>
	/// Requires IS to be set and _GetSkills to be non-null. Setting updateSyquence to 1 afterwards
	/// is what lets Update start processing slots.
	/// </summary>
	public void InitStatus(){ // / 초기 세팅
		if(LDB != null){
			SkillSetting();
			updateSyquence = 1;
		}
	}
	// Update is called once per frame
	void Update () {
		// Slot logic runs only after InitStatus. Every slot goes through SkillUseControl before
		// UIControl runs, so the indicators reflect the toggle changes made this frame.
		switch(updateSyquence){
		case -1:
			break;
		case 0:
			break;
		default:
			for( int i = 0; i < _SetSkill.Count; i++){
				SkillUseControl(i);
			}
			UIControl(selectSkillNum , uiRotCheck , touchPoint);
			break;
		}
	}

	/// <summary>
	/// Per-frame upkeep for one slot. The code table is chosen by IS.SC.ThisTag, with separate
	/// tables for "Player" and "Enemy_Ship". A ship with any other tag, or a code without a case,
	/// gets only the power and hull checks at the end. Many codes share one UseControl method
	/// because they use the same generic toggle behaviour.
	/// </summary>
	public void SkillUseControl(int skillNum){ // 스킬 사용 제어 함수

		if(IS.SC.ThisTag == "Player"){
			// 제어함수
			switch(_SetSkill[skillNum].indexCode){
			case 10101:// 연장-1 빠른 사격
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 10102:// 연장-2 속사용 탄환
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 10203:// 도약-3 원거리 폭발탄
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 10204:// 도약-4 역추진
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 10205:// 도약-5 보호막
				A_SkillTargetShieldToggleUseControl(skillNum);
				break;
			case 10206:// 도약-6 전진기지
				A_SkillOnwardToggleUseControl(skillNum);
				break;
			case 11101:// 숙달-1 연장
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 11102:// 숙달-2 강화 잠입
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 11103:// 숙달-3 강화 강습용 드론
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 11204:// 숙달-4 돌변
				A_SkillDeceptionOthersToggleUseControl(skillNum);
				break;
			case 11205://숙달-5 기뢰 살포
				A_SkillMinePerfusionUseControl(skillNum);
				break;
			case 11206://숙달-6 탄환 강화
				A_SkillDamageBuffToggleUseControl(skillNum);
				break;
			case 12101://결속-1 헌신
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 12102://결속-2 급습
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 12203://결속-3 이어주는 손길
				A_SkillConjunctSkillsToggleUseControl(skillNum);
				break;
			case 12204://결속-4 전술 출격
				A_SkillDroneSkillsToggleUseControl(skillNum);
				break;
			case 12205://결속-5 전술 지휘
				A_SkillChargeTypeUseControl(skillNum);
				break;
			case 12206://결속-6 연쇄 결속
				A_SkillTargetShieldToggleUseControl(skillNum);
				break;
			case 13101://강인-1 연마
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 13102://강인-2 강화 수호
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 13203://강인-3 강습용 드론
				A_SkillDroneSkillsToggleUseControl(skillNum);
				break;
			case 13204://강인-4 수호용 드론
				A_SkillDroneSkillsToggleUseControl(skillNum);
				break;
			case 13205://강인-5 회생용 드론
				A_SkillDroneSkillsToggleUseControl(skillNum);
				break;
			case 13206://강인-6 지원용 드론
				A_SkillDroneSkillsToggleUseControl(skillNum);
				break;
			case 14101://회생-1 그림자 사용
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 14102://회생-2 보호막으로
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 14103://회생-3 그림자 역류
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 14204://회생-4 자폭
				A_SkillChargeTypeUseControl(skillNum);
				break;
			case 14205://회생-5 기체 수리
				A_SkillRepairHullToggleUseControl(skillNum);
				break;
			case 14206://회생-6 기체 강화
				A_SkillMaxHullBuffToggleUseControl(skillNum);
				break;
			case 15101://자보-1 보강된 시스템
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 15102://자보-2 빠른 재장전
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 15103://자보-3 가변식 보호막
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 15204://자보-4 보조용 드론
				A_SkillTargetShieldToggleUseControl(skillNum);
				break;
			case 16101://혼신-1 시시탐탐
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 16202://혼신-2 반동
				A_SkillOnwardToggleUseControl(skillNum);
				break;
			// Codes with an empty case, such as 16203 here and 56203 and 62201 in the enemy table,
			// get no per-skill upkeep.
			case 16203:
				break;
			case 16204:// 혼신-3 몸부림
				A_SkillDestructUseControl(skillNum);
				break;
			case 17101://파동-1 완전 충전
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 17102://파동-1 가속 기동
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 17203://파동-2 고속 이동
				A_SkillOnwardToggleUseControl(skillNum);
				break;
			case 18101://공성병기식-1 최종 변환
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 18102://공성병기식-1 전방 전환
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 18103://공성병기식-2 후방 전환
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 18204://공성병기식-3 탄도분할 (경지 적용)
				A_SkillTurningToggleUseControl(skillNum);
				break;
			case 18205:// 파동-2 강화된 탄환 지원용 드론
				A_SkillQuickFiringBuffToggleUseControl(skillNum);
				break;
			case 19101://변이-1 속사 체계 강화
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 19102://변이-2 요격 체계 강화
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 19103://변이-3 전술 체계 강화
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 19104://변이-3 리프렉터 사용
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 19205://변이-6 공성병기 모드
				A_SkillSiegeModeBuffToggleUseControl(skillNum);
				break;
			case 20101:
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 20102://변이-2 요격 체계 강화
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 20203://변이-3 전술 체계 강화
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 20204:
				A_SkillDroneSkillsToggleUseControl(skillNum);
				break;
			case 20205:// 변이-6 공성병기 모드
				A_SkillTargetShieldToggleUseControl(skillNum);
				break;
			case 50101:// 결속-1 헌신 (서포트 적용 고정)
				A_SkillSupportToggleUseControl(skillNum);
				break;
			case 50102://결속-2 급습 (서포트 적용 고정)
				A_SkillSupportToggleUseControl(skillNum);
				break;
			case 50103://결속-3 이어주는 손길 (서포트 적용 고정)
				A_SkillSupportToggleUseControl(skillNum);
				break;
			case 50204:// 전술 견인 (견인 적용 고정)
				A_SkillTractionToggleUseControl(skillNum);
				break;
			case 50205:// 전술 자폭 (서포트 적용 고정)
				A_SkillDestructUseControl(skillNum);
				break;
			case 51201:// 연장-5 드론 자폭 (드론 스킬 각각 작동)
				A_SkillDroneSkillsToggleUseControl(skillNum);
				break;
			case 51202:// 전술 견인
				A_SkillTractionToggleUseControl(skillNum);
				break;
			case 51203:// 전술 자폭
				A_SkillDestructUseControl(skillNum);
				break;
			case 52201:// 연장-5 드론 서포트   (드론 스킬 각각 작동)
				A_SkillSupportToggleUseControl(skillNum);
				break;
			case 52202:// 전술 견인
				A_SkillTractionToggleUseControl(skillNum);
				break;
			case 52203:// 전술 자폭
				A_SkillDestructUseControl(skillNum);
				break;
			}
		}else if(IS.SC.ThisTag == "Enemy_Ship"){
			switch(_SetSkill[skillNum].indexCode){
			case 51101:// 연장-1 빠른 사격
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 51102:// 연장-2 속사용 탄환
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 51103:// 연장-3 탐색탄
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 51204:// 숙달-4 돌변
				A_SkillDeceptionOthersToggleUseControl(skillNum);
				break;
			case 51205://숙달-5 기뢰 살포
				A_SkillMinePerfusionUseControl(skillNum);
				break;
			case 51206://숙달-6 탄환 강화
				A_SkillDamageBuffToggleUseControl(skillNum);
				break;
			case 52101://결속-1 헌신
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 52102://결속-2 급습
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 52203://결속-3 이어주는 손길
				A_SkillConjunctSkillsToggleUseControl(skillNum);
				break;
			case 52204://결속-4 전술 출격
				A_SkillDroneSkillsToggleUseControl(skillNum);
				break;
			case 52205://결속-5 전술 지휘
				A_SkillChargeTypeUseControl(skillNum);
				break;
			case 52206://결속-6 연쇄 결속
				A_SkillTargetShieldToggleUseControl(skillNum);
				break;
			case 53101://강인-1 연마
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 53102://강인-2 강화 수호
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 53203://강인-3 강습용 드론
				A_SkillDroneSkillsToggleUseControl(skillNum);
				break;
			case 53204://강인-4 수호용 드론
				A_SkillDroneSkillsToggleUseControl(skillNum);
				break;
			case 53205://강인-5 회생용 드론
				A_SkillDroneSkillsToggleUseControl(skillNum);
				break;
			case 53206://강인-6 지원용 드론
				A_SkillDroneSkillsToggleUseControl(skillNum);
				break;
			case 54101://회생-1 그림자 사용
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 54102://회생-2 보호막으로
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 54103://회생-3 그림자 역류
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 54204://회생-4 자폭
				A_SkillChargeTypeUseControl(skillNum);
				break;
			case 54205://회생-5 기체 수리
				A_SkillRepairHullToggleUseControl(skillNum);
				break;
			case 54206://회생-6 기체 강화
				A_SkillMaxHullBuffToggleUseControl(skillNum);
				break;
			case 55101://자보-1 보강된 시스템
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 55102://자보-2 빠른 재장전
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 55103://자보-3 가변식 보호막
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 55204://자보-4 보조용 드론
				A_SkillTargetShieldToggleUseControl(skillNum);
				break;
			case 56101://혼신-1 시시탐탐
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 56202://혼신-2 반동
				A_SkillOnwardToggleUseControl(skillNum);
				break;
			case 56203:
				break;
			case 56204:// 혼신-3 몸부림
				A_SkillDestructUseControl(skillNum);
				break;
			case 57101://파동-1 무장 강화
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 57102://파동-1 연사력 강화
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 57203://파동-2 기속력 강화
				A_SkillOnwardToggleUseControl(skillNum);
				break;
			case 58101://공성병기식-1 최종 변환
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 58102://공성병기식-1 전방 전환
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 58103://공성병기식-2 후방 전환
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 58204://공성병기식-3 탄도분할
				A_SkillTurningToggleUseControl(skillNum);
				break;
			case 58205:// 파동-2 저격용 강화 드론
				A_SkillQuickFiringBuffToggleUseControl(skillNum);
				break;
			case 59101://변이-1 속사 체계 강화
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 59102://변이-2 요격 체계 강화
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 59103://변이-3 전술 체계 강화
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 59104://변이-3 리프렉터 사용
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 59205://변이-6 공성병기 모드
				A_SkillSiegeModeBuffToggleUseControl(skillNum);
				break;
			case 60101:
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 60102://변이-2 요격 체계 강화
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 60203://변이-3 전술 체계 강화
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 60204:
				A_SkillDroneSkillsToggleUseControl(skillNum);
				break;
			case 60205:// 변이-6 공성병기 모드
				A_SkillTargetShieldToggleUseControl(skillNum);
				break;
			case 61101://집속-1 (투하탄 폭발 중첩)
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 61202://집속-2 대탄체
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 61203://집속-3 특수 집속탄체(코어 사용)
				A_SkillChargeTypeUseControl(skillNum);
				break;
			case 62201://집속-1 (폭발 범위 - 상시)
				break;
			case 62202://집속-2 물자 공급
				A_SkillContainerPerfusionUseControl(skillNum);
				break;
			case 62203://집속-3 드론 합병
				A_SkillDroneSkillsToggleUseControl(skillNum);
				break;
			case 71101://유도-3 (차단 수류탄)
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 71102://방패-1 (방패 지속시간 증가)
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 71103://방패-2 (이중 방패)
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 71104://방패-3 (파멸의 문턱)
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 71205:// 방패-5 (임시 장착 방어막)
				A_SkillTargetShieldToggleUseControl(skillNum);
				break;
			case 63101:// v=====서포트 적용 분기점(R(원정대 기준 적용))=====================
				A_SkillSupportToggleUseControl(skillNum);
				break;
			case 63102:
				A_SkillSupportToggleUseControl(skillNum);
				break;
			case 63103:
				A_SkillSupportToggleUseControl(skillNum);
				break;
			case 63204:// v=====견인 적용 분기점(R(원정대 기준 적용))=====================
				A_SkillTractionToggleUseControl(skillNum);
				break;
			case 63205:// vv=====서포트 적용 분기점(R(자폭 기준 적용))=====================
				A_SkillDestructUseControl(skillNum);
				break;
			case 64201:// 강화 드론-1 적의 발목을 붙잡는다!
				A_SkillDroneSkillsToggleUseControl(skillNum);
				break;
			case 64202://강화 드론-2 강화 드론 견인
				A_SkillTractionToggleUseControl(skillNum);
				break;
			case 64203://강화 드론-3 강화 드론 자폭
				A_SkillDestructUseControl(skillNum);
				break;
			case 65201:// 폭발체-1 폭발체 서포트
				A_SkillSupportToggleUseControl(skillNum);
				break;
			case 65202://폭발체-2 폭발체 견인
				A_SkillTractionToggleUseControl(skillNum);
				break;
			case 65203://폭발체-3 폭발체 자폭
				A_SkillDestructUseControl(skillNum);
				break;
			case 66101://지속 유도-1 (빠른 피해량)    R(봄버맨 기준 적용)
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 67101://연쇄 유도-1 (폭발 반복 횟수)    R(봄버맨 기준 적용)
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 67102://연쇄 유도-2 (관통 횟수)    R(봄버맨 기준 적용)
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 68101://집속-5 (투하탄 폭발 횟수)    R(봄버맨 기준 적용)
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 68102://집속-6 연쇄 집속탄    R(봄버맨 기준 적용)
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 69101://지연 유도-2 (무차별 폭격)    R(봄버맨 기준 적용)
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 69102://지연 유도-3 (폭발 합성)    R(봄버맨 기준 적용)
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 69103://지연 유도-4 (핵폭탄)    R(봄버맨 기준 적용)
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			case 70101://방패-5 (중첩 방어막)    R(봄버맨 기준 적용)
				A_SkillWeaponToggleUseControl(skillNum);
				break;
			}
		}
		// powerCheck is recomputed after the routed upkeep, so any Toggle method called later in
		// the frame sees the new value. Both the start cost and the periodic cost must be covered.
		// For example, with usePower 10, usePowerInterval 3 and varPower 8, powerCheck is false.
		if(IS.SC.varPower >= _SetSkill[skillNum].usePower && IS.SC.varPower >= _SetSkill[skillNum].usePowerInterval){
			_SetSkill[skillNum].powerCheck = true;
		}else{
			_SetSkill[skillNum].powerCheck = false;
		}
		// A running slot (toggleCondition false) on a ship whose own varHull is 0 or below is
		// switched off through A_SkillSelect. This check needs reuseCheck to be true, which the
		// activation paths leave unchanged.
		if(_SetSkill[skillNum].reuseCheck){
			if(IS.SC.varHull <= 0 && !_SetSkill[skillNum].toggleCondition){
				A_SkillSelect(skillNum, null, Vector3.zero);
			}
		}
	}

	/// <summary>
	/// Sizes and turns the selected slot's skillUI, then shows or hides the range objects of every
	/// slot. The indicator scale is a diameter: useRange 15 gives a scale of 30 on each axis. A
	/// charge-type skill halfway through its channel (channalTimeRate 0.5) would show 15.
	/// </summary>
	public void UIControl(int selectSkillNum, bool uiRotCheck, Vector3 touchPoint){ // 조작 범위 UI 설정 함수
		if(IsSelectUI){
			Vector3 uiScale = Vector3.one*_SetSkill[selectSkillNum].useRange*2;
			if(_SetSkill[selectSkillNum].chargeType){
				uiScale*=_SetSkill[selectSkillNum].channalTimeRate;
			}
			_SetSkill[selectSkillNum].skillUI.localScale = uiScale;
			if(uiRotCheck){
				if(Input.GetButton("Fire1")){
					// The y component is set to 0 before LookAt, so the indicator aims at the
					// point's projection onto the y 0 plane.
					touchPoint.y = 0;
					_SetSkill[selectSkillNum].skillUI.parent.LookAt(touchPoint);
				}else{
					uiRotCheck = false;
					touchPoint = Vector3.zero;
				}
			}else{
				// Without touch rotation, the indicator keeps the ship's own heading. This
				// skillUI.parent.forward is the axis the weapon, support, shield and traction
				// angle tests measure from.
				_SetSkill[selectSkillNum].skillUI.parent.rotation = transform.rotation;
			}

		}

		// Range objects are shown only on the ship that IS.LM.lastSelect_IS points to, only
		// outside camera rotation and slide modes, and only for slots that are running. SetActive
		// is called only when the state changes.
		for(int i =0 ; i < _SkillRange.Count ; i++){
			for(int j = 0 ;j < _SkillRange[i].Count ;j++){
				GameObject _skillRangeObj = _SkillRange[i][j];
				if(IS.LM.lastSelect_IS != IS){
					if(_skillRangeObj.activeSelf){
						_skillRangeObj.SetActive(false);
					}
				}else{
					if(!IS.LM.IsCamRotationMode && ! IS.LM.IsCamSlideMode){
						if(!IS._InShip_Skill._SetSkill[i].toggleCondition){
							if(!_skillRangeObj.activeSelf){
								_skillRangeObj.SetActive(true);
							}
						}else{
							if(_skillRangeObj.activeSelf){
								_skillRangeObj.SetActive(false);
							}
						}
					}else{
						if(_skillRangeObj.activeSelf){
							_skillRangeObj.SetActive(false);
						}
					}
				}
			}
		}
	}
		
	/// <summary>
	/// Entry point for a skill button. IsSelectUI is cleared first, so an indicator appears only if
	/// the checks below pass. The ship must be the selected one and tagged "Player", and the slot
	/// must have a skillUI with a nonzero useRange. Only code 11205 turns on touch rotation.
	/// Whatever the indicator outcome, the request then goes to A_SkillType.
	/// </summary>
	public void A_SkillTypeByControl(int skillNum, InShip_Status target, Vector3 pos){ // 스킬 타입별 선행 제어
		IsSelectUI = false;

		if(IS.LM.lastSelect_IS == IS && IS.SC.ThisTag.Equals("Player")){
			selectSkillNum = skillNum;
			// A negative slot number skips the indicator setup.
			if(selectSkillNum >= 0){
				if(_SetSkill[selectSkillNum].skillUI != null){
					if(_SetSkill[selectSkillNum].useRange != 0){
						IsSelectUI = true;
						if(_SetSkill[skillNum].indexCode ==11205){
							uiRotCheck = true;
						}else{
							uiRotCheck = false;
						}
						_SetSkill[skillNum].skillUI.gameObject.SetActive(true);
					}
				}
			}
		}
		A_SkillType(skillNum, target, pos);
	}

	/// <summary>
	/// Charge-type slots go to A_SkillChargeType. Other slots are toggled here only when they need
	/// no target (useRange 0) or are already running, in which case the toggle turns them off. An
	/// idle slot with a nonzero useRange is not activated by this method.
	/// </summary>
	public void A_SkillType(int skillNum, InShip_Status target, Vector3 pos){ // 스킬 타입별 선행 제어
		if(_SetSkill[skillNum].chargeType){
			A_SkillChargeType(skillNum, target, pos);
		}else if(_SetSkill[skillNum].useRange == 0 || !_SetSkill[skillNum].toggleCondition){
			A_SkillPrompt(skillNum, target, pos);
		}
	}

	/// <summary>
	/// After the slot is toggled, a ship with IsAutoSkill false sets IS.LM.gui_Setting.skillBool to
	/// false and then calls IS.LM.GUI_RootManager.
	/// </summary>
	public void A_SkillPrompt(int skillNum, InShip_Status target, Vector3 pos){ // 스킬 인터페이스 선택 팝업 제어
		A_SkillSelect(skillNum, target, pos);
		if(!IS.IsAutoSkill){
			IS.LM.gui_Setting.skillBool = false;
			IS.LM.GUI_RootManager();
		}
	}
	/// <summary>
	/// Choosing the slot that is already selected on the selected ship clears the selection and
	/// hides every slot's skillUI before the toggle. Any other choice leaves the indicators as they
	/// are. In both cases the slot is then toggled through A_SkillSelect.
	/// </summary>
	public void A_SkillSelectByControl(int skillNum, InShip_Status target, Vector3 pos){ // 스킬 선택 시 UI 설정 함수 (함선 전체 스킬 오프) 이후 각 스킬에 해당하는 함수로 연결
		if(IS.LM.lastSelect_IS == IS &&  selectSkillNum == skillNum){
			IsSelectUI = false;
			selectSkillNum = -1;
			for(int i = 0 ; i < _SetSkill.Count; i++){
				if(_SetSkill[i].skillUI != null){
					_SetSkill[i].skillUI.gameObject.SetActive(false);
				}
			}
		}
		A_SkillSelect(skillNum, target, pos);

	}
	/// <summary>
	/// Central router, used both to turn a slot on and to turn it off. The upkeep methods call it
	/// with a null target and Vector3.zero to force a slot off, and skillNum -1 is ignored. The on
	/// or off message is chosen from toggleCondition alone, before routing. The message is
	/// therefore pushed even if the routed method then refuses the request for lack of power, range
	/// or a valid target.
	/// </summary>
	public void A_SkillSelect(int skillNum, InShip_Status target, Vector3 pos){ // 스킬 선택 시 UI 설정 함수 (함선 전체 스킬 오프) 이후 각 스킬에 해당하는 함수로 연결
		if(skillNum == -1){
			return;
		}
		
		if(!_SetSkill[skillNum].toggleCondition){
			if(_SetSkill[skillNum].skillUI != null){
				_SetSkill[skillNum].skillUI.gameObject.SetActive(false);
			}
			// An effect text of null or "0" means no message. A running slot hides its skillUI and
			// pushes its OffEffectText in red.
			if(_SetSkill[skillNum].OffEffectText!= null && _SetSkill[skillNum].OffEffectText != "0"){
				IS.SC.ChangedBreakStack.Add(new InShip_Status.StatusCategory.ChangedBreak(Color.red, _SetSkill[skillNum].OffEffectText));
			}
		}else{
			// The activation sound plays only when reuseCheck is true. SkillOnSoundIndex is read
			// by slot number, so it needs an entry for every slot.
			if(_SetSkill[skillNum].reuseCheck){
				SM._SoundDB.SoundUse(IS.SC.SkillOnSoundIndex[skillNum],transform);
			}
			if(_SetSkill[skillNum].OnEffectText!= null && _SetSkill[skillNum].OnEffectText != "0"){
				IS.SC.ChangedBreakStack.Add(new InShip_Status.StatusCategory.ChangedBreak(Color.green, _SetSkill[skillNum].OnEffectText));
			}
		}
		int indexCode = _SetSkill[skillNum].indexCode;
		// The "Player" codes map to the same handlers as in SkillUseControl. The Toggle variants
		// here change state, while the UseControl variants only maintain it. Codes with empty
		// cases, such as 16203, 17204, 18206, 19206 and 20206, do nothing when selected.
		if(IS.SC.ThisTag == "Player"){
			// 제어함수
			switch(indexCode){
			case 10101:// 연장-1 빠른 사격
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 10102:// 연장-2 속사용 탄환
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 10203:// 도약-3 원거리 폭발탄
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 10204:// 도약-4 역추진
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 10205:// 도약-5 보호막
				A_SkillTargetShieldToggle(skillNum, target, pos);
				break;
			case 10206:// 도약-6 전진기지
				A_SkillOnwardToggle(skillNum, target, pos);
				break;
			case 11101:// 숙달-1 연장
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 11102:// 숙달-2 강화 잠입
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 11103:// 숙달-3 강화 강습용 드론
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 11204:// 숙달-5 돌변
				A_SkillDeceptionOthersToggle(skillNum, target, pos);
				break;
			case 11205://숙달-5 기뢰 살포
				A_SkillMinePerfusion(skillNum, target, pos);
				break;
			case 11206://숙달-6 탄환 강화
				A_SkillDamageBuffToggle(skillNum, target, pos);
				break;
			case 12101://결속-1 헌신
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 12102://결속-2 급습
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 12203://결속-3 이어주는 손길
				A_SkillConjunctSkillsToggle(skillNum, target, pos);
				break;
			case 12204://결속-4 전술 출격
				A_SkillDroneSkillsToggle(skillNum, target, pos);
				break;
			case 12205://결속-5 전술 지휘
				A_SkillChargeType(skillNum, target, pos);
				break;
			case 12206://결속-6 연쇄 결속
				A_SkillTargetShieldToggle(skillNum, target, pos);
				break;
			case 13101://강인-1 연마
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 13102://강인-2 강화 수호
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 13203://강인-3 강습용 드론
				A_SkillDroneSkillsToggle(skillNum, target, pos);
				break;
			case 13204://강인-4 수호용 드론
				A_SkillDroneSkillsToggle(skillNum, target, pos);
				break;
			case 13205://강인-5 회생용 드론
				A_SkillDroneSkillsToggle(skillNum, target, pos);
				break;
			case 13206://강인-6 지원용 드론
				A_SkillDroneSkillsToggle(skillNum, target, pos);
				break;
			case 14101://회생-1 그림자 사용
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 14102://회생-2 보호막으로
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 14103://회생-3 그림자 역류
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 14204://회생-4 자폭
				A_SkillChargeType(skillNum, target, pos);
				break;
			case 14205://회생-5 기체 수리
				A_SkillRepairHullToggle(skillNum, target, pos);
				break;
			case 14206://회생-6 기체 강화
				A_SkillMaxHullBuffToggle(skillNum, target, pos);
				break;
			case 15101://자보-1 보강된 시스템
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 15102://자보-2 빠른 재장전
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 15103://자보-3 가변식 보호막
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 15204://자보-4 보조용 드론
				A_SkillTargetShieldToggle(skillNum, target, pos);
				break;
			case 16101://혼신-1 시시탐탐
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 16202://혼신-2 반동
				A_SkillOnwardToggle(skillNum, target, pos);
				break;
			case 16203:
				break;
			case 16204:// 혼신-3 몸부림
				A_SkillDestruct(skillNum, target, pos);
				break;
			case 17101://파동-1 무장 강화
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 17102://파동-1 연사력 강화
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 17203://파동-2 기속력 강화
				A_SkillOnwardToggle(skillNum, target, pos);
				break;
			case 17204:
				break;
			case 18101://공성병기식-1 최종 변환
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 18102://공성병기식-1 전방 전환
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 18103://공성병기식-2 후방 전환
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 18204://공성병기식-3 탄도분할 (경지 적용)
				A_SkillTurningToggle(skillNum, target, pos);
				break;
			case 18205:// 파동-2 저격용 강화 드론
				A_SkillQuickFiringBuffToggle(skillNum, target, pos);
				break;
			case 18206:// 파동-3 돌진용 강화 드론
				break;
			case 19101://변이-1 속사 체계 강화
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 19102://변이-2 요격 체계 강화
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 19103://변이-3 전술 체계 강화
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 19104://변이-3 리프렉터 사용
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 19205://변이-6 공성병기 모드
				A_SkillSiegeModeBuffToggle(skillNum, target, pos);
				break;
			case 19206://변이-4 궤도 분할
				break;
			case 20101:// 결속-1 헌신 (결속 6가지 스킬 고정)
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 20102://결속-2 급습 (결속 6가지 스킬 고정)
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 20203://결속-3 이어주는 손길 (결속 6가지 스킬 고정)
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 20204://결속-4 전술 출격 (결속 6가지 스킬 고정)
				A_SkillDroneSkillsToggle(skillNum, target, pos);
				break;
			case 20205://결속-6 연쇄 결속 (결속 6가지 스킬 고정)
				A_SkillTargetShieldToggle(skillNum, target, pos);
				break;
			case 20206://리플렉터-4 분산 총열 (리프렉터 변이 적용)
				break;
			case 50101:// 결속-1 헌신 (서포트 적용 고정) 
				A_SkillSupportToggle(skillNum, target, pos);
				break;
			case 50102://결속-2 급습 (서포트 적용 고정)
				A_SkillSupportToggle(skillNum, target, pos);
				break;
			case 50103://결속-3 이어주는 손길 (서포트 적용 고정)
				A_SkillSupportToggle(skillNum, target, pos);
				break;
			case 50204:// 전술 견인 (견인 적용 고정)
				A_SkillTractionToggle(skillNum, target, pos);
				break;
			case 50205:// 전술 자폭 (서포트 적용 고정)
				A_SkillDestruct(skillNum, target, pos);
				break;
			case 51201:// 연장-5 드론 자폭 (드론 스킬 각각 작동)
				A_SkillDroneSkillsToggle(skillNum, target, pos);
				break;
			case 51202:// 전술 견인
				A_SkillTractionToggle(skillNum, target, pos);
				break;
			case 51203:// 전술 자폭
				A_SkillDestruct(skillNum, target, pos);
				break;
			case 52201:// 연장-5 드론 서포트   (드론 스킬 각각 작동)
				A_SkillSupportToggle(skillNum, target, pos);
				break;
			case 52202:// 전술 견인
				A_SkillTractionToggle(skillNum, target, pos);
				break;
			case 52203:// 전술 자폭
				A_SkillDestruct(skillNum, target, pos);
				break;
			}
		}else if(IS.SC.ThisTag == "Enemy_Ship"){
			// Codes handled for "Enemy_Ship" ships. A new code needs a case here and another in
			// the enemy table of SkillUseControl.
			switch(indexCode){
			case 51101:// 연장-1 빠른 사격
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 51102:// 연장-2 속사용 탄환
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 51103:// 연장-3 탐색탄
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 51204:// 숙달-4 돌변
				A_SkillDeceptionOthersToggle(skillNum, target, pos);
				break;
			case 51205://숙달-5 기뢰 살포
				A_SkillMinePerfusion(skillNum, target, pos);
				break;
			case 51206://숙달-6 탄환 강화
				A_SkillDamageBuffToggle(skillNum, target, pos);
				break;
			case 52101://결속-1 헌신
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 52102://결속-2 급습
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 52203://결속-3 이어주다
				A_SkillConjunctSkillsToggle(skillNum, target, pos);
				break;
			case 52204://결속-4 전술 출격
				A_SkillDroneSkillsToggle(skillNum, target, pos);
				break;
			case 52205://결속-5 전술 지휘
				A_SkillChargeType(skillNum, target, pos);
				break;
			case 52206://결속-6 연쇄 결속
				A_SkillTargetShieldToggle(skillNum, target, pos);
				break;
			case 53101://강인-1 연마
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 53102://강인-2 강화 수호
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 53203://강인-3 강습용 드론
				A_SkillDroneSkillsToggle(skillNum, target, pos);
				break;
			case 53204://강인-4 수호용 드론
				A_SkillDroneSkillsToggle(skillNum, target, pos);
				break;
			case 53205://강인-5 회생용 드론
				A_SkillDroneSkillsToggle(skillNum, target, pos);
				break;
			case 53206://강인-6 지원용 드론
				A_SkillDroneSkillsToggle(skillNum, target, pos);
				break;
			case 54101://회생-1 그림자 사용
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 54102://회생-2 보호막으로
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 54103://회생-3 그림자 역류
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 54204://회생-4 자폭
				A_SkillChargeType(skillNum, target, pos);
				break;
			case 54205://회생-5 기체 수리
				A_SkillRepairHullToggle(skillNum, target, pos);
				break;
			case 54206://회생-6 기체 강화
				A_SkillMaxHullBuffToggle(skillNum, target, pos);
				break;
			case 55101://자보-1 보강된 시스템
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 55102://자보-2 빠른 재장전
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 55103://자보-3 가변식 보호막
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 55204://자보-4 보조용 드론
				A_SkillTargetShieldToggle(skillNum, target, pos);
				break;
			case 56101://혼신-1 시시탐탐
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 56202://혼신-2 반동
				A_SkillOnwardToggle(skillNum, target, pos);
				break;
			case 56203:
				break;
			case 56204:// 혼신-3 몸부림
				A_SkillDestruct(skillNum, target, pos);
				break;
			case 57101://파동-1 무장 강화
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 57102://파동-1 연사력 강화
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 57203://파동-2 기속력 강화
				A_SkillOnwardToggle(skillNum, target, pos);
				break;
			case 58101://공성병기식-1 최종 변환
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 58102://공성병기식-1 전방 전환
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 58103://공성병기식-2 후방 전환
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 58204://공성병기식-3 탄도분할
				A_SkillTurningToggle(skillNum, target, pos);
				break;
			case 58205:// 파동-2 저격용 강화 드론
				A_SkillQuickFiringBuffToggle(skillNum, target, pos);
				break;
			case 59101://변이-1 속사 체계 강화
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 59102://변이-2 요격 체계 강화
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 59103://변이-3 전술 체계 강화
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 59104://변이-3 리프렉터 사용
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 59205://변이-6 공성병기 모드
				A_SkillSiegeModeBuffToggle(skillNum, target, pos);
				break;
			case 60101:// 결속-1 헌신 (결속 6가지 스킬 고정)
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 60102://결속-2 급습 (결속 6가지 스킬 고정)
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 60203://결속-3 이어주는 손길 (결속 6가지 스킬 고정)
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 60204://결속-4 전술 출격 (결속 6가지 스킬 고정)
				A_SkillDroneSkillsToggle(skillNum, target, pos);
				break;
			case 60205://결속-6 연쇄 결속 (결속 6가지 스킬 고정)
				A_SkillTargetShieldToggle(skillNum, target, pos);
				break;
			case 61101://집속-1 투하탄 폭발 중첩
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 61202://집속-2 대탄체
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 61203://집속-3 특수 집속탄체(코어 사용)
				A_SkillChargeType(skillNum, target, pos);
				break;
			case 62201://집속-4 폭발 범위 2배 (모든 폭발체 적용, 상시)
				break;
			case 62202://집속-5 물자 공급
				A_SkillContainerPerfusion(skillNum, target, pos);
				break;
			case 62203://집속-6 드론 융합
				A_SkillDroneSkillsToggle(skillNum, target, pos);
				break;
			case 71101://유도-3 (차단 수류탄)
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 71102://방패-1 (방패 지속시간 증가)
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 71103://방패-2 (이중 방패)
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 71104://방패-3 (파멸의 문턱)
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 71205:// 방패-5 (임시 장착 방어막)
				A_SkillTargetShieldToggle(skillNum, target, pos);
				break;
			case 63101:// v=====서포트 적용 분기점(R(원정대 기준 적용))=====================
				A_SkillSupportToggle(skillNum, target, pos);
				break;
			case 63102:
				A_SkillSupportToggle(skillNum, target, pos);
				break;
			case 63103:
				A_SkillSupportToggle(skillNum, target, pos);
				break;
			case 63204:// v=====견인 적용 분기점(R(원정대 기준 적용))=====================
				// 전술 견인
				A_SkillTractionToggle(skillNum, target, pos);
				break;
			case 63205:// vv=====서포트 적용 분기점(R(자폭 기준 적용))=====================
				// 폭발체 자폭
				A_SkillDestruct(skillNum, target, pos);
				break;
			case 64201:// 강화 드론-1 적의 발목을 붙잡는다!
				A_SkillDroneSkillsToggle(skillNum, target, pos);
				break;
			case 64202://강화 드론-2 강화 드론 견인
				A_SkillTractionToggle(skillNum, target, pos);
				break;
			case 64203://강화 드론-3 강화 드론 자폭
				A_SkillDestruct(skillNum, target, pos);
				break;
			case 65201:// 폭발체-1 폭발체 서포트
				A_SkillSupportToggle(skillNum, target, pos);
				break;
			case 65202://폭발체-2 폭발체 견인
				A_SkillTractionToggle(skillNum, target, pos);
				break;
			case 65203://폭발체-3 폭발체 자폭
				A_SkillDestruct(skillNum, target, pos);
				break;
			case 66101://지속 유도-1 (빠른 피해량)    R(봄버맨 기준 적용)
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 67101://연쇄 유도-1 (폭발 반복 횟수)    R(봄버맨 기준 적용)
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 67102://연쇄 유도-2 (관통 횟수)    R(봄버맨 기준 적용)
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 68101://집속-5 (투하탄 폭발 횟수)    R(봄버맨 기준 적용)
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 68102://집속-6 연쇄 집속탄    R(봄버맨 기준 적용)
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 69101://지연 유도-2 (무차별 폭격)    R(봄버맨 기준 적용)
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 69102://지연 유도-3 (폭발 합성)    R(봄버맨 기준 적용)
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 69103://지연 유도-4 (핵폭탄)    R(봄버맨 기준 적용)
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			case 70101://방패-5 (중첩 방어막)    R(봄버맨 기준 적용)
				A_SkillWeaponToggle(skillNum, target, pos);
				break;
			}
		}
	}

	/// <summary>
	/// Filters a candidate by the slot's useTarget value. Value 1 accepts only this ship. Value 2
	/// accepts a ship with the same tag other than this one. Value 3 accepts a ship with a
	/// different tag whose object is not named "TouchPlane". Value 4 accepts anything, and any
	/// other value rejects. Only case 3 stores the target in SkillTarget here, and a null candidate
	/// clears SkillTarget. Callers store the accepted target themselves once their own checks pass.
	/// </summary>
	public InShip_Status SkillUseTarget(int skillNum, InShip_Status target){ // 스킬의 targetType별 선행 타겟 설정
		string targetTag = null;
		if(target != null){
			switch (_SetSkill[skillNum].useTarget){
			case(1): // 본인
				if(target == IS){
					return target;
				}
				return null;
			case(2): // 아군
				targetTag = target.SC.ThisTag;
				if(IS.SC.ThisTag.Equals(targetTag) && target != IS){
					return target;
				}
				return null;
			case(3): // 적군
				// The name check comes before target.SC is read, so a hit on the touch surface is
				// rejected without its tag being looked at.
				if(target.name != "TouchPlane"){
					targetTag = target.SC.ThisTag;
					if(!IS.SC.ThisTag.Equals(targetTag)){
						_SetSkill[skillNum].SkillTarget = target;
						return target;
					}
					return null;
				}
				return null;
			case(4):
				return target;
			default:
				return null;
			}
		}else{
			_SetSkill[skillNum].SkillTarget = null;
			return null;
		}
	}


	/// <summary>
	/// Generic on/off switch. An idle, ready slot with powerCheck set activates: with useRange 0 it
	/// needs no target; otherwise the target must pass SkillUseTarget, the range test and the angle
	/// test. Activation leaves reuseCheck true, so the next call finds the slot running and turns
	/// it off. Turning off is the only place the cooldown starts, and it happens regardless of
	/// target, power or position.
	/// </summary>
	public void A_SkillWeaponToggle(int skillNum, InShip_Status target, Vector3 pos){
		if(_SetSkill[skillNum].reuseCheck){
			if(_SetSkill[skillNum].toggleCondition){
				if(_SetSkill[skillNum].powerCheck){
					// 무기 발사
					if(_SetSkill[skillNum].useRange != 0){
						target = SkillUseTarget(skillNum, target);
						
						if(target != null){
							bool checking = true;
							Vector3 targetVector = target.transform.position - this.transform.position;
							if(checking){ // 스킬 사거리 검사
								// Range is compared squared to avoid a square root. useRange 10
								// gives 100, and a target offset by (6, 0, 8) has a sqrMagnitude
								// of 100, which is not greater, so it is in range.
								if(Mathf.Pow(_SetSkill[skillNum].useRange,2) < targetVector.sqrMagnitude){
									checking = false;
								}
							}
							if(checking){ // 스킬 각도 검사
								// useAngle 0 means no cone. Otherwise the cone is centred on the
								// indicator parent's forward axis, and useAngle is its full width:
								// useAngle 90 accepts targets within 45 degrees of forward.
								if(_SetSkill[skillNum].useAngle != 0){
									if((_SetSkill[skillNum].useAngle * 0.5f) < Vector3.Angle(_SetSkill[skillNum].skillUI.parent.forward, targetVector)){
										checking = false;
									}
								}
							}
							if(checking){
								_SetSkill[skillNum].SkillTarget = target;
								// IS.ChangedPower receives -usePower. usePowerTime is stamped so
								// that upkeep methods with a periodic drain wait one full interval
								// before their first charge.
								IS.ChangedPower(-_SetSkill[skillNum].usePower);
								_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
								_SetSkill[skillNum].toggleCondition = false;
							}
						}
						
					}else{
						// 스킬 사용
						IS.ChangedPower(-_SetSkill[skillNum].usePower);
						_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
						_SetSkill[skillNum].toggleCondition = false;
					}
				}
			}else{
				// Turning off starts the cooldown from now. For example, coolTimeInterval 8 at
				// time 100 makes the upkeep set reuseCheck once Time.time passes 108.
				_SetSkill[skillNum].coolTime = Time.time + _SetSkill[skillNum].coolTimeInterval;
				_SetSkill[skillNum].reuseCheck = false;
				_SetSkill[skillNum].toggleCondition = true;
			}
		}
	}

	/// <summary>
	/// When idle, marks the slot ready once coolTime has passed. When running, switches the slot
	/// off if the stored target's varHull drops to 0 or below, or, for a slot with useRange 0, if
	/// this ship's varPower reaches 0. This upkeep never drains power over time, and a ranged slot
	/// is not stopped here by low power.
	/// </summary>
	public void A_SkillWeaponToggleUseControl(int skillNum){
		if(_SetSkill[skillNum].toggleCondition){
			if(!_SetSkill[skillNum].reuseCheck){
				if(_SetSkill[skillNum].coolTime < Time.time){
					_SetSkill[skillNum].reuseCheck = true;
				}
			}
		}else{
			if(_SetSkill[skillNum].SkillTarget != null){
				if(_SetSkill[skillNum].SkillTarget.SC.varHull <= 0){
					A_SkillSelect(skillNum, null, Vector3.zero);
				}
			}
			if(IS.SC.varPower <= 0){
				if(_SetSkill[skillNum].useRange == 0){
					A_SkillSelect(skillNum, null, Vector3.zero);
				}
			}
		}
	}
	/// <summary>
	/// Same activation rules as A_SkillWeaponToggle, plus a duplicate test. A target is refused
	/// when another slot with the same weaponType already holds it as SkillTarget, so two slots of
	/// one weapon type cannot lock the same ship. Turning off also clears SkillTarget, which frees
	/// the target for those other slots.
	/// </summary>
	public void A_SkillSupportToggle(int skillNum, InShip_Status target, Vector3 pos){
		
			if(_SetSkill[skillNum].reuseCheck){
				if(_SetSkill[skillNum].toggleCondition){
					if(_SetSkill[skillNum].powerCheck){
						// 무기 발사
						
						if(_SetSkill[skillNum].useRange != 0){
							target = SkillUseTarget(skillNum, target);
							if(target != null){
								bool checking = true;
								// 동일 무기 스킬에 조준한 동일 타겟이 존재하는지 체크
								for(int k = 0; k < _SetSkill.Count; k++){
									// Idle slots count too. A slot handled by A_SkillWeaponToggle
									// keeps its SkillTarget after turning off, so it still blocks
									// that target in this test.
									if(k != skillNum && _SetSkill[skillNum].weaponType == _SetSkill[k].weaponType  && target == _SetSkill[k].SkillTarget){
										checking = false;
										break;
									}
								}
								Vector3 targetVector = target.transform.position - this.transform.position;
								if(checking){ // 스킬 사거리 검사
									if(Mathf.Pow(_SetSkill[skillNum].useRange,2) < targetVector.sqrMagnitude){
										checking = false;
									}
								}
								if(checking){ // 스킬 각도 검사
									if(_SetSkill[skillNum].useAngle != 0){
										if((_SetSkill[skillNum].useAngle * 0.5f) < Vector3.Angle(_SetSkill[skillNum].skillUI.parent.forward, targetVector)){
											checking = false;
										}
									}
								}
								if(checking){
									_SetSkill[skillNum].SkillTarget = target;
									IS.ChangedPower(-_SetSkill[skillNum].usePower);
									_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
									_SetSkill[skillNum].toggleCondition = false;
								}
							}
							
						}else{
							// 스킬 사용
							IS.ChangedPower(-_SetSkill[skillNum].usePower);
							_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
							_SetSkill[skillNum].toggleCondition = false;
						}
					}
				}else{
					_SetSkill[skillNum].SkillTarget =null;
					_SetSkill[skillNum].coolTime = Time.time + _SetSkill[skillNum].coolTimeInterval;
					_SetSkill[skillNum].reuseCheck = false;
					_SetSkill[skillNum].toggleCondition = true;
				}
			}
	}
	/// <summary>
	/// A running support ends when its target's GameObject is inactive, not when the target's hull
	/// reaches 0. It also ends when this ship's varPower reaches 0, whatever its range. There is no
	/// periodic drain.
	/// </summary>
	public void A_SkillSupportToggleUseControl(int skillNum){
		if(_SetSkill[skillNum].toggleCondition){
			if(!_SetSkill[skillNum].reuseCheck){
				if(_SetSkill[skillNum].coolTime < Time.time){
					_SetSkill[skillNum].reuseCheck = true;
				}
			}
		}else{
			if(_SetSkill[skillNum].SkillTarget != null){
				if(!_SetSkill[skillNum].SkillTarget.gameObject.activeSelf){
					A_SkillSelect(skillNum, null, Vector3.zero);
				}
			}
			if(IS.SC.varPower <= 0){
				A_SkillSelect(skillNum, null, Vector3.zero);
			}
		}
	}
	/// <summary>
	/// Turns on a linking effect tied to a target. SkillUseTarget runs before any state check, so
	/// for useTarget 3 it can set or clear SkillTarget even when the slot is not ready. There is no
	/// useRange 0 path: with useRange 0 the squared range is 0, so only a target at exactly this
	/// ship's position passes. The cone is measured from skillUI's local up axis, toward the target
	/// and from the indicator's position.
	/// </summary>
	public void A_SkillConjunctSkillsToggle(int skillNum, InShip_Status target, Vector3 pos){
		target = SkillUseTarget(skillNum, target);
		if(_SetSkill[skillNum].reuseCheck){
			if(_SetSkill[skillNum].toggleCondition){
				if(_SetSkill[skillNum].powerCheck){
					if(target != null){
						bool checking = true;
						if(checking){ // 스킬 사거리 검사
							if(Mathf.Pow(_SetSkill[skillNum].useRange,2) < (target.transform.position-this.transform.position).sqrMagnitude){
								checking = false;
							}
						}
						if(checking){ // 스킬 각도 검사
							if(_SetSkill[skillNum].useAngle != 0){
								if((_SetSkill[skillNum].useAngle * 0.5f) < Vector3.Angle(_SetSkill[skillNum].skillUI.TransformDirection(Vector3.up), (target.transform.position-_SetSkill[skillNum].skillUI.position))){
									checking = false;
								}
							}
						}
						if(checking){
							if(skillOBJs.skillOBJ[skillNum] != null){
								// The effect object is instantiated once per slot, on the first
								// activation, and parented to IS.shipBody. Later activations
								// reactivate it and replay its particle systems.
								if(_SetSkill[skillNum].skillOBJ.Count == 0){
									_SetSkill[skillNum].skillOBJ.Add(Instantiate(skillOBJs.skillOBJ[skillNum], transform.position, transform.rotation) as GameObject);
									_SetSkill[skillNum].skillOBJ[0].transform.parent = IS.shipBody.transform;
								}
								
								// 오브젝트 생성
								_SetSkill[skillNum].skillOBJ[0].SetActive(true);
								foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
									obj.Play();
								}
							}
							_SetSkill[skillNum].SkillTarget = target;
							IS.ChangedPower(-_SetSkill[skillNum].usePower);
							_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
							_SetSkill[skillNum].toggleCondition = false;
						}
					}
				}
			}else{
				// Turning off uses skillOBJ[0]. That object exists because the slot can only be
				// running after a successful activation created it.
				if(skillOBJs.skillOBJ[skillNum] != null){
					foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
						obj.Stop();
					}
					_SetSkill[skillNum].skillOBJ[0].SetActive(false);
				}
				_SetSkill[skillNum].coolTime = Time.time + _SetSkill[skillNum].coolTimeInterval;
				_SetSkill[skillNum].reuseCheck = false;
				_SetSkill[skillNum].toggleCondition = true;
			}
		}
	}
	/// <summary>
	/// Links this slot to the slots whose codes are 12101, 12102, 52101 or 52102. The first call
	/// only records those slot indexes. While no such slot exists, the list stays empty, every
	/// frame repeats the search, and the cooldown and upkeep below never run for this slot.
	/// conjunctCondition records whether at least one linked slot is running with reuseCheck set.
	/// </summary>
	public void A_SkillConjunctSkillsToggleUseControl(int skillNum){
		if(_SetSkill[skillNum].conjunctSkillsNum.Count == 0){ // 결속 스킬 설정
			for(int i = 0; i < _SetSkill.Count; i++){
				if(_SetSkill[i].indexCode == 12101 || _SetSkill[i].indexCode == 12102 || _SetSkill[i].indexCode == 52101 || _SetSkill[i].indexCode == 52102){
					_SetSkill[skillNum].conjunctSkillsNum.Add(i);
				}
			}
		}else{
			if(_SetSkill[skillNum].toggleCondition){
				if(!_SetSkill[skillNum].reuseCheck){
					if(_SetSkill[skillNum].coolTime < Time.time){
						_SetSkill[skillNum].reuseCheck = true;
					}
				}
				// While this slot is idle, it clears every linked slot's SkillTarget each frame,
				// so a target handed over earlier does not stay.
				int conjunctSkillCount = 0;
				for(int i = 0; i < _SetSkill[skillNum].conjunctSkillsNum.Count; i++){
					if(_SetSkill[_SetSkill[skillNum].conjunctSkillsNum[i]].SkillTarget != null){
						_SetSkill[_SetSkill[skillNum].conjunctSkillsNum[i]].SkillTarget = null;
					}
					if(!_SetSkill[_SetSkill[skillNum].conjunctSkillsNum[i]].toggleCondition){
						if(_SetSkill[_SetSkill[skillNum].conjunctSkillsNum[i]].reuseCheck){
							conjunctSkillCount ++;
						}
					}
				}
				if(conjunctSkillCount == 0){
					_SetSkill[skillNum].conjunctCondition = false;
				}else{
					_SetSkill[skillNum].conjunctCondition = true;
				}
			}else{
				// While running, this slot hands its own SkillTarget to any linked slot that has
				// none. It turns itself off when no linked slot is running, when its target's hull
				// is 0 or below, or when this ship's power reaches 0.
				int conjunctSkillCount = 0;
				for(int i = 0; i < _SetSkill[skillNum].conjunctSkillsNum.Count; i++){
					if(_SetSkill[_SetSkill[skillNum].conjunctSkillsNum[i]].SkillTarget == null){
						_SetSkill[_SetSkill[skillNum].conjunctSkillsNum[i]].SkillTarget = _SetSkill[skillNum].SkillTarget;
					}
					if(!_SetSkill[_SetSkill[skillNum].conjunctSkillsNum[i]].toggleCondition){
						if(_SetSkill[_SetSkill[skillNum].conjunctSkillsNum[i]].reuseCheck){
							conjunctSkillCount ++;
						}
					}
				}
				if(conjunctSkillCount == 0){
					_SetSkill[skillNum].conjunctCondition = false;
					A_SkillSelect(skillNum, null, Vector3.zero);
				}else{
					_SetSkill[skillNum].conjunctCondition = true;
				}
				if(_SetSkill[skillNum].SkillTarget != null){
					if(_SetSkill[skillNum].SkillTarget.SC.varHull <= 0){
						A_SkillSelect(skillNum, null, Vector3.zero);
					}
				}
				if(IS.SC.varPower <= 0){
					A_SkillSelect(skillNum, null, Vector3.zero);
				}else{
					// Periodic drain. With usePowerTimeInterval 2 and usePowerInterval 5,
					// IS.ChangedPower(-5) is called on the first frame after each two-second
					// period ends, and the next deadline is set from that frame.
					if(_SetSkill[skillNum].usePowerTime < Time.time){
						_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
						IS.ChangedPower(-_SetSkill[skillNum].usePowerInterval);
					}
				}
			}
		}
	}
	/// <summary>
	/// Launches a drone at a target. Validation matches A_SkillConjunctSkillsToggle: squared range,
	/// and a cone from skillUI's up axis. The slot is marked running and power is charged before
	/// the drone object is touched. The drone object is instantiated only on the first launch;
	/// later launches only call StartDrone. Turning off calls ReturnDrone and starts the cooldown.
	/// </summary>
	public void A_SkillDroneSkillsToggle(int skillNum, InShip_Status target, Vector3 pos){
		if(_SetSkill[skillNum].reuseCheck){
			if(_SetSkill[skillNum].toggleCondition){
				if(_SetSkill[skillNum].powerCheck){
					// 드론 출격
					// 드론 타겟 설정
					target = SkillUseTarget(skillNum, target);
					if(target != null){
						bool checking = true;
						if(checking){ // 스킬 사거리 검사
							if(Mathf.Pow(_SetSkill[skillNum].useRange,2) < (target.transform.position-this.transform.position).sqrMagnitude){
								checking = false;
							}
						}
						if(checking){ // 스킬 각도 검사
							if(_SetSkill[skillNum].useAngle != 0){
								if((_SetSkill[skillNum].useAngle * 0.5f) < Vector3.Angle(_SetSkill[skillNum].skillUI.TransformDirection(Vector3.up), (target.transform.position-_SetSkill[skillNum].skillUI.position))){
									checking = false;
								}
							}
						}
						if(checking){
							_SetSkill[skillNum].SkillTarget = target;
							IS.ChangedPower(-_SetSkill[skillNum].usePower);
							_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
							_SetSkill[skillNum].toggleCondition = false;
							if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 생성
								if(_SetSkill[skillNum].skillOBJ.Count == 0){
									// Created at the origin under the ship's parent, not under the
									// ship, so its transform does not follow the ship. Its
									// starting point comes from the mount search below.
									_SetSkill[skillNum].skillOBJ.Add(Instantiate(skillOBJs.skillOBJ[skillNum], Vector3.zero, Quaternion.identity) as GameObject);
									_SetSkill[skillNum].skillOBJ[0].transform.parent = transform.parent;
									InShip_Drone _drone = _SetSkill[skillNum].skillOBJ[0].GetComponent<InShip_Drone>();
									
									// 드론 초기 생성 위치 모체(Mather) 설정 및 Skill 스킬 번호별 위치 모체(Mather.transform.position) 설정///////////////
									// 1. 드론 컨트롤에 들어갈 스킬 번호 + 1
									int drone_SkillNum = skillNum+1;
									// The mount name is "Skill0" followed by the slot number plus
									// one. Slot 0 looks for "Skill01", slot 2 for "Skill03", and
									// slot 9 for "Skill010".
									string matherTag = "Skill0"+drone_SkillNum;
									// GetComponentInChildren<Transform> returns shipBody's own
									// Transform first, so this loop walks only its direct
									// children. The first child with the mount name becomes
									// Mather. Each of Mather's direct children named "ReadyPoint"
									// is added as a ready point, and its first child as the
									// matching take-off point.
									foreach(Transform matherTr in IS.shipBody.GetComponentInChildren<Transform>()){
										// 2. 위 조건으로 타겟을 검색하여, 해당 위치를 균등히 배치하여, 드론의 이동 시작점을 지정
										if(matherTr.name == matherTag){
											_drone.Mather = matherTr;
											foreach(Transform readyPointTr in matherTr.GetComponentInChildren<Transform>()){
												if(readyPointTr.name == "ReadyPoint"){
													_drone.Ready_Point.Add(readyPointTr);
													_drone.TakeOff_Point.Add(readyPointTr.GetChild(0));
												}
												
											}
											break;
										}
									}
									// InstDrone runs after the point lists are filled, so the
									// drone receives this component, the slot number and its mount
									// points together.
									_drone.InstDrone(this, skillNum);
								}
								_SetSkill[skillNum].skillOBJ[0].GetComponent<InShip_Drone>().StartDrone();
							}
						}
					}
				}
			}else{
				if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 사용종료
					_SetSkill[skillNum].skillOBJ[0].GetComponent<InShip_Drone>().ReturnDrone();
				}
				_SetSkill[skillNum].coolTime = Time.time + _SetSkill[skillNum].coolTimeInterval;
				_SetSkill[skillNum].reuseCheck = false;
				_SetSkill[skillNum].toggleCondition = true;
			}
		}
	}
	/// <summary>
	/// When idle, ends the cooldown. When running, switches off at zero power; otherwise it applies
	/// the periodic drain, using the same timing as the linking skill.
	/// </summary>
	public void A_SkillDroneSkillsToggleUseControl(int skillNum){
		if(_SetSkill[skillNum].toggleCondition){
			if(!_SetSkill[skillNum].reuseCheck){
				if(_SetSkill[skillNum].coolTime < Time.time){
					_SetSkill[skillNum].reuseCheck = true;
				}
			}
		}else{
			if(IS.SC.varPower <= 0){
				A_SkillSelect(skillNum, null, Vector3.zero);
			}else{
				if(_SetSkill[skillNum].usePowerTime < Time.time){
					_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
					IS.ChangedPower(-_SetSkill[skillNum].usePowerInterval);
				}
			}
		}
	}


	/// <summary>
	/// Channelled skill that takes two calls. The first call on a ready slot starts the channel: it
	/// sets the timers from now, passes -usePower to IS.ChangedPower, sets channalCheck, and
	/// creates or reuses the helper object for the code. toggleCondition stays true the whole time.
	/// The next call therefore takes the second branch, which either launches at pos or cancels
	/// with a partial refund. Either way, that branch ends the channel and starts the cooldown.
	/// </summary>
	public void A_SkillChargeType(int skillNum, InShip_Status target, Vector3 pos){
		if(_SetSkill[skillNum].reuseCheck){
			if(!_SetSkill[skillNum].channalCheck){ // 채널링 유지 중인가? 
				// 채널링 유지 중이 아닐 경우
				_SetSkill[skillNum].channalTimeRate = 0; // 채널링 시간 비율 초기화
				_SetSkill[skillNum].channalTime = Time.time + _SetSkill[skillNum].channalTimeInterval; // 채널링 시간 입력
				// durationTime counts from the end of the channel. With channalTimeInterval 4 and
				// durationTimeInterval 6, a start at time 10 gives channalTime 14 and durationTime
				// 20.
				_SetSkill[skillNum].durationTime = _SetSkill[skillNum].channalTime + _SetSkill[skillNum].durationTimeInterval; // 지속 시간 입력

				// Until waitTime passes, a launch request is refused. A_SkillChargeTypeUseControl
				// shows this period with a separate indicator colour.
				_SetSkill[skillNum].waitTime = Time.time + _SetSkill[skillNum].waitTimeInterval; // 스킬이 출력 불가능 신호 대기 시간
				IS.ChangedPower(-_SetSkill[skillNum].usePower); // 스킬 전력 소비 제어
				_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval; // 전력 소모 시간 초기화
				_SetSkill[skillNum].channalCheck = true; // 채널링 유지
				// Codes 12205 and 52205 use the warp helper and call WarpReadyControl on every
				// start. Codes 14204, 54204 and 61203 use the explosion helper, which receives
				// this ship's tag once, when it is created. Both helpers are parented to this
				// transform and kept in single fields, so slots that need the same kind of helper
				// share one object.
				switch(_SetSkill[skillNum].indexCode){
				case 12205:
					if(_WarpOBJ == null){
						GameObject _warpOBJ = (GameObject)Instantiate(skillOBJs.skillOBJ[skillNum],transform.position, transform.rotation);
						_WarpOBJ = _warpOBJ.GetComponent<InShip_WarpOBJ>();
						_warpOBJ.transform.parent = transform;
					}
					_WarpOBJ._WarpEFFs.WarpReadyControl(transform);
					break;
				case 14204:
					if(_ExplosionOBJ == null){
						GameObject _explosionOBJ = (GameObject)Instantiate(skillOBJs.skillOBJ[skillNum],transform.position,transform.rotation);
						_explosionOBJ.transform.parent = transform;
						_ExplosionOBJ = _explosionOBJ.GetComponent<InShip_ExplosionOBJ>();
						_ExplosionOBJ.teamTag = IS.SC.ThisTag;
					}
					break;
				case 52205:
					if(_WarpOBJ == null){
						GameObject _warpOBJ = (GameObject)Instantiate(skillOBJs.skillOBJ[skillNum],transform.position, transform.rotation);
						_WarpOBJ = _warpOBJ.GetComponent<InShip_WarpOBJ>();
						_warpOBJ.transform.parent = transform;
					}
					_WarpOBJ._WarpEFFs.WarpReadyControl(transform);
					break;
				case 54204:
					if(_ExplosionOBJ == null){
						GameObject _explosionOBJ = (GameObject)Instantiate(skillOBJs.skillOBJ[skillNum],transform.position, transform.rotation);
						_explosionOBJ.transform.parent = transform;
						_ExplosionOBJ = _explosionOBJ.GetComponent<InShip_ExplosionOBJ>();
						_ExplosionOBJ.teamTag = IS.SC.ThisTag;
					}
					break;
				case 61203:
					if(_ExplosionOBJ == null){
						GameObject _explosionOBJ = (GameObject)Instantiate(skillOBJs.skillOBJ[skillNum],transform.position, transform.rotation);
						_explosionOBJ.transform.parent = transform;
						_ExplosionOBJ = _explosionOBJ.GetComponent<InShip_ExplosionOBJ>();
						_ExplosionOBJ.teamTag = IS.SC.ThisTag;
					}
					break;
				}
			}else{ // 신호 입력 중일 경우
				if(_SetSkill[skillNum].toggleCondition){ // 신호 입력이 종료된 상태인가?
					bool checking = true;
					// Vector3.zero counts as no position. The upkeep and the forced-stop calls
					// pass it, so those calls always end in a cancel.
					if(pos == Vector3.zero){
						checking = false;
					}
					if(checking && _SetSkill[skillNum].waitTime > Time.time){ // 스킬 대기 시간 검사
						checking = false;
					}
					if(checking && _SetSkill[skillNum].useRange != 0){ // 스킬 사거리 검사
						// The reachable range grows as the channel progresses. useRange 30 at
						// channalTimeRate 0.5 allows 15, compared squared as 225 against the
						// squared distance to pos.
						if(Mathf.Pow(_SetSkill[skillNum].useRange * _SetSkill[skillNum].channalTimeRate,2) < (pos-transform.position).sqrMagnitude){
							checking = false;
						}
					}
					if(checking){ // 스킬 각도 검사
						if(_SetSkill[skillNum].useAngle != 0){
							if((_SetSkill[skillNum].useAngle * 0.5f) < Vector3.Angle(_SetSkill[skillNum].skillUI.TransformDirection(Vector3.up), (pos-_SetSkill[skillNum].skillUI.position))){
								checking = false;
							}
						}
					}
					// On success the point is saved in SkillTargetPos and the helper for the code
					// is started. Warp codes receive the target and the point; explosion codes
					// receive the whole slot.
					if(checking){
						// 스킬 고유 번호에 맞춰 함선 제어 추가
						_SetSkill[skillNum].SkillTargetPos = pos;
						switch(_SetSkill[skillNum].indexCode){
						case 12205:// 전술 지휘(함선 워프) - 채널링 타입
							_WarpOBJ._WarpEFFs.WarpStartControl(target, _SetSkill[skillNum].SkillTargetPos);
							break;
						case 14204:// 회생-4 자폭 - 채널링 타입
							_ExplosionOBJ.ExplosionRandomInitialize(_SetSkill[skillNum]);
							break;
						case 52205:// 전술 지휘(함선 워프) - 채널링 타입
							_WarpOBJ._WarpEFFs.WarpStartControl(target, _SetSkill[skillNum].SkillTargetPos);
							break;
						case 54204:// 회생-4 자폭 - 채널링 타입
							_ExplosionOBJ.ExplosionRandomInitialize(_SetSkill[skillNum]);
							break;
						case 61203: // 집속 바주카 포대 - 차지 타입(항상 적용은 아님)
							_ExplosionOBJ.ExplosionRandomInitialize(_SetSkill[skillNum]);
							break;
						}
					}else{
						switch(_SetSkill[skillNum].indexCode){
						case 12205:// 전술 지휘(함선 워프) - 채널링 타입
							
							_WarpOBJ._WarpEFFs.WarpFalseControl(transform);
							break;
						case 14204: // 회생-4 자폭 - 채널링 타입
							
							break;
						case 52205:// 전술 지휘(함선 워프) - 채널링 타입
							
							_WarpOBJ._WarpEFFs.WarpFalseControl(transform);
							break;
						case 54204: // 회생-4 자폭 - 채널링 타입
							break;
						}
						// On cancel, half of an estimated spend is passed back to IS.ChangedPower
						// as a positive amount. The estimate is usePower plus the periodic drain
						// for the channelled fraction. With usePower 20, channalTimeInterval 4,
						// channalTimeRate 0.5, usePowerTimeInterval 1 and usePowerInterval 2, it
						// is 20 + (4 * 0.5 / 1) * 2 = 24, so 12 is returned. A
						// usePowerTimeInterval of 0 skips the drain term and avoids dividing by
						// zero.
						float powerCons = _SetSkill[skillNum].usePower;
						if(_SetSkill[skillNum].usePowerTimeInterval != 0){
							powerCons +=( _SetSkill[skillNum].channalTimeInterval*_SetSkill[skillNum].channalTimeRate/_SetSkill[skillNum].usePowerTimeInterval) * _SetSkill[skillNum].usePowerInterval;
						}
						IS.ChangedPower(powerCons*0.5f); // 스킬 전력 소비 제어
					}
					// Both outcomes end the channel. reuseCheck stays false until
					// A_SkillChargeTypeUseControl sees coolTime pass.
					_SetSkill[skillNum].channalCheck = false;
					_SetSkill[skillNum].coolTime = Time.time + _SetSkill[skillNum].coolTimeInterval;
					_SetSkill[skillNum].reuseCheck = false;
					_SetSkill[skillNum].toggleCondition = true;
				}
			}
		}
	}

	/// <summary>
	/// When not channelling, only ends the cooldown. While the channel is incomplete, it drains
	/// power periodically and updates channalTimeRate. A manual ship recolours its indicator during
	/// this time, while an auto ship launches at SkillTargetPos on the frame the channel completes.
	/// Once the channel is complete, the slot is cancelled when durationTime passes. A zero-power
	/// check cancels it at any point during the channel.
	/// </summary>
	public void A_SkillChargeTypeUseControl(int skillNum){
		if(!_SetSkill[skillNum].channalCheck){
			if(!_SetSkill[skillNum].reuseCheck){
				if(_SetSkill[skillNum].coolTime < Time.time){
					_SetSkill[skillNum].reuseCheck = true;
				}
			}
		}else{
			if(_SetSkill[skillNum].channalTimeRate < 1){
				if(_SetSkill[skillNum].usePowerTime < Time.time){
					_SetSkill[skillNum].usePowerTime = Time.time + _SetSkill[skillNum].usePowerTimeInterval;
					IS.ChangedPower(-_SetSkill[skillNum].usePowerInterval);
				}
				// InverseLerp from the channel start to channalTime gives the fraction elapsed,
				// clamped to 0..1. With a start at 10 and channalTime 14, Time.time 12 gives 0.5,
				// and any time after 14 gives 1, which keeps later frames out of this branch.
				_SetSkill[skillNum].channalTimeRate = Mathf.InverseLerp(_SetSkill[skillNum].channalTime-_SetSkill[skillNum].channalTimeInterval, _SetSkill[skillNum].channalTime, Time.time);
				if(!IS.IsAutoSkill){
					if(_SetSkill[skillNum].skillUI != null){
			if(_SetSkill[skillNum].waitTime > Time.time){
								// Entry 6 of LDB.Function_ColorSetting marks the period before
								// waitTime, and entry 4 marks the period after it.
								_SetSkill[skillNum].skillUI.GetComponent<Renderer>().material.color = LDB.Function_ColorSetting[6];
							}else{
								_SetSkill[skillNum].skillUI.GetComponent<Renderer>().material.color = LDB.Function_ColorSetting[4];
							}
						}
					}else if(_SetSkill[skillNum].channalTime < Time.time){
					A_SkillSelect(skillNum, null, _SetSkill[skillNum].SkillTargetPos);
				}
			}else if(_SetSkill[skillNum].durationTime < Time.time){
				A_SkillSelect(skillNum, null, Vector3.zero);
			}
			if(IS.SC.varPower <= 0){
				A_SkillSelect(skillNum, null, Vector3.zero);
			}
		}
	}

	/// <summary>
	/// Activation sets the shipBody tag to "Untagged" and shows the effect. Turning off restores
	/// the tag from IS.SC.ThisTag and starts the cooldown. Activation passes -usePower to
	/// IS.ChangedPower but does not reset usePowerTime, so the upkeep's first periodic charge can
	/// come on the very next frame.
	/// </summary>
	public void A_SkillDeceptionOthersToggle(int skillNum, InShip_Status target, Vector3 pos){
		if(_SetSkill[skillNum].reuseCheck){
			if(_SetSkill[skillNum].toggleCondition){
				if(_SetSkill[skillNum].powerCheck){
					// 기함 제어 
					_SetSkill[skillNum].toggleCondition = false; 
					if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 생성
						if(_SetSkill[skillNum].skillOBJ.Count == 0){
							_SetSkill[skillNum].skillOBJ.Add(Instantiate(skillOBJs.skillOBJ[skillNum], transform.position, transform.rotation) as GameObject);
							_SetSkill[skillNum].skillOBJ[0].transform.parent = IS.shipBody.transform;
						}
						_SetSkill[skillNum].skillOBJ[0].SetActive(true);
						foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
							obj.Play();
						}
					}
					IS.shipBody.tag = "Untagged";
					IS.ChangedPower(-_SetSkill[skillNum].usePower);
				}
			}else{
				if(skillOBJs.skillOBJ[skillNum] != null){
					foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
						obj.Stop();
					}
					_SetSkill[skillNum].skillOBJ[0].SetActive(false);
				}
				IS.shipBody.tag = IS.SC.ThisTag;
				_SetSkill[skillNum].reuseCheck = false;
				_SetSkill[skillNum].toggleCondition = true;
				_SetSkill[skillNum].coolTime = Time.time + _SetSkill[skillNum].coolTimeInterval;
			}
		}
	}

	public void A_SkillDeceptionOthersToggleUseControl(int skillNum){
		// Runs only once the effect object exists. For a slot with no prefab, skillOBJ stays
		// empty, so this method performs neither the upkeep nor the cooldown recovery.
		if(_SetSkill[skillNum].skillOBJ.Count != 0){
			if(!_SetSkill[skillNum].toggleCondition){
				if(IS.SC.varPower <= 0){
					A_SkillSelect(skillNum, null, Vector3.zero);
				}else{
					if(_SetSkill[skillNum].usePowerTime < Time.time){
						_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
						IS.ChangedPower(-_SetSkill[skillNum].usePowerInterval);
					}
				}
			}else{
				if(!_SetSkill[skillNum].reuseCheck){
					if(_SetSkill[skillNum].coolTime < Time.time){
						_SetSkill[skillNum].reuseCheck = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Places an effect object on the accepted target, or on this ship when useRange is 0. The
	/// object is scaled to effRange on each axis and tagged with this ship's tag, but only when it
	/// is first created. It is parented to this transform, and the upkeep moves it onto the target
	/// every frame. Activation does not reset usePowerTime.
	/// </summary>
	public void A_SkillTargetShieldToggle(int skillNum, InShip_Status target, Vector3 pos){
		if(_SetSkill[skillNum].reuseCheck){
			if(_SetSkill[skillNum].toggleCondition){
				if(_SetSkill[skillNum].powerCheck){
					// 무기 발사
					if(_SetSkill[skillNum].useRange != 0){
						target = SkillUseTarget(skillNum, target);
						if(target != null){
							bool checking = true;
							Vector3 targetVector = target.transform.position - this.transform.position;
							if(checking){ // 스킬 사거리 검사
								if(Mathf.Pow(_SetSkill[skillNum].useRange,2) < targetVector.sqrMagnitude){
									checking = false;
								}
							}
							if(checking){ // 스킬 각도 검사
								if(_SetSkill[skillNum].useAngle != 0){
									if((_SetSkill[skillNum].useAngle * 0.5f) < Vector3.Angle(_SetSkill[skillNum].skillUI.parent.forward, targetVector)){
										checking = false;
									}
								}
							}
							if(checking){
								_SetSkill[skillNum].toggleCondition = false;
								_SetSkill[skillNum].SkillTarget = target;
								if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 생성
									if(_SetSkill[skillNum].skillOBJ.Count == 0){
										_SetSkill[skillNum].skillOBJ.Add(((GameObject)Instantiate(skillOBJs.skillOBJ[skillNum], transform.position, transform.rotation)));
										_SetSkill[skillNum].skillOBJ[0].tag = IS.SC.ThisTag;
										_SetSkill[skillNum].skillOBJ[0].transform.localScale = Vector3.one*_SetSkill[skillNum].effRange;
									}
									_SetSkill[skillNum].skillOBJ[0].transform.parent = transform;
									_SetSkill[skillNum].skillOBJ[0].transform.position = target.transform.position;
									_SetSkill[skillNum].skillOBJ[0].transform.rotation = target.transform.rotation;
									_SetSkill[skillNum].skillOBJ[0].SetActive(true);
									foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
										obj.Play();
									}
								}
								IS.ChangedPower(-_SetSkill[skillNum].usePower);
							}
						}
					}else{
						// 스킬 사용
						_SetSkill[skillNum].toggleCondition = false;
						// With useRange 0, the passed target is stored without the SkillUseTarget
						// filter. A non-null target here still makes the upkeep follow it.
						_SetSkill[skillNum].SkillTarget = target;
						if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 생성
							if(_SetSkill[skillNum].skillOBJ.Count == 0){
								_SetSkill[skillNum].skillOBJ.Add(((GameObject)Instantiate(skillOBJs.skillOBJ[skillNum], transform.position, transform.rotation)));
								_SetSkill[skillNum].skillOBJ[0].tag = IS.SC.ThisTag;
								_SetSkill[skillNum].skillOBJ[0].transform.localScale = Vector3.one*_SetSkill[skillNum].effRange;
							}
							_SetSkill[skillNum].skillOBJ[0].transform.parent = transform;
							_SetSkill[skillNum].skillOBJ[0].transform.position = transform.position;
							_SetSkill[skillNum].skillOBJ[0].transform.rotation = transform.rotation;
							_SetSkill[skillNum].skillOBJ[0].SetActive(true);
							foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
								obj.Play();
							}
						}
						IS.ChangedPower(-_SetSkill[skillNum].usePower);
					}
				}
			}else{
				if(skillOBJs.skillOBJ[skillNum] != null){
					foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
						obj.Stop();
					}
					_SetSkill[skillNum].skillOBJ[0].SetActive(false);
				}
				_SetSkill[skillNum].reuseCheck = false;
				_SetSkill[skillNum].toggleCondition = true;
				_SetSkill[skillNum].coolTime = Time.time + _SetSkill[skillNum].coolTimeInterval;
			}
		}
	}

	/// <summary>
	/// Moves the effect onto SkillTarget each frame, or onto this ship when there is none, then
	/// applies the zero-power switch-off and the periodic drain. Nothing happens until the effect
	/// object exists, including cooldown recovery.
	/// </summary>
	public void A_SkillTargetShieldToggleUseControl(int skillNum){
		if(_SetSkill[skillNum].skillOBJ.Count != 0){
			if(!_SetSkill[skillNum].toggleCondition){
				if(_SetSkill[skillNum].SkillTarget != null){
					_SetSkill[skillNum].skillOBJ[0].transform.position = _SetSkill[skillNum].SkillTarget.transform.position;
					_SetSkill[skillNum].skillOBJ[0].transform.rotation = _SetSkill[skillNum].SkillTarget.transform.rotation;
				}else{
					_SetSkill[skillNum].skillOBJ[0].transform.position = transform.position;
					_SetSkill[skillNum].skillOBJ[0].transform.rotation = transform.rotation;
				}
				if(IS.SC.varPower <= 0){
					A_SkillSelect(skillNum, null, Vector3.zero);
				}else{
					if(_SetSkill[skillNum].usePowerTime < Time.time){
						_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
						IS.ChangedPower(-_SetSkill[skillNum].usePowerInterval);
					}
				}
			}else{
				if(!_SetSkill[skillNum].reuseCheck){
					if(_SetSkill[skillNum].coolTime < Time.time){
						_SetSkill[skillNum].reuseCheck = true;
					}
				}
			}
		}
	}
	/// <summary>
	/// Same flow as A_SkillTargetShieldToggle: a team-tagged object scaled to effRange is placed on
	/// the target, or on this ship when useRange is 0. -usePower is passed on activation, and the
	/// cooldown starts on turn-off.
	/// </summary>
	public void A_SkillRegeneratorToggle(int skillNum, InShip_Status target, Vector3 pos){
		if(_SetSkill[skillNum].reuseCheck){
			if(_SetSkill[skillNum].toggleCondition){
				if(_SetSkill[skillNum].powerCheck){
					// 무기 발사
					if(_SetSkill[skillNum].useRange != 0){
						target = SkillUseTarget(skillNum, target);
						if(target != null){
							bool checking = true;
							Vector3 targetVector = target.transform.position - this.transform.position;
							if(checking){ // 스킬 사거리 검사
								if(Mathf.Pow(_SetSkill[skillNum].useRange,2) < targetVector.sqrMagnitude){
									checking = false;
								}
							}
							if(checking){ // 스킬 각도 검사
								if(_SetSkill[skillNum].useAngle != 0){
									if((_SetSkill[skillNum].useAngle * 0.5f) < Vector3.Angle(_SetSkill[skillNum].skillUI.parent.forward, targetVector)){
										checking = false;
									}
								}
							}
							if(checking){
								_SetSkill[skillNum].toggleCondition = false;
								_SetSkill[skillNum].SkillTarget = target;
								if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 생성
									if(_SetSkill[skillNum].skillOBJ.Count == 0){
										_SetSkill[skillNum].skillOBJ.Add(((GameObject)Instantiate(skillOBJs.skillOBJ[skillNum], transform.position, transform.rotation)));
										_SetSkill[skillNum].skillOBJ[0].tag = IS.SC.ThisTag;
										_SetSkill[skillNum].skillOBJ[0].transform.localScale = Vector3.one*_SetSkill[skillNum].effRange;
									}
									_SetSkill[skillNum].skillOBJ[0].transform.parent = transform;
									_SetSkill[skillNum].skillOBJ[0].transform.position = target.transform.position;
									_SetSkill[skillNum].skillOBJ[0].transform.rotation = target.transform.rotation;
									_SetSkill[skillNum].skillOBJ[0].SetActive(true);
									foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
										obj.Play();
									}
								}
								IS.ChangedPower(-_SetSkill[skillNum].usePower);
							}
						}
					}else{
						// 스킬 사용
						_SetSkill[skillNum].toggleCondition = false;
						_SetSkill[skillNum].SkillTarget = target;
						if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 생성
							if(_SetSkill[skillNum].skillOBJ.Count == 0){
								_SetSkill[skillNum].skillOBJ.Add(((GameObject)Instantiate(skillOBJs.skillOBJ[skillNum], transform.position, transform.rotation)));
								_SetSkill[skillNum].skillOBJ[0].tag = IS.SC.ThisTag;
								_SetSkill[skillNum].skillOBJ[0].transform.localScale = Vector3.one*_SetSkill[skillNum].effRange;
							}
							_SetSkill[skillNum].skillOBJ[0].transform.parent = transform;
							_SetSkill[skillNum].skillOBJ[0].transform.position = transform.position;
							_SetSkill[skillNum].skillOBJ[0].transform.rotation = transform.rotation;
							_SetSkill[skillNum].skillOBJ[0].SetActive(true);
							foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
								obj.Play();
							}
						}
						IS.ChangedPower(-_SetSkill[skillNum].usePower);
					}
				}
			}else{
				if(skillOBJs.skillOBJ[skillNum] != null){
					foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
						obj.Stop();
					}
					_SetSkill[skillNum].skillOBJ[0].SetActive(false);
				}
				_SetSkill[skillNum].reuseCheck = false;
				_SetSkill[skillNum].toggleCondition = true;
				_SetSkill[skillNum].coolTime = Time.time + _SetSkill[skillNum].coolTimeInterval;
			}
		}
	}

	/// <summary>
	/// Same upkeep as A_SkillTargetShieldToggleUseControl: the object follows the target, the slot
	/// switches off at zero power, and the periodic drain applies, all only once the object exists.
	/// </summary>
	public void A_SkillRegeneratorToggleUseControl(int skillNum){
		if(_SetSkill[skillNum].skillOBJ.Count != 0){
			if(!_SetSkill[skillNum].toggleCondition){
				if(_SetSkill[skillNum].SkillTarget != null){
					_SetSkill[skillNum].skillOBJ[0].transform.position = _SetSkill[skillNum].SkillTarget.transform.position;
					_SetSkill[skillNum].skillOBJ[0].transform.rotation = _SetSkill[skillNum].SkillTarget.transform.rotation;
				}else{
					_SetSkill[skillNum].skillOBJ[0].transform.position = transform.position;
					_SetSkill[skillNum].skillOBJ[0].transform.rotation = transform.rotation;
				}
				if(IS.SC.varPower <= 0){
					A_SkillSelect(skillNum, null, Vector3.zero);
				}else{
					if(_SetSkill[skillNum].usePowerTime < Time.time){
						_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
						IS.ChangedPower(-_SetSkill[skillNum].usePowerInterval);
					}
				}
			}else{
				if(!_SetSkill[skillNum].reuseCheck){
					if(_SetSkill[skillNum].coolTime < Time.time){
						_SetSkill[skillNum].reuseCheck = true;
					}
				}
			}
		}
	}


	/// <summary>
	/// Locks onto a target. There is no useRange 0 path, so every activation goes through
	/// SkillUseTarget, the range test and the angle test. Activation places the effect on the
	/// target. Turning off re-enables the collider of SMC.mainTargetInfo.objInfo, which the upkeep
	/// disables every frame while the skill runs, and then starts the cooldown.
	/// </summary>
	public void A_SkillTractionToggle(int skillNum, InShip_Status target, Vector3 pos){
		if(_SetSkill[skillNum].reuseCheck){
			if(_SetSkill[skillNum].toggleCondition){
				if(_SetSkill[skillNum].powerCheck){
					target = SkillUseTarget(skillNum, target);
					if(target != null){
						bool checking = true;
						Vector3 targetVector = target.transform.position - this.transform.position;
						if(checking){ // 스킬 사거리 검사
							if(Mathf.Pow(_SetSkill[skillNum].useRange,2) < targetVector.sqrMagnitude){
								checking = false;
							}
						}
						if(checking){ // 스킬 각도 검사
							if(_SetSkill[skillNum].useAngle != 0){
								if((_SetSkill[skillNum].useAngle * 0.5f) < Vector3.Angle(_SetSkill[skillNum].skillUI.parent.forward, targetVector)){
									checking = false;
								}
							}
						}
						if(checking){
							_SetSkill[skillNum].toggleCondition = false;
							_SetSkill[skillNum].SkillTarget = target;
							if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 생성
								if(_SetSkill[skillNum].skillOBJ.Count == 0){
									_SetSkill[skillNum].skillOBJ.Add(((GameObject)Instantiate(skillOBJs.skillOBJ[skillNum], transform.position, transform.rotation)));
									_SetSkill[skillNum].skillOBJ[0].tag = IS.SC.ThisTag;
									_SetSkill[skillNum].skillOBJ[0].transform.localScale = Vector3.one*_SetSkill[skillNum].effRange;
								}
								_SetSkill[skillNum].skillOBJ[0].transform.parent = transform;
								_SetSkill[skillNum].skillOBJ[0].transform.position = target.transform.position;
								_SetSkill[skillNum].skillOBJ[0].transform.rotation = target.transform.rotation;
								_SetSkill[skillNum].skillOBJ[0].SetActive(true);
								foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
									obj.Play();
								}
							}
							IS.ChangedPower(-_SetSkill[skillNum].usePower);
						}
					}
				}
			}else{
				// SMC.mainTargetInfo.objInfo must have a Collider whenever a traction slot turns
				// off, because this line runs before anything else in the off branch.
				SMC.mainTargetInfo.objInfo.GetComponent<Collider>().enabled = true;
				if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 사용 종료
					foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
						obj.Stop();
					}
					_SetSkill[skillNum].skillOBJ[0].SetActive(false);
				}
				_SetSkill[skillNum].toggleCondition = true;
				_SetSkill[skillNum].reuseCheck = false;
				_SetSkill[skillNum].coolTime = Time.time + _SetSkill[skillNum].coolTimeInterval;
			}
		}
	}
	/// <summary>
	/// Cooldown recovery runs every frame, whatever the state. While running, the upkeep disables
	/// the collider and chooses SMC's main target: the held ship once it is farther than useRange *
	/// 0.2 plus both ships' max_Volume, otherwise this ship. For example, useRange 50 with volumes
	/// 3 and 4 gives 10 + 3 + 4 = 17, so the held ship is the main target only beyond 17 units.
	/// </summary>
	public void A_SkillTractionToggleUseControl(int skillNum){
		if(!_SetSkill[skillNum].reuseCheck){
			if(_SetSkill[skillNum].coolTime < Time.time){
				_SetSkill[skillNum].reuseCheck = true;
			}
		}
		if(!_SetSkill[skillNum].toggleCondition){
			SMC.mainTargetInfo.objInfo.GetComponent<Collider>().enabled = false;
			if(_SetSkill[skillNum].SkillTarget != null){
				if(_SetSkill[skillNum].SkillTarget.SC.varHull <= 0){
					A_SkillSelect(skillNum, null, Vector3.zero);
				}
			}
			if(IS.SC.varPower <= 0){
				A_SkillSelect(skillNum, null, Vector3.zero);
			}else{
				if(_SetSkill[skillNum].useRange*0.2f + IS.max_Volume + _SetSkill[skillNum].SkillTarget.max_Volume < Vector3.Distance(_SetSkill[skillNum].SkillTarget.transform.position, transform.position)){
					SMC.mainTargetInfo.TargetChange(_SetSkill[skillNum].SkillTarget.transform);
				}else{
					SMC.mainTargetInfo.TargetChange(transform);
				}
				if(_SetSkill[skillNum].usePowerTime < Time.time){
					_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
					IS.ChangedPower(-_SetSkill[skillNum].usePowerInterval);
				}
			}
		}else{
			// The off branch of A_SkillTractionToggle leaves SkillTarget set. The first idle frame
			// afterwards points the main target back at this ship and clears SkillTarget.
			if(_SetSkill[skillNum].SkillTarget != null){
				SMC.mainTargetInfo.TargetChange(transform);
				_SetSkill[skillNum].SkillTarget = null;
			}
		}
	}

	/// <summary>
	/// Activation calls IS.ChangedHull with -IS.SC.varHull and plays the explosion object. That
	/// object is created once and initialised with IS.LM.enemyListData for a "Player" ship, or
	/// IS.LM.allyListData otherwise, and it is stored in IS._InShip_EFFControl.statusEff[0]. If
	/// varHull ends at 0 or below, SkillUseControl switches the slot off on a later frame.
	/// </summary>
	public void A_SkillDestruct(int skillNum, InShip_Status target, Vector3 pos){
		// 폭발체 자폭
		if(_SetSkill[skillNum].reuseCheck){
			if(_SetSkill[skillNum].toggleCondition){
				if(_SetSkill[skillNum].powerCheck){
					_SetSkill[skillNum].toggleCondition = false; 
					if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 생성
						if(_SetSkill[skillNum].skillOBJ.Count == 0){
							_SetSkill[skillNum].skillOBJ.Add(Instantiate(skillOBJs.skillOBJ[skillNum], transform.position, transform.rotation) as GameObject);
							ExplosionControl _explosion = _SetSkill[skillNum].skillOBJ[0].GetComponent<ExplosionControl>();
							if(IS.SC.ThisTag == "Player"){
								_explosion.InitDestruct(IS.LM.enemyListData,_SetSkill[skillNum],IS);
							}else{
								_explosion.InitDestruct(IS.LM.allyListData,_SetSkill[skillNum],IS);
							}
							// Parenting to the ship's parent, not to the ship, means the explosion
							// does not move with the ship's transform.
							_SetSkill[skillNum].skillOBJ[0].transform.parent = IS.transform.parent;
							IS._InShip_EFFControl.statusEff[0] =  _SetSkill[skillNum].skillOBJ[0];
						}
						_SetSkill[skillNum].skillOBJ[0].SetActive(true);
					}
					
					IS.ChangedHull(-IS.SC.varHull);
					foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
						obj.Play();
					}
					IS.ChangedPower(-_SetSkill[skillNum].usePower);
					_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
				}
			}else{
				_SetSkill[skillNum].toggleCondition = true;
				_SetSkill[skillNum].reuseCheck = false;
				_SetSkill[skillNum].coolTime = Time.time + _SetSkill[skillNum].coolTimeInterval;
			}
		}
	}

	/// <summary>
	/// Cooldown recovery runs every frame. While running, zero power forces the slot off; otherwise
	/// the periodic drain applies.
	/// </summary>
	public void A_SkillDestructUseControl(int skillNum){
		if(!_SetSkill[skillNum].reuseCheck){
			if(_SetSkill[skillNum].coolTime < Time.time){
				_SetSkill[skillNum].reuseCheck = true;
			}
		}
		if(!_SetSkill[skillNum].toggleCondition){
			if(IS.SC.varPower <= 0){
				A_SkillSelect(skillNum, null, Vector3.zero);
			}else{
				if(_SetSkill[skillNum].usePowerTime < Time.time){
					_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
					IS.ChangedPower(-_SetSkill[skillNum].usePowerInterval);
				}
			}
		}
	}


	/// <summary>
	/// Writes effValue01, effValue02 and effValue03 into three SMC movement buff fields, and writes
	/// 0 to them on turn-off. These are plain assignments. A_SkillTurningToggle writes the same two
	/// smoothTurn fields, so the last writer wins, and turning either slot off resets both fields
	/// to 0.
	/// </summary>
	public void A_SkillOnwardToggle(int skillNum, InShip_Status target, Vector3 pos){
		if(_SetSkill[skillNum].reuseCheck){
			if(_SetSkill[skillNum].toggleCondition){
				if(_SetSkill[skillNum].powerCheck){
					_SetSkill[skillNum].toggleCondition = false; 
					if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 생성
						if(_SetSkill[skillNum].skillOBJ.Count == 0){
							_SetSkill[skillNum].skillOBJ.Add(Instantiate(skillOBJs.skillOBJ[skillNum], transform.position, transform.rotation) as GameObject);
							_SetSkill[skillNum].skillOBJ[0].transform.parent = IS.shipBody.transform;
						}
						_SetSkill[skillNum].skillOBJ[0].SetActive(true);
						foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
							obj.Play();
						}
					}
					SMC.smoothMove.skillSpeedBuff = _SetSkill[skillNum].effValue01;
					SMC.smoothTurn.skillSpeedBuff = _SetSkill[skillNum].effValue02;
					SMC.smoothTurn.skillAccelBuff = _SetSkill[skillNum].effValue03;
					_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
					IS.ChangedPower(-_SetSkill[skillNum].usePower);
				}
			}else{
				if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 사용 종료
					foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
						obj.Stop();
					}
					_SetSkill[skillNum].skillOBJ[0].SetActive(false);
				}
				_SetSkill[skillNum].toggleCondition = true;
				_SetSkill[skillNum].reuseCheck = false;
				SMC.smoothMove.skillSpeedBuff = 0;
				SMC.smoothTurn.skillSpeedBuff = 0;
				SMC.smoothTurn.skillAccelBuff = 0;
				_SetSkill[skillNum].coolTime = Time.time + _SetSkill[skillNum].coolTimeInterval;
			}
		}
	}

	/// <summary>
	/// Cooldown recovery every frame. While running: zero power forces the slot off; otherwise the
	/// periodic drain applies.
	/// </summary>
	public void A_SkillOnwardToggleUseControl(int skillNum){
		if(!_SetSkill[skillNum].reuseCheck){
			if(_SetSkill[skillNum].coolTime < Time.time){
				_SetSkill[skillNum].reuseCheck = true;
			}
		}
		if(!_SetSkill[skillNum].toggleCondition){
			if(IS.SC.varPower <= 0){
				A_SkillSelect(skillNum, null, Vector3.zero);
			}else{
				if(_SetSkill[skillNum].usePowerTime < Time.time){
					_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
					IS.ChangedPower(-_SetSkill[skillNum].usePowerInterval);
				}
				
				
			}
		}
	}
	
	/// <summary>
	/// Writes effValue01 and effValue02 into smoothTurn's speed and acceleration buffs. Unlike
	/// A_SkillOnwardToggle, it passes no usePower on activation; the only cost is the upkeep's
	/// periodic drain.
	/// </summary>
	public void A_SkillTurningToggle(int skillNum, InShip_Status target, Vector3 pos){
		if(_SetSkill[skillNum].reuseCheck){
			if(_SetSkill[skillNum].toggleCondition){
				if(_SetSkill[skillNum].powerCheck){
					_SetSkill[skillNum].toggleCondition = false; 
					if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 생성
						if(_SetSkill[skillNum].skillOBJ.Count == 0){
							_SetSkill[skillNum].skillOBJ.Add(Instantiate(skillOBJs.skillOBJ[skillNum], transform.position, transform.rotation) as GameObject);
							_SetSkill[skillNum].skillOBJ[0].transform.parent = IS.shipBody.transform;
						}
						_SetSkill[skillNum].skillOBJ[0].SetActive(true);
						foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
							obj.Play();
						}
					}
					SMC.smoothTurn.skillSpeedBuff = _SetSkill[skillNum].effValue01;
					SMC.smoothTurn.skillAccelBuff = _SetSkill[skillNum].effValue02;
					_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
				}
			}else{
				if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 사용 종료
					foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
						obj.Stop();
					}
					_SetSkill[skillNum].skillOBJ[0].SetActive(false);
				}
				_SetSkill[skillNum].toggleCondition = true;
				_SetSkill[skillNum].reuseCheck = false;
				SMC.smoothTurn.skillAccelBuff = 0;
				SMC.smoothTurn.skillSpeedBuff = 0;
				_SetSkill[skillNum].coolTime = Time.time + _SetSkill[skillNum].coolTimeInterval;
			}
		}
	}
	
	/// <summary>
	/// Cooldown recovery every frame. While running: zero power forces the slot off; otherwise the
	/// periodic drain applies.
	/// </summary>
	public void A_SkillTurningToggleUseControl(int skillNum){
		if(!_SetSkill[skillNum].reuseCheck){
			if(_SetSkill[skillNum].coolTime < Time.time){
				_SetSkill[skillNum].reuseCheck = true;
			}
		}
		if(!_SetSkill[skillNum].toggleCondition){
			if(IS.SC.varPower <= 0){
				A_SkillSelect(skillNum, null, Vector3.zero);
			}else{
				if(_SetSkill[skillNum].usePowerTime < Time.time){
					_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
					IS.ChangedPower(-_SetSkill[skillNum].usePowerInterval);
				}
			}
		}
	}
	
	/// <summary>
	/// Writes effValue01 into Weapon_Damage_Buff of every weapon in every slot's WeaponList, and
	/// writes 0 on turn-off. A_SkillSiegeModeBuffToggle writes the same field, so the last writer
	/// wins, and turning either skill off clears the value for both. No usePower is passed on
	/// activation.
	/// </summary>
	public void A_SkillDamageBuffToggle(int skillNum, InShip_Status target, Vector3 pos){
		if(_SetSkill[skillNum].reuseCheck){ // 스킬 준비상태인지 체크
			if(_SetSkill[skillNum].toggleCondition){ // 토글형 스킬 작동 상태인지 체크
				if(_SetSkill[skillNum].powerCheck){ // 전력이 충분한지 체크
					_SetSkill[skillNum].toggleCondition = false; // 토글상태 스킬부터
					
					// The loop runs once, at activation. A weapon added to a WeaponList later gets
					// the buff only after the skill is toggled again.
					for(int i =0 ; i < _SetSkill.Count ; i ++){ // 모든 스킬무기 무기 데미지 상향
						for(int j=0 ; j < _SetSkill[i].WeaponList.Count ; j++){
							_SetSkill[i].WeaponList[j].my_Weapon.Weapon_Damage_Buff = _SetSkill[skillNum].effValue01;
						}
					}
					_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval; // 토글 스킬 계산 시간 초기화
				}
			}else{
				for(int i =0 ; i < _SetSkill.Count ; i ++){ // 모든 스킬무기 무기 데미지 하향
					for(int j=0 ; j < _SetSkill[i].WeaponList.Count ; j++){
						_SetSkill[i].WeaponList[j].my_Weapon.Weapon_Damage_Buff = 0f;
					}
				}
				_SetSkill[skillNum].toggleCondition = true; 
				_SetSkill[skillNum].reuseCheck = false; 
				_SetSkill[skillNum].coolTime = Time.time + _SetSkill[skillNum].coolTimeInterval; // 재사용 대기시간 초기화
			}
		}
	}
	/// <summary>
	/// Cooldown recovery every frame. While running: zero power forces the slot off; otherwise the
	/// periodic drain applies.
	/// </summary>
	public void A_SkillDamageBuffToggleUseControl(int skillNum){
		if(!_SetSkill[skillNum].reuseCheck){ // 스킬 준비상태인지 체크
			if(_SetSkill[skillNum].coolTime < Time.time){ // 대기시간 확인
				_SetSkill[skillNum].reuseCheck = true; // 준비상태로 변환
			}
		}
		if(!_SetSkill[skillNum].toggleCondition){ // 토글형 스킬 작동 상태인지 체크
			if(IS.SC.varPower <= 0){ // 전력 체크
				A_SkillSelect(skillNum, null, Vector3.zero);
			}else{
				if(_SetSkill[skillNum].usePowerTime < Time.time){ // 토글형 스킬 전력 소모 계산 시기 체크	
					_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval; // 토글 스킬 계산 시간 초기화
					IS.ChangedPower(-_SetSkill[skillNum].usePowerInterval);
				}
			}
		}
	}
	
	/// <summary>
	/// One-shot launch, not a toggle, so all three flags must be set. The mine object is created
	/// once, at the origin, under the ship's parent, and receives this component and slot through
	/// InstMine. Each launch moves it to the ship, faces it toward pos and calls
	/// MineRandomInitialize with effSpeed. Both reuseCheck and toggleCondition become false, and
	/// durationTime marks when the launch phase ends.
	/// </summary>
	public void A_SkillMinePerfusion(int skillNum, InShip_Status target, Vector3 pos){
		if(_SetSkill[skillNum].reuseCheck && _SetSkill[skillNum].toggleCondition && _SetSkill[skillNum].powerCheck){
			if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 생성
				if(_SetSkill[skillNum].skillOBJ.Count == 0){
					_SetSkill[skillNum].skillOBJ.Add(Instantiate(skillOBJs.skillOBJ[skillNum], Vector3.zero, Quaternion.identity) as GameObject);
					_SetSkill[skillNum].skillOBJ[0].transform.parent = transform.parent;
					_InShip_MineOBJ = _SetSkill[skillNum].skillOBJ[0].GetComponent<InShip_MineOBJ>();
					_InShip_MineOBJ.InstMine(this, skillNum);
					
				}
				_SetSkill[skillNum].skillOBJ[0].transform.position = transform.position;
				// LookRotation faces the mine from the ship's position toward pos in three
				// dimensions, so a pos above or below the ship tilts it.
				_SetSkill[skillNum].skillOBJ[0].transform.rotation = Quaternion.LookRotation(pos-transform.position);
				_InShip_MineOBJ.MineRandomInitialize(_SetSkill[skillNum].effSpeed);
			} 
			_SetSkill[skillNum].durationTime = Time.time+_SetSkill[skillNum].durationTimeInterval;
			IS.ChangedPower(-_SetSkill[skillNum].usePower);
			_SetSkill[skillNum].reuseCheck = false;
			_SetSkill[skillNum].toggleCondition = false; 
		}
	}
	
	/// <summary>
	/// Follows the mine object's starter flag. While starter is true, the slot waits for
	/// durationTime and then sets coolTime and restores toggleCondition. While starter is false,
	/// the slot regains reuseCheck once coolTime passes. Nothing happens before the first launch
	/// has created the mine object.
	/// </summary>
	public void A_SkillMinePerfusionUseControl(int skillNum){
		if(skillOBJs.skillOBJ[skillNum] != null){
			if(_SetSkill[skillNum].skillOBJ.Count != 0){
				if(!_InShip_MineOBJ.starter){ // 스킬 종료 후 대기 시간 계산
					if(!_SetSkill[skillNum].reuseCheck){
						if(_SetSkill[skillNum].coolTime < Time.time){
							_SetSkill[skillNum].reuseCheck = true;
						}
					}
				}else{ // 스킬 사용 시간 계산
					if(_SetSkill[skillNum].durationTime < Time.time){
						_SetSkill[skillNum].coolTime = Time.time + _SetSkill[skillNum].coolTimeInterval;
						_SetSkill[skillNum].toggleCondition = true; 
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Selecting this skill does nothing. All of its work happens in the upkeep below.
	/// </summary>
	public void A_SkillContainerPerfusion(int skillNum, InShip_Status target, Vector3 pos){
	}
	/// <summary>
	/// On the first frame, registers the slot's container and calls InstContainer with this
	/// component and slot. The stored entry is the skillOBJs.skillOBJ element itself, not an
	/// instantiated copy, so the container works on whatever object that array holds.
	/// </summary>
	public void A_SkillContainerPerfusionUseControl(int skillNum){
		if(skillOBJs.skillOBJ[skillNum] != null){
			if(_SetSkill[skillNum].skillOBJ.Count == 0){
				_SetSkill[skillNum].skillOBJ.Add((GameObject)skillOBJs.skillOBJ[skillNum]);
				_InShip_Container = _SetSkill[skillNum].skillOBJ[0].GetComponent<InShip_Container>();
				_InShip_Container.InstContainer(this, skillNum);
			}
		}
	}
	
	/// <summary>
	/// Shows the effect and writes effValue01 into Bullet_to_Bullet_Speed_Buff of every weapon of
	/// every slot. Turning off hides the effect and writes 0. A_SkillSiegeModeBuffToggle writes the
	/// same field, so the two skills share one value. No usePower is passed on activation.
	/// </summary>
	public void A_SkillQuickFiringBuffToggle(int skillNum, InShip_Status target, Vector3 pos){
		if(_SetSkill[skillNum].reuseCheck){ // 스킬 준비상태인지 체크
			if(_SetSkill[skillNum].toggleCondition){ // 토글형 스킬 작동 상태인지 체크
				if(_SetSkill[skillNum].powerCheck){ // 전력이 충분한지 체크
					_SetSkill[skillNum].toggleCondition = false; // 토글상태 스킬부터
					if(_SetSkill[skillNum].skillOBJ.Count == 0  && skillOBJs.skillOBJ[skillNum] != null){ // 스킬 이펙트 생성
						_SetSkill[skillNum].skillOBJ.Add(Instantiate(skillOBJs.skillOBJ[skillNum], transform.position, transform.rotation) as GameObject);
						_SetSkill[skillNum].skillOBJ[0].transform.parent = IS.shipBody.transform;
					}
					if(_SetSkill[skillNum].skillOBJ[0] != null){
						_SetSkill[skillNum].skillOBJ[0].SetActive(true); // 스킬 이펙트 작동
						foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
							obj.Play();
						}
					}
					for(int i =0 ; i < _SetSkill.Count ; i ++){ // 모든 스킬무기 발사 속도 상승
						for(int j=0 ; j < _SetSkill[i].WeaponList.Count ; j++){
							_SetSkill[i].WeaponList[j].my_Weapon.Bullet_to_Bullet_Speed_Buff = _SetSkill[skillNum].effValue01;
						}
					}
					_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval; // 토글 스킬 계산 시간 초기화
				}
			}else{
				if(_SetSkill[skillNum].skillOBJ[0] != null){ // 스킬 이펙트 작동 정지
					foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
						obj.Stop();
					}
					_SetSkill[skillNum].skillOBJ[0].SetActive(false);
				}
				for(int i =0 ; i < _SetSkill.Count ; i ++){ // 모든 스킬무기 발사 속도 하향
					for(int j=0 ; j < _SetSkill[i].WeaponList.Count ; j++){
						_SetSkill[i].WeaponList[j].my_Weapon.Bullet_to_Bullet_Speed_Buff = 0f;
					}
				}
				_SetSkill[skillNum].toggleCondition = true; 
				_SetSkill[skillNum].reuseCheck = false; 
				_SetSkill[skillNum].coolTime = Time.time + _SetSkill[skillNum].coolTimeInterval; // 재사용 대기시간 초기화
			}
		}
	}
	/// <summary>
	/// Cooldown recovery every frame. While running: zero power forces the slot off; otherwise the
	/// periodic drain applies.
	/// </summary>
	public void A_SkillQuickFiringBuffToggleUseControl(int skillNum){
		if(!_SetSkill[skillNum].reuseCheck){ // 스킬 준비상태인지 체크
			if(_SetSkill[skillNum].coolTime < Time.time){ // 대기시간 확인
				_SetSkill[skillNum].reuseCheck = true; // 준비상태로 변환
			}
		}if(!_SetSkill[skillNum].toggleCondition){ // 토글형 스킬 작동 상태인지 체크
			if(IS.SC.varPower <= 0){ // 전력 체크
				A_SkillSelect(skillNum, null, Vector3.zero);
			}else{
				if(_SetSkill[skillNum].usePowerTime < Time.time){ // 토글형 스킬 전력 소모 계산 시기 체크	
					_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval; // 토글 스킬 계산 시간 초기화
					IS.ChangedPower(-_SetSkill[skillNum].usePowerInterval);
				}
			}
		}
	}
	
	/// <summary>
	/// Sets SMC.smoothMove.skillStop, and writes effValue02 as the fire-rate buff and effValue03 as
	/// the damage buff into every weapon. Turning off clears all three. The weapon fields are
	/// shared with A_SkillQuickFiringBuffToggle and A_SkillDamageBuffToggle, so turning any of
	/// these skills off zeroes the values the others set.
	/// </summary>
	public void A_SkillSiegeModeBuffToggle(int skillNum, InShip_Status target, Vector3 pos){
		if(_SetSkill[skillNum].reuseCheck){
			if(_SetSkill[skillNum].toggleCondition){
				if(_SetSkill[skillNum].powerCheck){
					_SetSkill[skillNum].toggleCondition = false; 
					if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 생성
						if(_SetSkill[skillNum].skillOBJ.Count == 0){
							_SetSkill[skillNum].skillOBJ.Add(Instantiate(skillOBJs.skillOBJ[skillNum], transform.position, transform.rotation) as GameObject);
							_SetSkill[skillNum].skillOBJ[0].transform.parent = IS.shipBody.transform;
						}
						_SetSkill[skillNum].skillOBJ[0].SetActive(true);
						foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
							obj.Play();
						}
					}
					SMC.smoothMove.skillStop = true;
					for(int i =0 ; i < _SetSkill.Count ; i ++){ // 모든 스킬무기 발사 속도 상승, 데미지 상승
						for(int j=0 ; j < _SetSkill[i].WeaponList.Count ; j++){
							_SetSkill[i].WeaponList[j].my_Weapon.Bullet_to_Bullet_Speed_Buff = _SetSkill[skillNum].effValue02;
							_SetSkill[i].WeaponList[j].my_Weapon.Weapon_Damage_Buff = _SetSkill[skillNum].effValue03;
						}
					}
					_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
				}
			}else{
				if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 사용 종료
					foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
						obj.Stop();
					}
					_SetSkill[skillNum].skillOBJ[0].SetActive(false);
				}
				for(int i =0 ; i < _SetSkill.Count ; i ++){ // 모든 스킬무기 발사 속도 하향, 데미지 하향
					for(int j=0 ; j < _SetSkill[i].WeaponList.Count ; j++){
						_SetSkill[i].WeaponList[j].my_Weapon.Bullet_to_Bullet_Speed_Buff = 0;
						_SetSkill[i].WeaponList[j].my_Weapon.Weapon_Damage_Buff = 0;
					}
				}
				_SetSkill[skillNum].toggleCondition = true;
				_SetSkill[skillNum].reuseCheck = false;
				SMC.smoothMove.skillStop = false;
				_SetSkill[skillNum].coolTime = Time.time + _SetSkill[skillNum].coolTimeInterval;
			}
		}
	}
	/// <summary>
	/// Cooldown recovery every frame. While running: zero power forces the slot off; otherwise the
	/// periodic drain applies.
	/// </summary>
	public void A_SkillSiegeModeBuffToggleUseControl(int skillNum){
		if(!_SetSkill[skillNum].reuseCheck){
			if(_SetSkill[skillNum].coolTime < Time.time){
				_SetSkill[skillNum].reuseCheck = true;
			}
		}
		if(!_SetSkill[skillNum].toggleCondition){
			if(IS.SC.varPower <= 0){
				A_SkillSelect(skillNum, null, Vector3.zero);
			}else{
				if(_SetSkill[skillNum].usePowerTime < Time.time){
					_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
					IS.ChangedPower(-_SetSkill[skillNum].usePowerInterval);
				}
			}
		}
	}

	/// <summary>
	/// Only shows the effect and starts the drain timer; the hull changes come from the upkeep. No
	/// usePower is passed on activation.
	/// </summary>
	public void A_SkillRepairHullToggle(int skillNum, InShip_Status target, Vector3 pos){
		if(_SetSkill[skillNum].reuseCheck){
			if(_SetSkill[skillNum].toggleCondition){
				if(_SetSkill[skillNum].powerCheck){
					_SetSkill[skillNum].toggleCondition = false;
					if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 생성
						if(_SetSkill[skillNum].skillOBJ.Count == 0){
							_SetSkill[skillNum].skillOBJ.Add(Instantiate(skillOBJs.skillOBJ[skillNum], transform.position, transform.rotation) as GameObject);
							_SetSkill[skillNum].skillOBJ[0].transform.parent = transform;
						}
						_SetSkill[skillNum].skillOBJ[0].SetActive(true);
						foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
							obj.Play();
						}
					}
					_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
				}
			}else{
				if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 사용 종료
					foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
						obj.Stop();
					}
					_SetSkill[skillNum].skillOBJ[0].SetActive(false);
				}
				_SetSkill[skillNum].toggleCondition = true;
				_SetSkill[skillNum].reuseCheck = false;
				_SetSkill[skillNum].coolTime = Time.time + _SetSkill[skillNum].coolTimeInterval;
			}
		}
	}
	public void A_SkillRepairHullToggleUseControl(int skillNum){
		if(!_SetSkill[skillNum].reuseCheck){
			if(_SetSkill[skillNum].coolTime < Time.time){
				_SetSkill[skillNum].reuseCheck = true;
			}
		}
		if(!_SetSkill[skillNum].toggleCondition){
			if(IS.SC.varPower <= 0){
				A_SkillSelect(skillNum, null, Vector3.zero);
			}else{
				if(_SetSkill[skillNum].usePowerTime < Time.time){
					_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
					IS.ChangedPower(-_SetSkill[skillNum].usePowerInterval);
				}
				// Calls IS.ChangedHull with effValue01 every effTimeInterval01 seconds while
				// running. effTime01 starts at 0 and is not reset on turn-off, so the first call
				// comes on the first upkeep frame. For example, effValue01 5 with
				// effTimeInterval01 2 adds 5 about every 2 seconds.
				if(_SetSkill[skillNum].effTime01 < Time.time){
					_SetSkill[skillNum].effTime01 = Time.time+_SetSkill[skillNum].effTimeInterval01;
					IS.ChangedHull(_SetSkill[skillNum].effValue01);
				}
			}
		}
	}

	/// <summary>
	/// Sets IS.SC.buffMaxHull to effValue01 while running and to 0 on turn-off. Like the other buff
	/// toggles, it passes no usePower on activation.
	/// </summary>
	public void A_SkillMaxHullBuffToggle(int skillNum, InShip_Status target, Vector3 pos){
		if(_SetSkill[skillNum].reuseCheck){
			if(_SetSkill[skillNum].toggleCondition){
				if(_SetSkill[skillNum].powerCheck){
					_SetSkill[skillNum].toggleCondition = false;
					if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 생성
						if(_SetSkill[skillNum].skillOBJ.Count == 0){
							_SetSkill[skillNum].skillOBJ.Add(Instantiate(skillOBJs.skillOBJ[skillNum], transform.position, transform.rotation) as GameObject);
							_SetSkill[skillNum].skillOBJ[0].transform.parent = transform;
						}
						_SetSkill[skillNum].skillOBJ[0].SetActive(true);
						foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
							obj.Play();
						}
					}
					IS.SC.buffMaxHull = _SetSkill[skillNum].effValue01;
					_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
				}
			}else{
				if(skillOBJs.skillOBJ[skillNum] != null){ // 스킬 오브젝트 사용 종료
					foreach(ParticleSystem obj in _SetSkill[skillNum].skillOBJ[0].GetComponentsInChildren<ParticleSystem>()) {
						obj.Stop();
					}
					_SetSkill[skillNum].skillOBJ[0].SetActive(false);
				}
				_SetSkill[skillNum].toggleCondition = true;
				_SetSkill[skillNum].reuseCheck = false;
				IS.SC.buffMaxHull = 0;
				_SetSkill[skillNum].coolTime = Time.time + _SetSkill[skillNum].coolTimeInterval;
			}
		}
	}
	/// <summary>
	/// Cooldown recovery every frame. While running: zero power forces the slot off; otherwise the
	/// periodic drain applies.
	/// </summary>
	public void A_SkillMaxHullBuffToggleUseControl(int skillNum){
		if(!_SetSkill[skillNum].reuseCheck){
			if(_SetSkill[skillNum].coolTime < Time.time){
				_SetSkill[skillNum].reuseCheck = true;
			}
		}
		if(!_SetSkill[skillNum].toggleCondition){
			if(IS.SC.varPower <= 0){
				A_SkillSelect(skillNum, null, Vector3.zero);
			}else{
				if(_SetSkill[skillNum].usePowerTime < Time.time){
					_SetSkill[skillNum].usePowerTime = Time.time+_SetSkill[skillNum].usePowerTimeInterval;
					IS.ChangedPower(-_SetSkill[skillNum].usePowerInterval);
				}
			}
		}
	}
}
