/*
 * Runs the in-battle UI of a partial level-manager component: it plays button and system sounds,
 * toggles the option and quit panels, and selects allied ships from GUI presses. It routes order,
 * move and skill clicks to the selected ship, and switches the orbit camera between anchored,
 * rotation and slide modes. The current selection lives in selectStatus, which holds the chosen
 * Ship_TargetOBJ and a target position, and in selectTarget; GUI_RootManager reads both to
 * reparent the pointer and issue move orders. The gui_Setting flags orderBool, moveBool, skillBool
 * and orderActionBool form a small shared state machine: press and release handlers set them, and
 * GUI_RootManager consumes and clears them. It also reports platform achievements and declares the
 * serializable classes for stage waves, ship counts and GUI references.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public partial class InShip_LevelManager : MonoBehaviour 
{
	#region UI 기능
	/// <summary>
	/// Bundles one ship's object, its target object, a UI-size object and its status component.
	/// Lists of these fill StageWave.shipDatas, and the selection code reads the selected entry's
	/// targetOBJ position and shipOBJ transform.
	/// </summary>
	[System.Serializable]
	public class Ship_TargetOBJ
	{
		public GameObject shipOBJ;
		public GameObject targetOBJ;
		public GameObject uiSizeOBJ;
		public InShip_Status shipStatus;

		/// <summary>
		/// Every field starts null; the selection loops skip entries whose shipOBJ is null.
		/// </summary>
		public Ship_TargetOBJ()
		{
			shipOBJ = null;
			targetOBJ = null;
			uiSizeOBJ = null;
			shipStatus = null;
		}
		
		public Ship_TargetOBJ(GameObject shipOBJ, GameObject targetOBJ, GameObject uiSizeOBJ, InShip_Status shipStatus)
		{
			this.shipOBJ = shipOBJ;
			this.targetOBJ = targetOBJ;
			this.uiSizeOBJ = uiSizeOBJ;
			this.shipStatus = shipStatus;
		}
	}
	
	/// <summary>
	/// Volume comes from the saved status data while IsLoadEvent is set, and from the sound
	/// object's database otherwise. Stop runs before PlayOneShot, so the new clip starts on a
	/// halted source.
	/// </summary>
	public void UISoundButton(AudioClip clip)
	{
		if(IsLoadEvent)
		{
			gui_Setting.A_SourceButton.volume = XmlSaveLoad.Status_Data.EffectSoundVolume;
		} 
		else 
		{
			gui_Setting.A_SourceButton.volume = _SoundOBJ._SoundDB.EffecVolume;
		} 
		gui_Setting.A_SourceButton.Stop();
		gui_Setting.A_SourceButton.PlayOneShot(clip);
	}
	
	/// <summary>
	/// Same volume rule as UISoundButton, but on the separate system AudioSource, so stopping it
	/// leaves the button source untouched.
	/// </summary>
	public void UISoundSystem(AudioClip clip)
	{
		if(IsLoadEvent)
		{
			gui_Setting.A_SourceSystem.volume = XmlSaveLoad.Status_Data.EffectSoundVolume;
		} 
		else 
		{
			gui_Setting.A_SourceSystem.volume = _SoundOBJ._SoundDB.EffecVolume;
		}
		gui_Setting.A_SourceSystem.Stop();
		gui_Setting.A_SourceSystem.PlayOneShot(clip);
	}
	
	/// <summary>
	/// Flips the option panel's active state; OptionUIStatus is what syncs the camera to the new
	/// state.
	/// </summary>
	public void OptionButtonStatus()
	{
		UISoundButton(gui_Setting.A_ShipButton);
		
		if(!gui_Setting._OptionUIRoot.gameObject.activeSelf)
		{
			gui_Setting._OptionUIRoot.gameObject.SetActive(true);
		}
		else
		{
			gui_Setting._OptionUIRoot.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Orbit camera input is enabled only while the option panel is hidden. The method reads the
	/// panel's current activeSelf, so it must run after the panel has been toggled.
	/// </summary>
	public void OptionUIStatus()
	{
		if(!gui_Setting._OptionUIRoot.gameObject.activeSelf)
		{
			orbitCamera.enabled = true;
		}
		else
		{
			orbitCamera.enabled = false;
		}
	}

	/// <summary>
	/// Same toggle as OptionButtonStatus, applied to the quit panel.
	/// </summary>
	public void QuitButtonStatus()
	{
		UISoundButton(gui_Setting.A_ShipButton);
		
		if(!gui_Setting._QuitUIRoot.gameObject.activeSelf)
		{
			gui_Setting._QuitUIRoot.gameObject.SetActive(true);
		}
		else
		{
			gui_Setting._QuitUIRoot.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Enables the orbit camera only while the quit panel is hidden, reading the panel state as it
	/// stands when called.
	/// </summary>
	public void QuitUIStatus()
	{
		if(!gui_Setting._QuitUIRoot.gameObject.activeSelf)
		{
			orbitCamera.enabled = true;
		}
		else
		{
			orbitCamera.enabled = false;
		}
	}

	/// <summary>
	/// Does nothing in the tutorial or once FirstAnchorCheck is set. The first call selects the
	/// first entry in ally wave 0 with a non-null shipOBJ, and FirstUnitCheck keeps that selection
	/// from running again. Each later call retries the anchor branch until orbitCamera.anchorTarget
	/// is active; then slide and zoom unlock and FirstAnchorCheck ends all further work.
	/// </summary>
	void FirstUnitSelectAnchor()
	{
		if(FirstAnchorCheck || IsTutorial) return;

		if(!FirstUnitCheck)
		{
			FirstUnitCheck = true;
			for(int allyCnt = 0; allyCnt < stageLevel.allyLevel[0].shipDatas.Count; allyCnt++)
			{
				if(stageLevel.allyLevel[0].shipDatas[allyCnt].shipOBJ != null)
				{
					selectStatus.selectShip_TargetOBJ = stageLevel.allyLevel[0].shipDatas[allyCnt];
					selectStatus.shipTargetPos = selectStatus.selectShip_TargetOBJ.targetOBJ.transform.position;
					// Parenting the marker to the ship, zeroing its local position and copying the
					// ship's rotation makes the marker ride along with the ship.
					gui_Setting.selectTarget.transform.parent = selectStatus.selectShip_TargetOBJ.shipOBJ.transform;
					gui_Setting.selectTarget.transform.localPosition = Vector3.zero;
					gui_Setting.selectTarget.transform.rotation = selectStatus.selectShip_TargetOBJ.shipOBJ.transform.rotation;
					break;
				}
			}
		}

		if(orbitCamera.anchorTarget.gameObject.activeSelf)
		{
			orbitCamera.slideLock = false;
			orbitCamera.zoomLock = false;
			FirstAnchorCheck = true;
		}
		else
		{
			CameraAnchorMode(true);
			gui_Setting.orderActionBool = false;
		}
	}
	
	/// <summary>
	/// Compares the pressed object with the ship objects of ally wave 0. The sound and the marker
	/// move only on a match. lastSelect_Skill, anchor mode and the orderActionBool reset happen
	/// regardless, so an unmatched sender re-anchors to the previous selection. lastSelect_Skill
	/// becomes null if the sender has no InShip_Skill.
	/// </summary>
	public void AllyUnitPressSelectClick(GameObject sender) //GUI 요소로 작동하는 캐릭터 이벤트들 추가시 이쪽에 추가한다.
	{
		print("PressTarget : " + sender.name);
		for(int allyCnt = 0; allyCnt < stageLevel.allyLevel[0].shipDatas.Count; allyCnt++)
		{
			if(stageLevel.allyLevel[0].shipDatas[allyCnt].shipOBJ == null) continue;

			if(stageLevel.allyLevel[0].shipDatas[allyCnt].shipOBJ == sender)
			{
				selectStatus.selectShip_TargetOBJ = stageLevel.allyLevel[0].shipDatas[allyCnt];
				selectStatus.shipTargetPos = selectStatus.selectShip_TargetOBJ.targetOBJ.transform.position;

				UISoundButton(gui_Setting.A_ShipSelect);
				gui_Setting.selectTarget.transform.parent = selectStatus.selectShip_TargetOBJ.shipOBJ.transform;
				gui_Setting.selectTarget.transform.localPosition = Vector3.zero;
				gui_Setting.selectTarget.transform.rotation = selectStatus.selectShip_TargetOBJ.shipOBJ.transform.rotation;
				break;
			}
		}

		lastSelect_Skill = sender.GetComponent<InShip_Skill>();
		CameraAnchorMode(true);
		gui_Setting.orderActionBool = false;
	}
	
	/// <summary>
	/// Ignored while camera rotation mode is on. check1 is the sender's slot in bb_AllyUnitStatus,
	/// and that same index is used into allyListData, so the two collections are read as if slot N
	/// means the same ship.
	/// </summary>
	public void AllyUnitReleaseSelectClick(GameObject sender)
	{
		print("ReleaseTarget : " + sender.name);
		if(!IsCamRotationMode)
		{
			orbitCamera.uiCheck = true;
			gui_Setting.orderActionBool = true;
			
			int check1 = -1;
			for(int allyCnt = 0; allyCnt < gui_Setting.bb_AllyUnitStatus.Length; allyCnt++)
			{
				if(gui_Setting.bb_AllyUnitStatus[allyCnt].thisOBJ == sender)
				{
					check1 = allyCnt;
					break;
				}
			}
			
			// With no skill pending, a release on something other than the selected ship makes it
			// the order target. Allies are searched first, then enemies, and GUI_RootManager runs
			// on a hit. A release on the selected ship's own status slot only re-anchors the
			// camera and clears orderActionBool.
			if(!gui_Setting.skillBool)
			{
				// The check1 < 0 test comes first, so a sender not found in the status bar never
				// indexes allyListData with -1.
				if(check1 < 0 || allyListData[check1].shipOBJ != selectStatus.selectShip_TargetOBJ.shipOBJ)
				{
					CameraAnchorMode(true);
					bool check = false;
						for(int allyCnt = 0; allyCnt < allyListData.Count; allyCnt++)
						{
							if(sender == allyListData[allyCnt].shipOBJ)
							{
								check = true;
								selectStatus.shipTargetPos = sender.transform.position;
								selectTarget = sender.transform;
								GUI_RootManager();
								break;
							}
						}
						
						if(!check)
						{
							for(int enemyCnt = 0; enemyCnt < enemyListData.Count; enemyCnt++)
							{
								if(sender == enemyListData[enemyCnt].shipOBJ)
								{
									selectStatus.shipTargetPos = sender.transform.position;
									selectTarget = sender.transform;
									GUI_RootManager();
									break;
								}
							}
						}
				}
				else
				{
					CameraAnchorMode(true);
					gui_Setting.orderActionBool = false;
				}
			}
			else
			{
				#region Skill Event
				// Skill branch: the released object's InShip_Status and its shipBody position
				// become the skill target. The skill goes through lastSelect_Skill, which the
				// preceding press set, using gui_Setting.skillNum. Allies are searched before
				// enemies, as in the order branch.
				InShip_Status EnemyStatus = (InShip_Status)sender.GetComponent("InShip_Status");
				bool check = false;
					for(int allyCnt = 0; allyCnt < allyListData.Count; allyCnt++)
					{
						if(sender == allyListData[allyCnt].shipOBJ)
						{
							check = true;
							selectStatus.shipTargetPos = sender.transform.position;
							selectTarget = sender.transform;
							lastSelect_Skill.A_SkillSelectByControl(gui_Setting.skillNum, EnemyStatus, EnemyStatus.shipBody.transform.position);
							break;
						}
					}
					
					if(!check)
					{
						for(int enemyCnt = 0; enemyCnt < enemyListData.Count; enemyCnt++)
						{
							if(sender == enemyListData[enemyCnt].shipOBJ)
							{
								selectStatus.shipTargetPos = sender.transform.position;
								selectTarget = sender.transform;
								lastSelect_Skill.A_SkillSelectByControl(gui_Setting.skillNum, EnemyStatus, EnemyStatus.shipBody.transform.position);
								break;
							}
						}
					}
				print("썅");
				// Clearing skillBool before GUI_RootManager makes each skill selection fire once;
				// the next release goes through the order branch again.
				gui_Setting.skillBool = false;
				GUI_RootManager();
				#endregion
				orbitCamera.inputLock = true;
			}
		}
	}

	/// <summary>
	/// The sender's slot index in bb_AllyUnitStatus maps directly onto ally wave 0's shipDatas. For
	/// example, slot 2 with three ships selects shipDatas[2]. With only two ships nothing is
	/// selected, yet uiCheck and orderActionBool are already set to true.
	/// </summary>
	public void AllyUnitButtonClick(GameObject sender) //GUI 요소로 작동하는 캐릭터 이벤트들 추가시 이쪽에 추가한다.
	{
		print("AllyUnitButtonClick : " + sender.name);
		if(!IsCamRotationMode)
		{
			for(int allyCnt = 0; allyCnt < gui_Setting.bb_AllyUnitStatus.Length; allyCnt++)
			{
				if(gui_Setting.bb_AllyUnitStatus[allyCnt].thisOBJ == sender)
				{
					orbitCamera.uiCheck = true;
					gui_Setting.orderActionBool = true;

					if(stageLevel.allyLevel[0].shipDatas.Count > allyCnt)
					{
						selectStatus.selectShip_TargetOBJ = stageLevel.allyLevel[0].shipDatas[allyCnt];
						selectStatus.shipTargetPos = selectStatus.selectShip_TargetOBJ.targetOBJ.transform.position;
						gui_Setting.selectTarget.transform.parent = selectStatus.selectShip_TargetOBJ.shipOBJ.transform;
						gui_Setting.selectTarget.transform.localPosition = Vector3.zero;
						gui_Setting.selectTarget.transform.rotation = selectStatus.selectShip_TargetOBJ.shipOBJ.transform.rotation;
						OrderButtonStatus();
						break;
					}
				}
			}
		}

	}
	
	/// <summary>
	/// Sets orderBool, then lets GUI_RootManager attach the pointer to selectTarget, or to the
	/// scene root if there is none.
	/// </summary>
	public void OrderButtonStatus()
	{
		UISoundButton(gui_Setting.A_ShipSelect);

		if(!gui_Setting.orderBool)
		{
			gui_Setting.orderBool = true;
		}

		GUI_RootManager();
	}
	
	/// <summary>
	/// Only takes effect if orderBool is already true; otherwise GUI_RootManager clears moveBool
	/// straight away.
	/// </summary>
	public void MoveButtonStatus()
	{
		gui_Setting.moveBool = true;

		GUI_RootManager();
	}

	/// <summary>
	/// The flag is passed straight through as the active state, so true shows and false hides the
	/// ship parent, the follow-info parent and the pools object.
	/// </summary>
	public void StopScene(bool stop)
	{
		//Game Pause & Main Menu Call
		_RootOBJControl._InshipParentOBJ.SetActive(stop);
		_RootOBJControl._FollowInfoParrentOBJ.SetActive(stop);
		_PoolsOBJ.SetActive(stop);
	}
	
	/// <summary>
	/// Applies the order flags. Without orderBool, move and action are cleared and the pointer
	/// returns to the hierarchy root. With orderBool, the pointer snaps onto selectTarget. If
	/// moveBool is also set, the order is consumed: all three flags reset, and a controllable ship
	/// gets TargetChange with shipTargetPos when no object was picked, or Vector3.zero when one
	/// was. The selected-ship info panel is shown whether or not the ship is controllable.
	/// </summary>
	public void GUI_RootManager()
	{
		if(!gui_Setting.orderBool)
		{
			gui_Setting.moveBool = false;
			gui_Setting.orderActionBool = false;
			gui_Setting.selectPointer.transform.parent = this.transform.root;
		}
		else
		{
			if(selectTarget != null)
			{
				gui_Setting.selectPointer.transform.parent = selectTarget;
				gui_Setting.selectPointer.transform.localPosition = Vector3.zero;
			}
			else
				gui_Setting.selectPointer.transform.parent = this.transform.root;
			
			if(gui_Setting.moveBool)
			{
				gui_Setting.orderBool = false;
				gui_Setting.moveBool = false;
				gui_Setting.orderActionBool = false;
				if(selectStatus.selectShip_TargetOBJ.shipStatus.IsControl)
				{
					if(selectTarget == null)
					{
						selectStatus.selectShip_TargetOBJ.shipStatus.SMC.mainTargetInfo.TargetChange(selectStatus.shipTargetPos);
					}
					else 
					{
						selectStatus.selectShip_TargetOBJ.shipStatus.SMC.mainTargetInfo.TargetChange(Vector3.zero);
					}
				}
				gui_Setting._SelectShipInfoUIRoot.gameObject.SetActive(true);
			}
		}
	}
	#endregion

	#region 카메라 보정 기능
	/// <summary>
	/// Looks up the camera component by its type name and casts it; the string form of GetComponent
	/// returns null when that component is absent.
	/// </summary>
	void OrbitCameraComponent()
	{
		orbitCamera = (MouseOrbitV2)this.GetComponent("MouseOrbitV2");
	}

	/// <summary>
	/// Leaving rotation mode turns anchoring off, sets minDistance to 35 and forces rotation to
	/// rotX 0, rotY 90. Entering it anchors on the selection and sets minDistance to max_Volume ×
	/// 1.5 clamped to 0–35: a volume of 10 gives 15, and 30 gives 35. Color index 3 marks the idle
	/// state and 7 the active one, and the slide button and camera-mode UI are hidden while
	/// rotating.
	/// </summary>
	void CameraRotationModeControl()
	{
		UISoundButton(gui_Setting.A_ShipButton);
		if(IsCamRotationMode)
		{
			IsCamRotationMode = false;
			CameraAnchorMode(false);
			orbitCamera.isSlide = true;
			orbitCamera.minDistance = 35;
			orbitCamera.rotX = 0;
			orbitCamera.rotY = 90;
			orbitCamera.EnforcementRotate = true;
			gui_Setting.bb_CamRotMode.color = LDB.Function_ColorSetting[3];
			gui_Setting.bb_CamSlideMode.color = LDB.Function_ColorSetting[3];
			gui_Setting.bb_CamSlideMode.gameObject.SetActive(true);
			gui_Setting.ui_CamModeRoot.SetActive(true);
		}
		else
		{
			IsCamRotationMode = true;
			CameraAnchorMode(true);
			orbitCamera.isSlide = true;
			orbitCamera.minDistance = Mathf.Clamp(lastSelect_IS.max_Volume * 1.5f, 0, 35);
			orbitCamera.EnforcementRotate = false;
			gui_Setting.bb_CamRotMode.color = LDB.Function_ColorSetting[7];
			gui_Setting.bb_CamSlideMode.color = LDB.Function_ColorSetting[7];
			gui_Setting.bb_CamSlideMode.gameObject.SetActive(false);
			gui_Setting.ui_CamModeRoot.SetActive(false);
		}
	}

	/// <summary>
	/// Mirror of the rotation toggle, minus the camera changes: slide mode hides the rotation
	/// button and the camera-mode UI and recolors both buttons with index 7.
	/// </summary>
	void CameraSlideModeControl()
	{
		UISoundButton(gui_Setting.A_ShipButton);
		if(IsCamSlideMode)
		{
			IsCamSlideMode = false;
			gui_Setting.bb_CamSlideMode.color = LDB.Function_ColorSetting[3];
			gui_Setting.bb_CamRotMode.color = LDB.Function_ColorSetting[3];
			gui_Setting.bb_CamRotMode.gameObject.SetActive(true);
			gui_Setting.ui_CamModeRoot.SetActive(true);
		}
		else
		{
			IsCamSlideMode = true;
			gui_Setting.bb_CamSlideMode.color = LDB.Function_ColorSetting[7];
			gui_Setting.bb_CamRotMode.color = LDB.Function_ColorSetting[7];
			gui_Setting.bb_CamRotMode.gameObject.SetActive(false);
			gui_Setting.ui_CamModeRoot.SetActive(false);
		}
	}

	/// <summary>
	/// The anchor target is set to the selected ship even when useAnchor is false, so
	/// selectStatus.selectShip_TargetOBJ and its shipOBJ must be set before any call.
	/// </summary>
	public void CameraAnchorMode(bool useAnchor)
	{
		orbitCamera.useAnchor = useAnchor;
		orbitCamera.anchorTarget = selectStatus.selectShip_TargetOBJ.shipOBJ.transform;
	}

	/// <summary>
	/// Resets the camera to unanchored, unslid, rotX 0 and rotY 70 with forced rotation, and gives
	/// both mode buttons the idle color.
	/// </summary>
	void CameraSetting()
	{
		CameraAnchorMode(false);
		orbitCamera.slideX = 0;
		orbitCamera.slideY = 0;
		orbitCamera.rotX = 0;
		orbitCamera.rotY = 70;
		orbitCamera.EnforcementRotate = true;
		gui_Setting.bb_CamRotMode.color = LDB.Function_ColorSetting[3];
		gui_Setting.bb_CamSlideMode.color = LDB.Function_ColorSetting[3];
	}
	#endregion

	#region 업적 기능
	/// <summary>
	/// Does nothing without Platform_Manager.PM or during the tutorial. Outside infinity mode, each
	/// call increments achievement 01. Mission type 1 also increments 02, and reports 03 once
	/// SuccessObjectValueCount reaches 1000. Shield damage of 50000 or more reports 04, and any
	/// reward ships report 05 and add their count to 06. EndType 3 resets the combo data in both
	/// modes, but reports 07 only outside infinity mode.
	/// </summary>
	public void AchievementControl()
	{
		if(Platform_Manager.PM != null)
		{
			if(IsTutorial) return;
			
			if(!XmlSaveLoad.InfinityModeCheck)
			{
				Platform_Manager.PM.Platform_IncrementAchievement("ACHIEVEMENT_ID_01");
				if(LevelMissionDB.MissionDB.MissionType == 1)
				{
					Platform_Manager.PM.Platform_IncrementAchievement("ACHIEVEMENT_ID_02");
					if(LevelMissionDB.MissionDB.SuccessObjectValueCount >= 1000)
					{
						Platform_Manager.PM.Platform_ReportAchievement("ACHIEVEMENT_ID_03");
					}
				}
				
				if(StackShieldDamage >= 50000)
				{
					Platform_Manager.PM.Platform_ReportAchievement("ACHIEVEMENT_ID_04");
				}
				
				if(InShip_ComboMissionData.CMD.LoadData.RewardShipItemList.Count > 0)
				{
					Platform_Manager.PM.Platform_ReportAchievement("ACHIEVEMENT_ID_05");
					Platform_Manager.PM.Platform_IncrementAchievement("ACHIEVEMENT_ID_06", InShip_ComboMissionData.CMD.LoadData.RewardShipItemList.Count);
				}
				
				if(InShip_ComboMissionData.CMD.LoadData.EndType == 3)	//Lose //연패해제
				{
					InShip_ComboMissionData.CMD.LoadData.ResetData();
					
						Platform_Manager.PM.Platform_ReportAchievement("ACHIEVEMENT_ID_07");
				}
			}
			else
			{
				if(InShip_ComboMissionData.CMD.LoadData.EndType == 3)	//Lose //연패해제
				{
					InShip_ComboMissionData.CMD.LoadData.ResetData();
				}
			}
		}
	}
	#endregion

	#region Stage Data Class
	/// <summary>
	/// Holds name and object pairs for three roles: mission objects, ally ships and enemy ships.
	/// </summary>
	[System.Serializable]
	public class ShipOBJsData
	{
		public ShipOBJAttribute[] missionOBJs;
		public ShipOBJAttribute[] allyShips;
		public ShipOBJAttribute[] enemyShips;
	}

	[System.Serializable]
	public class ShipOBJAttribute
	{
		public string shipName;
		public GameObject shipOBJ;

		public ShipOBJAttribute(string shipName, GameObject shipOBJ)
		{
			this.shipName = shipName;
			this.shipOBJ = shipOBJ;
		}
	}

	/// <summary>
	/// Holds the wave lists for each side. The constructor makes every list non-null but empty,
	/// while the selection code reads allyLevel[0], so at least one ally wave must exist before any
	/// selection.
	/// </summary>
	[System.Serializable]
	public class StageLevel
	{
		public List<StageWave> eventAllyLevel;
		public List<StageWave> eventEnemyLevel;
		public List<StageWave> allyLevel;
		public List<StageWave> enemyLevel;

		public StageLevel()
		{
			eventAllyLevel = new List<StageWave>();
			eventEnemyLevel = new List<StageWave>();
			allyLevel = new List<StageWave>();
			enemyLevel = new List<StageWave>();
		}
	}
	
	/// <summary>
	/// createShip lists ship code and count pairs for a wave; shipDatas holds the per-ship entries
	/// that the selection code picks from.
	/// </summary>
	[System.Serializable]
	public class StageWave
	{
		public WaveProgressOption waveProgressOption;
		public bool waveSpownPointMix;
		public int waveSpownPointType;
		public List<ShipCount> createShip;
		public List<Ship_TargetOBJ> shipDatas;

		public StageWave()
		{
			waveProgressOption = new WaveProgressOption();
			waveSpownPointMix = false;
			waveSpownPointType = 0;
			createShip = new List<ShipCount>();
			shipDatas = new List<Ship_TargetOBJ>();
		}
	}
	
	[System.Serializable]
	public class WaveProgressOption
	{
		public int waveType;
		public int waveRequirements;
		public WaveProgressOption()
		{
			waveType = 0;
			waveRequirements = 0;
		}
	}

	/// <summary>
	/// The parameterless constructor zeroes both code and count.
	/// </summary>
	[System.Serializable]
	public class ShipCount
	{
		public int shipCodeNum;
		public int shipCount;

		public ShipCount()
		{
			shipCodeNum = 0;
			shipCount = 0;
		}
		public ShipCount(int shipCodeNum, int shipCount)
		{
			this.shipCodeNum = shipCodeNum;
			this.shipCount = shipCount;
		}
	}

	[System.Serializable]
	public class WaveSpownPoint
	{
		public Vector3[] wavePoint;
	}
	#endregion

	#region Root OBJ Control
	/// <summary>
	/// Owns four empty parent objects made in its constructor. Three hang under the manager's
	/// hierarchy root; the follow-info parent goes under gui_Setting.ui_CamModeRoot, so that must
	/// be assigned before construction. ClearData destroys all four through the enclosing
	/// component's inherited static Destroy.
	/// </summary>
	public class RootOBJControl
	{
		public GameObject _InshipParentOBJ;
		public GameObject _FollowInfoParrentOBJ;
		public GameObject _WarpStartEffParrentOBJ;
		public GameObject _WarpArriveEffParrentOBJ;
		
		public RootOBJControl(InShip_LevelManager LM)
		{
			_InshipParentOBJ = new GameObject();
			_FollowInfoParrentOBJ = new GameObject();
			_WarpStartEffParrentOBJ = new GameObject();
			_WarpArriveEffParrentOBJ = new GameObject();
			
			_InshipParentOBJ.name = "InShipParentOBJ";
			_InshipParentOBJ.transform.parent = LM.transform.root;
			_InshipParentOBJ.transform.localPosition = Vector3.zero;
			_InshipParentOBJ.transform.localScale = Vector3.one;
			
			_FollowInfoParrentOBJ.name = "FollowInfoParrentOBJ";
			_FollowInfoParrentOBJ.layer = 8;
			_FollowInfoParrentOBJ.transform.parent = LM.gui_Setting.ui_CamModeRoot.transform;
			_FollowInfoParrentOBJ.transform.localPosition = Vector3.zero;
			_FollowInfoParrentOBJ.transform.localScale = Vector3.one;

			_WarpStartEffParrentOBJ.name = "WarpStartEffParrentOBJ";
			_WarpStartEffParrentOBJ.transform.parent = LM.transform.root;
			_WarpStartEffParrentOBJ.transform.localPosition = Vector3.zero;
			_WarpStartEffParrentOBJ.transform.localScale = Vector3.one;

			_WarpArriveEffParrentOBJ.name = "WarpArriveEffParrentOBJ";
			_WarpArriveEffParrentOBJ.transform.parent = LM.transform.root;
			_WarpArriveEffParrentOBJ.transform.localPosition = Vector3.zero;
			_WarpArriveEffParrentOBJ.transform.localScale = Vector3.one;
		}
		
		public void ClearData()
		{
			Destroy(_InshipParentOBJ);
			Destroy(_FollowInfoParrentOBJ);
			Destroy(_WarpStartEffParrentOBJ);
			Destroy(_WarpArriveEffParrentOBJ);
		}
	}
	#endregion

	#region GUI_Setting
	/// <summary>
	/// Inspector-facing bag of GUI references plus the order flags that GUI_RootManager reads and
	/// clears.
	/// </summary>
	[System.Serializable]
	public class GUI_Setting //GUI Control
	{
		public Camera uiCamera;
		public bool uiCheck;
		public bool pauseBool;
		
		public bool orderBool;
		public bool moveBool;
		public bool skillBool;
		public int skillNum;
		public bool orderActionBool;
		public float orderSlow;
		
		public GameObject bb_Loading;
		public GameObject bb_Pause;
		public UISprite bb_CamRotMode;
		public UISprite bb_CamSlideMode;
		public UILabel ui_MissionTitle;
		public UILabel ui_MissionSubtitle;
		public UILabel ui_MissionWinCondition;
		public UILabel ui_MissionLoseCondition;
		public UILabel ui_MissionCautionWinCondition;
		public UILabel ui_MissionCautionLoseCondition;

		public GameObject ui_DialogueRoot;
		public Texture ui_D_Chindy;
		public Texture ui_D_Gray;
		public Texture ui_D_Unhappy;
		public Texture ui_D_Karl;

		public GameObject ui_CamModeRoot;
		public GameObject ui_BasicRoot;
		public UIWidget bb_BreakSlow;
		public GameObject SkillRange;
		public GameObject FollowInfo;
		public UI_AllyShipInteractive[] bb_AllyUnitStatus;
		public Transform _SelectShipInfoUIRoot;
		public SelectShipInfoUI ui_SelectShipInfoUI;
		public Transform _ResultUIRoot;
		public ResultUI ui_ResultUI;
		public UIAtlas ShipItemAtlas;
		public Transform _OptionUIRoot;
		public Transform _QuitUIRoot;

		public GameObject selectPointer;
		public GameObject selectTarget;
		public GameObject ui_SelectCirclePivot;
		public GameObject ui_SelectCircle;
		public GameObject ui_SelectSkillRange;
		public UISprite ui_TurnAngleUI;
		
		public AudioSource A_SourceBGM;
		public AudioClip A_BattleBGM;
		public AudioClip A_DialogueBGM;
		public AudioSource A_SourceButton;
		public AudioClip A_ShipSelect;
		public AudioClip A_ShipMove;
		public AudioClip A_ShipAutoPilot;
		public AudioClip A_ShipButton;
		public AudioClip A_Win;
		public AudioClip A_Lose;
		public AudioSource A_SourceSystem;
		public AudioClip A_BreakEngine;
		public AudioClip A_BreakGenerater;
		public AudioClip A_BreakHull;
		public AudioClip A_AllyDead;
		public AudioClip A_EnemyDead;
		public AudioClip A_WarpStart;
		public AudioClip A_WarpArrive;

		/// <summary>
		/// Every order and skill flag starts false, skillNum starts at -1 and orderSlow at 1; the
		/// object references are left for the inspector to fill.
		/// </summary>
		public GUI_Setting()
		{
			uiCheck = false;
			pauseBool = false;
			
			orderBool = false;
			moveBool = false;
			skillBool = false;
			skillNum = -1;
			orderActionBool = false;
			orderSlow = 1;
		}
	}
	#endregion

	#region Select Ship Info UI Setting
	[System.Serializable]
	public partial struct SelectShipInfoUI
	{
		public UISprite AutoMoveFrame;
		public UISprite AutoSkillFrame;
		public UILabel HullValue;
		public UISprite HullSlider;
		public UISprite HullSliderBG;
		public UISprite BreakType01;
		public UISprite BreakTypeResist01;
		public UISprite BreakType02;
		public UISprite BreakTypeResist02;
		public UISprite BreakType03;
		public UISprite BreakTypeResist03;
		public bool[] SkillUse;
		public Color[] SkillStatus;
		public UISprite[] LockFrame;
		public UISprite[] SkillFrame;
		public UISprite[] SkillIcon;
		public UILabel[] SkillCoolTime;
		public UILabel[] SkillName;
	}
	#endregion
}
