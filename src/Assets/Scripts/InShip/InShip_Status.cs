using UnityEngine;
using System.Collections.Generic;

// InShip Class
// 사용하는 Status의 정보를 정의해 주는 역할을 합니다.
public class InShip_Status : MonoBehaviour
{
    #region NECESSITY COMPONENT
    [ System.Serializable]
    public class StatusCategory
    {
        public string       ThisName;                          //게임 내 본인인지 구별하기 위해 사용됩니다.
        public string       ThisTag;                             //게임 내 본인인지 구별하기 위해 사용됩니다.
        public Vector3      ThisBound;                        //지형 생성에 필요하며 우주선을 생성할 때 strSetTerrain에서 크기를 계산하여 값을 넣어줍니다.
		public string       MoveAI_Num;                     //ShipMoveControl의 AIPatrolType 번호와 동일합니다.
		public bool         IsLast;                               //이벤트 최종보스인지 구별하는 변수입니다.
		public float        maxHull;                            //본선 최대 내구도입니다.
		public float        buffMaxHull;                      //최대 내구도의 추가 값입니다.
		public float        varHull;                               //본선의 현재 내구도입니다.
		public float        repairHull;                          //ChangedHull을 통해 우주선의 체력을 1초에 한 번씩 회복시킵니다. 사용안함.
		public float        researchRepairHull;              //본선 자동 회복 능력치입니다.
		public float        repairHullTime;                   //본선 회복 기능 체크를 위한 재사용시간입니다.
		public float        repairHullTimeInterval;        //본선 회복 기능 체크를 위한 재사용시간 주기입니다.
		public float        maxPower;                        //보조동력 최대 에너지 수치입니다.
		public float        upgradeMaxPower;              //최대 에너지의 추가 수치입니다.
        public float        varPower;                           //보조동력의 현재 에너지 수치입니다.
        public float        rechargePower;                    //충전의 기본치입니다.
        public float        rechargePowerConst;           //특정 상태일 경우의 제한치입니다.
        public float        rechargePowerBuff;              //리서치로 상승되는 수치입니다.
        public float        ShieldDamageResist;            //에너지 대 피해 비율입니다. 실딩에 의해 차감됩니다.
		public float		ui_MaxHull;                       //본선 최대 내구도의 추가 값들을 합친 값입니다.
		public float        ui_MaxPower;                    //에너지 최대 수치에 추가 수치들을 합친 값입니다.
		public int          varRewardGold;                  //우주선이 죽을 때 플레이어에게 보상될 정보를 받아옵니다.
        public int          varRewardParticle;            //우주선이 죽을 때 플레이어에게 보상될 정보를 받아옵니다.
        public int          varResultScore;                //우주선이 죽을 때 플레이어에게 보상될 정보를 받아옵니다.
        public float        moveSpeed;                    //본선의 기어 최대 속도입니다.
        public float        moveAccel;                     //본선의 가속력입니다.
        public float        rotMotility;                      //본선의 기동력입니다.
        public float        rotAccel;                          //본선의 회전가속력입니다.
        public float        rotSpeed;                        //본선의 회전속력입니다.
        public List<string> useSkills;                         //사용 가능한 모든 스킬의 번호입니다.
        public List<string> nonUseSkills;                    //사용 불가능한 모든 스킬의 번호입니다.
        public float        BreakResistRate;                //상태 이상 방어력입니다.
        public bool         IsBreakeResistType01;    //엔진 파괴 상태 여부입니다.
        public float        MaxBreakResistType01; //엔진 파괴 방어 최대 수치입니다.
        public float        VarBreakeResistType01; //엔진 파괴 방어 현재 수치입니다.
        public string       BreakeText01;                     //엔진 파괴 상태 텍스트입니다.
        public string       RepairText01;                      //엔진 회복 상태 텍스트입니다.
        public float        BreakRecoveryTime01;        //엔진 파괴 정지 확인을 위한 재사용시간입니다.
        public bool         IsBreakeResistType02;    //발전기 파괴 상태 여부입니다.
        public float        MaxBreakResistType02; //발전기 파괴 방어 최대 수치입니다.
        public float        VarBreakeResistType02; //발전기 파괴 방어 현재 수치입니다.
        public string       BreakeText02;                     //발전기 파괴 상태 텍스트입니다.
        public string       RepairText02;                      //발전기 회복 상태 텍스트입니다.
        public float        BreakRecoveryTime02;        //발전기 파괴 정지 확인을 위한 재사용시간입니다.
        public bool         IsBreakeResistType03;    //선체 파괴 상태 여부입니다.
        public float        MaxBreakResistType03; //선체 파괴 방어 최대 수치입니다.
        public float        VarBreakeResistType03; //선체 파괴 방어 현재 수치입니다.
        public string       BreakeText03;                     //선체 파괴 상태 텍스트입니다.
        public string       RepairText03;                      //선체 회복 상태 텍스트입니다.
        public float        BreakRecoveryTime03;       //선체 파괴 정지 확인을 위한 재사용시간입니다.
        public float        BreakRecoveryTimeInterval; //파괴상태 날 때  나는 시간입니다.
        public float        WarpBreakRecovery;	         //워프시 파괴 상태 변경되는 시간입니다.
        public float        AntiaircraftGunViewRange;	 //대공포 사정거리입니다.
        public float        AntiaircraftGunBulletSpeed; //대공포 총알 속도입니다.
        public float        AntiaircraftGunUseDamage;    //대공포 공격력입니다.
        public List<Transform> DroneContact = new List<Transform>();             //드론이 부르면 연결되어 드론과 제어됩니다. 남은 이유는 타격 체크 확인용입니다.
        public int          IdleSoundIndex;               //대기 소리입니다.
        public int          DieSoundIndex;                //파괴 소리입니다.
		public int          AntiaircraftGunOnSoundIndex; //대공포 생성 소리입니다.
		public List<int>    BreakSoundIndex = new List<int>();              //파괴 소리 상태입니다. 사용 안함. 
		public List<int>    SkillOnSoundIndex = new List<int>();           //스킬이 On 될 때 나는 소리입니다.
		public List<int>    SkillOffSoundIndex = new List<int>();            //스킬이 Off 될 때 나는 소리입니다.
		public bool[]       extraStatusType = new bool[5];                  //치수가 0 일 때 또는 0.2 이하 일 때 여부입니다.
		public List<float>  ChangedHullStack = new List<float>();             //본선 피해량입니다.
        public List<ChangedBreak> ChangedBreakStack = new List<ChangedBreak>(); //파괴 방어 변동값입니다.
        public BreakStatus BreakStatus01 = new BreakStatus();                //엔진 파괴 패널티 및 부화 효과입니다.
        public BreakStatus BreakStatus02 = new BreakStatus();                //발전기 파괴 패널티 및 부화 효과입니다.
        public BreakStatus BreakStatus03 = new BreakStatus();                //선체 파괴 패널티 및 부화 효과입니다.
        public List<ResearchStatus> ResearchDataList = new List<ResearchStatus>();//리서치 정보입니다.
        public ObjectStatus MissionOS;                     // 디버깅 용도입니다.

        public StatusCategory()
		{
			this.BreakeText01 = "INSHIP_EFFECT_TEXT_02";
			this.BreakeText02 = "INSHIP_EFFECT_TEXT_01";
			this.BreakeText03 = "INSHIP_EFFECT_TEXT_03";
			this.RepairText01 = "INSHIP_EFFECT_BREAK_TEXT_02";
			this.RepairText02 = "INSHIP_EFFECT_BREAK_TEXT_01";
			this.RepairText03 = "INSHIP_EFFECT_BREAK_TEXT_03";
		}

		public class ChangedBreak
		{
			public Color   StautsColor;
			public string  BreakText;

			public ChangedBreak()
			{
				this.StautsColor = Color.white;
				this.BreakText = null;
			}

			public ChangedBreak(Color StautsColor, string BreakText)
			{
				this.StautsColor = StautsColor;
				this.BreakText   = BreakText;
			}
		}
	} // InShip_Status의 변수선언을 모두 처리합니다.
    public StatusCategory SC = new StatusCategory();  // 까일 수 있는 우주선의 기본 정보.

    public class BreakStatus
    {
        public int Index;
        public string BreakOnName;
        public string BreakOffName;
		public EffConditionData EffConditionDatas01;
		public EffConditionData EffConditionDatas02;
		public float   EffTime;
		public float   EffTimeInterval;

		public BreakStatus(int Index, string BreakOnName, string BreakOffName)
		{
			this.Index         = Index;
			this.BreakOnName   = BreakOnName;
			this.BreakOffName  = BreakOffName;
			this.EffConditionDatas01 = new EffConditionData();
			this.EffConditionDatas02 = new EffConditionData();
		}

		public BreakStatus()
		{
			this.Index         = 0;
			this.BreakOnName   = null;
			this.BreakOffName  = null;
			this.EffConditionDatas01 = new EffConditionData();
			this.EffConditionDatas02 = new EffConditionData();
		}

		public class EffConditionData
		{
			public string  EffCondition;
			public float   EffValue;
			public float   EffValueTime;
			public float   EffValueTimeInterval;

			public EffConditionData(string EffCondition, float EffValue, float EffValueTime, float EffValueTimeInterval)
			{
				this.EffCondition         = EffCondition;
				this.EffValue             = EffValue;
				this.EffValueTime         = EffValueTime;
				this.EffValueTimeInterval = EffValueTimeInterval;
			}

			public EffConditionData()
			{
				this.EffCondition         = null;
				this.EffValue             = 0;
				this.EffValueTime         = 0;
				this.EffValueTimeInterval = 0;
			}
		}
	} // 엔진 전력 선체 파괴에 따른 설정입니다.

    public struct ResearchStatus
    {
        public string           ResearchIndex;
        public List<int>        Effect;
        public float            LocalTime;
        public float            LocalTimeInterval;
        public float            ConstValue;
        public float            SaveValue;

        public ResearchStatus(string ResearchIndex, List<int> Effect)
        {
            this.ResearchIndex        = ResearchIndex;
            this.Effect               = Effect;
            this.LocalTime            = Time.time;
            this.LocalTimeInterval    = 1.0f;
            this.ConstValue           = 0.0f;
            this.SaveValue            = 0.0f;
        }
    } // 리서치에 따른 설정 입니다.
    #endregion

    // InShip_Status가 가진 기본 컴포넌트들

    #region CONNECTION & THE BUILT-IN COMPONENT
    ///--- Control Components ---///
    public InShip_LoadDB      LDB;           // 데이터베이스 정보입니다.
    public InShip_LevelManager LM;            // 레벨 매니저 정보입니다.
    public InShip_SoundManager SM;            // 게임 중 사용할 사운드를 정의한 정보입니다.
    public ShipMoveControl    SMC;           // 본선의 움직임을 관리합니다.
    public InShip_Skill       _InShip_Skill; // 본선을 제작할 때 사용된 스킬의 기능을 정의해 줍니다.
    public InShip_EFFControl  _InShip_EFFControl; // 본선에 이펙트가 필요할 경우 작동합니다.
	public bool IsControl;                          // 본선이 움직이는데 필요한 요소입니다.
	public bool IsAutoMove; //현재 본선이 자동인 여브를 확인합니다.
	public bool IsAutoSkill; //본선의 평소 스킬 사용 사용 여부입니다.
	#endregion

	#region RESOURCE AREA
	public GameObject shipBody;                     // 우주선의 실제 본체 정보입니다.
	public GameObject shipMobilityBody;             // 우주선의 본체를 기준으로 위치때문에 움직임이 필요하면 사용됩니다.
	public string     shipCode;                     // 우주선의 코드 번호입니다.
	public bool       init;                             // 우주선의 데이터 연결 여부입니다.
	public float      max_Volume;                  // 그림자 용도로 사용됩니다.
	private bool      idleSound;                     // 사운드의 On, Off 상태를 확인합니다.
	private float     repairTimer;                //      본선의 회복 체크 타이머입니다.
	private float     rechargeTimer;             // 본선의 충전 체크 타이머입니다.
	#endregion

	#region 1. PUBLIC CONTROL FUNCTIONS
    public void ResearchStatusControl()
    {
        for (int i = 0; i < SC.ResearchDataList.Count; i++)
        {
            ResearchStatus tempRS = SC.ResearchDataList[i];
            switch (tempRS.ResearchIndex)
            {
                case "1020102":  //나노부스터 리서치
                    if (SMC != null)
                    {
                        SMC.smoothMove.researchAccelBuff = tempRS.Effect[0];
                    }
                    break;
				
                case "1020204":        //에너지 변화 장치
                    if (tempRS.ConstValue == 0.0f)
                    {
                        tempRS.LocalTimeInterval = 5.0f;
                        tempRS.LocalTime = Time.time + tempRS.LocalTimeInterval;
                        tempRS.ConstValue = SC.varHull;
                        SMC.smoothMove.researchSpeedBuff = 1.0f;
                    }
                    if (tempRS.ConstValue <= SC.varHull)
                    {
                        if (tempRS.LocalTime < Time.time)
                        {
                            tempRS.LocalTimeInterval = 5.0f;
                            tempRS.LocalTime = Time.time + tempRS.LocalTimeInterval;
                            SMC.smoothMove.researchSpeedBuff = tempRS.Effect[0];
                        }
                        tempRS.ConstValue = SC.varHull;
                    }
                    else
                    {
                        tempRS.LocalTimeInterval = 5.0f;
                        tempRS.LocalTime = Time.time + tempRS.LocalTimeInterval;
                        tempRS.ConstValue = SC.varHull;
                        SMC.smoothMove.researchSpeedBuff = 1.0f;
                    }
                    SC.ResearchDataList[i] = tempRS;
                    break;

				case "1020401": //전력 공급 장치
					if (tempRS.ConstValue > SC.varHull)
					{
						ChangedPower((tempRS.ConstValue - SC.varHull) * tempRS.Effect[0]);
					}
					tempRS.ConstValue = SC.varHull;
					SC.ResearchDataList[i] = tempRS;
					break;
				case "1020404":         // 충전 변환 장치
                    bool reuseCheck = true;
                    for (int j = 0; j < _InShip_Skill._SetSkill.Count; j++)
                    {
                        if (!_InShip_Skill._SetSkill[j].toggleCondition)
                        {
                            reuseCheck = false;
                            break;
                        }
                    }
                    if(reuseCheck)
                    {
                        if (tempRS.ConstValue != tempRS.Effect[0])
                        {
                            tempRS.ConstValue = tempRS.Effect[0];
                            SC.rechargePowerBuff = tempRS.ConstValue;
                        }
                    }                       
                    else
                    {
                        tempRS.ConstValue = 0;
                        SC.rechargePowerBuff = tempRS.ConstValue;
                    }
                    SC.ResearchDataList[i] = tempRS;
                    break;
                case "1020504":        //자동 수리 장치
                    if (tempRS.ConstValue == 0.0f)
                    {
                        tempRS.LocalTimeInterval = 30.0f;
                        tempRS.LocalTime = Time.time + tempRS.LocalTimeInterval;
                        tempRS.ConstValue = SC.varHull;
                    }
                    if (tempRS.ConstValue <= SC.varHull)
                    {
                        if (tempRS.LocalTime < Time.time)
                        {
                            tempRS.LocalTimeInterval = 1.0f;
                            tempRS.LocalTime = Time.time + tempRS.LocalTimeInterval;
                            ChangedHull(tempRS.Effect[0]);
                        }
                        tempRS.ConstValue = SC.varHull;
                    }
                    else
                    {
                        tempRS.LocalTimeInterval = 30.0f;
                        tempRS.LocalTime = Time.time + tempRS.LocalTimeInterval;
                        tempRS.ConstValue = SC.varHull;
                    }
                    SC.ResearchDataList[i] = tempRS;
                    break;
                case "1020603":  //엔진 방어력 증대 장치
                    if (SC.IsBreakeResistType01 || SC.IsBreakeResistType02 || SC.IsBreakeResistType03)
                    {
                        if (tempRS.LocalTime < Time.time)
                        {
                            tempRS.LocalTime = Time.time + tempRS.LocalTimeInterval;
                            SC.ResearchDataList[i] = tempRS;
                            if (Random.Range(0, 100) < tempRS.Effect[0])
                            {
                                SC.IsBreakeResistType01 = SC.IsBreakeResistType02 = SC.IsBreakeResistType03 = false;
                                SC.VarBreakeResistType01 = SC.VarBreakeResistType02 = SC.VarBreakeResistType03 = 0;
                            }
                        }
                    }
                    break;
				case "1020804":    //  격실 자동 수리 장치
					break;
				case "1020903": //발전기 방어력 증대 장치
                    if (SC.IsBreakeResistType01 || SC.IsBreakeResistType02 || SC.IsBreakeResistType03)
                    {
                        if (tempRS.LocalTime < Time.time)
                        {
                            tempRS.LocalTime = Time.time + tempRS.LocalTimeInterval;
                            SC.ResearchDataList[i] = tempRS;
                            if (Random.Range(0, 100) < tempRS.Effect[0])
                            {
                                SC.VarBreakeResistType01 = SC.VarBreakeResistType02 = SC.VarBreakeResistType03 = 0;
                                SC.IsBreakeResistType01 = SC.IsBreakeResistType02 = SC.IsBreakeResistType03 = false;
                            }
                        }
                    }
                    break;
                case "1021002": //선체 방어력 증대 장치
					break;
                case "1021101":
					if (SMC != null)
					{
						SMC.smoothMove.researchAccelBuff = tempRS.Effect[0];
					}
					break;
			}
        }
    } // 리서치에 따른 기능 이미 있으면 연장


    // 리서치를 캐릭터 능력에 맞추어 기능을 더 해 줍니다.
    public void InitResearch(List<ResearchInfo> ShipResearch)
    {
        for(int i = 0; i < ShipResearch.Count; i++)
        {
            if (ShipResearch[i].ResearchCompleteCheck)
            {
                SC.ResearchDataList.Add(new ResearchStatus(ShipResearch[i].ResearchIndex, ShipResearch[i].Effect));
            }
        }
    } // 리서치에 따른 기능 처음 한 번만


    // 우주선을 만드는데 필요한 정보를 설정합니다.
    public void StatusRenewal(ShipInfomation Info)
    {
		SC.IsLast = Info.ShipInjury;                      //이벤트 최종보스인지 구별하는 변수입니다.
		SC.maxHull = Info.ShipMaxHealth;     //본선 최대 내구도입니다.
		SC.varHull = Info.ShipCurrentHealth;  //본선의 현재 내구도입니다.
		SC.repairHull = Info.ShipHealthRecovery;  //ChangedHull을 통해 우주선의 체력을 1초에 한 번씩 회복시킵니다. 사용안함.
		SC.varPower = Info.ShipEnergy;        //보조동력의 현재 에너지 수치입니다.
		SC.maxPower = Info.ShipEnergy;        //보조동력 최대 에너지 수치입니다.
		SC.rechargePower = Info.ShipEnergyRecovery;   //충전의 기본치입니다.
		SC.ShieldDamageResist = Info.ShipDestroyEnergyResist; //에너지 대 피해 비율입니다. 실딩에 의해 차감됩니다.
        SC.moveSpeed = Info.ShipSpeed;        //본선의 기어 최대 속도입니다.
        SC.moveAccel = Info.ShipAccel;        //본선의 가속력입니다.
        SC.rotMotility = Info.ShipRotateAngle;      //본선의 기동력입니다.
        SC.rotAccel = Info.ShipRotateAccel;        //본선의 회전가속력입니다.
        SC.rotSpeed = Info.ShipMaxRotateAccel;          //본선의 회전속력입니다.
        SC.MaxBreakResistType01 = Info.EngineMaxStatus;  //엔진 파괴 방어 최대 수치입니다.
        SC.VarBreakeResistType01 = Info.EngineStatus;  //엔진 파괴 방어 현재 수치입니다.
        SC.MaxBreakResistType02 = Info.GeneratorMaxStatus;    //발전기 파괴 방어 최대 수치입니다.
        SC.VarBreakeResistType02 = Info.GeneratorStatus;    //발전기 파괴 방어 현재 수치입니다.
        SC.MaxBreakResistType03 = Info.CrackMaxStatus;    //선체 파괴 방어 최대 수치입니다.
        SC.VarBreakeResistType03 = Info.CrackStatus;    //선체 파괴 방어 현재 수치입니다.
        SC.BreakResistRate = Info.ShipBreakResist;     //상태 이상 방어력입니다.
        SC.BreakRecoveryTimeInterval = Info.BreakRecoveryTime; //파괴상태 날 때  나는 시간입니다.
		SC.WarpBreakRecovery = Info.WarpBreakRecovery;   //워프시 파괴 상태 변경되는 시간입니다.

		SMC.InitSmoothControlStatus();

		InitResearch(Info.ShipResearch);

        for (int Sindex = 0; Sindex < _InShip_Skill._SetSkill.Count; Sindex++)
		{
			SkillMainInfo skillMainInfo = Info.ShipSkill[Sindex].SkillMainInfo;
			_InShip_Skill._SetSkill[Sindex].indexCode           = skillMainInfo.indexCode;
			_InShip_Skill._SetSkill[Sindex].conjunctCondition   = skillMainInfo.conjunctCondition;
			_InShip_Skill._SetSkill[Sindex].reuseCheck          = skillMainInfo.reuseCheck;
			_InShip_Skill._SetSkill[Sindex].ResearchType        = skillMainInfo.ResearchType;
			if (XmlSaveLoad.Status_Data != null && XmlSaveLoad.Status_Data.GameLanguage == "Kor")
			{
				if (skillMainInfo.skillUseName == null)
				{
					skillMainInfo.skillUseName = skillMainInfo.skillName;
				}
				string   skillUseName      = skillMainInfo.skillUseName;
				var      skillUseNameToUse = new System.Text.StringBuilder();

				for (int i = 0; i < skillUseName.Length; ++i)
				{
					if (skillUseName[i] == '$')
					{
						skillUseNameToUse.Append('\n');
					}
					else
					{
						skillUseNameToUse.Append(skillUseName[i]);
					}
				}
				_InShip_Skill._SetSkill[Sindex].skillUseName = skillUseNameToUse.ToString();
				_InShip_Skill._SetSkill[Sindex].skillName = skillMainInfo.skillName;
				_InShip_Skill._SetSkill[Sindex].skillDescription = skillMainInfo.skillDescription;
			}
			else
			{
				if (skillMainInfo.skillUseName_Eng == null)
				{
					skillMainInfo.skillUseName_Eng = skillMainInfo.skillName_Eng;
				}
				string skillUseName = skillMainInfo.skillUseName_Eng;
				var skillUseNameToUse = new System.Text.StringBuilder();

				for (int i = 0; i < skillUseName.Length; ++i)
				{
					if (skillUseName[i] == '$')
					{
						skillUseNameToUse.Append('\n');
					}
					else
					{
						skillUseNameToUse.Append(skillUseName[i]);
					}
				}
				_InShip_Skill._SetSkill[Sindex].skillUseName = skillUseNameToUse.ToString();
				_InShip_Skill._SetSkill[Sindex].skillName = skillMainInfo.skillName_Eng;
				_InShip_Skill._SetSkill[Sindex].skillDescription = skillMainInfo.skillDescription_Eng;
			}
			_InShip_Skill._SetSkill[Sindex].weaponType          = skillMainInfo.weaponType;
			_InShip_Skill._SetSkill[Sindex].colorType           = skillMainInfo.colorType;
			_InShip_Skill._SetSkill[Sindex].OnEffectText        = skillMainInfo.OnEffectText;
			_InShip_Skill._SetSkill[Sindex].OffEffectText       = skillMainInfo.OffEffectText;
			_InShip_Skill._SetSkill[Sindex].toggleType          = skillMainInfo.toggleType;
			_InShip_Skill._SetSkill[Sindex].toggleCondition     = skillMainInfo.toggleCondition;
			_InShip_Skill._SetSkill[Sindex].chargeType          = skillMainInfo.chargeType;
			_InShip_Skill._SetSkill[Sindex].coolTime            = skillMainInfo.coolTime;
			_InShip_Skill._SetSkill[Sindex].coolTimeInterval    = skillMainInfo.coolTimeInterval;
			_InShip_Skill._SetSkill[Sindex].powerCheck          = skillMainInfo.powerCheck;
			_InShip_Skill._SetSkill[Sindex].usePower            = skillMainInfo.usePower;
			_InShip_Skill._SetSkill[Sindex].usePowerInterval    = skillMainInfo.usePowerInterval;
			_InShip_Skill._SetSkill[Sindex].usePowerTime        = skillMainInfo.usePowerTime;
			_InShip_Skill._SetSkill[Sindex].usePowerTimeInterval= skillMainInfo.usePowerTimeInterval;
			_InShip_Skill._SetSkill[Sindex].useRange            = skillMainInfo.useRange;
			_InShip_Skill._SetSkill[Sindex].useAngle            = skillMainInfo.useAngle;
			_InShip_Skill._SetSkill[Sindex].effRange            = skillMainInfo.effRange;
			_InShip_Skill._SetSkill[Sindex].waitTime            = skillMainInfo.waitTime;
			_InShip_Skill._SetSkill[Sindex].waitTimeInterval    = skillMainInfo.waitTimeInterval;
			_InShip_Skill._SetSkill[Sindex].effSpeed            = skillMainInfo.effSpeed;
			_InShip_Skill._SetSkill[Sindex].useTarget           = skillMainInfo.useTarget;
			_InShip_Skill._SetSkill[Sindex].effTarget           = skillMainInfo.effTarget;
			_InShip_Skill._SetSkill[Sindex].channalCheck        = skillMainInfo.channalCheck;
			_InShip_Skill._SetSkill[Sindex].channalTime         = skillMainInfo.channalTime;
			_InShip_Skill._SetSkill[Sindex].channalTimeInterval = skillMainInfo.channalTimeInterval;
			_InShip_Skill._SetSkill[Sindex].channalTimeRate     = skillMainInfo.channalTimeRate;
			_InShip_Skill._SetSkill[Sindex].durationTime        = skillMainInfo.durationTime;
			_InShip_Skill._SetSkill[Sindex].durationTimeInterval= skillMainInfo.durationTimeInterval;
			_InShip_Skill._SetSkill[Sindex].effType01           = skillMainInfo.effType01;
			_InShip_Skill._SetSkill[Sindex].effValue01          = skillMainInfo.effValue01;
			_InShip_Skill._SetSkill[Sindex].effTime01           = skillMainInfo.effTime01;
			_InShip_Skill._SetSkill[Sindex].effTimeInterval01   = skillMainInfo.effTimeInterval01;
			_InShip_Skill._SetSkill[Sindex].effType02           = skillMainInfo.effType02;
			_InShip_Skill._SetSkill[Sindex].effValue02          = skillMainInfo.effValue02;
			_InShip_Skill._SetSkill[Sindex].effTime02           = skillMainInfo.effTime02;
			_InShip_Skill._SetSkill[Sindex].effTimeInterval02   = skillMainInfo.effTimeInterval02;
			_InShip_Skill._SetSkill[Sindex].effType03           = skillMainInfo.effType03;
			_InShip_Skill._SetSkill[Sindex].effValue03          = skillMainInfo.effValue03;
			_InShip_Skill._SetSkill[Sindex].effTime03           = skillMainInfo.effTime03;
			_InShip_Skill._SetSkill[Sindex].effTimeInterval03   = skillMainInfo.effTimeInterval03;
			_InShip_Skill._SetSkill[Sindex].ObjectIndex         = skillMainInfo.ObjectIndex;
			_InShip_Skill._SetSkill[Sindex].ObjectMaxCount      = skillMainInfo.ObjectMaxCount;
			_InShip_Skill._SetSkill[Sindex].ObjectChargeTimeInterval = skillMainInfo.ObjectChargeTimeInterval;

			#region 무기 설치
			if (_InShip_Skill._SetSkill[Sindex].weaponType != null && _InShip_Skill._SetSkill[Sindex].weaponType != string.Empty && _InShip_Skill._SetSkill[Sindex].weaponType != "0")
			{
				SkillWeaponInfo skillWeaponInfo = Info.ShipSkill[Sindex].SkillWeaponInfo;

				for (int j = 0; j < _InShip_Skill._SetSkill[Sindex].WeaponList.Count; j++)
				{
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.Weapon_Index                = skillWeaponInfo.Weapon_Index;
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.Weapon_Aimtime              = skillWeaponInfo.Weapon_Aimtime;
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.Bullet_to_Bullet_Speed      = skillWeaponInfo.Bullet_to_Bullet_Speed;
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.Weapon_Time                 = skillWeaponInfo.Weapon_Time;
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.Weapon_Damage               = skillWeaponInfo.Weapon_Damage;
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.Weapon_IncreaseDamgeFactor  = skillWeaponInfo.Weapon_IncreaseDamgeFactor;
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.Weapon_View_Distance        = skillWeaponInfo.Weapon_View_Distance;
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.Weapon_HAngle               = skillWeaponInfo.Weapon_HAngle;
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.Weapon_Angle_Speed          = skillWeaponInfo.Weapon_Angle_Speed;
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.Bullet_Speed                = skillWeaponInfo.Bullet_Speed;
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.Guide_Time                  = skillWeaponInfo.Guide_Time;
					skillWeaponInfo.Destroy_Time    = skillWeaponInfo.Weapon_View_Distance / skillWeaponInfo.Bullet_Speed;
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.Destroy_Time                = skillWeaponInfo.Destroy_Time;
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.DestroyPower                = skillWeaponInfo.DestroyPower;
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.BreakeType01                = skillWeaponInfo.BreakeType01;
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.BreakeType02                = skillWeaponInfo.BreakeType02;
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.BreakeType03                = skillWeaponInfo.BreakeType03;
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.FireOnSoundIndex            = skillWeaponInfo.FireOnSoundIndex;
					
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.HitNormalSoundIndex         = skillWeaponInfo.HitNormalSoundIndex;
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.HitCrackSoundIndex          = skillWeaponInfo.HitCrackSoundIndex;
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.HitShieldSoundIndex         = skillWeaponInfo.HitShieldSoundIndex;
					_InShip_Skill._SetSkill[Sindex].WeaponList[j].my_Weapon.MissileIdleSoundIndex       = skillWeaponInfo.MissileIdleSoundIndex;
				}
			}
			#endregion

			#region 고정 오브젝트
			if (_InShip_Skill._SetSkill[Sindex].ObjectIndex != null && _InShip_Skill._SetSkill[Sindex].ObjectIndex != "0")
			{
				if (Info.ShipSkill[Sindex] .SkillObjInfo.Index != null && Info.ShipSkill[Sindex].SkillObjInfo.Index != "0")
				{
					_InShip_Skill._SetSkill[Sindex].ObjectStatus.Index          = Info.ShipSkill[Sindex].SkillObjInfo.Index;
					_InShip_Skill._SetSkill[Sindex].ObjectStatus.NameKor        = Info.ShipSkill[Sindex].SkillObjInfo.NameKor;
					_InShip_Skill._SetSkill[Sindex].ObjectStatus.LifeTime       = Info.ShipSkill[Sindex].SkillObjInfo.LifeTime;
					_InShip_Skill._SetSkill[Sindex].ObjectStatus.Speed          = Info.ShipSkill[Sindex].SkillObjInfo.Speed;
					_InShip_Skill._SetSkill[Sindex].ObjectStatus.Height         = Info.ShipSkill[Sindex].SkillObjInfo.Height;
					_InShip_Skill._SetSkill[Sindex].ObjectStatus.MinHeight      = Info.ShipSkill[Sindex].SkillObjInfo.MinHeight;
					_InShip_Skill._SetSkill[Sindex].ObjectStatus.MaxHeight      = Info.ShipSkill[Sindex].SkillObjInfo.MaxHeight;
					_InShip_Skill._SetSkill[Sindex].ObjectStatus.AimTime        = Info.ShipSkill[Sindex].SkillObjInfo.AimTime;
					_InShip_Skill._SetSkill[Sindex].ObjectStatus.WeaponTime     = Info.ShipSkill[Sindex].SkillObjInfo.WeaponTime;
					_InShip_Skill._SetSkill[Sindex].ObjectStatus.UseDamage      = Info.ShipSkill[Sindex].SkillObjInfo.UseDamage;
					_InShip_Skill._SetSkill[Sindex].ObjectStatus.ViewRange      = Info.ShipSkill[Sindex].SkillObjInfo.ViewRange;
					_InShip_Skill._SetSkill[Sindex].ObjectStatus.MaxAngle       = Info.ShipSkill[Sindex].SkillObjInfo.MaxAngle;
					_InShip_Skill._SetSkill[Sindex].ObjectStatus.BulletSpeed    = Info.ShipSkill[Sindex].SkillObjInfo.BulletSpeed;
					_InShip_Skill._SetSkill[Sindex].ObjectStatus.BreakeType01   = Info.ShipSkill[Sindex].SkillObjInfo.BreakeType01;
					_InShip_Skill._SetSkill[Sindex].ObjectStatus.BreakeType02   = Info.ShipSkill[Sindex].SkillObjInfo.BreakeType02;
					_InShip_Skill._SetSkill[Sindex].ObjectStatus.BreakeType03   = Info.ShipSkill[Sindex].SkillObjInfo.BreakeType03;
				}
			}
			#endregion
		}
    } // 우주선을 만들 때 정보가 필요한 정보를 줍니다.
	#endregion

	#region 2. INHERITANCE
	void Start() { }
	#endregion

	#region 3. DEPENDENCY INJECTION
	public void InitStatus(InShip_LoadDB LDB, InShip_LevelManager LM, bool IsControl)
    {

		if (LM != null)
		{
			this.init = true;
			this.transform.tag  = "TouchCheck";
            SC.ThisName         = this.transform.name;
            SC.ThisTag          = shipBody.tag;
			this.shipMobilityBody = shipBody.transform.parent.gameObject;
			this.IsControl      = IsControl;
			this.LM             = LM;
			this.LDB            = LDB;
			this.SM				= LM._SoundOBJ;

			this.SMC				=       this.transform.GetComponent<ShipMoveControl>();
			if (this.SMC != null)
			{
				this.SMC.LM			= LM;
				this.SMC.IS			= this;
				this.SMC.InitStatus();
			}

			this._InShip_Skill	=   this.transform.GetComponent<InShip_Skill>();
			if (this._InShip_Skill != null)
			{
				this._InShip_Skill.LDB			= LDB;
				this._InShip_Skill.IS			= this;
				this._InShip_Skill.SM			= this.SM;
				this._InShip_Skill.SMC			= this.SMC;
			}

			this._InShip_EFFControl=this.transform.GetComponent<InShip_EFFControl>();
			if (this._InShip_EFFControl != null)
			{
				this._InShip_EFFControl.IS		= this;
				this._InShip_EFFControl.SM		= this.SM;
				this._InShip_EFFControl.SMC		= this.SMC;
				this._InShip_EFFControl.updateSequence = 0;
			}
		}

    } // 우주선을 만들 때 자신이 사용할 정보를 구별해 줍니다.
	#endregion

	public void VolumeInitStatus(int checkType)
	{
		Vector3 scale = shipBody.transform.localScale;
		Vector3 shipCenter = Vector3.zero;

		Vector3 max_Pos = Vector3.zero;
		Vector3 min_Pos = Vector3.zero;
		Vector3 max_Volume = Vector3.zero;

		if (checkType == 3)
		{
			MeshFilter[] meshFilters = shipBody.GetComponentsInChildren<MeshFilter>();

			foreach (MeshFilter meshFilter in meshFilters)
			{
				if(meshFilter.gameObject.activeSelf == true && meshFilter.tag != "Untagged")
				{
					Vector3 part_Pos = meshFilter.transform.position - shipBody.transform.position;
					Mesh mesh = meshFilter.mesh;

					for (int i = 0; i <3; ++i)
					{
						if (min_Pos[i] > (mesh.bounds.min[i] + part_Pos[i]))
						{
							min_Pos[i] = (mesh.bounds.min[i] + part_Pos[i]);
						}
						if (max_Pos[i] < (mesh.bounds.max[i] + part_Pos[i]))
						{
							max_Pos[i] = (mesh.bounds.max[i] + part_Pos[i]);
						}
					}
				}
			}
			max_Pos = new Vector3(max_Pos.x * scale.x, max_Pos.y * scale.y, max_Pos.z * scale.z);
			min_Pos = new Vector3(min_Pos.x * scale.x, min_Pos.y * scale.y, min_Pos.z * scale.z);

			shipCenter = (max_Pos + min_Pos) * 0.5f;
			shipCenter.y = 0.0f;

			max_Volume = max_Pos - shipCenter;
			max_Volume.y = 0.0f;

			BoxCollider boxCollider = this.GetComponent<BoxCollider>();
			if (boxCollider != null)
			{
				boxCollider.center = Vector3.zero;
				boxCollider.size = max_Pos - min_Pos;
				SC.ThisBound = boxCollider.size / 2.0f;
			}
			shipBody.transform.parent.position -= shipCenter;

			this.max_Volume = max_Volume.magnitude;
		}
		else
		{
			Mesh mesh = shipBody.GetComponent<MeshFilter>().mesh;
			Vector3 bound = mesh.bounds.center;
			Vector3 halfSize = mesh.bounds.extents;

			bound = new Vector3(bound.x * scale.x, 0.0f, bound.z * scale.z);
			halfSize = new Vector3(halfSize.x * scale.x, halfSize.y * scale.y, halfSize.z * scale.z);

			BoxCollider boxCollider = this.GetComponent<BoxCollider>();

			if (boxCollider != null)
			{
				boxCollider.center = Vector3.zero;
				boxCollider.size = halfSize * 2.0f;
				SC.ThisBound = halfSize;
			}
			shipBody.transform.parent.position -= bound;

			halfSize.y = 0.0f;
			this.max_Volume = halfSize.magnitude;
		}

		SMC.shipScale.transform.localPosition = Vector3.forward * this.max_Volume;


		if (!this.GetComponent<Rigidbody>())
		{
			this.gameObject.AddComponent<Rigidbody>();
		}

		this.GetComponent<Rigidbody>().useGravity = false;
		this.GetComponent<Rigidbody>().isKinematic = false;
		this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY |
													 RigidbodyConstraints.FreezeRotationX |
													 RigidbodyConstraints.FreezeRotationZ;

		this.GetComponent<Rigidbody>().drag = 1.0f;
		this.GetComponent<Rigidbody>().angularDrag = 1.0f;

		this.GetComponent<Rigidbody>().mass = this.max_Volume;
	}
	void Update()
    {
        //UpdateSequence를 이용해 우주선을 구별해 줍니다.

        if (init && LM != null && LM.updateSequence == 1 && SC.MissionOS == null)
        {
            ResearchStatusControl();
            HullControl();
            PowerControl();
            BreakControl();
        }
        else
        {

        }
    } //Only Update

	public void AutoMoveControl()
	{
		if (!IsAutoMove)
		{
			IsAutoMove = true;
			SMC.mainTargetInfo.objInfo.GetComponent<Collider>().enabled = false;
		}
		else
		{
			IsAutoMove = false;
			SMC.TurnOrderType(0, false);
			SMC.mainTargetInfo.objInfo.GetComponent<Collider>().enabled = true;
		}
	}

	public void AutoSkillControl()
	{
		if (!IsAutoSkill)
		{
			IsAutoSkill = true;
		}
		else
		{
			IsAutoSkill = false;
		}
	}

    //체력 제어
    public void HullControl()
    {
		SC.ui_MaxHull = SC.maxHull + SC.buffMaxHull;

        if (SC.varHull <= 0.0f)
        {
			if (IsAutoMove)
			{
				IsAutoMove = false;
			}
			if (IsAutoSkill)
			{
				IsAutoSkill = false;
			}

			if (SC.extraStatusType[0] == false)
            {
                SC.extraStatusType[0] = true;
            }
            if(idleSound)
            {
                idleSound = false;
                SM._SoundDB.SoundUse(SC.DieSoundIndex, this.transform);
            }
        }
        else
        {
            if(!idleSound)
            {
                idleSound = true;
            }
            if ((SC.varHull / SC.ui_MaxHull) < 0.2f)
            {
                SC.extraStatusType[1] = true;
            }
            else
            {
                SC.extraStatusType[1] = false;
            }
        }
    }

    public void ChangedHull(float VarChangedHull)
    {
        if (SC.ThisTag.Equals("Mission"))
        {
            return;
        }
        if (LM != null && LM.updateSequence == 1)
        {
            if (!shipBody.CompareTag("Untagged"))
            {
                SC.varHull = Mathf.Clamp(SC.varHull + VarChangedHull, 0.0f, SC.ui_MaxHull);
                if (LM.IsCamSlideMode || LM.IsCamRotationMode)
                {
                    SC.ChangedHullStack.Clear();
                }
                else
                {
                    SC.ChangedHullStack.Add(VarChangedHull);
                }
            }
            else if (VarChangedHull > 0)
            {
                SC.varHull = Mathf.Clamp(SC.varHull + VarChangedHull, 0.0f, SC.ui_MaxHull);
                if (LM.IsCamSlideMode || LM.IsCamRotationMode)
                {
                    SC.ChangedHullStack.Clear();
                }
                else
                {
                    SC.ChangedHullStack.Add(VarChangedHull);
                }
            }
        }
    }

    //동력 제어
    public void PowerControl()
    {
        SC.ui_MaxPower = SC.maxPower + SC.upgradeMaxPower;

        if (rechargeTimer < Time.time)
        {
            rechargeTimer = Time.time + 1.0f;
            ChangedPower((SC.rechargePower + SC.rechargePowerBuff) * SC.rechargePowerConst);
        }
        SC.varPower = Mathf.Clamp(SC.varPower, 0.0f, SC.ui_MaxPower);
    }

    public void ChangedPower(float VarChangedPower)
    {
        SC.varPower = Mathf.Clamp(SC.varPower + VarChangedPower, 0.0f, SC.ui_MaxPower);
    }

	public void ShieldPowerCost(float VarChangedPower)
	{
		float checkBufConst = 1.0f;

		for (int i = 0; i < SC.ResearchDataList.Count; i++)
		{
			if (SC.ResearchDataList[i].ResearchIndex == "1020902" || SC.ResearchDataList[i].ResearchIndex == "1021002")
			{
				checkBufConst = checkBufConst - (SC.ResearchDataList[i].Effect[0] * 0.01f);
				break;
			}
		}

		SC.varPower = Mathf.Clamp(SC.varPower + (VarChangedPower * checkBufConst), 0.0f, SC.ui_MaxPower);
		if (LM != null)
		{
			LM.StackShieldDamage += SC.varPower + (VarChangedPower * checkBufConst);
		}
	}

    //상태이상 제어
    public void BreakControl()
    {
#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.A))
        {
            ChangeBreak(SC.MaxBreakResistType01, SC.MaxBreakResistType02, SC.MaxBreakResistType03);
        }
        else if (Input.GetKeyDown(KeyCode.S))
        {
            SC.IsBreakeResistType01 = false;
            SC.IsBreakeResistType02 = false;
            SC.IsBreakeResistType03 = false;
            ChangeBreak(-SC.MaxBreakResistType01, -SC.MaxBreakResistType02, -SC.MaxBreakResistType03);
        }
#endif

        if (SC.VarBreakeResistType01 == SC.MaxBreakResistType01)
        {
            if (!SC.IsBreakeResistType01)
            {
                SC.IsBreakeResistType01 = true;
                SC.ChangedBreakStack.Add(new StatusCategory.ChangedBreak(Color.red, SC.BreakeText01));
                SC.BreakRecoveryTime01 = Time.time + SC.BreakRecoveryTimeInterval;

                if (SC.ThisTag.Equals("Player") && LM != null)
                {
                    LM.UISoundSystem(LM.gui_Setting.A_BreakEngine);
                }
            }
            else
            {
                if (SC.BreakRecoveryTime01 < Time.time)
                {
                    SC.IsBreakeResistType01 = false;
                    SC.ChangedBreakStack.Add(new StatusCategory.ChangedBreak(Color.green, SC.RepairText01));
                    SC.VarBreakeResistType01 *= 0.5f;
                }
            }
        }

        if (SC.IsBreakeResistType01)
        {
            if (SC.BreakStatus01.EffConditionDatas01.EffValueTime < Time.time)
            {
                SC.BreakStatus01.EffConditionDatas01.EffValueTimeInterval = 5;
                SC.BreakStatus01.EffConditionDatas01.EffValueTime = SC.BreakStatus01.EffConditionDatas01.EffValueTimeInterval + Time.time;
                SC.BreakStatus01.EffConditionDatas01.EffValue = 0.2f;
                float checkValue = SC.BreakStatus01.EffConditionDatas01.EffValue;
                SMC.smoothMove.maxSpeedConst = SC.moveSpeed * checkValue;
                SMC.shipOBJ_Option.maxZaxisRot = SC.rotMotility * checkValue;
                SMC.smoothTurn.rotAccel = SC.rotAccel * checkValue;
                SMC.smoothTurn.rotSpeed = SC.rotSpeed * checkValue;
            }

            if (SC.BreakStatus01.EffConditionDatas02.EffValueTime < Time.time)
            {
                SC.BreakStatus01.EffConditionDatas02.EffValueTimeInterval = 1;
                SC.BreakStatus01.EffConditionDatas02.EffValueTime = SC.BreakStatus01.EffConditionDatas02.EffValueTimeInterval + Time.time;
            }
        }
        else
        {
            SMC.smoothMove.maxSpeedConst = SC.moveSpeed;
            SMC.shipOBJ_Option.maxZaxisRot = SC.rotMotility;
            SMC.smoothTurn.rotAccel = SC.rotAccel;
            SMC.smoothTurn.rotSpeed = SC.rotSpeed;
        }

        if (SC.VarBreakeResistType02 == SC.MaxBreakResistType02)
        {
            if (!SC.IsBreakeResistType02)
            {
                SC.IsBreakeResistType02 = true;
                SC.ChangedBreakStack.Add(new StatusCategory.ChangedBreak(Color.red, SC.BreakeText02));
                SC.BreakRecoveryTime02 = Time.time + SC.BreakRecoveryTimeInterval;

                if (SC.ThisTag.Equals("Player") && LM != null)
                {
                    LM.UISoundSystem(LM.gui_Setting.A_BreakGenerater);
                }
            }
            else
            {
                if (SC.BreakRecoveryTime02 < Time.time)
                {
                    SC.IsBreakeResistType02 = false;
                    SC.ChangedBreakStack.Add(new StatusCategory.ChangedBreak(Color.green, SC.RepairText02));
                    SC.VarBreakeResistType02 *= 0.5f;
                }
            }
        }

        if (SC.IsBreakeResistType02)
        {
            if (SC.BreakStatus02.EffConditionDatas01.EffValueTime < Time.time)
            {
                SC.BreakStatus02.EffConditionDatas01.EffValueTimeInterval = 5;
                SC.BreakStatus02.EffConditionDatas01.EffValueTime = SC.BreakStatus02.EffConditionDatas01.EffValueTimeInterval + Time.time;
                SC.BreakStatus02.EffConditionDatas01.EffValue = 0.0f;
                float checkValue = SC.BreakStatus02.EffConditionDatas01.EffValue;
                SC.rechargePowerConst = checkValue / SC.rechargePower;
            }

            if (SC.BreakStatus02.EffConditionDatas02.EffValueTime < Time.time)
            {
                SC.BreakStatus02.EffConditionDatas02.EffValueTimeInterval = 1;
                SC.BreakStatus02.EffConditionDatas02.EffValueTime = SC.BreakStatus02.EffConditionDatas02.EffValueTimeInterval + Time.time;
            }
        }
        else
        {
            SC.rechargePowerConst = 1.0f;
        }

        if (SC.VarBreakeResistType03 == SC.MaxBreakResistType03)
        {
            if (!SC.IsBreakeResistType03)
            {
                SC.IsBreakeResistType03 = true;
                SC.ChangedBreakStack.Add(new StatusCategory.ChangedBreak(Color.red, SC.BreakeText03));
                SC.BreakRecoveryTime03 = Time.time + SC.BreakRecoveryTimeInterval;

                if (SC.ThisTag.Equals("Player") && LM != null)
                {
                    LM.UISoundSystem(LM.gui_Setting.A_BreakHull);
                }
            }
            else
            {
                if (SC.BreakRecoveryTime03 < Time.time)
                {
                    SC.IsBreakeResistType03 = false;
                    SC.ChangedBreakStack.Add(new StatusCategory.ChangedBreak(Color.green, SC.RepairText03));
                    SC.VarBreakeResistType03 *= 0.5f;
                }
            }
        }

        if (SC.IsBreakeResistType03)
        {
            if (SC.BreakStatus03.EffConditionDatas01.EffValueTime < Time.time)
            {
                SC.BreakStatus03.EffConditionDatas01.EffValueTimeInterval = 1;
                SC.BreakStatus03.EffConditionDatas01.EffValueTime = SC.BreakStatus03.EffConditionDatas01.EffValueTimeInterval + Time.time;
                SC.BreakStatus03.EffConditionDatas01.EffValue = 100;
                float checkValue = SC.BreakStatus03.EffConditionDatas01.EffValue;
                ChangedHull(-checkValue);
            }

            if (SC.BreakStatus03.EffConditionDatas02.EffValueTime < Time.time)
            {
                SC.BreakStatus03.EffConditionDatas02.EffValueTimeInterval = 1;
                SC.BreakStatus03.EffConditionDatas02.EffValueTime = SC.BreakStatus03.EffConditionDatas02.EffValueTimeInterval + Time.time;
            }
        }
    } // 엔진, 전력, 선체 파괴에 따른 제어를 합니다.

    public void ChangeBreak(float VarBreakType01, float VarBreakType02, float VarBreakType03)
    {
        if (LM != null && LM.updateSequence == 1)
        {
            if (SC.BreakResistRate > 0)
            {
                VarBreakType01 -= VarBreakType01 * SC.BreakResistRate / 100;
                VarBreakType02 -= VarBreakType02 * SC.BreakResistRate / 100;
                VarBreakType03 -= VarBreakType03 * SC.BreakResistRate / 100;
            }

            if (!SC.IsBreakeResistType01)
            {
                SC.VarBreakeResistType01 = Mathf.Clamp(SC.VarBreakeResistType01 + VarBreakType01, 0.0f, SC.MaxBreakResistType01);
            }

            if (!SC.IsBreakeResistType02)
            {
                SC.VarBreakeResistType02 = Mathf.Clamp(SC.VarBreakeResistType02 + VarBreakType02, 0.0f, SC.MaxBreakResistType02);
            }

            if (!SC.IsBreakeResistType03)
            {
                SC.VarBreakeResistType03 = Mathf.Clamp(SC.VarBreakeResistType03 + VarBreakType03, 0.0f, SC.MaxBreakResistType03);
            }
        }
    } // 상태이상 변경시 사용합니다.

    public void FunctionControl(SkillFunction setSkill)
    {
        for(int i = 0; i < 3; i++)
        {
            int effType = 0;
            float effValue = 0;
            float effTimeInterval = 0;
            float effTime = 0;
            switch (i)
            {
                case 0:
                    effType = setSkill.effType01;
                    effValue = setSkill.effValue01;
                    effTimeInterval = setSkill.effTimeInterval01;
                    effTime = setSkill.effTime01;
                    break;
                case 1:
                    effType = setSkill.effType02;
                    effValue = setSkill.effValue02;
                    effTimeInterval = setSkill.effTimeInterval02;
                    effTime = setSkill.effTime02;
                    break;
                case 2:
                    effType = setSkill.effType03;
                    effValue = setSkill.effValue03;
                    effTimeInterval = setSkill.effTimeInterval03;
                    effTime = setSkill.effTime03;
                    break;
            }

            switch (effType)
            {
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
                case 5:
                    break;
                case 6:
                    break;
                case 7:
                    break;
                case 8:
                    break;
                case 9:
                    break;
                case 10:
                    break;
                case 11:
                    break;
                case 12:
                    break;
                case 13:
                    ChangedHull(-effValue);
                    break;
                case 14:
                    break;
                case 15:
                    break;
                case 16:
                    break;
                case 17:
                    break;
            }
        }
    }
}
