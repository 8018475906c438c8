/*
 * Holds the shared state of a ship battle scene (unit lists, wave counters, warp, camera and UI
 * references) and the coroutines that step through the stage's startup and dialogue. Each
 * coroutine here waits waitTime and then writes its nextSequence into updateSequence.
 * DialogueSelect finds the dialogue node for a mission and replaces its text keys with localized
 * strings, stored in SaveDialogue. DialogueCoroutine then plays those lines one by one, using
 * DialogueSequence as a three-phase counter that DialogueClick advances. RandomAngle separately
 * produces random angles that are kept apart from one another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;

public partial class InShip_LevelManager : MonoBehaviour 
{
	/* ======================================= */
	// Control Menu & Stage Level
	public InShip_LevelManager.StageLevel stageLevel = new InShip_LevelManager.StageLevel();

	/* ======================================= */
	// SkillSetting
	public	ShipOBJsData		shipOBJsData;

	/* ======================================= */
	// Wave SpownPoint Data
	public	List<XmlNode>		XNL_BasicTextUI			= new List<XmlNode>();
	public	List<XmlNode>		XNL_ResultTextUI		= new List<XmlNode>();
	public	List<XmlNode>		XNL_BreakEffText		= new List<XmlNode>();
	public	List<XmlNode>		XNL_SkillEffText		= new List<XmlNode>();

	public	WaveSpownPoint[]	waveSpownPoint;

	/// <summary>
	/// Starts at -1 and is overwritten by whichever coroutine below finishes its wait last.
	/// </summary>
	public	int					updateSequence			= -1;
	public	bool				IsLoadEvent				= false;
	private	Camera				mainCam;

	/* ======================================= */
	// Prefabs & Global Management
	public	GameObject			_PoolsOBJ;
	public	InShip_SoundManager	_SoundOBJ;
	public	RootOBJControl		_RootOBJControl;
	public	int					DialogueSequence		= 0;
	/// <summary>
	/// The matched Dialogue node, whose child texts are rewritten in place with localized strings;
	/// DialogueCoroutine reads lines from it as UnitText01, UnitText02 and so on.
	/// </summary>
	public	XmlNode				SaveDialogue;

	private	InShip_LoadDB		LDB;

	public	Material[]			skyBoxArray;
	public	Light				liteOBJ;					// 조명 Light(Directional Light)
	public	Color[]				liteColor;					// 조명 색상
	public	Vector3[]			liteRot;					// 조명 방향
	public	float[]				liteIntensity;				// 조명 강도

	public	Transform			StarsOBJ;
	public	List<Ship_TargetOBJ>missionListData			= new List<Ship_TargetOBJ>();
	public	List<Ship_TargetOBJ>missionEndListData		= new List<Ship_TargetOBJ>();
	public	List<Ship_TargetOBJ>allyNpcListData			= new List<Ship_TargetOBJ>();
	public	List<Ship_TargetOBJ>enemyNpcListData		= new List<Ship_TargetOBJ>();
	public	List<Ship_TargetOBJ>allyListData			= new List<Ship_TargetOBJ>();
	public	List<Ship_TargetOBJ>enemyListData			= new List<Ship_TargetOBJ>();

	public	List<InShip_Status>	targetMergeListData		= new List<InShip_Status>();
	public	List<InShip_Status>	obstacleMergeListData	= new List<InShip_Status>();

	public	GameObject[]		EnvironmentOBJs;
	public	MissionControl		LevelMissionDB;

	public bool					InitSceneStartTime		= false;
	public float				SceneStartTime			= 0.0f;
	public float				SceneLocalTime			= 0.0f;
	public InShip_SlowMotion	slowMotion;

	private bool				resetCheck				= false;
	private float				resetTime				= 0.0f;
	private float				resetTimer				= 3.0f;
	private bool				breakCheck				= false;
	private float				breakSlowTime			= 0.0f;
	private float				breakSlowTimer			= 0.8f;
	private	float				slowLerpSpeed			= 5.0f;
	private	float				OptionStopTimeScale;

	public	int					UserNpcWave				= 0;
	public	int					EnemyNpcWave			= 0;
	public	int					UserWave				= 0;
	public	int					EnemyWave				= 0;		// 적 생성 횟수 기록
	public	float				InstWaveNearRange;		// Wave May Move Inst Pos
	public	float				InstWaveFarRange;		// Wave May Move Inst Pos

	public	GameObject			WarpEndEffOBJ;
	public	WarpShip			WarpShipStack			= new WarpShip();
	public	WarpEff				WarpEndEffStack			= new WarpEff();

	public	float				WarpTimeMinInterval;		// 시작 하는 시간
	public	float				WarpTimeMaxInterval;		// 진행 하는 시간
	public	GameObject			WarpStartEffOBJ;
	public	WarpStartEff		WarpStartEffControl		= new WarpStartEff();
	public	WarpPoint			_WarpPointHexagonType;

	public	SelectStatus		selectStatus			= new SelectStatus();
	public	Pointer				pointer;					// Move Pointer
	public	Transform			selectTarget;				// Select Target
	public	Transform			controlRoot;				// User Target

	private	float				saveNonSkillUseCamRange = 170.0f;	// 기존 카메라 거리 저장
	private	bool				redoCamRange			= false;
	public	int					SelectDistanceScale		= 60;	// 사정범위 조정 가중치
	public InShip_Status		lastSelect_IS			= null;
	public InShip_Skill			lastSelect_Skill		= null;
	public	int					lastSkillNum			= -1;
	public	bool[]				OpenSlotNum				= new bool[6];
	private	float				lastBreakFillRate;
	private	bool				lastBreakeType01		= false;
	private	bool				lastBreakeType02		= false;
	private	bool				lastBreakeType03		= false;
	private	bool				lastAuto				= false;
	private	bool				lastAutoMove			= false;
	private	bool				lastAutoSkill			= false;
	private	bool				initSkillBarStatus		= false;

	// BGM
	public	bool				IsTutorial				= false;
	private	float				BGM_Timer				= 0.0f;
	private	float				BGM_TimeInterval		= 2.0f;
	private	bool				IsPlayingBattleBGM		= false;

	public	GUI_Setting 		gui_Setting;
	private	bool				FirstUnitCheck			= false;
	private	bool				FirstAnchorCheck		= false;

	/* ======================================= */
	// Camera Rotation or Sliding Setting
	public	MouseOrbitV2		orbitCamera;				// MouseOrbitV2 클래스를 변수를 선언
	public	bool				IsCamRotationMode		= false;
	public	bool				IsCamSlideMode			= false;
    public float StackShieldDamage; // 혜성범위 연속 데미지 방지용 변수

	/* ======================================= */
	// Local Step Mission Count
	private static Dictionary<string, int> stepMissionCount01 = new Dictionary<string, int>();
	private static Dictionary<string, int> stepMissionCount02 = new Dictionary<string, int>();
	private static Dictionary<string, int> stepMissionCount03 = new Dictionary<string, int>();

    void Awake() 
	{ 
    }
	
	// GameMode Level Setting
	void Start () 
	{
		mainCam			= Camera.main;

		OrbitCameraComponent();					// 카메라 설정 불러오기
	}

	// count 만큼 랜덤한 각도를 리턴
	public	List<float> RandomAngle(int count) 
	{
		List<float>	result_angles	= new List<float>();
		float		v_angle			= 0.0f;
		// Integer Range excludes the max, so the start offset is a whole number from 0 to 359.
		float		v_value			= UnityEngine.Random.Range(0,360);		// 각도 시작
		// The slot count is at least count, so every angle can take its own slot; for example
		// count 6 gives Range(6,8), so 6 or 7 slots, while count 1 or 2 gives exactly count slots
		// because count/3 is 0.
		float		v_divide		= UnityEngine.Random.Range(count,count+count/3);	// 간격(촘촘함 조절)
		// Width of one slot in degrees; a total spread of 180..359 is divided by the slot count,
		// for example 270/6 = 45.
		float		v_Cell			= UnityEngine.Random.Range(180,360)/v_divide;		// 최후방 ~ 좌우 끝(영역 넓이 조절)

		List<float>	v_cellList		= new List<float>();
		// Slot indices 0..v_divide-1; each pick removes one, so no two angles share a slot.
		for(int i=0; i < v_divide; i++) {
			v_cellList.Add(i);
		}
		for(int i=0; i < count; i++)
		{
			int s_value = UnityEngine.Random.Range(0,v_cellList.Count);
			// Float Range includes both ends, so each angle lands in the first degree of its slot;
			// with start 100, width 45 and slot 2 the result is 190..191. Values are not wrapped,
			// so they can exceed 360.
			v_angle		= v_value + UnityEngine.Random.Range(v_Cell*(v_cellList[s_value]),v_Cell*(v_cellList[s_value])+1);

			result_angles.Add(v_angle);				// 리턴 배열에 저장

			v_cellList.RemoveAt(s_value);
		}

		return result_angles;						// Count 개의 각도 리턴
	}
	
	// 대사 넘김(전체 터치 콜백) 처리
	public void DialogueClick()
	{
		// While a line is typing (phase 1), a click moves to phase 2, which skips the typewriter;
		// in phase 2, a click moves to the next line's phase 0.
		DialogueSequence++;
	}

	// 미션마다 DialogueXML 선택완료
	public IEnumerator DialogueSelect(string MissionIndex, int nextSequence, float waitTime) 
	{
		// A null or "0" index means there is no dialogue; this path leaves SaveDialogue unchanged
		// and only waits and advances.
		if(MissionIndex == null || MissionIndex == "0")
		{
			yield return new WaitForSeconds(waitTime);
			updateSequence = nextSequence;
			print ("DialogueCoroutine End : " + Time.time);
			yield break;
		}

		TextAsset textXML		= Resources.Load("XML/Ship/Inship_Dialogue") as TextAsset;
		XmlDocument xmldoc		= new XmlDocument();
		xmldoc.LoadXml(textXML.text);
		XmlNodeList elem		= xmldoc.GetElementsByTagName("Dialogue");

		// Cleared so that an index with no match leaves no node from an earlier mission.
		SaveDialogue			= null;
		foreach(XmlNode xn in elem)
		{
			// The first Dialogue element whose UnitIndex child equals the mission index is used.
			if(xn["UnitIndex"].InnerText == MissionIndex)
			{
				SaveDialogue	= xn;
				break;
			}
		}

		// 언어 파일 추출
		textXML					= Resources.Load("XML/Text/Resource_String_Inship_Dialogue") as TextAsset;
		xmldoc					= new XmlDocument();
		xmldoc.LoadXml(textXML.text);
		// String entries are the children of the string document's last top-level node.
		elem					= xmldoc.LastChild.ChildNodes;

		string LangType			= null;
		// Language attribute name comes from the saved status data, falling back to "Kor" when
		// none is loaded.
		if(XmlSaveLoad.Status_Data != null)
		{
			LangType				= XmlSaveLoad.Status_Data.GameLanguage;
		}else
		{
			LangType				= "Kor";
		}

		// Each child whose text is a key is replaced by the LangType attribute of the first string
		// entry with the same text; "0" children are skipped, and keys with no entry keep their
		// text.
		for(int i = 0; i < SaveDialogue.ChildNodes.Count; i++)
		{
			if(SaveDialogue.ChildNodes[i].InnerText == "0")
				continue;

			for(int j=0; j < elem.Count; j++)
			{
				if(SaveDialogue.ChildNodes[i].InnerText==elem[j].InnerText)
				{
					SaveDialogue.ChildNodes[i].InnerText = elem[j].Attributes[LangType].InnerText;
					break;
				}
			}
		}
		
		// Called after both XML texts are parsed, so the loaded TextAssets are no longer needed.
		Resources.UnloadUnusedAssets();
		yield return new WaitForSeconds(waitTime);
		updateSequence = nextSequence;
		print ("DialogueSelect End : " + Time.time);
	}

	// 코루틴 대사 시퀀스
	public IEnumerator DialogueCoroutine(int nextSequence, float waitTime) 
	{
		// 예외처리 시퀀스
		bool Check = false;
		// Check ends up true when there is nothing to show: no node, a line index past the node's
		// children, or a first line of "0". Testing !Check first keeps SaveDialogue from being
		// read when it is null.
		if(!Check && SaveDialogue == null) {
			Check = true;
		}
		if(!Check && (((DialogueSequence/3)+1) >= SaveDialogue.ChildNodes.Count || SaveDialogue["UnitText"+((DialogueSequence/3)+1).ToString("00")].InnerText == "0")) {
			Check = true;
		}
		
		if(!Check)
		{
			// The dialogue panel replaces the basic UI for the whole playback and is swapped back
			// after the loop.
			gui_Setting.ui_DialogueRoot.SetActive(true);
			gui_Setting.ui_BasicRoot.SetActive(false);

			XmlNode Xn			= SaveDialogue;
			bool check			= false;
			// Counts speaker changes: odd values light the left portrait, even values the right;
			// speakers SG, SG, CH give 1, 1, 2, so left, left, right.
			int num				= 0;
			TypewriterEffect	TE	= gui_Setting.ui_DialogueRoot.transform.FindChild("DialogueLabel").GetComponent<TypewriterEffect>();
            string DialoguePerson = String.Empty;
            // One pass per frame because every path ends in yield return null.
            do
			{
				if((DialogueSequence/3)+1 < Xn.ChildNodes.Count)
				{
					// "0" 문자열이 아니면...
					if(Xn["UnitText"+((DialogueSequence/3)+1).ToString("00")].InnerText != "0")
					{
						// 처음 글 출력부
						if(DialogueSequence%3 == 0)
						{
							TE.EndCheck			= false;

							// 기호 정리
							string tempstr		= Xn["UnitText"+((DialogueSequence/3)+1).ToString("00")].InnerText;

							// The first three characters pick the speaker portrait; an
							// unrecognized prefix leaves the portraits as they are, but the three
							// characters are still dropped from the text.
							switch(tempstr.Substring(0,3))
							{
								case "%SG":
									if(DialoguePerson != "SG")
									{
										DialoguePerson = "SG";
										num++;
									}

									if(num%2 == 1)
									{
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().mainTexture	= gui_Setting.ui_D_Gray;
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().color			= Color.white;
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().color			= Color.gray;
									}else
									{
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().mainTexture	= gui_Setting.ui_D_Gray;
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().color		= Color.white;
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().color			= Color.gray;
									}
								break;

								case "%CH":
									if(DialoguePerson != "CH")
									{
										DialoguePerson = "CH";
										num++;
									}

									if(num%2 == 1)
									{
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().mainTexture	= gui_Setting.ui_D_Chindy;
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().color			= Color.white;
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().color			= Color.gray;
									}else
									{
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().mainTexture	= gui_Setting.ui_D_Chindy;
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().color		= Color.white;
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().color			= Color.gray;
									}
								break;

								case "%UH":
									if(DialoguePerson != "UH")
									{
										DialoguePerson = "UH";
										num++;
									}

									if(num%2 == 1)
									{
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().mainTexture	= gui_Setting.ui_D_Unhappy;
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().color			= Color.white;
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().color			= Color.gray;
									}else
									{
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().mainTexture	= gui_Setting.ui_D_Unhappy;
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().color			= Color.white;
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().color			= Color.gray;
									}
								break;

								case "%KA":
									if(DialoguePerson != "KA")
									{
										DialoguePerson = "KA";
										num++;
									}

									if(num%2 == 1)
									{
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().mainTexture	= gui_Setting.ui_D_Karl;
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().color			= Color.white;
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().color			= Color.gray;
									}else
									{
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().mainTexture	= gui_Setting.ui_D_Karl;
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().color			= Color.white;
										gui_Setting.ui_DialogueRoot.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().color			= Color.gray;
									}
								break;
							}

							TE.mText					= tempstr.Substring(3,tempstr.Length-3);
							gui_Setting.ui_DialogueRoot.transform.FindChild("DialogueArrow").gameObject.SetActive(true);
							// Phase 0 runs once per line and moves straight to phase 1.
							DialogueSequence			+= 1;
						}
						// 두번재 글 출력 대기부
						else if(DialogueSequence%3 == 1)
						{
							// Phase 1 waits for the typewriter to report it has finished, then
							// hides the arrow and moves to phase 2 without a click.
							if(TE.EndCheck)
							{
								gui_Setting.ui_DialogueRoot.transform.FindChild("DialogueArrow").gameObject.SetActive(false);
								DialogueSequence		+= 1;
							}
						}
						else if(DialogueSequence%3 == 2)
						{
							// Reached through a click while typing is still running; requests the
							// typewriter skip. After that, phase 2 holds until DialogueClick moves
							// on to the next line.
							if(!TE.EndCheck)
							{
								gui_Setting.ui_DialogueRoot.transform.FindChild("DialogueArrow").gameObject.SetActive(false);
								TE.SkipCheck			= true;
							}
						}
						yield return null;
						// continue jumps to the loop test with check still false, so the loop runs
						// again.
						continue;
					}
				}
				// The line index has passed the node's children or hit a "0" line; the loop ends
				// after one more frame.
				check						= true;
				yield return null;
			}while(!check);

			// Clears the typewriter source and the label so the next dialogue does not show this
			// text.
			TE.mText						= null;
			TE.GetComponent<UILabel>().text	= null;

			gui_Setting.ui_DialogueRoot.SetActive(false);
			gui_Setting.ui_BasicRoot.SetActive(true);
		}

		// Runs whether or not any dialogue was shown, so the sequence always advances.
		yield return new WaitForSeconds(waitTime);
		updateSequence = nextSequence;
		print ("DialogueCoroutine End : " + Time.time);
	}

	IEnumerator StartLoad(int nextSequence, float waitTime) 
	{
		// Only a delay before moving to nextSequence.
		yield return new WaitForSeconds(waitTime);
		updateSequence	= nextSequence;
		print ("StartLoad End : " + Time.time);
	}
	
	IEnumerator UISetting(int nextSequence, float waitTime) 
	{
		// Resets skillNum to -1 before the new UI objects are built.
		gui_Setting.skillNum				= -1;
		// New wrapper objects are built from the root objects on every call, replacing any earlier
		// ones.
		gui_Setting.ui_SelectShipInfoUI		= new SelectShipInfoUI(gui_Setting._SelectShipInfoUIRoot);
		gui_Setting.ui_ResultUI				= new ResultUI(gui_Setting._ResultUIRoot);					// 게임결과 초기화
		// GetComponent by name returns a Component; the as cast yields null if the object has no
		// UISprite.
		gui_Setting.ui_TurnAngleUI			= gui_Setting.ui_SelectSkillRange.GetComponent("UISprite") as UISprite;

		// Both setup calls run before the wait, so they are done before updateSequence changes.
		TextUIConvert();
	
		MissionTitleContitionControl(false);

		yield return new WaitForSeconds(waitTime);
		updateSequence = nextSequence;
		print ("UISetting End : " + Time.time);
	}
}
