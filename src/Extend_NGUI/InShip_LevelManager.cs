/*
 * Runs an in-ship battle level as a step machine driven from Update. Negative updateSequence
 * values walk through loading, mission setup, environment and UI building. Some steps start
 * coroutines that are handed the next step number and park the machine at 10, which no case
 * handles. Step 0 finishes setup, step 1 is the per-frame battle loop, and steps 2 to 4 close the
 * level. During battle, MissionLevelStatusControl prunes dead or completed ships from the side
 * lists, LevelStatusCheck spawns waves and polls the mission for an end type, and SlowEffControl
 * blends Time.timeScale between paused, slowed and normal.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public partial class InShip_LevelManager : MonoBehaviour {

	//*****************************   Level Status   *****************************	
	public void MissionTitleContitionControl(bool IsInit){
		// Only non-tutorial levels with IsLoadEvent set show a mission header. With IsInit false
		// it lays out the title, subtitle and condition labels. With IsInit true, as Update's
		// battle step passes every frame, it appends progress text and drives the caution banners.
		if(!this.IsTutorial && this.IsLoadEvent){
			if(IsInit == false){
				gui_Setting.ui_MissionTitle.text = LevelMissionDB.MissionDB.Title;
				// Destruction and Encounter missions hide the whole title object, so their
				// subtitle and condition labels are never filled in here.
				if(LevelMissionDB.MissionType == ConditionType.Destruction || LevelMissionDB.MissionType == ConditionType.Encounter){
					gui_Setting.ui_MissionTitle.gameObject.SetActive(false);
				}else{			
					// An empty entry disables its label. The refresh path below checks enabled, so
					// a disabled label stays off for the rest of the level.
					if(LevelMissionDB.MissionSubTitle == string.Empty){ 
						gui_Setting.ui_MissionSubtitle.enabled = false;
					}else{
						gui_Setting.ui_MissionSubtitle.text = LevelMissionDB.MissionSubTitle;
					}
												
					// Index 0 of MissionConditionType feeds the win label and index 1 the lose
					// label; index 2 is used later for the caution banner.
					if(LevelMissionDB.MissionConditionType[0] == string.Empty){
						gui_Setting.ui_MissionWinCondition.enabled = false;
					}else{
						gui_Setting.ui_MissionWinCondition.text = LevelMissionDB.MissionConditionType[0];
					}
					
					if(LevelMissionDB.MissionConditionType[1] == string.Empty){
						gui_Setting.ui_MissionLoseCondition.enabled = false;
					}else{
						gui_Setting.ui_MissionLoseCondition.text = LevelMissionDB.MissionConditionType[1];
					}
				}
			}else{
				if(gui_Setting.ui_MissionWinCondition.enabled){
					// The text is rebuilt from the base condition text each frame rather than
					// appended to the label, so it never grows across frames.
					gui_Setting.ui_MissionWinCondition.text = LevelMissionDB.MissionConditionType[0]+LevelMissionDB.MissionProceedText[0];
				}
				
				if(gui_Setting.ui_MissionLoseCondition.enabled){
					gui_Setting.ui_MissionLoseCondition.text = LevelMissionDB.MissionConditionType[1]+LevelMissionDB.MissionProceedText[1];
				}
				
				// While CautionCheck is set, both caution labels fade in. Escort, Protection and
				// Escape put index 2 of MissionConditionType in the first banner. The second
				// banner copies the current lose label (Escort, Escape) or win label (Protection),
				// including the progress text appended above.
				if(LevelMissionDB.CautionCheck){					
					gui_Setting.ui_MissionCautionWinCondition.GetComponent<TweenAlpha>().PlayForward();
					gui_Setting.ui_MissionCautionLoseCondition.GetComponent<TweenAlpha>().PlayForward();
					
					switch(LevelMissionDB.MissionType){
					case ConditionType.Destruction:
						break;
					case ConditionType.Escort:
						gui_Setting.ui_MissionCautionWinCondition.text  = LevelMissionDB.MissionConditionType[2];					
						gui_Setting.ui_MissionCautionLoseCondition.text = gui_Setting.ui_MissionLoseCondition.text; 						
						break;
					case ConditionType.Protection:						
						if(LevelMissionDB.StageSetDB.MissionCreatePointType01 == "0"){
							gui_Setting.ui_MissionCautionWinCondition.text  = LevelMissionDB.MissionConditionType[2];					
							gui_Setting.ui_MissionCautionLoseCondition.text = gui_Setting.ui_MissionWinCondition.text; 						
						}else{
							gui_Setting.ui_MissionCautionWinCondition.text  = LevelMissionDB.MissionConditionType[2];					
							gui_Setting.ui_MissionCautionLoseCondition.text = gui_Setting.ui_MissionWinCondition.text; 								
						}
						break;
					case ConditionType.Escape:
						gui_Setting.ui_MissionCautionWinCondition.text  = LevelMissionDB.MissionConditionType[2];					
						gui_Setting.ui_MissionCautionLoseCondition.text = gui_Setting.ui_MissionLoseCondition.text; 					
						break;
					case ConditionType.Defense:
						break;
					case ConditionType.Encounter:
						break;
					}
					
					// Once the win-caution tween is no longer active and enabled, the flag is
					// cleared and both tweens play backward. The banners fade out and this block
					// stays idle until CautionCheck is set again.
					if(!gui_Setting.ui_MissionCautionWinCondition.GetComponent<TweenAlpha>().isActiveAndEnabled){
						LevelMissionDB.CautionCheck = false;
						gui_Setting.ui_MissionCautionWinCondition.GetComponent<TweenAlpha>().PlayReverse();
						gui_Setting.ui_MissionCautionLoseCondition.GetComponent<TweenAlpha>().PlayReverse();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Each list drops ships whose hull is at or below zero, or whose body is tagged Complete, and
	/// each list reacts in its own way. Mission, ally and enemy ships also leave the obstacle list
	/// at once. NPC ships that complete get a tinted warp-out effect and are queued with
	/// WarpStartEffControl. Completed mission and NPC ships are kept in missionEndListData.
	/// Destroyed NPC, ally and enemy ships trigger the break slowdown.
	/// </summary>
	public void MissionLevelStatusControl(){
		//--  MissionListData
		if(missionListData.Count > 0){ 
			for(int i = 0;i < missionListData.Count;i++){
				// Mission entries may carry no status component. They are skipped here and are
				// also left out of the obstacle merge.
				if(missionListData[i].shipStatus == null){ continue;}

				if(missionListData[i].shipStatus.SC.varHull <= 0){
					ObstacleListRenewal(false,missionListData[i].shipStatus);					
					missionListData.RemoveAt(i);
				}else if(missionListData[i].shipStatus.shipBody.CompareTag("Complete")){
					ObstacleListRenewal(false,missionListData[i].shipStatus);
					missionEndListData.Add(missionListData[i]);
					missionListData.RemoveAt(i);
				}
			}
		}
		//--  AllyNpcListData
		if(allyNpcListData.Count > 0){
			for(int i = 0;i < allyNpcListData.Count;i++){
				// A destroyed NPC only leaves this list and triggers the break slowdown; this loop
				// does no obstacle removal and plays no sound.
				if(allyNpcListData[i].shipStatus.SC.varHull <= 0){
					allyNpcListData.RemoveAt(i);
					SlowEffTrigger();
				}else if(allyNpcListData[i].shipStatus.shipBody.CompareTag("Complete")){					
					//--  Warp_StartEff Activation
					GameObject C_WarpStartEff = Instantiate(WarpStartEffOBJ,allyNpcListData[i].shipStatus.transform.position,allyNpcListData[i].shipStatus.transform.rotation) as GameObject;
					// The effect is spawned at the ship's position and rotation and grouped under
					// the shared warp-effect parent.
					C_WarpStartEff.transform.parent = _RootOBJControl._WarpStartEffParrentOBJ.transform;
					
					//--  Warp_StartEff Color Change
					Color tempColor = new Color(0.427451f,0.858824f,1.0f);					
					// Every child particle system gets the tint both as its start color and as its
					// material's _TintColor, then is played. Reading Renderer.material gives each
					// renderer its own material copy, so the tint stays on this effect.
					ParticleSystem[] WarpStartPS = C_WarpStartEff.GetComponentsInChildren<ParticleSystem>();												
					foreach(ParticleSystem newPS in WarpStartPS) {
						newPS.startColor = tempColor;
						newPS.GetComponent<Renderer>().material.SetColor("_TintColor",tempColor);
						newPS.Play();
					}
					
					//--  Warp_End_ShipOBJ Activation					
					WarpStartEffControl.WarpShipAddStack(allyNpcListData[i].shipOBJ,C_WarpStartEff);		
					
					// The warp-start sound is played at the departing ship's transform.
					_SoundOBJ._SoundDB.SoundUse(gui_Setting.A_WarpStart,false,allyNpcListData[i].shipOBJ.transform);
	
					//--  Ally_Mark Add
					missionEndListData.Add(allyNpcListData[i]);
					
					//--  Ally_TargetOBJ Remove
					allyNpcListData.RemoveAt(i);
				}
			}			
		}
		//--  EnemyNpcListData
		if(enemyNpcListData.Count > 0){
			for(int i = 0;i < enemyNpcListData.Count;i++){
				if(enemyNpcListData[i].shipStatus.SC.varHull <= 0){
					enemyNpcListData.RemoveAt(i);
					SlowEffTrigger();
				}else if(enemyNpcListData[i].shipStatus.shipBody.CompareTag("Complete")){
					//--  Warp_StartEff Activation
					GameObject C_WarpStartEff = Instantiate(WarpStartEffOBJ,enemyNpcListData[i].shipStatus.transform.position,enemyNpcListData[i].shipStatus.transform.rotation) as GameObject;
					C_WarpStartEff.transform.parent = _RootOBJControl._WarpStartEffParrentOBJ.transform;
					
					//--  Warp_StartEff Color Change
					Color tempColor = new Color(1.0f,0.219607f,0.219607f);
					// Same warp-out sequence as the ally loop above, but with a different tint
					// colour.
					ParticleSystem[] WarpStartPS = C_WarpStartEff.GetComponentsInChildren<ParticleSystem>();												
					foreach(ParticleSystem newPS in WarpStartPS) {
						newPS.startColor = tempColor;
						newPS.GetComponent<Renderer>().material.SetColor("_TintColor",tempColor);
						newPS.Play();
					}
					
					//--  Warp_End_ShipOBJ Activation					
					WarpStartEffControl.WarpShipAddStack(enemyNpcListData[i].shipOBJ,C_WarpStartEff);				   	
					
					_SoundOBJ._SoundDB.SoundUse(gui_Setting.A_WarpStart,false,enemyNpcListData[i].shipOBJ.transform);
					
					//--  Enemy_Mark Add
					missionEndListData.Add(enemyNpcListData[i]);
					
					//--  Enemy_TargetOBJ Remove
					enemyNpcListData.RemoveAt(i);	
				}
			}
		}
		
		// Runs after both NPC loops, so ships queued this frame are part of the stack check.
		WarpStartEffControl.WarpShipStackCheck();		
		
		//--  AllyListData
		if(allyListData.Count > 0){
			for(int i = 0;i < allyListData.Count;i++){
				// A dead ally also plays the ally-dead UI sound. A completed ally just leaves this
				// list and the obstacle list, with no warp effect here.
				if(allyListData[i].shipStatus.SC.varHull <= 0){
					ObstacleListRenewal(false,allyListData[i].shipStatus);
					allyListData.RemoveAt(i);
					SlowEffTrigger();
					
					UISoundSystem(gui_Setting.A_AllyDead);
				}else if(allyListData[i].shipStatus.shipBody.CompareTag("Complete")){
					ObstacleListRenewal(false,allyListData[i].shipStatus);
					allyListData.RemoveAt(i);
				}
			}
		}
		//--  EnemyListData
		if(enemyListData.Count > 0){
			for(int i = 0;i < enemyListData.Count;i++){
				if(enemyListData[i].shipStatus.SC.varHull <= 0){
					// Gold, particle and score rewards and the broken-ship count are stacked only
					// under the same non-tutorial, IsLoadEvent condition that gates the mission
					// logic.
					if(!IsTutorial && IsLoadEvent){
						InShip_ComboMissionData.CMD.LoadData.RewardStack(enemyListData[i].shipStatus.SC.varRewardGold,
																 		 enemyListData[i].shipStatus.SC.varRewardParticle,
																		 enemyListData[i].shipStatus.SC.varResultScore);
						InShip_ComboMissionData.CMD.LoadData.AddBrokenShipCount(enemyListData[i].shipStatus.shipCode);
					}
					
					ObstacleListRenewal(false,enemyListData[i].shipStatus);
					enemyListData.RemoveAt(i);
					SlowEffTrigger();
					
					UISoundSystem(gui_Setting.A_EnemyDead);
				}else if(enemyListData[i].shipStatus.shipBody.CompareTag("Complete")){
					ObstacleListRenewal(false,enemyListData[i].shipStatus);
					enemyListData.RemoveAt(i);
				}
			}
		}
	}
	
	//*****************************   Level Management   *****************************		
	void Update () {				
		// The setup steps run in order from -1 to -10. Steps -3, -6, -8, -9 and -10 start
		// coroutines that receive the following step number and park the machine at 10 meanwhile.
		// Step 100 is also left to the default case, so the machine idles once the level is
		// finished.
		switch(updateSequence){
		// Step -10 picks the opening dialogue: a fixed id for tutorials or the saved mission
		// number for loaded games. Otherwise it skips straight to step 0.
		case -10:
			if(IsTutorial){
				StartCoroutine(DialogueSelect("1111111111",0,0.0f));
				updateSequence = 10;				
			}else if(IsLoadEvent){
				StartCoroutine(DialogueSelect(XmlSaveLoad.Game_Data.InShipMissionNumber,0,0.0f));
				updateSequence = 10;
			}else{
				updateSequence = 0;
			}
			break;
		case -9:
			StartCoroutine(UISetting(-10,0.0f));
			updateSequence = 10;
			break;
		case -8:
			StartCoroutine(EnvironmentBuild(-9,0.0f));
			updateSequence = 10;
			break;
		// Step -7 only advances to -8, so the environment build starts on the next frame.
		case -7:
			updateSequence = -8;
			break;
		case -6:
			StartCoroutine(LevelInitializedSetting(-7,0.0f));
			updateSequence = 10;
			break;
		// Setup waits here until the sound object reports Sequence 0.
		case -5:
			if(_SoundOBJ.Sequence == 0){
				updateSequence = -6;				
			}
			break;
		// Shows the loading cover and decides whether the shared LoadData is replaced by a fresh
		// LoadUserShipData. For loaded non-tutorial missions it is kept only when NextStageIndex
		// is "0" and the previous EndType is non-zero; every other case replaces it. Those
		// missions always get empty ship slot, ship info and status lists.
		case -4:		
			this.gui_Setting.bb_Loading.SetActive(true);
			LoadUserShipData tempData = new LoadUserShipData(this.IsLoadEvent);
			if(!this.IsTutorial && this.IsLoadEvent){					
				this.LevelMissionDB = new MissionControl(this.LDB._EventDB,XmlSaveLoad.Game_Data.InShipMissionNumber);
				if(this.LevelMissionDB.MissionDB.NextStageIndex == "0"){
					if(InShip_ComboMissionData.CMD.LoadData.EndType == 0){
						InShip_ComboMissionData.CMD.LoadData = tempData;
					}
				}else{
					InShip_ComboMissionData.CMD.LoadData = tempData;
				}
				
				InShip_ComboMissionData.CMD.LoadData.ShipSlotNumList = new List<int>();
				InShip_ComboMissionData.CMD.LoadData.ShipInfoList = new List<ShipInfomation>();
				InShip_ComboMissionData.CMD.LoadData.RefISList = new List<InShip_Status>();
			}else{
				InShip_ComboMissionData.CMD.LoadData = tempData;
			}
			
			updateSequence = -5;
			break;
		case -3:
			StartCoroutine(StartLoad(-4,0.0f));
			updateSequence = 10;
			break;
		case -2:			
			// Any existing saved game data marks this run as a loaded event, and a loaded event
			// applies the saved graphics quality level.
			if(XmlSaveLoad.Game_Data != null){
				IsLoadEvent = true;
			}

			if(IsLoadEvent){
				QualitySettings.SetQualityLevel(XmlSaveLoad.Status_Data.GraphicLevel,false);
			}
			updateSequence = -3;
			break;
		case -1:
			// Step -1 locks camera slide and zoom and turns the main camera off; step 0 turns the
			// camera back on.
			this.orbitCamera.slideLock = true;
			this.orbitCamera.zoomLock = true; 	
			this.mainCam.enabled = false;
			InShip_RootDBComponent();
			updateSequence = -2;
			break;
		// Step 0 ends setup: it sets up the camera and slow motion, hides the loading cover and
		// starts the scene timer for loaded games. Loaded non-tutorial missions then play the
		// opening dialogue with the dialogue music and park at 10. Tutorials and runs without
		// IsLoadEvent go straight to battle step 1.
		case 0:   			
			CameraSetting();
			slowMotion.slowCheck = true;    	
			slowMotion.SlowMotion();
			
			this.gui_Setting.bb_Loading.SetActive(false);
			if(this.IsLoadEvent){InShip_ComboMissionData.CMD.LoadData.StartSceneTimeCheck();}
			this.mainCam.enabled = true;	
			if(!this.IsTutorial && this.IsLoadEvent){
				UISoundBGM(gui_Setting.A_DialogueBGM);	
				StartCoroutine(DialogueCoroutine(1,0.0f));
				updateSequence = 10;			
			}else{
				updateSequence = 1;			
			}
			print("All Setting End : "+Time.time);	
		break;
		case 1:			
			UISoundBGM(gui_Setting.A_BattleBGM);	
			// SceneStartTime is captured on the first battle frame only, so SceneLocalTime counts
			// from the start of combat, not from scene load.
			if(!InitSceneStartTime){
				InitSceneStartTime = true;
				SceneStartTime = Time.time;
			}
			SceneLocalTime = Time.time - SceneStartTime;
		gui_Setting.uiCheck = false;						
			
			// Touch input and skill aiming are skipped while the camera is rotating or sliding. In
			// skill mode the orbit camera's input is locked, so touches go to skill control.
			if(!IsCamRotationMode && !IsCamSlideMode){
				if(gui_Setting.skillBool){		
					Skill_TouchControl();
					this.orbitCamera.inputLock = true;
				}else{			
					Normal_TouchControl();
					this.orbitCamera.inputLock = false;
				}
				
				SkillCamRange(gui_Setting.skillNum);    
			}
			
			OptionUIStatus();
			QuitUIStatus();
			ShipTrayUIControl();
			SkillBarStatusCheck();
			
			// The merged target and obstacle lists are refreshed after MissionLevelStatusControl
			// has pruned the side lists, so they reflect this frame's removals.
			LevelStatusCheck();
			FirstUnitSelectAnchor();
			MissionTitleContitionControl(true);
			MissionLevelStatusControl();
			
			SlowEffControl();
			
			TargetListCountRenewal();
			ObstacleListCountRenewal();
			
			WarpShipStack.LevelAddReady(this,WarpEndEffStack);
		break;
		case 2:
			// Step 2 chooses the next event id. Tutorials use a fixed id, and one fixed mission
			// number with EndType 1 uses the ending id. Any other EndType 1 takes the mission's
			// NextStageIndex, and "0" means none. Example: a non-tutorial mission with EndType 2
			// ends with an empty id, saves ships, rewards and results, and goes to the result
			// screen (step 3). A non-empty id saves the combo state and fades in the loading cover
			// (step 4). The chosen id is stored as the next mission number in both cases.
			if(IsLoadEvent){			
				Time.timeScale = 1.0f;			
				orbitCamera.enabled = false;
			
				string strEvent = string.Empty;
				if(strEvent == string.Empty && this.IsTutorial){
					strEvent = "2222222222";
				}
					
				if(strEvent == string.Empty && XmlSaveLoad.Game_Data.InShipMissionNumber == "2049999103" && InShip_ComboMissionData.CMD.LoadData.EndType == 1){
					strEvent = "998_InshipEnding";
				}
				
				if(strEvent == string.Empty && InShip_ComboMissionData.CMD.LoadData.EndType == 1){strEvent = LevelMissionDB.MissionDB.NextStageIndex;}
				
				if(strEvent == "0"){strEvent = string.Empty;}
			
				if(strEvent == "0" || strEvent == string.Empty || strEvent == "998_InshipEnding"){							
					InShip_ComboMissionData.CMD.LoadData.SaveShipData();
					InShip_ComboMissionData.CMD.LoadData.SaveReward();
					InShip_ComboMissionData.CMD.LoadData.SaveResult();
				
					updateSequence = 3;	
				}else{
					// The loading panel starts fully transparent. Only child sprites named
					// "99_Line_Pixel" stay active; the others are turned back on in step 4 once
					// the fade completes.
					gui_Setting.bb_Loading.GetComponent<UIPanel>().alpha = 0.0f;
					for(int i = 0;i < gui_Setting.bb_Loading.transform.childCount;i++){
						UISprite tempSprite = gui_Setting.bb_Loading.transform.GetChild(i).GetComponent<UISprite>();
						if(tempSprite != null){
							if(tempSprite.spriteName != "99_Line_Pixel"){
								gui_Setting.bb_Loading.transform.GetChild(i).gameObject.SetActive(false);	
							}
						}
					}				
					gui_Setting.bb_Loading.SetActive(true);		
			
					InShip_ComboMissionData.CMD.ComboStatusSave();				
					SceneStartTime = Time.time;
					updateSequence = 4;
				}
			
				XmlSaveLoad.Game_Data.InShipMissionNumber = strEvent;
			}
			break;
		case 3:
			// Step 3 shows the result UI, records achievements and destroys the combo data object,
			// then idles at step 100.
			gui_Setting.ui_ResultUI.InitResultUI(gui_Setting.ShipItemAtlas);
			gui_Setting.ui_ResultUI.WinRewardUIControl();
			gui_Setting._ResultUIRoot.gameObject.SetActive(true);

			AchievementControl();
				
			Destroy(InShip_ComboMissionData.CMD.gameObject);
			updateSequence = 100;						
		break;
		case 4:
			UIPanel tempUIPanel = gui_Setting.bb_Loading.GetComponent<UIPanel>();
			// Fades the loading panel in over 3 seconds from SceneStartTime. InverseLerp clamps to
			// the 0 to 1 range, so at +1.5 s alpha is 0.5 and from +3 s it is exactly 1.0, which
			// lets the equality test below fire.
			tempUIPanel.alpha = Mathf.InverseLerp(SceneStartTime,(SceneStartTime+3.0f),Time.time);
			
			if(tempUIPanel.alpha == 1.0f){
				for(int i = 0;i < tempUIPanel.transform.childCount;i++){
					tempUIPanel.transform.GetChild(i).gameObject.SetActive(true);						
				}				
				StartCoroutine(SceneLoadAsync(1.0f));
				updateSequence = 100;
				

				// Tutorials never reach step 3, so their achievements and combo object cleanup
				// happen here.
				if(this.IsTutorial){
					AchievementControl();
					Destroy(InShip_ComboMissionData.CMD.gameObject);
				}
			}
		break;
		default:
		break;
		}
		
		// Escape is read in every step, including loading and ending, and calls
		// OptionButtonStatus.
		if(Input.GetKeyDown("escape")){
			OptionButtonStatus();
		}
	}
	
	/// <summary>
	/// Going to the background calls the same option handler as Escape. If that opens the option or
	/// quit panel, SlowEffControl then holds time at zero.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){	
		if(pauseStatus == true){
			OptionButtonStatus();				
		}
	}
	
	/// <summary>
	/// The component is looked up by its type name as a string. If no component of that name is
	/// attached, the cast yields null.
	/// </summary>
	public InShip_Status GetShipStatus(GameObject selectShip){
		return selectShip.GetComponent("InShip_Status") as InShip_Status;
	}
	
	/// <summary>
	/// Until an end is detected (resetCheck false), each of the four wave tracks compares its live
	/// count against its current wave. Each count includes ships still queued to warp in. The ally
	/// and enemy tracks subtract the NPC list counts from their list counts. After an end type is
	/// found, the level waits resetTimer seconds. EndType 1 then plays the follow-up dialogue, and
	/// EndType 2 or 3 moves Update to step 2.
	/// </summary>
	public void LevelStatusCheck(){
		if(resetCheck == false){		
			//--  UserNpcWave Checker
			int tempCount = WarpShipStack.AllyNpcWarpReadyCount + allyNpcListData.Count;					
			// A track is checked only while its index is inside its wave list. Example: with 3
			// ally-NPC waves, once UserNpcWave reaches 3 that track stops.
			if(UserNpcWave < stageLevel.eventAllyLevel.Count){			
				UserNpcWave = StageWaveChecker("UserNpcWave",UserNpcWave,tempCount,stageLevel.eventAllyLevel[UserNpcWave]);			
			}
			
			//--  EnemyNpcWave Checker
			tempCount = WarpShipStack.EnemyNpcWarpReadyCount + enemyNpcListData.Count;
			if(EnemyNpcWave < stageLevel.eventEnemyLevel.Count){
				EnemyNpcWave = StageWaveChecker("EnemyNpcWave",EnemyNpcWave,tempCount,stageLevel.eventEnemyLevel[EnemyNpcWave]);			
			}
			
			//--  UserWave Checker
			tempCount = WarpShipStack.AllyWarpReadyCount + allyListData.Count - allyNpcListData.Count;					
			if(UserWave < stageLevel.allyLevel.Count){			
				UserWave = StageWaveChecker("UserWave",UserWave,tempCount,stageLevel.allyLevel[UserWave]);			
			}
			
			//--  EnemyWave Checker
			tempCount = WarpShipStack.EnemyWarpReadyCount + enemyListData.Count - enemyNpcListData.Count;
			if(EnemyWave < stageLevel.enemyLevel.Count){
				EnemyWave = StageWaveChecker("EnemyWave",EnemyWave,tempCount,stageLevel.enemyLevel[EnemyWave]);			
			}
			
			//--  LevelMission End Checker
			if(!this.IsTutorial && this.IsLoadEvent){
				// MissionStatusControl's result is written into the shared LoadData, where step 2
				// reads it again. A result of zero keeps the mission running.
				InShip_ComboMissionData.CMD.LoadData.EndType = LevelMissionDB.MissionStatusControl(this);			
				if(InShip_ComboMissionData.CMD.LoadData.EndType > 0){
					resetCheck = true;
					resetTime = Time.time + resetTimer;					
				}				
			}
		}else{
			if(resetTime < Time.time && !this.IsTutorial && this.IsLoadEvent){
				switch(InShip_ComboMissionData.CMD.LoadData.EndType){
				case 0:
				break;
				case 1:
					// The dialogue index moves forward by three before the closing dialogue
					// coroutine starts.
					DialogueSequence += 3;
					StartCoroutine(DialogueCoroutine(2,0.0f));
					updateSequence = 10;			
				break;
				case 2:
					updateSequence = 2;
				break;								
				case 3:					
					updateSequence = 2;
				break;
				}
			}
		}
	}
	
	/// <summary>
	/// While the option or quit panel is open, time is frozen and the last non-zero scale is kept;
	/// closing the panel restores it. Otherwise the scale eases toward a target. The target is 0.4
	/// at lerp speed 1 during a break slowdown, 1.0 at speed 5 otherwise, or
	/// slowMotion.nowTimeScale while slowCheck is set.
	/// </summary>
	public void SlowEffControl(){
		bool OptionPauseCheck = true;		
		if(!gui_Setting._OptionUIRoot.gameObject.activeSelf && !gui_Setting._QuitUIRoot.gameObject.activeSelf){
			OptionPauseCheck = false;
		}
		
		//--  Option Check
		if(OptionPauseCheck){
			// Only a non-zero scale is stored, so later paused frames don't overwrite it with
			// zero.
			if(Time.timeScale > 0){
				OptionStopTimeScale = Time.timeScale;
			}
			
			Time.timeScale = 0.0f;
		}else{
			//--  Option Return
			if(Time.timeScale == 0.0f){
				Time.timeScale = OptionStopTimeScale;
			}
			
			float TargetSlow = 0.0f;
			
			//--  _SlowMotion
			if(!slowMotion.slowCheck){
				//-- Break Slow
				if(breakCheck){
					TargetSlow = 0.4f;
					this.slowLerpSpeed = 1.0f;
				}else{
					TargetSlow = 1.0f;	
					this.slowLerpSpeed = 5.0f;
				}
				
				//-- Break Time Check
				if(breakSlowTime < Time.time && Time.timeScale != 0.0f){
					// The break ends once breakSlowTime has passed, but only while time is
					// running.
					breakCheck = false;
				}
			}else{
				TargetSlow = slowMotion.nowTimeScale;
			}
			
			// The lerp step uses deltaTime, which itself shrinks with the time scale. Example: at
			// scale 0.4 and a real 60 fps frame, deltaTime is about 0.0067, so at speed 1 the
			// scale closes about 0.67% of the gap per frame.
			Time.timeScale = Mathf.Lerp(Time.timeScale,TargetSlow,Time.deltaTime * this.slowLerpSpeed);
			
			// The break overlay's alpha mirrors how far time is slowed: scale 0.4 gives alpha 0.6,
			// and full speed gives 0.
			if(gui_Setting.bb_BreakSlow.alpha != (1.0f-Time.timeScale)){
				gui_Setting.bb_BreakSlow.alpha = (1.0f-Time.timeScale);
			}
		}
	}
	
	/// <summary>
	/// Starts or extends a break slowdown lasting breakSlowTimer seconds. The call does nothing
	/// while slowMotion.slowCheck is set.
	/// </summary>
	public void SlowEffTrigger(){
		if(!slowMotion.slowCheck){		
			breakSlowTime = Time.time + breakSlowTimer;
			breakCheck = true;			
		}
	}
	
	//*****************************   Target List Merge   *****************************	
	private void TargetListCountRenewal(){
		// The list is rebuilt from scratch, allies first and then enemies, whenever its count
		// differs from the two side lists combined.
		if(targetMergeListData.Count != (allyListData.Count+enemyListData.Count)){
			targetMergeListData.Clear();
			
			for(int i = 0;i < allyListData.Count;i++){
				targetMergeListData.Add(allyListData[i].shipStatus);
			}		
			
			for(int i = 0;i < enemyListData.Count;i++){
				targetMergeListData.Add(enemyListData[i].shipStatus);
			}
		}
	}
	
	/// <summary>
	/// typeNum picks the relation. 1 means the ship itself. 2 means another ship with the same
	/// SC.ThisTag. 3, and any value not listed, means a different ship with a different ThisTag
	/// whose body is not Untagged. 4 accepts any target.
	/// </summary>
	public bool TargetCheck(InShip_Status targetIS,InShip_Status IS,int typeNum){
		bool ReturnCheck = false;
		
		switch(typeNum){
		case 1:
			if(targetIS == IS){ReturnCheck = true;}
		break;
		case 2:			
			if(targetIS.SC.ThisTag.Equals(IS.SC.ThisTag) && targetIS != IS){ReturnCheck = true;}
		break;
		case 3:
			if(!targetIS.shipBody.CompareTag("Untagged") && !targetIS.SC.ThisTag.Equals(IS.SC.ThisTag) && targetIS != IS){ReturnCheck = true;}
		break;
		case 4:
		ReturnCheck = true;
		break;
		default:
			if(!targetIS.shipBody.CompareTag("Untagged") && !targetIS.SC.ThisTag.Equals(IS.SC.ThisTag) && targetIS != IS){ReturnCheck = true;}
		break;			
		}
		return ReturnCheck;
	}
	
	//*****************************   Obstacle List Merge   *****************************
	private void ObstacleListCountRenewal(){	
		// Rebuilt from the mission, ally and enemy lists whenever its count differs from their
		// combined size. Mission entries without a status are left out.
		if(obstacleMergeListData.Count != (missionListData.Count+allyListData.Count+enemyListData.Count)){			
			obstacleMergeListData.Clear();
			
			for(int i = 0;i < missionListData.Count;i++){
				if(missionListData[i].shipStatus != null){
					obstacleMergeListData.Add(missionListData[i].shipStatus);
				}
			}
							
			for(int i = 0;i < allyListData.Count;i++){			
				obstacleMergeListData.Add(allyListData[i].shipStatus);
			}
			
			for(int i = 0;i < enemyListData.Count;i++){				
				obstacleMergeListData.Add(enemyListData[i].shipStatus);				
			}
		}	
	}
	
	/// <summary>
	/// Lets MissionLevelStatusControl drop a pruned ship at once, before the count-driven rebuild
	/// runs later in the frame.
	/// </summary>
	private void ObstacleListRenewal(bool IsInsert,InShip_Status Data){
		if(IsInsert){
			obstacleMergeListData.Add(Data);
		}else{
			obstacleMergeListData.Remove(Data);
		}
	}
	
	public bool ObstacleCheck(InShip_Status targetIS,InShip_Status IS,int typeNum){		
		//--  Mission Sphere Check
		if(targetIS.SC.MissionOS != null){
			if(targetIS.SC.MissionOS.Type == 2){
				return false;				
			}
		}
		
		// 1 accepts any mission-tagged target. 2 accepts another ship with the same tag, or a
		// mission-tagged one. 3 accepts another ship with a different tag. 4 and 5 accept any
		// other ship. Other values accept another mission-tagged ship.
		switch(typeNum){
		case 1:
			if(targetIS.SC.ThisTag.Equals("Mission")){ return true;}
		break;
		case 2:
			if(targetIS != IS){
				if(targetIS.SC.ThisTag.Equals(IS.SC.ThisTag)){
					return true;
				}else if(targetIS.SC.ThisTag.Equals("Mission")){
					return true;
				}
			}
		break;
		case 3:
			if(targetIS != IS && !targetIS.SC.ThisTag.Equals(IS.SC.ThisTag)){ return true;}
		break;
		case 4:
			if(targetIS != IS){ return true;}
		break;		
		case 5:
			if(targetIS != IS){return true;}
		break;		
		default:
			if(targetIS != IS && targetIS.SC.ThisTag.Equals("Mission")){ return true;}
		break;					
		}
		
		return false;
	}
	
	//*****************************   Wave System   *****************************	
	public int StageWaveChecker(string waveType, int waveNum, int shipCount, StageWave CheckStageWave){		
		int NextWave = waveNum;
		WaveProgressOption tempWPO = CheckStageWave.waveProgressOption;
		
		switch(tempWPO.waveType){
		case 0:
			if(shipCount <= tempWPO.waveRequirements){
				NextWave += WaveAwake(waveType,waveNum,CheckStageWave);
			}	
		break;
		case 1:
			if(shipCount <= tempWPO.waveRequirements){			
			}
		break;		
		}
		
		return NextWave;
	}
	
	/// <summary>
	/// The spawn anchor is the parent transform of the first ship entry that has a status. The
	/// anchor is positioned, then WarpPointControl gets it. A wave with no ship data is left
	/// untouched, but 1 is still returned, so the caller moves past it.
	/// </summary>
	public int WaveAwake(string waveType,int waveNum,StageWave CheckStageWave){
		Transform StartPos = null;		
		if(CheckStageWave.shipDatas.Count > 0){
			for(int i = 0;i < CheckStageWave.shipDatas.Count;i++){
				if(CheckStageWave.shipDatas[i].shipStatus != null){
					StartPos = CheckStageWave.shipDatas[i].shipOBJ.transform.parent;
					break;
				}
			}
			
			// The spawn distance floor starts at InstWaveNearRange. It grows to the distance of
			// the farthest enemy within 10 degrees of the anchor's direction from the origin, so
			// new ships appear beyond it.
			float nearRange = this.InstWaveNearRange;
			
			for(int i = 0;i < enemyListData.Count;i++){
				if(Vector3.Angle(enemyListData[i].shipOBJ.transform.position,StartPos.position) < 10.0f){
					float tempMag = Vector3.Distance(enemyListData[i].shipOBJ.transform.position,Vector3.zero);
					
					if(nearRange < tempMag){
						nearRange = tempMag;
					}
				}				
			}
			
			// Set only for the first wave of the Protection ally-NPC track or the Escape enemy-NPC
			// track, and passed on to WarpPointControl.
			bool IsCorveEndType = false;
			
			switch(waveType){
			case "UserNpcWave":
				if(LevelMissionDB.MissionType == ConditionType.Protection){
					if(waveNum == 0){ IsCorveEndType = true; }
					
					if(LevelMissionDB.StageSetDB.MissionCreatePointType01 != "0"){
						for(int i = 0;i < missionListData.Count;i++){	
							if(missionListData[i].shipOBJ.name == "10201"){							   
								// The anchor is turned to look from that mission object toward the
								// origin. Outside tutorials it moves to a random local offset of
								// up to 0.4 on x and z. Example: Random.Range giving 50 yields 50
								// × 0.01 × 0.4 = 0.2.
								StartPos.rotation = Quaternion.LookRotation(-missionListData[i].shipOBJ.transform.position);
							
								if(!this.IsTutorial){
									Vector3 randPosition = new Vector3(Random.Range(-100,100),0.0f,Random.Range(-100,100)) * 0.01f * 0.4f;										
									randPosition = missionListData[i].shipOBJ.transform.TransformPoint(randPosition);
									StartPos.position = randPosition;
								}
								
								break;
							}								
						}
						
					}else{
						// A random heading in whole degrees. Outside tutorials the anchor is
						// placed opposite that heading, so it faces the origin from between
						// nearRange and InstWaveFarRange away.
						StartPos.rotation = Quaternion.Euler(Vector3.up * Random.Range(0,360));	
						
						if(!this.IsTutorial){
							StartPos.position = -StartPos.forward * Random.Range(nearRange,this.InstWaveFarRange);
						}
					}
				}else{
					StartPos.rotation = Quaternion.Euler(Vector3.up * Random.Range(0,360));	
					
					if(!this.IsTutorial){
						StartPos.position = -StartPos.forward * Random.Range(nearRange,this.InstWaveFarRange);
					}
				}
			break;
			case "EnemyNpcWave":
				if(LevelMissionDB.MissionType == ConditionType.Escape){					
					if(waveNum == 0){ IsCorveEndType = true; }
					
					for(int i = 0;i < missionListData.Count;i++){						
						// Same placement around the named mission object as in the Protection
						// case.
						if(missionListData[i].shipOBJ.name == "10501"){
							StartPos.rotation = Quaternion.LookRotation(-missionListData[i].shipOBJ.transform.position);
							
							if(!this.IsTutorial){
								Vector3 randPosition = new Vector3(Random.Range(-100,100),0.0f,Random.Range(-100,100)) * 0.01f * 0.4f;										
								randPosition = missionListData[i].shipOBJ.transform.TransformPoint(randPosition);
								StartPos.position = randPosition;
							}
								
							break;
						}
					}				
				}else{
					StartPos.rotation = Quaternion.Euler(Vector3.up * Random.Range(0,360));
					if(!this.IsTutorial){
						StartPos.position = -StartPos.forward * Random.Range(nearRange,this.InstWaveFarRange);
					}
				}
			break;
			case "UserWave":
				StartPos.rotation = Quaternion.Euler(Vector3.up * Random.Range(0,360));
				if(!this.IsTutorial){
					StartPos.position = -StartPos.forward * Random.Range(nearRange,this.InstWaveFarRange);
				}
			break;
			case "EnemyWave":
				StartPos.rotation = Quaternion.Euler(Vector3.up * Random.Range(0,360));	
				if(!this.IsTutorial){
					StartPos.position = -StartPos.forward * Random.Range(nearRange,this.InstWaveFarRange);
				}
			break;
			}
			
			WarpPointControl(waveType,IsCorveEndType,CheckStageWave);		
		}
		return 1;
	}
}
