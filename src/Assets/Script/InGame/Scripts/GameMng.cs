/*
 * Runs one battle scene from setup to the result screen. Start finds scene objects by name and
 * reads the mission row for the loaded scene from an XML resource. It can also pick a random enemy
 * wave set, then spawns up to three player units with their tray and HP widgets. Each frame,
 * Update handles the option menu, world clicks while Ready is false, the turn change while Ready
 * is true, mission judging and camera pan and zoom. Once MissionSuccessFailJudge sets
 * MissionEndCheck, ResultSequence moves through optional dialogue and a two second wait. Result
 * then writes unit state and rewards into XmlSaveLoad.Game_Data and either loads a follow-on scene
 * or shows a result frame.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Holds the shared battle state that other components read and change through public fields, such
/// as PU, EU, DeadEnemy, MissionCount, Ready and TurnEndUnit.
/// </summary>
public class GameMng : MonoBehaviour
{
	/// <summary>
	/// UI root component, found in Start from the UI camera's root transform. Almost every UI
	/// lookup below is a FindChild path under it, so those child paths must exist or the calls
	/// return null.
	/// </summary>
	InGame_Button_Manager ButtonMng;
	/// <summary>
	/// Three spawn transforms, filled by name in Start. Tray slot i spawns its unit at
	/// StartingPoint[i].
	/// </summary>
	public Transform[] StartingPoint = new Transform[3];
	
	/// <summary>
	/// Player units in spawn order. Empty tray slots add nothing, so PU index and tray slot differ
	/// when a slot is empty, and Result maps between them with a running NoUnitCount.
	/// </summary>
	public List<Player_Unit> PU = new List<Player_Unit> ();
	/// <summary>
	/// Player turrets only have TurnEnd cleared at each new turn. They are not part of the PU + EU
	/// + EBoss total that ends a turn.
	/// </summary>
	public List<Unit_Turret>PTU = new List<Unit_Turret>();
	public IngameBulletPool PlayerBulletPool;

	/// <summary>
	/// Every enemy unit counted toward turn end. Dead ones stay in the list, which is why DeadEnemy
	/// is added back when a turn restarts.
	/// </summary>
	public List<Enemy_Unit> EU = new List<Enemy_Unit> ();
	/// <summary>
	/// Boss list. Only element 0 is reset per turn and checked for health by the judge.
	/// </summary>
	public List<Enemy_Kappa> EBoss = new List<Enemy_Kappa> ();
	public EnemyMng EnemyScript;
	
	/// <summary>
	/// When true, the mission-object camera restores timeScale 0.4 instead of 1, and closing the
	/// option menu leaves the slow-mode overlay as it is.
	/// </summary>
	public bool SlowCheck;
	
	/// <summary>
	/// Number of player units spawned in Start, checked by the judge: at zero or below the mission
	/// ends. The gap PU.Count - PUCount is treated as units that will never report turn end.
	/// </summary>
	public int PUCount;
	/// <summary>
	/// The judge ends two listed scenes with success when this equals exactly 1.
	/// </summary>
	public int IotaKill;
	/// <summary>
	/// Index into PU of the selected unit, or -1 for none. Update and ClickUISetting index PU with
	/// it directly.
	/// </summary>
	public int SelectUnitNum = -1;
	/// <summary>
	/// Gates camera input in Update and makes ClickUISetting do nothing while false.
	/// MissionObjectActiceCamera and the bullet-setting UI check toggle it.
	/// </summary>
	public bool CameraMovingCheck = true;
	
	public KappaGenerator[] KappaGenerator;
	public int EnemyTurretCount;
	
	/// <summary>
	/// False means the planning phase, where Update raycasts clicks. True means the execution
	/// phase, where Update waits for all units to end their turn. Update only ever sets it back to
	/// false.
	/// </summary>
	public bool Ready;
	
	/// <summary>
	/// Enemies killed in this scene. It seeds TurnEndUnit each turn, drives the EU.Count &lt;=
	/// DeadEnemy success check and is saved as KillEnemy for a follow-on scene.
	/// </summary>
	public int DeadEnemy;
	public int Score;
	/// <summary>
	/// Kills carried in from the previous scene through the DataSave object. They are only added to
	/// the kill count shown on the win frame.
	/// </summary>
	public int SaveDeadenemy;
	
	public bool SupplyCheck;
	
	/// <summary>
	/// Checked by the judge every frame. When true, MissionEndCheck becomes "GameOver" unless a
	/// later fail condition in the same call overwrites it.
	/// </summary>
	public bool ChindyTeamDeadCheck;
	public int ChindyTeamDeadNum;
	
	/// <summary>
	/// Units that have reported the end of their turn. Compared against PU.Count + EU.Count +
	/// EBoss.Count, and reseeded at each new turn with units that can no longer report.
	/// </summary>
	public int TurnEndUnit;
	/// <summary>
	/// Starts at 1 and rises once per turn change. Labels show remaining turns as timer -
	/// (TurnCount - 1), so turn 1 shows the full timer.
	/// </summary>
	public int TurnCount = 1;
	/// <summary>
	/// Update moves 0 to 1 (dialogue scenes on success) or 2, and moves 2 to 3 after calling Result
	/// once. Camera input only runs while it is 0.
	/// </summary>
	public int ResultSequence;
	
	/// <summary>
	/// Extra one-second delay, counted once the turn-end condition holds, before the new turn is
	/// set up.
	/// </summary>
	float TurnEndTimer;
	/// <summary>
	/// Delays Result by two seconds of scaled time after the end state is known.
	/// </summary>
	float GameOverTimer;
	/// <summary>
	/// Caps the execution phase: after 18 seconds a new turn starts even if units have not all
	/// reported.
	/// </summary>
	public float TurnLimitEndTimer;
	
	//raycast
	public bool[]Obstacle_Check = new bool[2];
	/// <summary>
	/// Filled from Detect_1 and Detect_2 in Start.
	/// </summary>
	public Transform[] Obstacle_Checker = new Transform[2];
	
	/// <summary>
	/// True on frames where the UI camera ray hits a collider within 300 units, meaning the pointer
	/// is over the UI and world clicks are ignored.
	/// </summary>
	public bool UICheck;
	public RaycastHit hit;
	/// <summary>
	/// Selection marker. It is moved onto the selected unit and parked at y = -1000 when the
	/// selection is cleared.
	/// </summary>
	public GameObject SelectUI;
	Ray ray;
	Ray uiray;
	public Camera uicam;
	
	/// <summary>
	/// Layer mask chosen each frame for the world raycast: aimlayermask while the selected unit is
	/// aiming, layermask otherwise.
	/// </summary>
	int targetlayermask;
	int layermask = -1541;
	int aimlayermask = -517;
	
	//camera
	float distance = 78;
	/// <summary>
	/// Bounds for the camera pivot (the parent transform). Every move clamps x and z into them and
	/// forces y to 0.
	/// </summary>
	public float CameraMinX;
	public float CameraMaxX;
	public float CameraMinZ;
	public float CameraMaxZ;
	/// <summary>
	/// Point the pivot glides toward after a unit is selected. Vector3.zero doubles as "no target",
	/// so the glide stops when it is set back to zero.
	/// </summary>
	public Vector3 CamTarget;
	
	//mission
	public string MissionEndCheck;
	/// <summary>
	/// Objects the mission conditions count. Their number is compared with MissionCount in both the
	/// titles and the judge.
	/// </summary>
	public List<GameObject>MissionObject = new List<GameObject>();
	/// <summary>
	/// Items gained in this run, restored from a carried-over DataSave object. Result shows them
	/// and adds them to the inventory, and ItemDescriptionConvert reads them by slot.
	/// </summary>
	public List<Equip> DropItemList = new List<Equip>();
	/// <summary>
	/// Difficulty key that selects wave rows. Zero, the value when no mission row matched, skips
	/// wave loading entirely.
	/// </summary>
	public int MissionWaveLevel;
	public int MissionSuccessIndex;
	public int MissionFailIndex;
	public int MissionSuccessCount;
	public int MissionSuccessTimer;
	public int MissionFailCount;
	public int MissionFailTimer;
	/// <summary>
	/// Mission progress counter, compared with MissionSuccessCount or MissionObject.Count depending
	/// on the condition.
	/// </summary>
	public int MissionCount;
	
	/// <summary>
	/// First turn number at which Wave acts. Zero disables waves.
	/// </summary>
	int DefaultWaveTurn;
	/// <summary>
	/// Turns to idle after a wave set is exhausted before a new random set is loaded (see the idle
	/// branch of Wave).
	/// </summary>
	int WaveStartTiming;
	/// <summary>
	/// Enemy prefabs indexed 0 to 8 by the digit rule in Wave.
	/// </summary>
	public List<GameObject>WavePrefab = new List<GameObject>();
	public List<Transform>WavePoint = new List<Transform>();
	/// <summary>
	/// Enemy index strings of the current wave set in spawn order, with "0" entries left out.
	/// </summary>
	public List<string>EnemyWaveIndex = new List<string>();
	/// <summary>
	/// Turns between spawns, taken from the row's EnemyTiming.
	/// </summary>
	int WaveInterval;
	/// <summary>
	/// Turns counted since the last spawn. It starts equal to WaveInterval so the first eligible
	/// turn spawns at once.
	/// </summary>
	int WaveCount;
	/// <summary>
	/// Position in EnemyWaveIndex. It keeps counting past the end during the idle phase to time the
	/// reload.
	/// </summary>
	int WaveSequence;
	/// <summary>
	/// False while spawning through the current set, true while idling before the next set is
	/// loaded.
	/// </summary>
	bool WaveEndCheck;
	
	//sound
	AudioClip Clip;
	/// <summary>
	/// Seconds until the next idle sound in the three scenes listed in Update.
	/// </summary>
	float IdleSound = 4f;
	
	// Use this for initialization
	IEnumerator Start ()
	{
		// timeScale is global and survives scene loads, and this class sets it to 0 and 0.4
		// elsewhere, so each battle starts at normal speed.
		Time.timeScale = 1f;
		
		// Scene objects are located by exact name, so renaming any of them in the scene breaks
		// these lookups.
		EnemyScript = GameObject.Find ("EnemyMng").GetComponent<EnemyMng> ();
		
		//Starting Point
		StartingPoint [0] = GameObject.Find ("StartingPoint_1").transform;
		StartingPoint [1] = GameObject.Find ("StartingPoint_2").transform;
		StartingPoint [2] = GameObject.Find ("StartingPoint_3").transform;
		
		//UI
		uicam = GameObject.Find("UI Root/Camera").GetComponent<Camera>();
		// The button manager sits on the root of the UI camera's hierarchy, not on the camera
		// itself.
		ButtonMng = uicam.transform.root.GetComponent<InGame_Button_Manager>();
		SelectUI = GameObject.Find ("SelectUnit");
		Obstacle_Checker [0] = GameObject.Find("Detect_1").transform;
		Obstacle_Checker [1] = GameObject.Find("Detect_2").transform;
		// Selection click sound, played by ClickUISetting.
		Clip = Resources.Load("Sound/UI/UI_Battle_Unit_Select") as AudioClip;

		// Keeps the starting zoom inside the same 30 to 78 range that Update clamps to.
		distance = Mathf.Clamp (distance, 30, 78);
		
		//Camera Setting
		if(Application.loadedLevelName != "10005101N")
			transform.position = transform.parent.position + transform.TransformDirection (new Vector3 (0, 0, -distance));
		
		// Applies saved volumes before the BGM source starts, so the first note already plays at
		// the saved level.
		XmlSaveLoad.XmlScript.EffectVolumeControl ();
		XmlSaveLoad.XmlScript.MusicVolumeControl (ButtonMng.transform.FindChild ("BGM").gameObject);
		ButtonMng.transform.FindChild ("BGM").GetComponent<AudioSource> ().Play ();
				
		//****Mission Number Load
		TextAsset textXML =  Resources.Load("XML/Unit/Ingame_Mission") as TextAsset; 
		// Scans every Mission row. The row whose Index equals the scene name fills the mission
		// fields, and if several match, the last one wins. If none matches, all fields stay 0,
		// which disables waves and hides the condition labels. int.Parse throws on non-numeric
		// text.
		XmlDocument xmldoc = new XmlDocument ();
		xmldoc.LoadXml (textXML.text);
		XmlNodeList elem = xmldoc.GetElementsByTagName ("Mission");
		foreach (XmlNode xn in elem)
		{
			if(xn["Index"].InnerText == Application.loadedLevelName)
			{	
				GameObject.Find("UI Root").transform.FindChild("00_BasicFrame/DMissionTitle").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert(xn["Title"].InnerText);
				MissionWaveLevel = int.Parse(xn["WaveDifficultyType"].InnerText);
				MissionSuccessIndex = int.Parse(xn["SuccessCondition01"].InnerText);
				MissionSuccessCount = int.Parse(xn["SuccessValueCount01"].InnerText);
				MissionSuccessTimer = int.Parse(xn["SuccessValueTime01"].InnerText);
				DefaultWaveTurn = int.Parse(xn["DefaultTurnTiming"].InnerText);
				MissionFailIndex = int.Parse(xn["FailCondition01"].InnerText);
				MissionFailCount = int.Parse(xn["FailValueCount01"].InnerText);
				MissionFailTimer = int.Parse(xn["FailValueTime01"].InnerText);
			}
		}
		//****
		
		//**** Enemy_Wave
		if(MissionWaveLevel != 0)
		{
			//Enemy Wave Setting
			textXML =  Resources.Load("XML/Unit/Ingame_Enemey_Wave") as TextAsset; 
			// Reuses the same XmlDocument. LoadXml replaces its previous content with the wave
			// table.
			xmldoc.LoadXml (textXML.text);
			elem = xmldoc.GetElementsByTagName ("EnemyWave");
			// Collects every wave row whose DifficultyType text equals MissionWaveLevel. At least
			// one row must match, since the random pick below indexes this list.
			List<XmlNode> levellist = new List<XmlNode>();
			foreach (XmlNode xn in elem)
			{
				if(xn["DifficultyType"].InnerText == MissionWaveLevel.ToString())
				{
					levellist.Add(xn);
				}
			}
			
			// Integer Random.Range excludes its maximum, so with 3 matching rows randomwave is 0,
			// 1 or 2.
			int randomwave = UnityEngine.Random.Range(0, levellist.Count);
			int i = 0;
			WaveStartTiming = int.Parse(levellist[randomwave]["TurnTiming"].InnerText);
			// WaveCount starts equal to WaveInterval, so the first Wave call lifts it past the
			// interval and spawns at once. With EnemyTiming 3, later spawns then follow every
			// third call.
			WaveInterval = WaveCount = int.Parse(levellist[randomwave]["EnemyTiming"].InnerText);
			
			//Load Enemy Wave Data
			for(i = 1; i < 10; i++)
			{
				// "0" + i builds the names EnemyIndex01 to EnemyIndex09. Entries whose text is "0"
				// are skipped, so the list only holds real enemy indices in order.
				if(levellist[randomwave]["EnemyIndex0"+i].InnerText != "0")
				{
					EnemyWaveIndex.Add(levellist[randomwave]["EnemyIndex0"+i].InnerText);
				}
			}
		}
		//****
		
		
		//player unit Initialized
		for (int i = 0; i < 3; i++)
		{
			// && binds tighter than ||. Outside scene "10005101N" a slot spawns when FinalUnit[i]
			// is not -1, and inside that scene only slot 0 spawns.
			if (Application.loadedLevelName != "10005101N" && XmlSaveLoad.Game_Data.FinalUnit[i] != -1  || (Application.loadedLevelName == "10005101N" && i == 0))
			{
				// Counts spawned units. The judge ends the mission once this reaches zero or
				// below.
				PUCount++;
				
				string IndexData = "Prefab/InGame/Player/";
				
				// The prefab is loaded from a path built from the unit's UnitIndex, so the
				// resource file must carry exactly that name.
				UnitInfomation UI = XmlSaveLoad.Game_Data.UnitInfo[XmlSaveLoad.Game_Data.FinalUnit[i]];
				GameObject Obj = Instantiate(Resources.Load(IndexData+UI.UnitIndex) as GameObject, StartingPoint[i].position, StartingPoint[i].rotation) as GameObject;
				
				
				Obj.name = XmlSaveLoad.Game_Data.UnitInfo[XmlSaveLoad.Game_Data.FinalUnit[i]].UnitName;
				
				// XmlSlotNum ties the spawned unit back to its UnitInfo entry so Result can write
				// health and status back. SlotNum keeps the tray position.
				PU.Add(Obj.GetComponent<Player_Unit>());
				PU [PU.Count-1].XmlSlotNum = XmlSaveLoad.Game_Data.FinalUnit [i];
				PU [PU.Count-1].SlotNum = i;
				
				// Scene helper objects are named by tray slot and sub index: slot 1 uses
				// UnitMove_10 and UnitMove_11, and the same pattern applies to the attack, supply
				// and aiming objects below.
				PU [PU.Count-1].MoveObject[0] = GameObject.Find ("UnitMove_"+i.ToString()+"0");
				PU [PU.Count-1].MoveObject[1] = GameObject.Find ("UnitMove_"+i.ToString()+"1");
				
				PU[PU.Count-1].AttackArea[0] = GameObject.Find("Attack_Object/UnitAttack_"+i.ToString()+"0").GetComponent<FOV2DVisionCone>();
				PU[PU.Count-1].AttackArea[1] = GameObject.Find("Attack_Object/UnitAttack_"+i.ToString()+"1").GetComponent<FOV2DVisionCone>();
				
				// Vision cones start hidden.
				PU[PU.Count-1].AttackArea[0].gameObject.SetActive(false);
				PU[PU.Count-1].AttackArea[1].gameObject.SetActive(false);
				
				PU [PU.Count-1].AttackObject[0] = GameObject.Find ("Attack_Object/AttackObject_"+i.ToString()+"0");
				PU [PU.Count-1].AttackObject[1] = GameObject.Find ("Attack_Object/AttackObject_"+i.ToString()+"1");

				PU [PU.Count-1].SupplyObject[0] = GameObject.Find ("UnitSupply_"+i.ToString()+"0");
				PU [PU.Count-1].SupplyObject[1] = GameObject.Find ("UnitSupply_"+i.ToString()+"1");
				
				PU[PU.Count-1].AimingTarget_Circle[0] = GameObject.Find("Attack_Object/AimingTarget_"+i.ToString()+"0").transform;
				PU[PU.Count-1].AimingTarget_Circle[1] = GameObject.Find("Attack_Object/AimingTarget_"+i.ToString()+"1").transform;
				
				PU[PU.Count-1].SupplyTarget_Circle[0] = GameObject.Find("Attack_Object/SupplyTarget_"+i.ToString()+"0").transform;
				PU[PU.Count-1].SupplyTarget_Circle[1] = GameObject.Find("Attack_Object/SupplyTarget_"+i.ToString()+"1").transform;
				
				//Unit_UI Setting
				UISprite UnitIcon_UISprite = ButtonMng.UnitTray [i];
				UnitInfomation UI_2 = XmlSaveLoad.Game_Data.UnitInfo[XmlSaveLoad.Game_Data.FinalUnit[i]];
				string Index = UI_2.UnitIndex;
				
				// The back icon and the front icon use the same sprite name, the unit's UnitIndex.
				ButtonMng.UnitTray[i].transform.FindChild("BackIcon").GetComponent<UISprite>().spriteName = Index;
				UnitIcon_UISprite.spriteName = Index;
				
				// Status icons turn white once a status has reached its maximum and stay gray
				// below it. The same rule is used for fracture and bleed.
				if(XmlSaveLoad.Game_Data.UnitInfo[XmlSaveLoad.Game_Data.FinalUnit[i]].PanicStatus >= XmlSaveLoad.Game_Data.UnitInfo[XmlSaveLoad.Game_Data.FinalUnit[i]].PanicMaxStatus)
				{
					ButtonMng.UnitTray[i].transform.FindChild("PanicIcon").GetComponent<UISprite>().color = Color.white;
				}
				else
				{
					ButtonMng.UnitTray[i].transform.FindChild("PanicIcon").GetComponent<UISprite>().color = Color.gray;
				}
				
				// Same white-at-maximum rule for fracture.
				if(XmlSaveLoad.Game_Data.UnitInfo[XmlSaveLoad.Game_Data.FinalUnit[i]].FractureStatus >= XmlSaveLoad.Game_Data.UnitInfo[XmlSaveLoad.Game_Data.FinalUnit[i]].FractureMaxStatus)
				{
					ButtonMng.UnitTray[i].transform.FindChild("FractureIcon").GetComponent<UISprite>().color = Color.white;
				}
				else
				{
					ButtonMng.UnitTray[i].transform.FindChild("FractureIcon").GetComponent<UISprite>().color = Color.gray;
				}
				
				// Same white-at-maximum rule for bleed.
				if(XmlSaveLoad.Game_Data.UnitInfo[XmlSaveLoad.Game_Data.FinalUnit[i]].BleedStatus >= XmlSaveLoad.Game_Data.UnitInfo[XmlSaveLoad.Game_Data.FinalUnit[i]].BleedMaxStatus)
				{
					ButtonMng.UnitTray[i].transform.FindChild("BleedIcon").GetComponent<UISprite>().color = Color.white;
				}
				else
				{
					ButtonMng.UnitTray[i].transform.FindChild("BleedIcon").GetComponent<UISprite>().color = Color.gray;
				}
				
				
				//Llevel_UI
				Obj = Instantiate (Resources.Load("Prefab/InGame/UI/Unit_HP") as GameObject , Vector3.zero, Quaternion.identity) as GameObject;
				
				// HP widget that tracks the unit's UITarget child. Setting parent keeps the world
				// scale, so the local scale is reset to 1 afterwards.
				PU[PU.Count-1].UnitUI = Obj;
				Obj.GetComponent<UIFollowTarget>().target = PU[PU.Count-1].transform.FindChild("UITarget");
				Obj.transform.parent = GameObject.Find("UI Root").transform;
				Obj.transform.localScale = new Vector3(1, 1, 1);
			}
			//unit is null
			else
			{
				// An empty tray slot hides its tray entry.
				ButtonMng.UnitTray[i].gameObject.SetActive(false);
			}
		}
		
		//TempData INGAME_SCENE
		if (GameObject.Find ("DataSave") != null)
		{
			// Result renames its carry-over object to "DataSave" before loading a follow-on scene.
			// Finding it here restores score, kills and drops, and the object is destroyed once
			// its SaveCheck flag is set.
			BossSceneSaveData BSSD = GameObject.Find ("DataSave").GetComponent<BossSceneSaveData> ();
			Score = BSSD.Score;
			SaveDeadenemy = BSSD.KillEnemy;
			DropItemList = BSSD.DropItem;

			if (BSSD.SaveCheck)
				Destroy (BSSD.gameObject);
		}
		
		// Fills the condition labels without the fade-in. The fade is only played at turn changes.
		MissionTitleRefresh (false);

		//#ResultItem
		if (Application.loadedLevelName == "19201101")
		{
			// In this one scene the pending reward gold is moved into Score and zeroed, so it is
			// not paid out a second time through RewardGold in Result.
			Score += XmlSaveLoad.Game_Data.RewardGold;
			
			XmlSaveLoad.Game_Data.RewardGold = 0;
		}

		// Localises the UI text under the button manager before individual labels are set below.
		XmlSaveLoad.XmlScript.TextUIConvert (ButtonMng.gameObject);
		
		// Every action frame, the order frame and the result frames start hidden. Later code only
		// ever switches on the one it needs.
		ButtonMng.transform.FindChild("02_ActionBar/AttackDirectionFrame").gameObject.SetActive(false);
		ButtonMng.transform.FindChild("02_ActionBar/MoveFrame").gameObject.SetActive(false);
		ButtonMng.transform.FindChild("02_ActionBar/AttackTargetFrame").gameObject.SetActive(false);
		ButtonMng.transform.FindChild("02_ActionBar/SupplyTargetFrame").gameObject.SetActive(false);
		ButtonMng.transform.FindChild("02_ActionBar/ActiveTargetFrame").gameObject.SetActive(false);
		ButtonMng.transform.FindChild("01_OrderFrame").gameObject.SetActive(false);
				
		ButtonMng.transform.FindChild("05_Result/WinFrame").gameObject.SetActive(false);
		ButtonMng.transform.FindChild("05_Result/LoseFrame").gameObject.SetActive(false);
		ButtonMng.transform.FindChild("05_Result/GameOverFrame").gameObject.SetActive(false);
		ButtonMng.transform.FindChild ("05_Result").gameObject.SetActive (false);
		
		ButtonMng.transform.FindChild("00_BasicFrame/TurnEndButton/INGAME_COMMON_TURNSTART").GetComponent<UILabel>().text = 
			XmlSaveLoad.XmlScript.StringConvert("INGAME_COMMON_TURNSTART");
		
		// Scene "10005101N" loses four order buttons, leaving only the others to use.
		if (Application.loadedLevelName == "10005101N")
		{
			//버튼 제거
			ButtonMng.transform.FindChild("01_OrderFrame/Order/AimedButton").gameObject.SetActive(false);
			ButtonMng.transform.FindChild("01_OrderFrame/Order/ReloadButton").gameObject.SetActive(false);
			ButtonMng.transform.FindChild("01_OrderFrame/Order/ShootButton").gameObject.SetActive(false);
			ButtonMng.transform.FindChild("01_OrderFrame/Order/SupplyButton").gameObject.SetActive(false);
		}

		// Applies the saved graphics quality without the expensive changes (false).
		QualitySettings.SetQualityLevel(XmlSaveLoad.Status_Data.GraphicLevel, false);
		
		// Start finishes its work before this first yield, so everything above is set up before
		// the first Update of this object runs.
		yield return null;
	}

	/// <summary>
	/// On resume from pause (pause == false) the option menu opens.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (!pause)
			ButtonMng.Option ();
	}
	
	/// <summary>
	/// Rewrites the win and lose condition labels, in both the basic frame and TurnFrame, according
	/// to MissionSuccessIndex. When check is true it also starts the TurnFrame fade. Remaining
	/// turns are timer - (TurnCount - 1): with MissionFailTimer 10 on turn 4 the label shows 7.
	/// </summary>
	public void MissionTitleRefresh(bool check)
	{
		if(MissionSuccessIndex == 201011)
		{
			ButtonMng.transform.FindChild("00_BasicFrame/DMissionTitle/DMissionWinCondition").GetComponent<UILabel>().text =
				XmlSaveLoad.XmlScript.StringConvert("INGAME_MISSION_TITLE_TEXT_01_02")+(MissionFailTimer - (TurnCount - 1));
			ButtonMng.transform.FindChild("00_BasicFrame/DMissionTitle/DMissionLoseCondition").GetComponent<UILabel>().text =
				XmlSaveLoad.XmlScript.StringConvert("INGAME_MISSION_TITLE_TEXT_01_03")+(MissionSuccessCount - MissionCount);
			
			//Alarm
			string OriginalText = XmlSaveLoad.XmlScript.StringConvert("INGAME_MISSION_ALARM_TEXT_01");
			// Expands the alarm template: '$' becomes a newline, and '%' plus a two-letter code is
			// replaced. Only "TU" gives a value, the remaining turns; other codes produce nothing.
			// i += 2 skips the code letters, so '%' must be followed by two characters or
			// Substring throws. Example: "Left %TU$turns" with 7 gives "Left 7" and "turns" on two
			// lines.
			System.Text.StringBuilder TextSB = new System.Text.StringBuilder();
			for(int i = 0; i < OriginalText.Length; i++)
			{
				if(OriginalText[i] == '$')
				{
					TextSB.Append("\n");
				}
				else if(OriginalText[i] == '%')
				{
					switch(OriginalText.Substring(i+1, 2))
					{
					case "TU":
						TextSB.Append((MissionFailTimer - (TurnCount - 1)).ToString());
						break;
					}
					i += 2;
				}
				else
				{
					TextSB.Append(OriginalText[i]);
				}
			}
			// TurnFrame gets the expanded alarm text while the basic frame keeps the short form.
			// The lose label counts success steps still missing: MissionSuccessCount -
			// MissionCount.
			ButtonMng.transform.FindChild("TurnFrame/DMissionWinCondition").GetComponent<UILabel>().text = TextSB.ToString();
			ButtonMng.transform.FindChild("TurnFrame/DMissionLoseCondition").GetComponent<UILabel>().text =
				XmlSaveLoad.XmlScript.StringConvert("INGAME_MISSION_TITLE_TEXT_01_03")+(MissionSuccessCount - MissionCount);
			
			// The fade only runs when called from a turn change.
			if(check)
				StartCoroutine(TitleText());
		}
		else if(MissionSuccessIndex == 202011)
		{
			ButtonMng.transform.FindChild("00_BasicFrame/DMissionTitle/DMissionWinCondition").GetComponent<UILabel>().text =
				XmlSaveLoad.XmlScript.StringConvert("INGAME_MISSION_TITLE_TEXT_01_02")+(MissionSuccessTimer - (TurnCount - 1));
			
			//Alarm
			string OriginalText = XmlSaveLoad.XmlScript.StringConvert("INGAME_MISSION_ALARM_TEXT_01");
			// Same template expansion as above, but counting down MissionSuccessTimer.
			System.Text.StringBuilder TextSB = new System.Text.StringBuilder();
			for(int i = 0; i < OriginalText.Length; i++)
			{
				if(OriginalText[i] == '$')
				{
					TextSB.Append("\n");
				}
				else if(OriginalText[i] == '%')
				{
					switch(OriginalText.Substring(i+1, 2))
					{
					case "TU":
						TextSB.Append((MissionSuccessTimer - (TurnCount - 1)).ToString());
						break;
					}
					i += 2;
				}
				else
				{
					TextSB.Append(OriginalText[i]);
				}
			}
			ButtonMng.transform.FindChild("TurnFrame/DMissionWinCondition").GetComponent<UILabel>().text = TextSB.ToString();
			
			// Compares the first five characters of the scene name, so the name needs at least
			// five characters. Scenes starting "11004" show objects left as MissionObject.Count -
			// MissionCount, and other scenes hide both lose labels.
			if(Application.loadedLevelName.Substring(0, 5) == "11004")
			{
				ButtonMng.transform.FindChild("00_BasicFrame/DMissionTitle/DMissionLoseCondition").GetComponent<UILabel>().text =
					XmlSaveLoad.XmlScript.StringConvert("INGAME_MISSION_TITLE_TEXT_03_03")+(MissionObject.Count - MissionCount);
				ButtonMng.transform.FindChild("TurnFrame/DMissionLoseCondition").GetComponent<UILabel>().text =
					XmlSaveLoad.XmlScript.StringConvert("INGAME_MISSION_TITLE_TEXT_03_03")+(MissionObject.Count - MissionCount);
			}
			else
			{
				ButtonMng.transform.FindChild("00_BasicFrame/DMissionTitle/DMissionLoseCondition").gameObject.SetActive(false);
				ButtonMng.transform.FindChild("TurnFrame/DMissionLoseCondition").gameObject.SetActive(false);
			}
			
			if(check)
				StartCoroutine(TitleText());
		}
		else if(MissionSuccessIndex == 201021)
		{
			// Win text counts down the fail timer, and the lose text shows mission objects left,
			// MissionObject.Count - MissionCount.
			ButtonMng.transform.FindChild("00_BasicFrame/DMissionTitle/DMissionWinCondition").GetComponent<UILabel>().text =
				XmlSaveLoad.XmlScript.StringConvert("INGAME_MISSION_TITLE_TEXT_01_02")+(MissionFailTimer - (TurnCount - 1));
			ButtonMng.transform.FindChild("00_BasicFrame/DMissionTitle/DMissionLoseCondition").GetComponent<UILabel>().text =
				XmlSaveLoad.XmlScript.StringConvert("INGAME_MISSION_TITLE_TEXT_05_03")+(MissionObject.Count - MissionCount);
			
			//Alarm
			string OriginalText = XmlSaveLoad.XmlScript.StringConvert("INGAME_MISSION_ALARM_TEXT_01");
			// Same "TU" template expansion using MissionFailTimer.
			System.Text.StringBuilder TextSB = new System.Text.StringBuilder();
			for(int i = 0; i < OriginalText.Length; i++)
			{
				if(OriginalText[i] == '$')
				{
					TextSB.Append("\n");
				}
				else if(OriginalText[i] == '%')
				{
					switch(OriginalText.Substring(i+1, 2))
					{
					case "TU":
						TextSB.Append((MissionFailTimer - (TurnCount - 1)).ToString());
						break;
					}
					i += 2;
				}
				else
				{
					TextSB.Append(OriginalText[i]);
				}
			}
			ButtonMng.transform.FindChild("TurnFrame/DMissionWinCondition").GetComponent<UILabel>().text = TextSB.ToString();
			ButtonMng.transform.FindChild("TurnFrame/DMissionLoseCondition").GetComponent<UILabel>().text =
				XmlSaveLoad.XmlScript.StringConvert("INGAME_MISSION_TITLE_TEXT_05_03") + (MissionObject.Count - MissionCount);
			
			if(check)
				StartCoroutine(TitleText());
		}
		//nothing
		else
		{
			// Used for any other success index, including 0 when no mission row matched: all four
			// condition labels are hidden.
			ButtonMng.transform.FindChild("00_BasicFrame/DMissionTitle/DMissionWinCondition").gameObject.SetActive(false);
			ButtonMng.transform.FindChild("00_BasicFrame/DMissionTitle/DMissionLoseCondition").gameObject.SetActive(false);
			ButtonMng.transform.FindChild("TurnFrame/DMissionWinCondition").gameObject.SetActive(false);
			ButtonMng.transform.FindChild("TurnFrame/DMissionLoseCondition").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Fades both TurnFrame labels in, waits three seconds, then fades them out. WaitForSeconds
	/// runs on scaled time, so at timeScale 0 the fade-out waits until time resumes.
	/// </summary>
	IEnumerator TitleText()
	{
		ButtonMng.transform.FindChild("TurnFrame/DMissionWinCondition").GetComponent<TweenAlpha>().PlayForward();
		ButtonMng.transform.FindChild("TurnFrame/DMissionLoseCondition").GetComponent<TweenAlpha>().PlayForward();
		
		yield return new WaitForSeconds(3);
		
		ButtonMng.transform.FindChild("TurnFrame/DMissionWinCondition").GetComponent<TweenAlpha>().PlayReverse();
		ButtonMng.transform.FindChild("TurnFrame/DMissionLoseCondition").GetComponent<TweenAlpha>().PlayReverse();
	}

	// Update is called once per frame
	void Update ()
	{
		// Escape toggles the option menu. A running game opens it through ButtonMng.Option, and a
		// paused game (timeScale 0) closes it here.
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			if (Time.timeScale != 0.0f)
			{
				ButtonMng.Option ();
			}
			else
			{
				if (!SlowCheck)
					ButtonMng.transform.root.FindChild("04_SlowMode/Slow").GetComponent<TweenAlpha>().PlayReverse();
				
				CameraMovingCheck = true;
				// Restores the speed that ButtonMng saved in timescale, then zeroes that saved
				// value. The tween is reset and enabled before the Option object is hidden, so it
				// replays the next time the menu opens.
				Time.timeScale = ButtonMng.timescale;
				ButtonMng.timescale = 0f;
				ButtonMng.transform.FindChild("Option/GameObject").GetComponent<TweenScale>().ResetToBeginning();
				ButtonMng.transform.FindChild("Option/GameObject").GetComponent<TweenScale>().enabled = true;
				ButtonMng.transform.FindChild("Option").gameObject.SetActive(false);
			}
		}
		//### TutorialMode FirstLoop ###
		if (Application.loadedLevelName == "11405101" || Application.loadedLevelName == "11405201"
		    || Application.loadedLevelName == "11405301")
		{
			// Idle sound loop for three listed scenes. After each play the next delay is
			// Random.Range(3, 8), an integer from 3 to 7 seconds.
			if (IdleSound > 0)
				IdleSound -= Time.deltaTime;
			else
			{
				Ingame_Sound_Manager.Audio_Play (gameObject.GetComponent<AudioSource> (), "22080001", XmlSaveLoad.Status_Data.EffectSoundVolume);
				IdleSound = UnityEngine.Random.Range (3, 8);
			}
		}

		// Both rays follow the pointer: one through the main camera for world clicks, one through
		// the UI camera to detect the pointer being over the UI.
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		uiray = uicam.ScreenPointToRay (Input.mousePosition);
		
		
		//set layermask
		if(SelectUnitNum != -1 && PU[SelectUnitNum].AimingSettingCheck)
		{
			// While the selected unit is aiming, the world ray uses the aiming mask instead of the
			// normal one.
			targetlayermask = aimlayermask;
		}
		else
		{
			targetlayermask = layermask;
		}

		// Planning phase: pointer and click handling only run while Ready is false.
		if(!Ready)
		{
			// Any UI collider within 300 units under the pointer blocks world clicks for this
			// frame.
			if(!Physics.Raycast(uiray, 300))
			{
				// Leaving the UI while the selected unit is setting bullets allows camera movement
				// again. The UI branch below turns it off.
				if(SelectUnitNum != -1 && PU[SelectUnitNum].BulletSettingCheck)
				{
					CameraMovingCheck = true;
				}
				
				
				UICheck = false;
				//camera.physics.raycast~(\^_^/)
				if(Physics.Raycast (ray, out hit, 300 ,targetlayermask) && Input.GetMouseButtonDown(0))
				{
					// Any pending setting mode on the selected unit other than target supply makes
					// the click return from Update at once. The mission judge and camera code are
					// then skipped for that frame as well.
					if(SelectUnitNum != -1)
					{
						if(	PU[SelectUnitNum].AttackSettingCheck||
							PU[SelectUnitNum].MoveSettingCheck||
							PU[SelectUnitNum].AimingSettingCheck||
							PU[SelectUnitNum].BulletSettingCheck||
							PU[SelectUnitNum].ActiveSupplySettingCheck)
						{
							return;
						}
					}
					
					// A mine under the click starts its Activate coroutine by name, whether or not
					// a unit is also hit.
					if(hit.transform.tag == "Mine")
					{
						hit.transform.GetComponent<Mine>().StartCoroutine("Activate");
					}
					
					// The hit object must be a unit's own GameObject to match. The first match
					// handles the click and the loop breaks.
					for(int i = 0; i < PU.Count; i++)
					{
						if(PU[i].gameObject == hit.transform.gameObject)
						{
							//Not Selected Unit
							if(SelectUnitNum == -1)
							{
								// With nothing selected, clicking a unit selects it and builds its
								// order panel.
								ClickUISetting(i);
							}
							//Selected Unit
							else
							{
								//SelectUnit Exchange
								if(SelectUnitNum != i)
								{
									// Clicking a different unit switches the selection only when
									// the current unit has no setting mode active. Because of the
									// early return above, the only mode that can reach the
									// branches below is target supply.
									if(!PU[SelectUnitNum].TargetSupplySettingCheck && 
										!PU[SelectUnitNum].AttackSettingCheck &&
										!PU[SelectUnitNum].AimingSettingCheck &&
										!PU[SelectUnitNum].ActiveSupplySettingCheck&&
										!PU[SelectUnitNum].MoveSettingCheck&&
										!PU[SelectUnitNum].BulletSettingCheck)
									{
										ClickUISetting(i);
									}
									//SupplySetting
									else if(PU[SelectUnitNum].TurnBehaviour[0] == 0
										&& PU[SelectUnitNum].Supply.EquipDistance >= 
										Vector3.Distance(hit.transform.root.position, PU[SelectUnitNum].transform.position))
									{
										PU[SelectUnitNum].SupplyTarget[0] = hit.transform.root;
									}
									else if(PU[SelectUnitNum].TurnBehaviour[1] == 0
										&& PU[SelectUnitNum].Supply.EquipDistance >=
										Vector3.Distance(hit.transform.root.position, PU[SelectUnitNum].transform.position))
									{
										PU[SelectUnitNum].SupplyTarget[1] = hit.transform.root;
									}
								}
								//이미 선택한 상태
								else
								{	
									//조준끝나기 전에는 해지X
									if(PU[SelectUnitNum].AimingSettingCheck)
									{
										return;
									}
									else if(PU[SelectUnitNum].TargetSupplySettingCheck)
									{
										// Clicking the selected unit itself during target supply
										// makes it its own supply target, with the same free-slot
										// and distance rules.
										if(PU[SelectUnitNum].TurnBehaviour[0] == 0
											&& PU[SelectUnitNum].Supply.EquipDistance >= 
											Vector3.Distance(hit.transform.root.position, PU[SelectUnitNum].transform.position))
										{
											PU[SelectUnitNum].SupplyTarget[0] = hit.transform.root;
										}
										else if(PU[SelectUnitNum].TurnBehaviour[1] == 0
											&& PU[SelectUnitNum].Supply.EquipDistance >=
											Vector3.Distance(hit.transform.root.position, PU[SelectUnitNum].transform.position))
										{
											PU[SelectUnitNum].SupplyTarget[1] = hit.transform.root;
										}
									}
									//UI Selected Setting False
									else
									{
										// A second click on the selected unit with no mode active
										// clears the selection and hides the order panel.
										SelectUnitNum = -1;
										SelectUI.transform.position = new Vector3(0, -1000, 0);
										ButtonMng.OrderFrame.SetActive(false);
									}
								}
								
								break;
							}
						}
					}
				}
			}
			//===UI
			else
			{
				UICheck = true;
				
				if(SelectUnitNum != -1 && PU[SelectUnitNum].BulletSettingCheck)
				{
					CameraMovingCheck = false;
				}
			}
		}
		//===
		else
		{
			// Execution phase. This timer enforces the 18 second cap on waiting for units.
			TurnLimitEndTimer += Time.deltaTime;
			
			// The turn ends when the report count covers every listed unit, or when 18 seconds
			// pass. Dead units stay in the lists, which is why the count is seeded with them
			// below.
			if(TurnEndUnit >= PU.Count + EU.Count + EBoss.Count || TurnLimitEndTimer >= 18)
			{
				
				// Once the condition holds, one more second passes before the new turn, so the
				// last actions can finish on screen.
				TurnEndTimer += Time.deltaTime;
				if(TurnEndTimer > 1)
				{
					TurnLimitEndTimer = 0;
					// Wave runs before TurnCount++, so it sees the number of the turn that just
					// ended. With DefaultWaveTurn 3, waves begin at the end of turn 3.
					Wave();
					TurnCount++;
					
					// Refreshes the remaining-turn labels for the new count and plays the fade.
					MissionTitleRefresh(true);
					
					ButtonMng.transform.FindChild("00_BasicFrame/TurnEndButton").gameObject.SetActive(true);
					ButtonMng.transform.FindChild("00_BasicFrame/TurnStatusFrame").GetComponent<UISprite>().color = new Color(2/255f, 247/255f, 198/255f);
					ButtonMng.transform.FindChild("00_BasicFrame/TurnStatusFrame/DynamicLabel").GetComponent<UILabel>().text = 
						XmlSaveLoad.XmlScript.StringConvert("INGAME_COMMON_PLAN");
					
					//turn end
					TurnEndUnit = DeadEnemy + (PU.Count - PUCount);
					
					// TurnEndUnit was just reseeded with units that can never report again,
					// DeadEnemy plus PU.Count - PUCount. Then every unit's TurnEnd flag and
					// obstacle carving are cleared so they act afresh.
					for(int i = 0; i < PU.Count; i++)
					{
						PU [i].TurnEnd = false;
						PU [i].Obstacle.carving = false;
					}
					for(int i = 0; i < EU.Count; i++)
					{
						EU [i].TurnEnd = false;
						EU [i].Obstacle.carving = false;
					}
					for(int i = 0; i < PTU.Count; i++)
					{
						PTU[i].TurnEnd = false;
					}
					
					// Only the first boss takes part in turns.
					if(EBoss.Count != 0)
						EBoss[0].TurnEnd = false;
					
					TurnEndTimer = 0;
					// Back to planning, so clicks are accepted again.
					Ready = false;
				}
			}
		}
		
		//Mission Success, Fail, GameOver JUDGE
		if(MissionEndCheck != string.Empty)
		{
			// Any end state keeps the turn cycle frozen by clearing Ready every frame.
			Ready = false;
			
			//Mission(Dialogue)
			if(ResultSequence == 0)
			{
				// Three scenes play an end dialogue on success, which sets ResultSequence to 1,
				// and skip straight to the result delay on fail or game over. All other scenes go
				// directly to 2.
				if(Application.loadedLevelName == "19001102")
				{
					if(MissionEndCheck == "Success")
					{
						//Stop BGM and Setting!!
						ButtonMng.CameraMoveTarget = new Vector3[1];
						// The camera is pointed at the EU entry named "Iota". If none exists, the
						// single target stays at the zero vector left by new Vector3[1].
						for(int i = 0; i < EU.Count; i++)
						{
							if(EU[i].name == "Iota")
								ButtonMng.CameraMoveTarget[0] = EU[i].transform.position;
						}
						
						ButtonMng.StartCoroutine("CameraMove");
						
						// Jumps the dialogue index ahead by three before the dialogue coroutine
						// starts.
						ButtonMng.DialogueSequence += 3;
						ButtonMng.transform.FindChild("DialogueUI").gameObject.SetActive(true);
						
						ButtonMng.StartCoroutine("DialogueCoroutine");
						
						ResultSequence = 1;
					}
					else if(MissionEndCheck == "Fail"
						|| MissionEndCheck == "GameOver")
					{
						ResultSequence = 2;
					}
				}
				else if(Application.loadedLevelName == "19101103")
				{
					if(MissionEndCheck == "Success")
					{
						//Stop BGM and Setting!!
						ButtonMng.CameraMoveTarget = new Vector3[1];
						// The boss scene needs EBoss to hold at least one entry, since it aims the
						// camera at EBoss[0].
						ButtonMng.CameraMoveTarget [0] = EBoss [0].transform.position;
						
						ButtonMng.StartCoroutine("CameraMove");
						
						ButtonMng.DialogueSequence += 3;
						ButtonMng.transform.FindChild("DialogueUI").gameObject.SetActive(true);
						
						ButtonMng.StartCoroutine("DialogueCoroutine");
						
						ResultSequence = 1;
					}
					else if(MissionEndCheck == "Fail"
						|| MissionEndCheck == "GameOver")
					{
						ResultSequence = 2;
					}
				}
				else if(Application.loadedLevelName == "19201103")
				{
					if(MissionEndCheck == "Success")
					{
						//Stop BGM and Setting!!
						
						ButtonMng.DialogueSequence += 3;
						ButtonMng.transform.FindChild("DialogueUI").gameObject.SetActive(true);
						
						ButtonMng.StartCoroutine("DialogueCoroutine");
						
						ResultSequence = 1;
					}
					else if(MissionEndCheck == "Fail"
						|| MissionEndCheck == "GameOver")
					{
						ResultSequence = 2;
					}
				}
				else
				{
					ResultSequence = 2;
				}
			}
			//Mission(Result)
			else if(ResultSequence == 2)
			{
				// Result runs once after two seconds of scaled time. ResultSequence then becomes
				// 3, so neither branch above runs again.
				GameOverTimer += Time.deltaTime;
				
				if(GameOverTimer >= 2f)
				{
					Result();
					
					ResultSequence ++;
					GameOverTimer = 0f;
				}
			}
		}
		else
		{
			// Judging only happens while no end state is set, so the first result found sticks.
			MissionSuccessFailJudge();
		}
		
		
		// Camera control stops for good once ResultSequence leaves 0.
		if(CameraMovingCheck && ResultSequence == 0)
		{
			//camera control
			//mobile
			if(Application.loadedLevelName != "10005101N"
				&& (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android))
			{
				// Pinch zoom: finger spacing now is compared with the spacing one frame ago
				// (position - deltaPosition). Spreading the fingers lowers distance, which zooms
				// in. Example: 200 px growing to 210 px gives diff 10, and at deltaTime 0.02
				// distance falls by 10 × 20 × 0.02 = 4.
				if(Input.touchCount == 2)
				{
					Touch touchZero = Input.GetTouch(0);
					Touch touchOne = Input.GetTouch(1);
					
					
					Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
					Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
					
					float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
					float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
					
					float deltaMagnitudeDiff = touchDeltaMag - prevTouchDeltaMag;
					
					distance -= deltaMagnitudeDiff * 20f *Time.deltaTime;
				}
				if(Input.touchCount == 1)
				{
					// Single-finger drag with a dead zone of 0.4 pixels per frame on each axis, so
					// a tap does not nudge the camera.
					if( Input.GetTouch(0).deltaPosition.x > 0.4 ||
					    Input.GetTouch(0).deltaPosition.x < -0.4 ||
					    Input.GetTouch(0).deltaPosition.y > 0.4 ||
					    Input.GetTouch(0).deltaPosition.y < -0.4)
					{
						// Pos is the pivot itself. It moves against the finger along the pivot's
						// right and forward axes, scaled by dpi / 97 and by sensitivity + 0.5.
						// Example: deltaX 10, dpi 194, sensitivity 1 gives 10 × 0.3 × 2 × 0.3 ×
						// 1.5 = 2.7 units.
						Transform Pos = transform.parent;
						Pos.position -= transform.parent.right * Input.touches [0].deltaPosition.x * 0.3f * (Screen.dpi / 97) * 0.3f * (XmlSaveLoad.Status_Data.SensitiveLevel + 0.5f) + 
										transform.parent.forward *  Input.touches [0].deltaPosition.y * 0.3f * (Screen.dpi / 97) * 0.3f * (XmlSaveLoad.Status_Data.SensitiveLevel + 0.5f);
						
						
						// The pivot is clamped to the bounds and pinned to y = 0 after every drag.
						transform.parent.position = new Vector3 (Mathf.Clamp (transform.parent.position.x, CameraMinX, CameraMaxX), 0, Mathf.Clamp (transform.parent.position.z, CameraMinZ, CameraMaxZ));
					}
				}
			}
			//PC
			else if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
			{
				//Zoom
				distance -= Input.GetAxis ("Mouse ScrollWheel") * 20 * 12 * Time.deltaTime * 15;
				
				//Move camera
				if(Input.GetMouseButton(0))
				{
					// Editor path: the scroll wheel zooms, and a left-button drag past 0.2 axis
					// units pans against the mouse. In scene "10005101N" on a phone neither branch
					// matches, so there is no camera input.
					if( Input.GetAxis("Mouse X") >= 0.2f ||
					    Input.GetAxis("Mouse X") <= -0.2f ||
					    Input.GetAxis("Mouse Y") >= 0.2f ||
					    Input.GetAxis("Mouse Y") <= -0.2f)
					{
						// Moves against the mouse motion in world units taken straight from the
						// axis values.
						transform.parent.position += -transform.parent.right * Input.GetAxis("Mouse X") + -transform.parent.forward * Input.GetAxis("Mouse Y");
						transform.parent.position = new Vector3 (Mathf.Clamp (transform.parent.position.x, CameraMinX, CameraMaxX), 0, Mathf.Clamp (transform.parent.position.z, CameraMinZ, CameraMaxZ));
					}
				}
			}
			
			//Clamp
			distance = Mathf.Clamp (distance, 30, 78);
			
			//camera instantiate transform
			if(Application.loadedLevelName != "10005101N")
				transform.position = transform.parent.position + transform.TransformDirection (new Vector3 (0, 0, -distance));
			
			//When Click Unit
			if(CamTarget != Vector3.zero)
			{
				// Each frame the pivot closes 40 percent of the gap to CamTarget. From 10 units
				// away it steps to 6, 3.6, 2.16, 1.3 and 0.78, and the target is cleared once
				// under 1 unit.
				if(Vector3.Distance(transform.parent.position, CamTarget) >= 1.0f)
				{
					transform.parent.position = Vector3.Lerp(transform.parent.position, CamTarget, 0.4f);
				}
				else
				{
					CamTarget = Vector3.zero;
				}
				
				//조기종료
				if(transform.parent.position.x < CameraMinX ||
				   transform.parent.position.x > CameraMaxX ||
				   transform.parent.position.z < CameraMinZ ||
				   transform.parent.position.z > CameraMaxZ)
				{
					// A target outside the bounds could never be reached, because the clamp below
					// pulls the pivot back each frame, so the glide is abandoned.
					CamTarget = Vector3.zero;
				}
				
				// Clamps the pivot again after the glide step.
				transform.parent.position = new Vector3 (Mathf.Clamp (transform.parent.position.x, CameraMinX, CameraMaxX), 0, Mathf.Clamp (transform.parent.position.z, CameraMinZ, CameraMaxZ));
			}
		}
	}
	
	/// <summary>
	/// Called once per turn change. It spawns the current wave set one enemy every WaveInterval
	/// turns, idles, then loads a fresh random set for the same difficulty.
	/// </summary>
	void Wave()
	{
		//DefaultWaveTurn == 0 Nothing
		if(TurnCount < DefaultWaveTurn || DefaultWaveTurn == 0)
			return;
		
		// Spawning phase: each call counts one turn toward the next spawn.
		if(!WaveEndCheck)
		{
			WaveCount++;
			if(WaveCount >= WaveInterval)
			{

				// Each spawn picks a random spawn point, so WavePoint must not be empty.
				int randomPoint = UnityEngine.Random.Range(0, WavePoint.Count);
				// The prefab slot comes from the digit at position 4 of the index string, minus 1.
				// If that gives 0 (digit '1'), the digit at position 5 minus 1 is used instead. If
				// it gives -1 (digit '0'), slot 8 is used. Example: '3' picks slot 2, and '1'
				// followed by '4' picks slot 3.
				int EnemyListNum = int.Parse(EnemyWaveIndex[WaveSequence][4].ToString())-1;
				if(EnemyListNum == 0)
					EnemyListNum = int.Parse(EnemyWaveIndex[WaveSequence][5].ToString())-1;
				else if(EnemyListNum == -1)
					EnemyListNum = 8;
				
				// The index is written onto the prefab's component before Instantiate, so the new
				// clone is created carrying it.
				WavePrefab[EnemyListNum].GetComponent<Enemy_Unit>().Index = EnemyWaveIndex[WaveSequence];
				
				Instantiate(WavePrefab[EnemyListNum], WavePoint[randomPoint].position, WavePoint[randomPoint].rotation);
				
				WaveCount = 0;
				WaveSequence++;
			}
			
			// After the last entry has spawned, Wave switches to idling.
			if(WaveSequence >= EnemyWaveIndex.Count)
			{
				WaveEndCheck = true;
			}
		}
		else
		{
			// Idle phase: WaveSequence keeps counting one per turn until EnemyWaveIndex.Count +
			// WaveStartTiming - 1. Example: 4 entries and WaveStartTiming 3 reload on the second
			// idle call (5, then 6), so WaveStartTiming - 1 turns pass.
			WaveSequence ++;
			if(WaveSequence >= EnemyWaveIndex.Count + WaveStartTiming - 1)
			{
				WaveEndCheck = false;
				WaveSequence = 0;
				WaveCount = 10;
				
				// Clears the used set, then loads and filters the wave table again, exactly as
				// Start does.
				EnemyWaveIndex.Clear();
				//Enemy Wave Setting
				TextAsset textXML =  Resources.Load("XML/Unit/Ingame_Enemey_Wave") as TextAsset; 
				XmlDocument xmldoc = new XmlDocument ();
				xmldoc.LoadXml (textXML.text);
				XmlNodeList elem = xmldoc.GetElementsByTagName ("EnemyWave");
				List<XmlNode> levellist = new List<XmlNode>();
				foreach (XmlNode xn in elem)
				{
					if(xn["DifficultyType"].InnerText == MissionWaveLevel.ToString())
					{
						levellist.Add(xn);
					}
				}
				
				// A new random row for the same difficulty. Its EnemyTiming sets both the counter
				// and the interval, so its first enemy spawns on the next call.
				int randomwave = UnityEngine.Random.Range(0, levellist.Count);
				int i = 0;
				WaveStartTiming = int.Parse(levellist[randomwave]["TurnTiming"].InnerText);
				WaveCount = WaveInterval = int.Parse(levellist[randomwave]["EnemyTiming"].InnerText);
				
				//Load Enemy Wave Data
				for(i = 1; i < 10; i++)
				{
					if(levellist[randomwave]["EnemyIndex0"+i].InnerText != "0")
					{
						EnemyWaveIndex.Add(levellist[randomwave]["EnemyIndex0"+i].InnerText);
					}
				}
			}
		}
	}
	/// <summary>
	/// Waits half a second of scaled time, then loads the scene asynchronously and yields one frame
	/// per check until it is done.
	/// </summary>
	IEnumerator LoadScene (string LevelName)
	{
		yield return new WaitForSeconds (0.5f);		
		AsyncOperation AO = Application.LoadLevelAsync (LevelName);
		
		while (!AO.isDone)
			yield return true;
	}
	/// <summary>
	/// Applies the mission outcome to the saved game and shows the matching result frame. Success
	/// with a follow-on scene carries state forward and returns early. Otherwise rewards are
	/// granted (success), the lose frame is shown (fail) or the save is finished (game over). Then
	/// unit state is written back and dead units are removed from the roster.
	/// </summary>
	void Result()
	{
		//Mission(Win)
		ButtonMng.transform.FindChild("01_OrderFrame").gameObject.SetActive (false);
					
		// Seconds since this scene loaded, rounded, are added to total play time whatever the
		// outcome.
		int intPlayTime = Mathf.RoundToInt (Time.timeSinceLevelLoad);
		int i = 0;

		XmlSaveLoad.Game_Data.PlayTime += intPlayTime;

		#region 시험용 속성 확인 및 고유값 입력 값 할당
		if (MissionEndCheck == "Success")
		{
			//#RandomLevel
			string NextIndex = "0";
			// Candidate next scenes come from the row for this scene in the random-level table.
			// "0" entries are left out, and one of the rest is picked at random, so a matching row
			// needs at least one non-zero entry. Example: two candidates give Random.Range(0, 2).
			List<string> SelectList = new List<string> ();
			
			//RandomIndex Setting
			TextAsset textXML =  Resources.Load("XML/Unit/Ingame_RandomLevel") as TextAsset; 
			XmlDocument xmldoc = new XmlDocument ();
			xmldoc.LoadXml (textXML.text);
			XmlNodeList elem = xmldoc.GetElementsByTagName ("Random");
			foreach (XmlNode xn in elem)
			{
				if(xn["Index"].InnerText == Application.loadedLevelName)
				{
					if(xn["NextSceneIndex01"].InnerText != "0")
					{
						SelectList.Add (xn["NextSceneIndex01"].InnerText);
					}
					if(xn["NextSceneIndex02"].InnerText != "0")
					{
						SelectList.Add (xn["NextSceneIndex02"].InnerText);
					}
					if(xn["NextSceneIndex03"].InnerText != "0")
					{
						SelectList.Add (xn["NextSceneIndex03"].InnerText);
					}
					
					NextIndex = SelectList[UnityEngine.Random.Range (0, SelectList.Count)];
				}
			}		
			// A follow-on scene carries score, kills and drops forward by renaming
			// BossSceneDataSave to "DataSave", which Start of the next scene looks for. Unit
			// health and statuses are saved first. The return skips all rewards, so they are only
			// granted in a scene with no follow-on.
			if(NextIndex != "0")
			{
				BossSceneSaveData BSSD = GameObject.Find ("BossSceneDataSave").GetComponent<BossSceneSaveData> ();
				BSSD.Score = Score;
				BSSD.KillEnemy = DeadEnemy;
				BSSD.DropItem = DropItemList;
				
				BSSD.SaveCheck = true;
				BSSD.transform.name = "DataSave";
				
				//player data save
				for (i = 0; i < PU.Count; i++)
				{
					UnitInfomation UI = new UnitInfomation ();
					
					// The stored entry is read, changed and assigned back. The final assignment
					// keeps the change whether UnitInfomation is a class or a struct.
					UI = XmlSaveLoad.Game_Data.UnitInfo [PU [i].XmlSlotNum];
					UI.UnitCurrentHealth = PU [i].CurrentHealth;
					UI.PanicStatus = PU [i].PanicStatus;
					UI.FractureStatus = PU [i].FractureStatus;
					UI.BleedStatus = PU [i].BleedStatus;
					
					XmlSaveLoad.Game_Data.UnitInfo [PU [i].XmlSlotNum] = UI;
				}

				ButtonMng.transform.FindChild("Panel").gameObject.SetActive(true);
				StartCoroutine (LoadScene (NextIndex));
				
				return;
			}
			
			//boss level index setting
			if (Application.loadedLevelName == "19001101" || Application.loadedLevelName == "19101101"
				|| Application.loadedLevelName == "19101102" || Application.loadedLevelName == "19201101"
				|| Application.loadedLevelName == "19201102")
			{
				//TempData BossScene
				BossSceneSaveData BSSD = GameObject.Find ("BossSceneDataSave").GetComponent<BossSceneSaveData> ();
				// Five listed scenes use a fixed chain instead of the random table, each loading
				// the scene id written below it, with the same carry-over and unit save as above.
				BSSD.Score = Score;
				BSSD.KillEnemy = DeadEnemy;
				BSSD.DropItem = DropItemList;
				
				BSSD.SaveCheck = true;
				BSSD.transform.name = "DataSave";
				
				for (i = 0; i < PU.Count; i++)
				{
					UnitInfomation UI = new UnitInfomation ();
					
					UI = XmlSaveLoad.Game_Data.UnitInfo [PU [i].XmlSlotNum];
					UI.UnitCurrentHealth = PU [i].CurrentHealth;
					UI.PanicStatus = PU [i].PanicStatus;
					UI.FractureStatus = PU [i].FractureStatus;
					UI.BleedStatus = PU [i].BleedStatus;
					
					XmlSaveLoad.Game_Data.UnitInfo [PU [i].XmlSlotNum] = UI;
				}

				ButtonMng.transform.FindChild("Panel").gameObject.SetActive (true);
				
				if (Application.loadedLevelName == "19001101")
					NextIndex = "19001102";
				else if (Application.loadedLevelName == "19101101")
					NextIndex = "19101102";
				else if (Application.loadedLevelName == "19101102")
					NextIndex = "19101103";
				else if (Application.loadedLevelName == "19201101")
					NextIndex = "19201102";
				else if (Application.loadedLevelName == "19201102")
					NextIndex = "19201103";
				StartCoroutine (LoadScene (NextIndex));
				
				return;
			}
			
			// All line sprites of the result frame take the accent colour on a win.
			foreach(UISprite uis in ButtonMng.ResultFrame.transform.FindChild("Line").GetComponentsInChildren<UISprite>())
			{
				uis.color = new Color (2/255f, 247/255f, 198/255f);
			}
			
			ButtonMng.ResultFrame.transform.FindChild("DialoueFrame/DynamicLabel").GetComponent<UILabel>().text = 
				XmlSaveLoad.XmlScript.StringConvert(XmlSaveLoad.Game_Data.WinDialogue);

			ButtonMng.ResultFrame.transform.FindChild("WinFrame/RESULT_TEXT_02/DynamicLabel").GetComponent<UILabel>().text = Score.ToString("n0");
			// Kills shown on the win frame include those carried in from earlier scenes.
			ButtonMng.ResultFrame.transform.FindChild("WinFrame/DeadEnemyIcon/DynamicLabel").GetComponent<UILabel>().text = (DeadEnemy + SaveDeadenemy).ToString();
			ButtonMng.ResultFrame.transform.FindChild("WinFrame/RewardParticleIcon/DynamicLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.RewardParticle.ToString("n0");
			ButtonMng.ResultFrame.transform.FindChild("WinFrame/RewardGoldIcon/DynamicLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.RewardGold.ToString("n0");
		
			// Maps tray slots to PU indices. PU has no entry for an empty slot, so with FinalUnit
			// {5, -1, 7}, slot 0 uses PU[0], slot 1 is hidden and raises NoUnitCount to 1, and
			// slot 2 uses PU[1].
			int NoUnitCount = 0;
			for (i = 0; i < 3; i++)
			{
				if (XmlSaveLoad.Game_Data.FinalUnit[i] != -1)
				{
					ButtonMng.ResultFrame.transform.FindChild("WinFrame/Unit_"+i.ToString("00")+"/Icon")
					.GetComponent<UISprite>().spriteName = PU[i-NoUnitCount].Index;
					
					if(PU[i-NoUnitCount].CurrentHealth <= 0)
						ButtonMng.ResultFrame.transform.FindChild("WinFrame/Unit_"+i.ToString("00"))
							.GetComponent<UISprite>().color = Color.red;
				}
				else
				{
					ButtonMng.ResultFrame.transform.FindChild("WinFrame/Unit_"+i.ToString("00")+"/Icon")
						.gameObject.SetActive(false);
					NoUnitCount ++;
				}
			}
			
			// The reward row only scrolls when more than three slots are needed in total.
			int DropItemCount = XmlSaveLoad.Game_Data.RewardShipIndex.Count + XmlSaveLoad.Game_Data.RewardUnitIndex.Count + DropItemList.Count;
			if(DropItemCount <= 3)
			{
				ButtonMng.ResultFrame.transform.FindChild("WinFrame/Scroll View").GetComponent<UIScrollView>().enabled = false;
			}
			else
			{
				ButtonMng.ResultFrame.transform.FindChild("WinFrame/Scroll View").GetComponent<UIScrollView>().enabled = true;
			}
				
			GameObject ItemSlotPref = Resources.Load("Prefab/InGame/UI/ResultItemSlot") as GameObject;
			// Ships, units and items share one row because i carries on across the three loops.
			// Each slot sits at 130 × i - 210, so x is -210, -80, 50, 180 and so on. Each reward
			// ship is added to the ship list here.
			for(i = 0; i < XmlSaveLoad.Game_Data.RewardShipIndex.Count; i++)
			{
				Transform ItemSlot = (Instantiate(ItemSlotPref, Vector3.zero, Quaternion.identity) as GameObject).transform; 
				ItemSlot.parent = ButtonMng.ResultFrame.transform.FindChild("WinFrame/Scroll View");
				ItemSlot.localPosition = new Vector3(130*i -210, 0, 0);
				ItemSlot.localScale = new Vector3(1, 1, 1);
				ItemSlot.FindChild("ShipIcon").GetComponent<UISprite>().spriteName = XmlSaveLoad.Game_Data.RewardShipIndex[i].ToString();
				
				XmlSaveLoad.Game_Data.ShipInfo.Add(new ShipInfomation(XmlSaveLoad.Game_Data.RewardShipIndex[i].ToString()));
				//로비에서 보유한 ShipInfo 목록을 스태틱 ShipInfo에 전달해줌

				ItemSlot.FindChild("ShipIcon").gameObject.SetActive(true);
			}
			// Unit rewards continue the row. i - RewardShipIndex.Count turns the row position back
			// into a unit-list index, and each reward unit joins UnitInfo.
			for(; i < XmlSaveLoad.Game_Data.RewardShipIndex.Count + XmlSaveLoad.Game_Data.RewardUnitIndex.Count; i++)
			{
				Transform ItemSlot = (Instantiate(ItemSlotPref, Vector3.zero, Quaternion.identity) as GameObject).transform; 
				ItemSlot.parent = ButtonMng.ResultFrame.transform.FindChild("WinFrame/Scroll View");
				ItemSlot.localPosition = new Vector3(130*i -210, 0, 0);
				ItemSlot.localScale = new Vector3(1, 1, 1);
				ItemSlot.FindChild("UnitIcon").GetComponent<UISprite>().spriteName = 
					XmlSaveLoad.Game_Data.RewardUnitIndex[i - XmlSaveLoad.Game_Data.RewardShipIndex.Count].ToString();
				XmlSaveLoad.Game_Data.UnitInfo.Add(new UnitInfomation(XmlSaveLoad.Game_Data.RewardUnitIndex[i - XmlSaveLoad.Game_Data.RewardShipIndex.Count].ToString()));
				ItemSlot.FindChild("UnitIcon").gameObject.SetActive(true);
			}
			// Drop items fill the rest of the row, with one star shown per entry in Effect
			// (Star_00, Star_01, ...).
			for(; i < XmlSaveLoad.Game_Data.RewardShipIndex.Count + XmlSaveLoad.Game_Data.RewardUnitIndex.Count + DropItemList.Count; i++)
			{
				Transform ItemSlot = (Instantiate(ItemSlotPref, Vector3.zero, Quaternion.identity) as GameObject).transform; 
				ItemSlot.parent = ButtonMng.ResultFrame.transform.FindChild("WinFrame/Scroll View");
				ItemSlot.localPosition = new Vector3(130*i -210, 0, 0);
				ItemSlot.localScale = new Vector3(1, 1, 1);
				ItemSlot.FindChild("ItemIcon").GetComponent<UISprite>().spriteName = 
					DropItemList[i - (XmlSaveLoad.Game_Data.RewardShipIndex.Count + XmlSaveLoad.Game_Data.RewardUnitIndex.Count)].EquipIndex;

				ItemSlot.FindChild("ItemIcon").gameObject.SetActive(true);
				for(int j = 0; j < DropItemList[i - (XmlSaveLoad.Game_Data.RewardShipIndex.Count + XmlSaveLoad.Game_Data.RewardUnitIndex.Count)].Effect.Count; j++)
					ItemSlot.FindChild("ItemIcon/Star_" + j.ToString("00")).gameObject.SetActive(true);
			}
			
			// Each dropped item goes into the inventory and reports two achievements when a
			// platform manager exists.
			for(i = 0; i < DropItemList.Count; i++)
			{	
				//#CS
				//CS초이스 , 체인지 리워드 , 얻은 아이템 목록 전달용 스태틱클래스
				XmlSaveLoad.Game_Data.Inventory.Add (DropItemList [i]);

				//#CS
				//GPGS ACHV (GET, UPGRADE, SPACESHIP_DEV)
				if(Platform_Manager.PM != null)
				{
					Platform_Manager.PM.Platform_ReportAchievement("YOUR_ACHIEVEMENT_ID_SPACESHIP_DEV");		// SPACESHIP_DEV
					Platform_Manager.PM.Platform_IncrementAchievement("YOUR_ACHIEVEMENT_ID_UPGRADE");			// UPGRADE
					
				}
			}
			//GPGS Achv (get100item, get200item)
			if(Platform_Manager.PM != null)
			{
				Platform_Manager.PM.Platform_IncrementAchievement("YOUR_ACHIEVEMENT_ID_GET_ITEM_1");
				Platform_Manager.PM.Platform_IncrementAchievement("YOUR_ACHIEVEMENT_ID_GET_ITEM_2");	
			}
				


			//#ResultItem
			if(DropItemList.Count < 3)
			{
				// Checked after the total-based setting above, so with fewer than three drop items
				// the scroll is switched off whatever ships and units add.
				ButtonMng.ResultFrame.transform.FindChild("WinFrame/Scroll View").GetComponent<UIScrollView>().enabled = false;
			}
			
			//gold Particle Gain
			if(XmlSaveLoad.Game_Data.DifficultFactor == 1.0f)
			{
				// A DifficultFactor of exactly 1 adds the full score, and any other factor adds
				// half. Mathf.RoundToInt rounds .5 to even, so Score 1001 adds 500.
				XmlSaveLoad.Game_Data.Score += Score;
			}
			else
			{
				XmlSaveLoad.Game_Data.Score += Mathf.RoundToInt(Score*0.5f);
			}
			
			if(XmlSaveLoad.Game_Data.DifficultFactor == 1.0f)
			{
				// A factor of 1 gives the base reward, and any other factor gives base +
				// round(base × 2.5). 100 gives 350, and 3 gives 3 + 8 = 11, since 7.5 rounds to 8.
				XmlSaveLoad.Game_Data.Particles += XmlSaveLoad.Game_Data.RewardParticle;
			}
			else
			{
				XmlSaveLoad.Game_Data.Particles += XmlSaveLoad.Game_Data.RewardParticle
										+ Mathf.RoundToInt(XmlSaveLoad.Game_Data.RewardParticle * 2.5f);
			}
			
			if(XmlSaveLoad.Game_Data.DifficultFactor == 1.0f)
			{
				// Gold follows the same factor rule as particles.
				XmlSaveLoad.Game_Data.Gold += XmlSaveLoad.Game_Data.RewardGold;
			}
			else
			{
				XmlSaveLoad.Game_Data.Gold += XmlSaveLoad.Game_Data.RewardGold
										+ Mathf.RoundToInt(XmlSaveLoad.Game_Data.RewardGold * 2.5f);
			}
		
			// CurrentLevel only rises when the move distance is zero.
			XmlSaveLoad.Game_Data.CurrentRemainParsec += XmlSaveLoad.Game_Data.MoveParsec;
			if(XmlSaveLoad.Game_Data.MoveParsec == 0)
				XmlSaveLoad.Game_Data.CurrentLevel ++;
			
			// The newest record goes to the front with a random offset from -215 to 214. Removing
			// index 5 keeps the list at five entries.
			XmlSaveLoad.Game_Data.RecordList.Insert(0, new RecordStatus(XmlSaveLoad.Game_Data.FinalEvent, UnityEngine.Random.Range(-215, 215)));
			if(XmlSaveLoad.Game_Data.RecordList.Count > 5)
				XmlSaveLoad.Game_Data.RecordList.RemoveAt(5);
			
			XmlSaveLoad.Game_Data.FinalEvent = new SpaceEvent();
			
			// The move distance is subtracted from PlayDistance in normal mode and added in
			// infinity mode.
			if(!XmlSaveLoad.InfinityModeCheck)
			XmlSaveLoad.Game_Data.PlayDistance += -XmlSaveLoad.Game_Data.MoveParsec;
			else
			XmlSaveLoad.Game_Data.PlayDistance += XmlSaveLoad.Game_Data.MoveParsec;
		
			// Pending rewards are cleared so the next Result cannot pay them twice.
			XmlSaveLoad.Game_Data.RewardShipIndex.Clear();
			XmlSaveLoad.Game_Data.RewardUnitIndex.Clear();
			XmlSaveLoad.Game_Data.RewardParticle = XmlSaveLoad.Game_Data.RewardGold = XmlSaveLoad.Game_Data.MoveParsec = 0;

			if (Application.loadedLevelName == "19201103")
			{	
				//#CS
				//SET 시, ACHIEVEMENT
				if (Platform_Manager.PM != null)
				{
					Platform_Manager.PM.Platform_ReportAchievement ("YOUR_ACHIEVEMENT_ID_SET_SUCCESS");		// SET_SUCCESS
				}
				// This one scene also marks the game as ended, clears InShipEndCheck and sets
				// CurrentLevel to 5.
				XmlSaveLoad.GameEndCheck = true;
				//brigde로 돌아가는 메소드
				XmlSaveLoad.Game_Data.InShipEndCheck = false;
				//mission progress to 6
				XmlSaveLoad.Game_Data.CurrentLevel = 5;
			}

			// Clears the in-ship mission number before showing the win frame.
			XmlSaveLoad.Game_Data.InShipMissionNumber = string.Empty;
			ButtonMng.ResultFrame.SetActive(true);
			ButtonMng.ResultFrame.transform.FindChild("WinFrame").gameObject.SetActive(true);
		}
		#endregion

		#region 임무 실패 Result 화면 및 데이터 입력 값 할당
		else if(MissionEndCheck == "Fail")
		{
			// Same tray-slot to PU mapping as the win frame. A unit at zero health or below gets
			// its status frame shown.
			int noUnitCount = 0;
						
			ButtonMng.ResultFrame.transform.FindChild("DialoueFrame/DynamicLabel").GetComponent<UILabel>().text = 
				XmlSaveLoad.XmlScript.StringConvert(XmlSaveLoad.Game_Data.LoseDialogue);
			
			for(i = 0; i < 3; i++)
			{
				if(XmlSaveLoad.Game_Data.FinalUnit[i] != -1)
				{
					ButtonMng.ResultFrame.transform.FindChild("LoseFrame/Unit_"+i.ToString("00")+"/Icon")
						.GetComponent<UISprite>().spriteName = PU[i-noUnitCount].Index;
					
					if(PU[i-noUnitCount].CurrentHealth <= 0)
						ButtonMng.ResultFrame.transform.FindChild("LoseFrame/Unit_"+i.ToString("00")+"/StatusFrame")
							.gameObject.SetActive(true);
					else
						ButtonMng.ResultFrame.transform.FindChild("LoseFrame/Unit_"+i.ToString("00")+"/StatusFrame")
							.gameObject.SetActive(false);
				}
				else
				{
					ButtonMng.ResultFrame.transform.FindChild("LoseFrame/Unit_"+i.ToString("00")+"/Icon")
						.gameObject.SetActive(false);
					ButtonMng.ResultFrame.transform.FindChild("LoseFrame/Unit_"+i.ToString("00")+"/StatusFrame")
						.gameObject.SetActive(false);
					noUnitCount ++;
				}
			}
			
			// Clears the in-ship mission number before showing the lose frame.
			XmlSaveLoad.Game_Data.InShipMissionNumber = string.Empty;
			ButtonMng.ResultFrame.SetActive(true);
			ButtonMng.ResultFrame.transform.FindChild("LoseFrame").gameObject.SetActive(true);
		}
		#endregion
		//#GAMEOVER SCENE 
		else
		{
			//해당 시에 mission number가 null
			XmlSaveLoad.Game_Data.InShipMissionNumber = null;
			// Splits total seconds for the time template. PlayTime 3725 gives 1 hour, (3725 -
			// 3600) / 60 = 2 minutes and 125 % 60 = 5 seconds, shown as 01:02:05.
			int hour = XmlSaveLoad.Game_Data.PlayTime / 3600;
			int minute = (XmlSaveLoad.Game_Data.PlayTime - hour * 3600) / 60;
			int second = (XmlSaveLoad.Game_Data.PlayTime - hour * 3600) % 60;
		
			ButtonMng.ResultFrame.transform.FindChild("BridgeButton/RESULT_TEXT_BUTTON_BRIDGE").GetComponent<UILabel>().text =
				XmlSaveLoad.XmlScript.StringConvert("RESULT_TEXT_BUTTON_TITLE");
			ButtonMng.ResultFrame.transform.FindChild("DialoueFrame/DynamicLabel").GetComponent<UILabel>().text =
				XmlSaveLoad.XmlScript.StringConvert(XmlSaveLoad.Game_Data.LoseDialogue);
			
			ButtonMng.ResultFrame.transform.FindChild("GameOverFrame/Unit/DScoreLabel").GetComponent<UILabel>().text =
				XmlSaveLoad.Game_Data.Score.ToString("n0");
			//Alarm
			string OriginalText = XmlSaveLoad.XmlScript.StringConvert("RESULT_TEXT_08");
			System.Text.StringBuilder TextSB = new System.Text.StringBuilder();
			// Same template rules as the mission alarm, but the codes are "DI" for play distance
			// and "TT" for the formatted play time.
			for(i = 0; i < OriginalText.Length; i++)
			{
				if(OriginalText[i] == '$')
				{
					TextSB.Append("\n");
				}
				else if(OriginalText[i] == '%')
				{
					switch(OriginalText.Substring(i+1, 2))
					{
					case "DI":
						TextSB.Append(XmlSaveLoad.Game_Data.PlayDistance.ToString());
						break;
					case "TT":
						TextSB.Append(hour.ToString("00")+":"+minute.ToString("00")+":"+second.ToString("00"));
						break;
					}
					i += 2;
				}
				else
				{
					TextSB.Append(OriginalText[i]);
				}
			}
			ButtonMng.ResultFrame.transform.FindChild("GameOverFrame/Unit/DynamicLabel").GetComponent<UILabel>().text = TextSB.ToString();
			
			//issue color change
			ButtonMng.ResultFrame.transform.FindChild("Line/RLine01").GetComponent<UISprite>().color = ButtonMng.ResultFrame.transform.FindChild("Line/LLine01").GetComponent<UISprite>().color = new Color(89/255f, 89/255f, 89/255f);
			// The left and right line sprites of each pair share one shade through chained
			// assignment, darker on each row.
			ButtonMng.ResultFrame.transform.FindChild("Line/RLine02").GetComponent<UISprite>().color = ButtonMng.ResultFrame.transform.FindChild("Line/LLine02").GetComponent<UISprite>().color = new Color(64/255f, 64/255f, 64/255f);
			ButtonMng.ResultFrame.transform.FindChild("Line/RLine03").GetComponent<UISprite>().color = ButtonMng.ResultFrame.transform.FindChild("Line/LLine03").GetComponent<UISprite>().color = new Color(38/255f, 38/255f, 38/255f);
			
			//#CS
			//최종 결과 Gameover achv
			if (Platform_Manager.PM != null)
			{
				Platform_Manager.PM.Platform_ReportAchievement ("YOUR_ACHIEVEMENT_ID_FAIL");		// FAIL
			}
			
			ButtonMng.ResultFrame.SetActive(true);
			ButtonMng.ResultFrame.transform.FindChild("GameOverFrame").gameObject.SetActive(true);
		}
		
		// Hides the HUD for every outcome. The early-return paths above never reach this point, so
		// the carry-over object is only destroyed below on a final result.
		ButtonMng.transform.FindChild("00_BasicFrame").gameObject.SetActive (false);
		ButtonMng.transform.FindChild("UnitTray").gameObject.SetActive(false);
		
		
		//＼３／< TempData Delete 1
		if (GameObject.Find ("BossSceneDataSave") != null)
			Destroy (GameObject.Find ("BossSceneDataSave"));
		
		//unit destroy save
		for(i = 0; i < PU.Count; i++)
		{
			// Writes each unit's state back to its roster entry and caps the three statuses at
			// their maximums. Any unit at zero health clears all three FinalUnit slots. A unit
			// with exactly zero supply left gets a new Equip in slot 4.
			UnitInfomation UI = new UnitInfomation();
			
			UI = XmlSaveLoad.Game_Data.UnitInfo[PU[i].XmlSlotNum];
			
			if(PU[i].CurrentHealth <= 0)
			{
				for(int j = 0; j < 3; j++)
				{
					XmlSaveLoad.Game_Data.FinalUnit[j] = -1;
				}
			}
			if(PU[i].RemainSupplyCount == 0)
			{
				UI.UnitEquip[4] = new Equip();
			}

			UI.UnitCurrentHealth = PU[i].CurrentHealth;
			UI.PanicStatus = PU[i].PanicStatus;
			UI.FractureStatus = PU[i].FractureStatus;
			UI.BleedStatus = PU[i].BleedStatus;
			
			// Statuses above their maximum are stored as the maximum.
			if(UI.PanicStatus > UI.PanicMaxStatus)
				UI.PanicStatus = UI.PanicMaxStatus;
			if(UI.FractureStatus > UI.FractureMaxStatus)
				UI.FractureStatus = UI.FractureMaxStatus;
			if(UI.BleedStatus > UI.BleedMaxStatus)
				UI.BleedStatus = UI.BleedMaxStatus;
			
			XmlSaveLoad.Game_Data.UnitInfo[PU[i].XmlSlotNum] = UI;
		}
		
		// Removes dead units from the roster. i only advances when nothing is removed, because
		// RemoveAt shifts the next entry into index i.
		i = 0;
		while(i < XmlSaveLoad.Game_Data.UnitInfo.Count)
		{
			if(XmlSaveLoad.Game_Data.UnitInfo[i].UnitCurrentHealth <= 0)
			{
				if(!XmlSaveLoad.InfinityModeCheck)
				{
					//when unit is founder, it's game over
					if(XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex == "2000101" || 
						XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex == "2000102" || 
						XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex == "2000103")
					{
						// In normal mode, a dead unit with one of the three listed indices ends
						// the save. It counts a loss, updates the high score, starts a fresh
						// GameSaveData and deletes GameSaveData.xml. The break stops the scan
						// because Game_Data now points to the new data.
						XmlSaveLoad.Status_Data.GameLoseCount ++;
						if(XmlSaveLoad.Status_Data.GameHighScore < XmlSaveLoad.Game_Data.Score)
							XmlSaveLoad.Status_Data.GameHighScore = XmlSaveLoad.Game_Data.Score;
						XmlSaveLoad.Game_Data = new GameSaveData();
						
						if(Directory.Exists(Application.persistentDataPath))
						{
							DirectoryInfo PersistentDirInfo = new DirectoryInfo(Application.persistentDataPath);
							FileInfo[]PersistentFile = PersistentDirInfo.GetFiles();
							
							foreach(FileInfo file in PersistentFile)
							{
								if(file.Name == "GameSaveData.xml")
								{
									file.Delete();
								}
							}
						}
						
						break;
					}
				}
				
				//#Delete the researching when death.
				int j = 0;
				// Research entries whose ResearchIndex has '1' as its third character point at a
				// roster position. The entry for the removed unit is dropped, and entries for
				// later units are decremented because RemoveAt below shifts them down one.
				// Example: removing unit 2 turns a research on unit 4 into unit 3. After RemoveAt,
				// j stays put to read the entry that moved in.
				while(j < XmlSaveLoad.Game_Data.CurrentResearchingList.Count)
				{
					if(XmlSaveLoad.Game_Data.CurrentResearchingList[j].ResearchIndex[2] == '1')
					{
						if(XmlSaveLoad.Game_Data.CurrentResearchingList[j].UnitNum == i)
						{
							XmlSaveLoad.Game_Data.CurrentResearchingList.RemoveAt(j);
							if(XmlSaveLoad.Game_Data.CurrentResearchingList.Count == 0)
								break;
						}
						else if(XmlSaveLoad.Game_Data.CurrentResearchingList[j].UnitNum > i)
						{
							Researching BettingResearching = XmlSaveLoad.Game_Data.CurrentResearchingList[j];
							BettingResearching.UnitNum --;
							XmlSaveLoad.Game_Data.CurrentResearchingList[j] = BettingResearching;
							j++;
						}
						else if(XmlSaveLoad.Game_Data.CurrentResearchingList[j].UnitNum < i)
						{
							j++;
						}
					}
					else
					{
						j++;
					}
				}
				
				XmlSaveLoad.Game_Data.UnitInfo.RemoveAt(i);
				// Marks that a unit died during this mission.
				XmlSaveLoad.Game_Data.UnitDead = true;
			}
			else
			{
				i++;
			}
		}
		
		//#CS
		//unit 0 death achv
		if(XmlSaveLoad.Game_Data.UnitDead == false)
		{
			// A mission with no deaths extends the no-death streak, and 30 or more reports an
			// achievement. After a death the flag is only reset for the next mission.
			XmlSaveLoad.Status_Data.UnitNoDeadCount ++;
			if(XmlSaveLoad.Status_Data.UnitNoDeadCount >= 30 && Platform_Manager.PM != null)
			{
				Platform_Manager.PM.Platform_ReportAchievement("YOUR_ACHIEVEMENT_ID_LUCKYGUY");  // LUCKYGUY
			}}
		else
		{
			XmlSaveLoad.Game_Data.UnitDead = false;
		}
		
		// Infinity mode with no units left: while scanning the save folder, GameSaveData.xml is
		// loaded and Infinite_GameSaveData.xml is deleted.
		if(XmlSaveLoad.Game_Data.UnitInfo.Count == 0 && XmlSaveLoad.InfinityModeCheck)
		{
			if(Directory.Exists(Application.persistentDataPath))
			{
				DirectoryInfo PersistentDirInfo = new DirectoryInfo(Application.persistentDataPath);
				FileInfo[]PersistentFile = PersistentDirInfo.GetFiles();
				
				foreach(FileInfo file in PersistentFile)
				{
					XmlSaveLoad.XmlScript.DataLoad("GameSaveData.xml");
					if(file.Name == "Infinite_GameSaveData.xml")
					{
						file.Delete();
					}
				}
				
			}
			XmlSaveLoad.Game_Data.InShipMissionNumber = null;
		}
		
		// Clears the station flag and restores normal speed for whatever the result screen does
		// next.
		XmlSaveLoad.Game_Data.StationCheck = false;
		
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Selects by PU index, with the tray check following the same index.
	/// </summary>
	public void ClickUISetting(int i)
	{
		ClickUISetting (i, null);
	}
	/// <summary>
	/// Selects unit i and rebuilds the order panel from its state. Does nothing while
	/// CameraMovingCheck is false. When Obj is given, its name decides which tray entry is checked.
	/// </summary>
	public void ClickUISetting (int i, GameObject Obj)
	{
		if (!CameraMovingCheck)
			return;
		
		GetComponent<AudioSource> ().PlayOneShot (Clip, XmlSaveLoad.Status_Data.EffectSoundVolume);
		
		SelectUnitNum = i;
		
		SelectUI.transform.position = PU [i].transform.position;
		ButtonMng.UnitTray [0].transform.FindChild("Check").gameObject.SetActive (false);
		ButtonMng.UnitTray [1].transform.FindChild("Check").gameObject.SetActive (false);
		ButtonMng.UnitTray [2].transform.FindChild("Check").gameObject.SetActive (false);
		
		if (Obj != null)
		{
			// Takes the tenth character of the object's name as a digit, minus 1: a '2' there
			// checks tray 1. The name needs at least ten characters with a digit at that position.
			ButtonMng.UnitTray [int.Parse (Obj.name[9].ToString ()) - 1].transform.FindChild("Check").gameObject.SetActive (true);
		}
		else
		{
			ButtonMng.UnitTray [i].transform.FindChild("Check").gameObject.SetActive (true);
		}
		
		UISprite UnitIcon_UISprite= ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon").GetComponent<UISprite>();
		string Index = PU[i].Index;
		ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/BackIcon").GetComponent<UISprite>().spriteName = Index;
		UnitIcon_UISprite.spriteName = Index;
		
		// The HP fill is current / max, so 30 of 120 gives 0.25. Status fills use status × 0.01, a
		// 0 to 100 scale, so 45 fills 0.45. A status turns red at or above its maximum.
		ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon").GetComponent<UISprite>().fillAmount = (float)PU[i].CurrentHealth / (float)PU[i].MaxHealth;
		ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/PanicIcon/Status").GetComponent<UISprite>().fillAmount = (float)PU[i].PanicStatus * 0.01f;
		if(PU[i].PanicStatus >= PU[i].PanicMaxStatus)
		{
			ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/PanicIcon/Status").GetComponent<UISprite>().color = Color.red;
		}
		else
		{
			ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/PanicIcon/Status").GetComponent<UISprite>().color = new Color(2/255f, 247/255f, 198/255f);
		}
		ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/FractureIcon/Status").GetComponent<UISprite>().fillAmount = (float)PU[i].FractureStatus * 0.01f;
		if(PU[i].FractureStatus >= PU[i].FractureMaxStatus)
		{
			ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/FractureIcon/Status").GetComponent<UISprite>().color = Color.red;
		}
		else
		{
			ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/FractureIcon/Status").GetComponent<UISprite>().color = new Color(2/255f, 247/255f, 198/255f);
		}
		ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/BleedIcon/Status").GetComponent<UISprite>().fillAmount = (float)PU[i].BleedStatus * 0.01f;
		if(PU[i].BleedStatus >= PU[i].BleedMaxStatus)
		{
			ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/BleedIcon/Status").GetComponent<UISprite>().color = Color.red;
		}
		else
		{
			ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/BleedIcon/Status").GetComponent<UISprite>().color = new Color(2/255f, 247/255f, 198/255f);
		}
		
		///behaviour check
		
		//-flag
		if(PU[i].TurnBehaviour[1] != 0)
		{
			// With the second behaviour slot filled, the unit's turn check is shown and both
			// weapon buttons are grayed.
			PU[i].UnitUI.transform.FindChild("TurnCheck").GetComponent<UISprite>().enabled = true;
			
			ButtonMng.OrderFrame.transform.FindChild("MainWeaponButton").GetComponent<UISprite>().color =
				ButtonMng.OrderFrame.transform.FindChild("SubWeaponButton").GetComponent<UISprite>().color =
				ButtonMng.OrderFrame.transform.FindChild("MainWeaponButton/WeaponIcon").GetComponent<UISprite>().color = 
				ButtonMng.OrderFrame.transform.FindChild("SubWeaponButton/WeaponIcon").GetComponent<UISprite>().color = Color.gray;
		}
		else
		{
			PU[i].UnitUI.transform.FindChild("TurnCheck").GetComponent<UISprite>().enabled = false;
			
			ButtonMng.OrderFrame.transform.FindChild("MainWeaponButton").GetComponent<UISprite>().color =
				ButtonMng.OrderFrame.transform.FindChild("SubWeaponButton").GetComponent<UISprite>().color = new Color(2/255f, 247/255f, 198/255f);
			
			ButtonMng.OrderFrame.transform.FindChild("MainWeaponButton/WeaponIcon").GetComponent<UISprite>().color =
				ButtonMng.OrderFrame.transform.FindChild("SubWeaponButton/WeaponIcon").GetComponent<UISprite>().color = Color.white;
		}
		
		// The TurnBehaviour codes are the ones listed in the switch below: 0 empty, 1 shoot, 2
		// aim, 3 move, 4 reload, 5 supply, 9 any attack. This branch styles the buttons when the
		// first slot is already used.
		if(PU[i].TurnBehaviour[0] != 0)
		{
			if(PU[i].TurnBehaviour[0] <= 2)
			{
				//Weapon Number same rule
				if(PU[i].SelectWeapon == PU[i].AttackWeaponNum[0])
				{
					//Bullet 0
					if((PU[i].SelectWeapon == 0
						&& PU[i].AttackBullet[0] >= PU[i].SubWeapon.Magazine)
						|| (PU[i].SelectWeapon == 1
						&& PU[i].AttackBullet[0] >= PU[i].MainWeapon.Magazine))
					{
						// The first slot is a shot or aim with the currently selected weapon. If
						// AttackBullet[0] has reached that weapon's magazine (weapon 0 is
						// SubWeapon, 1 is MainWeapon), both fire buttons are grayed: magazine 6
						// with 6 used is gray.
						ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton").GetComponent<UISprite>().color =
							ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Sprite1").GetComponent<UISprite>().color =
							ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Icon").GetComponent<UISprite>().color = Color.gray;
						ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton").GetComponent<UISprite>().color =
							ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite1").GetComponent<UISprite>().color =
							ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Icon").GetComponent<UISprite>().color = Color.gray;
					}
					//Bullet 1
					else
					{
						ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton").GetComponent<UISprite>().color = new Color(2/255f, 247/255f, 198/255f);
						ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Icon").GetComponent<UISprite>().color = Color.white;
						ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Sprite1").GetComponent<UISprite>().color = Color.white;
						ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton").GetComponent<UISprite>().color = new Color(2/255f, 247/255f, 198/255f);
						ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Icon").GetComponent<UISprite>().color = Color.white;
						ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite1").GetComponent<UISprite>().color = Color.white;
					}
				}
				//Bullet 0
				else if((PU[i].SelectWeapon == 0
						&& 0 < PU[i].SubWeapon.Magazine)
							|| (PU[i].SelectWeapon == 1
							&& 0 < PU[i].MainWeapon.Magazine))
				{
					// The other weapon is selected and has ammunition, so both fire buttons are
					// active.
					ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton").GetComponent<UISprite>().color = new Color(2/255f, 247/255f, 198/255f);
					ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Icon").GetComponent<UISprite>().color = Color.white;
					ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Sprite1").GetComponent<UISprite>().color = Color.white;
					ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton").GetComponent<UISprite>().color = new Color(2/255f, 247/255f, 198/255f);
					ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Icon").GetComponent<UISprite>().color = Color.white;
					ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite1").GetComponent<UISprite>().color = Color.white;
				}
				//Bullet Gray
				else
				{
					ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton").GetComponent<UISprite>().color =
						ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Sprite1").GetComponent<UISprite>().color =
						ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Icon").GetComponent<UISprite>().color = Color.gray;
					ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton").GetComponent<UISprite>().color =
						ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite1").GetComponent<UISprite>().color =
						ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Icon").GetComponent<UISprite>().color = Color.gray;	
				}
			}
			else 
			{
				//Bullet 0
				if((PU[i].SelectWeapon == 0
					&& 0 < PU[i].SubWeapon.Magazine)
						|| (PU[i].SelectWeapon == 1
						&& 0 < PU[i].MainWeapon.Magazine))
				{
					// The first slot holds move, reload, supply or any attack, so only the shoot
					// button is styled, by ammunition.
					ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton").GetComponent<UISprite>().color = new Color(2/255f, 247/255f, 198/255f);
					ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Icon").GetComponent<UISprite>().color = Color.white;
					ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Sprite1").GetComponent<UISprite>().color = Color.white;
				}
				//Bullet Gray
				else
				{
					ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton").GetComponent<UISprite>().color =
						ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Sprite1").GetComponent<UISprite>().color =
						ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Icon").GetComponent<UISprite>().color = Color.gray;
				}
			}
			
			/////itembox aiming 가능여부
			if(PU[SelectUnitNum].Index == "2000103"
					|| PU[SelectUnitNum].Index == "2000108")
			{
				// For the two listed unit indices, aiming is available only with OrderDecrease. It
				// is then still grayed if the second slot is used or the same weapon's bullets are
				// spent.
				if(PU[SelectUnitNum].OrderDecrease)
				{
					if(PU[i].TurnBehaviour[1] != 0)
					{
						ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton").GetComponent<UISprite>().color =
							ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite2").GetComponent<UISprite>().color =
							ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite1").GetComponent<UISprite>().color =
							ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Icon").GetComponent<UISprite>().color = Color.gray;
					}
					else if((PU[i].AttackWeaponNum[0] == 0
						&& PU[i].SelectWeapon == 0
						&& PU[i].AttackBullet[0] >= PU[i].SubWeapon.Magazine)
						|| (PU[i].AttackWeaponNum[0] == 1
						&& PU[i].SelectWeapon == 1
						&& PU[i].AttackBullet[0] >= PU[i].MainWeapon.Magazine))
					{
						ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton").GetComponent<UISprite>().color =
							ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite2").GetComponent<UISprite>().color =
							ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite1").GetComponent<UISprite>().color =
							ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Icon").GetComponent<UISprite>().color = Color.gray;
					}
					else
					{
						ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton").GetComponent<UISprite>().color = new Color(2/255f, 247/255f, 198/255f);
						ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Icon").GetComponent<UISprite>().color = Color.white;
						ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite1").GetComponent<UISprite>().color = Color.white;
						ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite2").GetComponent<UISprite>().color = Color.gray;
					}
				}
				else
				{
					ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton").GetComponent<UISprite>().color =
						ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite2").GetComponent<UISprite>().color =
						ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite1").GetComponent<UISprite>().color =
						ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Icon").GetComponent<UISprite>().color = Color.gray;
				}
			}
			else
			{
				ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton").GetComponent<UISprite>().color =
					ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite2").GetComponent<UISprite>().color =
					ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite1").GetComponent<UISprite>().color =
					ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Icon").GetComponent<UISprite>().color = Color.gray;
			}
			
			
			////item Box
			if((PU[SelectUnitNum].Index == "2000101"
					|| PU[SelectUnitNum].Index == "2000107")
					&&PU[SelectUnitNum].OrderDecrease)
			{
				// For the two other listed indices with OrderDecrease, the reload button is live
				// while the second slot is free. A reload in the first slot (code 4) also
				// re-enables shoot.
				if(PU[i].TurnBehaviour[1] != 0)
				{
					foreach(UISprite uis in ButtonMng.OrderFrame.transform.FindChild("Order/ReloadButton").GetComponentsInChildren<UISprite>())
					{
						uis.color = Color.gray;
					}
				}
				else
				{
					ButtonMng.OrderFrame.transform.FindChild("Order/ReloadButton").GetComponent<UISprite>().color = new Color(2/255f, 247/255f, 198/255f);
					ButtonMng.OrderFrame.transform.FindChild("Order/ReloadButton/Icon").GetComponent<UISprite>().color = Color.white;
					ButtonMng.OrderFrame.transform.FindChild("Order/ReloadButton/Sprite1").GetComponent<UISprite>().color = Color.white;
					ButtonMng.OrderFrame.transform.FindChild("Order/ReloadButton/Sprite2").GetComponent<UISprite>().color = Color.gray;
					if(PU[SelectUnitNum].TurnBehaviour[0] == 4)
					{
						ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton").GetComponent<UISprite>().color = new Color(2/255f, 247/255f, 198/255f);
						ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Icon").GetComponent<UISprite>().color = Color.white;
						ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Sprite1").GetComponent<UISprite>().color = Color.white;
					}
				}
			}
			else
			{
				// Every other unit has the reload button grayed once the first slot is used.
				ButtonMng.OrderFrame.transform.FindChild("Order/ReloadButton").GetComponent<UISprite>().color =
					ButtonMng.OrderFrame.transform.FindChild("Order/ReloadButton/Sprite2").GetComponent<UISprite>().color =
					ButtonMng.OrderFrame.transform.FindChild("Order/ReloadButton/Sprite1").GetComponent<UISprite>().color =
					ButtonMng.OrderFrame.transform.FindChild("Order/ReloadButton/Icon").GetComponent<UISprite>().color = Color.gray;
			}
			
			//-move 
			if(PU[i].TurnBehaviour[1] == 0)
			{
				// Move stays available while the second slot is free.
				ButtonMng.OrderFrame.transform.FindChild("Order/MoveButton").GetComponent<UISprite>().color = new Color(2/255f, 247/255f, 198/255f);
				ButtonMng.OrderFrame.transform.FindChild("Order/MoveButton/Icon").GetComponent<UISprite>().color = Color.white;
				ButtonMng.OrderFrame.transform.FindChild("Order/MoveButton/Sprite1").GetComponent<UISprite>().color = Color.white;
			}
		}
		else
		{
			//Bullet 1
			if((PU[i].SelectWeapon == 0
				&& PU[i].SubWeapon.Magazine == 0)
					|| (PU[i].SelectWeapon == 1
					&& PU[i].MainWeapon.Magazine == 0))
			{
				// Nothing is queued yet: the fire buttons are gray only when the selected weapon's
				// magazine is exactly 0.
				ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton").GetComponent<UISprite>().color =
					ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Sprite1").GetComponent<UISprite>().color =
					ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Icon").GetComponent<UISprite>().color = Color.gray;
				ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton").GetComponent<UISprite>().color =
					ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite2").GetComponent<UISprite>().color =
					ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite1").GetComponent<UISprite>().color =
					ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Icon").GetComponent<UISprite>().color = Color.gray;	
			}
			//Bullet 0
			else
			{
				ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton").GetComponent<UISprite>().color = new Color(2/255f, 247/255f, 198/255f);
				ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Icon").GetComponent<UISprite>().color = Color.white;
				ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Sprite1").GetComponent<UISprite>().color = Color.white;
				ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton").GetComponent<UISprite>().color = new Color(2/255f, 247/255f, 198/255f);
				ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Icon").GetComponent<UISprite>().color = Color.white;
				ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite1").GetComponent<UISprite>().color = Color.white;
			
				// Sprite2 on the aim button is gray for the two listed indices when OrderDecrease
				// is set, and white otherwise.
				if(PU[SelectUnitNum].Index == "2000103"
					|| PU[SelectUnitNum].Index == "2000108")
				{
					if(PU[SelectUnitNum].OrderDecrease)
						ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite2").GetComponent<UISprite>().color = Color.gray;
					else 
						ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite2").GetComponent<UISprite>().color = Color.white;
				}
				else
					ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite2").GetComponent<UISprite>().color = Color.white;
			}
			
			// With no behaviour queued, move and reload are always shown as available.
			ButtonMng.OrderFrame.transform.FindChild("Order/MoveButton").GetComponent<UISprite>().color = new Color(2/255f, 247/255f, 198/255f);
			ButtonMng.OrderFrame.transform.FindChild("Order/MoveButton/Icon").GetComponent<UISprite>().color = Color.white;
			ButtonMng.OrderFrame.transform.FindChild("Order/MoveButton/Sprite1").GetComponent<UISprite>().color = Color.white;
			
			//item
			ButtonMng.OrderFrame.transform.FindChild("Order/ReloadButton").GetComponent<UISprite>().color = new Color(2/255f, 247/255f, 198/255f);
			ButtonMng.OrderFrame.transform.FindChild("Order/ReloadButton/Icon").GetComponent<UISprite>().color = Color.white;
			ButtonMng.OrderFrame.transform.FindChild("Order/ReloadButton/Sprite1").GetComponent<UISprite>().color = Color.white;
			
			// Sprite2 on the reload button follows the same listed-index and OrderDecrease rule as
			// the aim button.
			if((PU[SelectUnitNum].Index == "2000101"
				|| PU[SelectUnitNum].Index == "2000107")
				&&PU[SelectUnitNum].OrderDecrease)
				ButtonMng.OrderFrame.transform.FindChild("Order/ReloadButton/Sprite2").GetComponent<UISprite>().color = Color.gray;
			else
				ButtonMng.OrderFrame.transform.FindChild("Order/ReloadButton/Sprite2").GetComponent<UISprite>().color = Color.white;
		
		}
						
		// Shows one icon per behaviour slot. Code 9 copies the aim or reload icon from slot 0's
		// code. An empty slot shows the "Alpha" sprite with a plus marker. Codes not listed leave
		// the previous sprite in place.
		for(int j = 0; j < 2; j ++)
		{
			switch(PU[i].TurnBehaviour[j])
			{
			//if NoWork, icon display off
			case 1 : //Shoot
				ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/Order_"+j.ToString()+"/Icon").GetComponent<UISprite>().spriteName = "40_Ingame_Attack_Icon";
				ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/Order_"+j.ToString()+"/PlusIcon").gameObject.SetActive(false);
				break;
			case 2 : //Aiming
				ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/Order_"+j.ToString()+"/Icon").GetComponent<UISprite>().spriteName = "40_Ingame_Aim_Attack_Icon";
				ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/Order_"+j.ToString()+"/PlusIcon").gameObject.SetActive(false);
				break;
			case 3 : //Move
				ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/Order_"+j.ToString()+"/Icon").GetComponent<UISprite>().spriteName ="40_Ingame_Move_Icon";
				ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/Order_"+j.ToString()+"/PlusIcon").gameObject.SetActive(false);
				break;
			case 4 : //Reload
				ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/Order_"+j.ToString()+"/Icon").GetComponent<UISprite>().spriteName = "40_Ingame_Reload_Icon";
				ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/Order_"+j.ToString()+"/PlusIcon").gameObject.SetActive(false);
				break;
			case 5 : //Supply
				ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/Order_"+j.ToString()+"/Icon").GetComponent<UISprite>().spriteName = PU[i].Supply.EquipIndex;
				ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/Order_"+j.ToString()+"/PlusIcon").gameObject.SetActive(false);
				break;
			case 9 : //Any Attack
				if(PU[i].TurnBehaviour[0] == 2)
				{
					ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/Order_"+j.ToString()+"/Icon").GetComponent<UISprite>().spriteName = "40_Ingame_Aim_Attack_Icon";
				}
				else if(PU[i].TurnBehaviour[0] == 4)
				{
					ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/Order_"+j.ToString()+"/Icon").GetComponent<UISprite>().spriteName = "40_Ingame_Reload_Icon";
				}
				
				ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/Order_"+j.ToString()+"/PlusIcon").gameObject.SetActive(false);
				break;
			case 0 :
				ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/Order_"+j.ToString()+"/Icon").GetComponent<UISprite>().spriteName = "Alpha";
				ButtonMng.OrderFrame.transform.FindChild("Order/UnitIcon/Order_"+j.ToString()+"/PlusIcon").gameObject.SetActive(true);
				break;
			}
		}
		
		if(Application.loadedLevelName != "10005101N")
		{
			// Weapon icons come from equip slot 0 (sub) and slot 1 (main). The main weapon button
			// is hidden when slot 1 has no EquipIndex.
			ButtonMng.OrderFrame.transform.FindChild("SubWeaponButton/WeaponIcon").GetComponent<UISprite>().spriteName =
				XmlSaveLoad.Game_Data.UnitInfo[PU[i].XmlSlotNum].UnitEquip[0].EquipIndex;
			ButtonMng.OrderFrame.transform.FindChild("MainWeaponButton/WeaponIcon").GetComponent<UISprite>().spriteName =
				XmlSaveLoad.Game_Data.UnitInfo[PU[i].XmlSlotNum].UnitEquip[1].EquipIndex;
			
			if(XmlSaveLoad.Game_Data.UnitInfo[PU[i].XmlSlotNum].UnitEquip[1].EquipIndex == null)
				ButtonMng.OrderFrame.transform.FindChild("MainWeaponButton").gameObject.SetActive(false);
			else
				ButtonMng.OrderFrame.transform.FindChild("MainWeaponButton").gameObject.SetActive(true);
		}
		else
		{
			// Scene "10005101N" shows a fixed main weapon icon instead of saved equipment.
			ButtonMng.OrderFrame.transform.FindChild("MainWeaponButton/WeaponIcon").GetComponent<UISprite>().spriteName = "1000202";
		}
			
		// The check mark follows SelectWeapon: 1 marks main, and anything else marks sub.
		if(PU[i].SelectWeapon == 1)
		{
			ButtonMng.OrderFrame.transform.FindChild("SubWeaponButton/CheckBox/Check").gameObject.SetActive(false);
			ButtonMng.OrderFrame.transform.FindChild("MainWeaponButton/CheckBox/Check").gameObject.SetActive(true);
		}
		else
		{
			ButtonMng.OrderFrame.transform.FindChild("SubWeaponButton/CheckBox/Check").gameObject.SetActive(true);
			ButtonMng.OrderFrame.transform.FindChild("MainWeaponButton/CheckBox/Check").gameObject.SetActive(false);
		}
		
		// A supply item shows its icon and name with the remaining count. The name is only set for
		// "Kor" and "Eng", so other languages keep the old text. The button's collider is switched
		// off at zero remaining, so it cannot be pressed.
		if(PU[i].Supply.EquipIndex != null)
		{
			ButtonMng.OrderFrame.transform.FindChild("Order/SupplyButton/Sprite1").gameObject.SetActive(true);
			ButtonMng.OrderFrame.transform.FindChild("Order/SupplyButton/Icon").GetComponent<UISprite>().spriteName = PU[i].Supply.EquipIndex;
			if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
				ButtonMng.OrderFrame.transform.FindChild("Order/SupplyButton/Label").GetComponent<UILabel>().text
					= PU[i].Supply.EquipName + " * " + PU[i].RemainSupplyCount;
			else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
				ButtonMng.OrderFrame.transform.FindChild("Order/SupplyButton/Label").GetComponent<UILabel>().text
					= PU[i].Supply.EquipName_Eng + " * " + PU[i].RemainSupplyCount;
			
			if(PU[i].RemainSupplyCount > 0)
			{
				ButtonMng.OrderFrame.transform.FindChild("Order/SupplyButton").GetComponent<Collider>().enabled = true;
				ButtonMng.OrderFrame.transform.FindChild("Order/SupplyButton").GetComponent<UISprite>().color =
					new Color(2/255f, 247/255f, 198/255f);
				ButtonMng.OrderFrame.transform.FindChild("Order/SupplyButton/Icon").GetComponent<UISprite>().color = Color.white;
				ButtonMng.OrderFrame.transform.FindChild("Order/SupplyButton/Sprite1").GetComponent<UISprite>().color = Color.white;
						
			}
			else
			{
				ButtonMng.OrderFrame.transform.FindChild("Order/SupplyButton").GetComponent<UISprite>().color =
					ButtonMng.OrderFrame.transform.FindChild("Order/SupplyButton/Sprite1").GetComponent<UISprite>().color =
					ButtonMng.OrderFrame.transform.FindChild("Order/SupplyButton/Icon").GetComponent<UISprite>().color = Color.gray;
					
				ButtonMng.OrderFrame.transform.FindChild("Order/SupplyButton").GetComponent<Collider>().enabled = false;
			}
		}
		else
		{
			ButtonMng.OrderFrame.transform.FindChild("Order/SupplyButton/Sprite1").gameObject.SetActive(false);
			ButtonMng.OrderFrame.transform.FindChild("Order/SupplyButton/Sprite2").gameObject.SetActive(false);
			ButtonMng.OrderFrame.transform.FindChild("Order/SupplyButton/Icon").GetComponent<UISprite>().spriteName = "Alpha";
			ButtonMng.OrderFrame.transform.FindChild("Order/SupplyButton/Label").GetComponent<UILabel>().text = string.Empty;
		}
		
		//SupplyButton Color
		if(PU[i].TurnBehaviour[1] != 0)
		{
			// Applied last, so it overrides every colour set above: with the second slot filled,
			// all five action buttons are gray.
			ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton").GetComponent<UISprite>().color =
				ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Sprite2").GetComponent<UISprite>().color =
				ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Sprite1").GetComponent<UISprite>().color =
				ButtonMng.OrderFrame.transform.FindChild("Order/ShootButton/Icon").GetComponent<UISprite>().color = Color.gray;
			ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton").GetComponent<UISprite>().color =
				ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite2").GetComponent<UISprite>().color =
				ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Sprite1").GetComponent<UISprite>().color =
				ButtonMng.OrderFrame.transform.FindChild("Order/AimedButton/Icon").GetComponent<UISprite>().color = Color.gray;
			ButtonMng.OrderFrame.transform.FindChild("Order/MoveButton").GetComponent<UISprite>().color =
				ButtonMng.OrderFrame.transform.FindChild("Order/MoveButton/Sprite2").GetComponent<UISprite>().color =
				ButtonMng.OrderFrame.transform.FindChild("Order/MoveButton/Sprite1").GetComponent<UISprite>().color =
				ButtonMng.OrderFrame.transform.FindChild("Order/MoveButton/Icon").GetComponent<UISprite>().color = Color.gray;
			ButtonMng.OrderFrame.transform.FindChild("Order/ReloadButton").GetComponent<UISprite>().color =
				ButtonMng.OrderFrame.transform.FindChild("Order/ReloadButton/Sprite2").GetComponent<UISprite>().color =
				ButtonMng.OrderFrame.transform.FindChild("Order/ReloadButton/Sprite1").GetComponent<UISprite>().color =
				ButtonMng.OrderFrame.transform.FindChild("Order/ReloadButton/Icon").GetComponent<UISprite>().color = Color.gray;
			ButtonMng.OrderFrame.transform.FindChild("Order/SupplyButton").GetComponent<UISprite>().color =
				ButtonMng.OrderFrame.transform.FindChild("Order/SupplyButton/Sprite2").GetComponent<UISprite>().color =
				ButtonMng.OrderFrame.transform.FindChild("Order/SupplyButton/Sprite1").GetComponent<UISprite>().color =
				ButtonMng.OrderFrame.transform.FindChild("Order/SupplyButton/Icon").GetComponent<UISprite>().color = Color.gray;
		}
		
		// The order panel is shown only after all of its parts are set.
		ButtonMng.OrderFrame.SetActive(true);
	}
	
	//For a few seconds to set the camera view position
	public void MissionObjectActivate(Vector3 TargetVec3)
	{
		// Freezes the game and pans the camera to the target and back.
		Time.timeScale = 0;
		StartCoroutine(MissionObjectActiceCamera(TargetVec3));
		
	}
	IEnumerator MissionObjectActiceCamera(Vector3 TargetVec3)
	{
		// The timer adds a fixed 0.018 per frame because deltaTime is 0 at timeScale 0. For timer
		// < 2 the pivot glides to the target, from 2 to 4 it holds, and from 4 on it glides back.
		// The loop ends once the timer passes 6, after 334 frames.
		float timer = 0;
		CameraMovingCheck = false;
		
		Vector3 CurrentPosition = transform.parent.position;
		do
		{
			timer += 0.018f;
			if(timer < 2f)
			{
				transform.parent.position = Vector3.Lerp(transform.parent.position, TargetVec3, 0.04f);
			}
			else if(timer >= 4f)
			{
				transform.parent.position = Vector3.Lerp(transform.parent.position, CurrentPosition, 0.04f);
			}
			
			yield return null;
		} while(timer <= 6f);
		CameraMovingCheck = true;
		// Restores slow-mode speed or normal speed after the pan.
		Time.timeScale = SlowCheck ? 0.4f : 1;
	}
	
	/// <summary>
	/// Sets MissionEndCheck from the mission conditions. Later checks overwrite earlier ones in the
	/// same call, in this order: success, team dead, no units, then the fail conditions. A fail
	/// found on the same frame therefore beats a success.
	/// </summary>
	void MissionSuccessFailJudge()
	{
		switch(MissionSuccessIndex)
		{
		//Success
		case 201011:
			//SaveDeadEnemy + DeadEnemy >= Value01
			if(MissionCount >= MissionSuccessCount)
			{
				// Succeeds once MissionCount reaches the success count.
				MissionEndCheck = "Success";
			}
			break;
		case 201021:
			if(MissionCount >= MissionSuccessCount)
			{
				// On success, every mission object's parent switches on its explosion and swaps
				// the two gun objects, so each parent must have all three children.
				for(int i = 0; i < MissionObject.Count; i++)
				{
					MissionObject[i].transform.parent.FindChild("AA_Explosion").gameObject.SetActive(true);
					MissionObject[i].transform.parent.FindChild("D_AA_Gun").gameObject.SetActive(false);
					MissionObject[i].transform.parent.FindChild("D_AA_Gun_W").gameObject.SetActive(true);
				}
				
				MissionEndCheck = "Success";
			}
			break;
		case 202011:
			//turncount > ValueTimer01
			if(TurnCount > MissionSuccessTimer)
			{
				// Once the success turn has passed, the mission succeeds only if enough mission
				// objects remain.
				if(MissionObject.Count >= MissionSuccessCount)
					MissionEndCheck = "Success";
			}
			break;
		case 203011:
			// Skipped in scene "10005101". Without a boss, success needs DeadEnemy to cover every
			// EU entry. With a boss, it needs the first boss at zero health or below.
			if(Application.loadedLevelName != "10005101")
			{
				if(EBoss.Count == 0)
				{
					if(EU.Count <= DeadEnemy)
						MissionEndCheck = "Success";
				}
				else if(EBoss.Count != 0)
				{
					if(EBoss[0].CurrentHealth <= 0)
						MissionEndCheck = "Success";
				}
				
				// These two scenes also succeed when IotaKill is exactly 1.
				if(Application.loadedLevelName == "19001102" || Application.loadedLevelName == "19201103")
				{
					if(IotaKill == 1)
					{
						MissionEndCheck = "Success";
					}
				}
			}
			break;
		}
		
		if(ChindyTeamDeadCheck)
		{
			MissionEndCheck = "GameOver";
		}
		
		// No units left is a fail in normal mode and a game over in infinity mode.
		if(PUCount <= 0)
		{
			if(!XmlSaveLoad.InfinityModeCheck)
				MissionEndCheck = "Fail";
			else
				MissionEndCheck = "GameOver";
		}
		//Fail
		switch(MissionFailIndex)
		{
		case 201012:
			// Fails after the timer has run out: with MissionFailTimer 10 it fails once TurnCount
			// reaches 11.
			if(TurnCount > MissionFailTimer)
			{
				MissionEndCheck = "Fail";
			}
			break;
		case 202012:
			// Scenes starting "11003" fail at the first counted event. Others fail once
			// MissionCount reaches the number of mission objects.
			if(Application.loadedLevelName.Substring(0, 5) == "11003")
			{
				if(MissionCount >= 1)
				{
					MissionEndCheck = "Fail";
				}
			}
			else
			{
				if(MissionObject.Count <= MissionCount)
				{
					MissionEndCheck = "Fail";
				}
			}
			break;
		}
	}
	#region 아이템 툴팁에 텍스트 내 값입력 (XML Text에서 파라미터 읽어들임)
	/// <summary>
	/// Expands an item description for DropItemList[SlotNum]. A '^' followed by a two-letter code
	/// becomes a field of that item, and unknown codes become nothing. Example: "Damage ^DM" with
	/// EquipDamage 40 gives "Damage 40". V2 reads the second basic effect, so the item needs two
	/// entries there.
	/// </summary>
	public string ItemDescriptionConvert(int SlotNum, string Description)
	{
		string OriginalText = Description;
		System.Text.StringBuilder TextSB = new System.Text.StringBuilder();
		for(int i = 0; i < OriginalText.Length; i++)
		{
			if(OriginalText[i] == '^')
			{
				switch(OriginalText.Substring(i+1, 2))
				{
				case "BU":
					TextSB.Append(DropItemList[SlotNum].EquipUseCount);
					break;
				case "ER":
					TextSB.Append(DropItemList[SlotNum].EquipExplosionDistance);
					break;
				case "DM":
					TextSB.Append(DropItemList[SlotNum].EquipDamage);
					break;
				case "WD":
					TextSB.Append(DropItemList[SlotNum].EquipDistance);
					break;
				case "TU":
					TextSB.Append(DropItemList[SlotNum].EquipBasicEffect[0].TurnTiming);
					break;
				case "ED":
					TextSB.Append(DropItemList[SlotNum].EquipBasicEffect[0].Distance);
					break;
				case "V1":
					TextSB.Append(DropItemList[SlotNum].EquipBasicEffect[0].Value);
					break;
				case "V2":
					TextSB.Append(DropItemList[SlotNum].EquipBasicEffect[1].Value);
					break;
				}
				i += 2;
			}
			else
			{
				TextSB.Append(OriginalText[i]);
			}
		}
		return TextSB.ToString();
	}
	#endregion
	void FirstVolumeSetting()
	{
		Transform OrderTransform = ButtonMng.OrderFrame.transform.FindChild("Order");
	}
}
