/*
 * Runs a scripted in-ship tutorial on top of the level manager LM. The first Update marks the
 * mission as cleared, flags the level as a tutorial, registers the obstacles as high-hull mission
 * targets and loads the tooltip text. Every later Update moves the first ally and enemy ships to
 * warp points and advances a two-level state machine. tutorialSequence picks the stage: -1 setup,
 * 0 intro camera, 1 movement, 2 skills and battle, 3 finished. eventSyqence picks the step inside
 * that stage. Steps advance on LM.updateSequence, on camera slides ending, on one-second timers,
 * on waypoint distance and on ToolTipProgressNum.
 */
using System.Text;
using System.Xml;
using UnityEngine;

public class InShip_TutorialManager : MonoBehaviour {

    //변수
    public InShip_LevelManager LM;         //레벨매니저 정보
    /// <summary>
    /// False only until the first Update, which performs setup instead of running the sequence.
    /// </summary>
    bool InitCheck = false;
    public Transform ChindyWarpPoint; //플레이어쉽 시작위치
    public Transform EnemyWarpPoint;  //에너미쉽 시작위치
    public Transform WayPoint;        //튜토리얼 웨이포인터
    public InShip_LevelManager.Ship_TargetOBJ ChindyStatus;
    public UI_FollowInfo ChindyUI;
    public Transform ObstacleList;
    /// <summary>
    /// Start of the current one-second wait. Waiting steps reset it every frame while their
    /// condition fails, so the condition must hold for a full second without a break.
    /// </summary>
    float LocalTime;
    public GameObject NonOrderFrame;
    public GameObject FirstCurtainFrame;
    public GameObject SecondCurtainFrame;
    public Transform ShipCheckUI;
    public Transform TargetCheckUI;
    public Transform GeneratorCheckUI;
    /// <summary>
    /// Stage selector. Stage 3 matches no case, so the sequence stops there.
    /// </summary>
    int tutorialSequence = -1;      //튜토리얼 진행순서.
    /// <summary>
    /// Step within the stage. It is compared against a different enum depending on
    /// tutorialSequence, so each value only has meaning together with the stage.
    /// </summary>
    int eventSyqence = -1;
    /// <summary>
    /// Index of the current tooltip, raised by one for each ToolTipNext call. Stages 1 and 2 gate
    /// their steps on specific values from 2 up to 15.
    /// </summary>
    public int ToolTipProgressNum;
    /// <summary>
    /// Marks which tooltip indices have been shown. Its length also limits which indices
    /// ToolTipOpen and ToolTipNext will display.
    /// </summary>
    public bool[] IsUseToolTip = new bool[9];
    public GameObject ToolTipBG;
    public GameObject ToolTipNextButton;
    public UILabel ToolTipText;
    /// <summary>
    /// Filled by TextUIConvert in key order. It must be at least as long as IsUseToolTip, because
    /// both tooltip methods index it with the same number.
    /// </summary>
    public string[] T_ToolTipText = new string[9];

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        if (!InitCheck)
        {
            InitCheck = true;
            // The first Update sets the mission number, hides the mission title, adds obstacle
            // targets and loads text, in that order.
            XmlSaveLoad.Game_Data.InShipMissionNumber = "1111111111"; //미션을 클리어한 것으로 간주함.
            LM.IsTutorial = true;
            LM.gui_Setting.ui_MissionTitle.gameObject.SetActive(false);
            ObstacleAdd();
            TextUIConvert();
        }
        else
        {
            // Both steps run every later frame, so the first ally and enemy ships are put back on
            // their warp points each frame. A ship list that is still empty is skipped.
            WarpPointSetting();
            TriggerSequenceControl();
        }
    }
    //위치를 튜토리얼에 맞는 위치로 이동.
    public void WarpPointSetting()
    {
        if (LM.stageLevel.allyLevel[0].shipDatas.Count > 0)
        {
            LM.stageLevel.allyLevel[0].shipDatas[0].shipOBJ.transform.parent.position = ChindyWarpPoint.position;
        }

        if (LM.stageLevel.enemyLevel[0].shipDatas.Count > 0)
        {
           LM.stageLevel.enemyLevel[0].shipDatas[0].shipOBJ.transform.parent.position = EnemyWarpPoint.position;
        }
    }

    public void PlayerStatusControl()
    {
        if (LM.updateSequence == LevelManager.e_UpdateSequense.INSHIP_UPDATE)
        {
            if (ChindyStatus.shipStatus.SC.varHull > ChindyStatus.shipStatus.SC.maxHull * 0.5f)
            {
                ChindyStatus.shipStatus.SC.varHull = ChindyStatus.shipStatus.SC.maxHull * 0.5f;
            }
            if (ChindyStatus.shipStatus.SC.VarBreakeResistType01 > ChindyStatus.shipStatus.SC.MaxBreakResistType01 * 0.5f)
            {
                ChindyStatus.shipStatus.SC.VarBreakeResistType01 = ChindyStatus.shipStatus.SC.MaxBreakResistType01 * 0.5f;
            }
            if (ChindyStatus.shipStatus.SC.VarBreakeResistType02 > ChindyStatus.shipStatus.SC.MaxBreakResistType02 * 0.5f)
            {
                ChindyStatus.shipStatus.SC.VarBreakeResistType02 = ChindyStatus.shipStatus.SC.MaxBreakResistType02 * 0.5f;
            }
            if (ChindyStatus.shipStatus.SC.VarBreakeResistType03 > ChindyStatus.shipStatus.SC.MaxBreakResistType03 * 0.5f)
            {
                ChindyStatus.shipStatus.SC.VarBreakeResistType03 = ChindyStatus.shipStatus.SC.MaxBreakResistType03 * 0.5f;
            }
        }
    }

    public void ObstacleAdd()
    {
        for (int i = 0; i < ObstacleList.childCount; ++i)
        {
            InShip_Status IS = ObstacleList.GetChild(i).GetComponent<InShip_Status>();
            if (IS != null)
            {
                IS.SC.maxHull = 100000f;
                IS.SC.varHull = 100000f;
                IS.max_Volume = IS.transform.localScale.x * 0.5f;
                LM.missionListData.Add(new InShip_LevelManager.Ship_TargetOBJ(IS.gameObject, null, null, IS));
            }
        }
    }

    public void TriggerSequenceControl()
    {
        // When the level manager reports that the tutorial has ended, the sequence jumps to stage
        // 3, which does nothing, and the level moves on to INSHIP_END.
        if(LM.updateSequence == LevelManager.e_UpdateSequense.INSHIP_TUTORIAL_UPDATE_END)
        {
            tutorialSequence = 3;
            eventSyqence = 3;
            LM.updateSequence = LevelManager.e_UpdateSequense.INSHIP_END;
        }
        switch (tutorialSequence)
        {
            case -1: //초기화
                {
                    // Setup waits until the level is in normal in-ship update, when the first ally
                    // ship exists.
                    if (LM.updateSequence == LevelManager.e_UpdateSequense.INSHIP_UPDATE)
                    {
                        ChindyStatus = LM.stageLevel.allyLevel[0].shipDatas[0];
                        if (XmlSaveLoad.Game_Data != null)
                        {
                            // The player ship's status is refreshed from the saved first ShipInfo
                            // entry only when saved game data exists.
                            ChindyStatus.shipStatus.StatusRenewal(XmlSaveLoad.Game_Data.ShipInfo[0]);
                        }
                        // Looks for the follow UI whose IS is the player ship's status. If none
                        // matches, ChindyUI keeps its previous value.
                        for(int i = 0; i < LM._RootOBJControl._FollowInfoParrentOBJ.GetComponentsInChildren<UI_FollowInfo>().Length; ++i)
                        {
                            UI_FollowInfo FollowInfo = LM._RootOBJControl._FollowInfoParrentOBJ.GetComponentsInChildren<UI_FollowInfo>()[i];
                            if(FollowInfo.IS == ChindyStatus.shipStatus)
                            {
                                ChindyUI = FollowInfo;
                                break;
                            }
                        }

                        // The ally unit status panel stays hidden until stage 2 reaches tooltip
                        // 10.
                        LM.gui_Setting.bb_AllyUnitStatus[0].transform.parent.gameObject.SetActive(false);
                        NonOrderFrame.SetActive(true);

                        LM.orbitCamera.slideLock = true;
                        LM.orbitCamera.zoomLock = true;
                        // All skill slots are closed here, and stage 2 opens only slot 0.
                        for (int i = 0; i < LM.OpenSlotNum.Length; ++i) LM.OpenSlotNum[i] = false;
                        // A requirement of -1 holds both waves back. STAY_WAVE releases the ally
                        // wave and ENEMY_INIT releases the enemy wave by setting it to 0.
                        LM.stageLevel.allyLevel[0].waveProgressOption.waveRequirements = -1;        //웨이브 시작 조건 없음.
                        LM.stageLevel.enemyLevel[0].waveProgressOption.waveRequirements = -1;      //웨이브 시작 조건 없음.
                        for (int i = 0; i < LM.stageLevel.enemyLevel[0].shipDatas.Count; ++i)
                        {
                            // Each enemy gets 1500 hull, and weapons in its first three skill sets
                            // deal zero damage.
                            Enemy_Ship ES = LM.stageLevel.enemyLevel[0].shipDatas[i].shipStatus.shipBody.GetComponent<Enemy_Ship>();
                            ES.IS.SC.maxHull = 1500f;
                            ES.IS.SC.varHull = 1500f;
                            for (int j = 0; j < ES.IS._InShip_Skill._SetSkill.Count; ++j)
                            {
                                if (j > 2) break;
                                for (int k = 0; k < ES.IS._InShip_Skill._SetSkill[j].WeaponList.Count; ++k)
                                {
                                    ES.IS._InShip_Skill._SetSkill[j].WeaponList[k].my_Weapon.Weapon_Damage = 0;
                                }
                            }
                            for (int j = 0; j < ES.Enemy_Skill.Count; ++j)
                            {
                                // Entries after index 2 are removed, and j is stepped back so the
                                // element that slides into the freed index is not skipped. A list
                                // of five skills ends with three.
                                if (j > 2)
                                {
                                    ES.Enemy_Skill.RemoveAt(j);
                                    j--;
                                    continue;
                                }
                            }
                        }
                        tutorialSequence = 0;
                        // INIT is -1, the first value of INSHIP_TUTORIAL_SEQUENCE_SUB.
                        eventSyqence = (int)INSHIP_TUTORIAL_SEQUENCE_SUB.INIT;
                    }
                } break;
            case 0: //전투를 시작하기 전 Wait Sequence
                {
                    // Stage 0 only advances during normal in-ship update.
                    if(LM.updateSequence == LevelManager.e_UpdateSequense.INSHIP_UPDATE)
                    {
                        switch (eventSyqence)
                        {
                            case (int)INSHIP_TUTORIAL_SEQUENCE_SUB.INIT:
                                {
                                    LM.orbitCamera.slideLock = true;
                                    LM.orbitCamera.zoomLock = true;
                                    // The next step waits for the camera slide to the player's
                                    // warp point to finish. CamAnchor clears IsAnchorSlideEnd
                                    // because the target changes.
                                    CamAnchor(true, ChindyWarpPoint);
                                    eventSyqence = (int)INSHIP_TUTORIAL_SEQUENCE_SUB.ANCHOR_INIT;
                                } break;
                            case (int)INSHIP_TUTORIAL_SEQUENCE_SUB.ANCHOR_INIT:
                                {
                                    if (LM.orbitCamera.IsAnchorSlideEnd)
                                    {
                                        eventSyqence = (int)INSHIP_TUTORIAL_SEQUENCE_SUB.STAY_WAVE;
                                        LocalTime = Time.time;
                                    }
                                } break;
                            case (int)INSHIP_TUTORIAL_SEQUENCE_SUB.STAY_WAVE:
                                {
                                    // Releases the ally wave and then requires the player ship to
                                    // stay active for one full second before the camera moves to
                                    // the enemy warp point.
                                    LM.stageLevel.allyLevel[0].waveProgressOption.waveRequirements = 0;
                                    if (ChindyStatus.shipOBJ.transform.gameObject.activeSelf)
                                    {
                                        if (LocalTime + 1 < Time.time)
                                        {
                                            eventSyqence = (int)INSHIP_TUTORIAL_SEQUENCE_SUB.ENEMY_INIT;
                                            LocalTime = Time.time;
                                            CamAnchor(true, EnemyWarpPoint);
                                        }
                                    }
                                    else
                                    {
                                        LocalTime = Time.time;
                                    }
                                } break;
                            case (int)INSHIP_TUTORIAL_SEQUENCE_SUB.ENEMY_INIT:
                                {
                                    if (LM.orbitCamera.IsAnchorSlideEnd)
                                    {
                                        eventSyqence = (int)INSHIP_TUTORIAL_SEQUENCE_SUB.STAY_ENEMY;
                                        LocalTime = Time.time;
                                        // After the camera reaches the enemy point, the enemy wave
                                        // is released, but its ships are kept from moving or using
                                        // skills until the battle step re-enables both.
                                        LM.stageLevel.enemyLevel[0].waveProgressOption.waveRequirements = 0;
                                        for (int i = 0; i < LM.stageLevel.enemyLevel[0].shipDatas.Count; ++i)
                                        {
                                            LM.stageLevel.enemyLevel[0].shipDatas[i].shipStatus.IsAutoMove = false;
                                            LM.stageLevel.enemyLevel[0].shipDatas[i].shipStatus.IsAutoSkill = false;
                                        }
                                    }
                                } break;
                            case (int)INSHIP_TUTORIAL_SEQUENCE_SUB.STAY_ENEMY:
                                {
                                    // Reads enemy ships 0 and 1, so the enemy wave must contain at
                                    // least two ships, and both must stay active for one second.
                                    if (LM.stageLevel.enemyLevel[0].shipDatas[0].shipOBJ.activeSelf && LM.stageLevel.enemyLevel[0].shipDatas[1].shipOBJ.activeSelf)
                                    {
                                        if (LocalTime + 1 < Time.time)
                                        {
                                            eventSyqence = (int)INSHIP_TUTORIAL_SEQUENCE_SUB.INIT_END;
                                            LocalTime = Time.time;
                                            CamAnchor(true, ChindyStatus.shipOBJ.transform);
                                        }
                                    }
                                    else
                                    {
                                        LocalTime = Time.time;
                                    }
                                } break;
                            case (int)INSHIP_TUTORIAL_SEQUENCE_SUB.INIT_END:
                                {
                                    // Camera locks are lifted only after the slide back to the
                                    // player ship ends. The END step then hands over to stage 1 on
                                    // the next frame.
                                    if (LM.orbitCamera.IsAnchorSlideEnd)
                                    {
                                        eventSyqence = (int)INSHIP_TUTORIAL_SEQUENCE_SUB.END;
                                        LM.orbitCamera.slideLock = false;
                                        LM.orbitCamera.zoomLock = false;
                                    }
                                } break;
                            case (int)INSHIP_TUTORIAL_SEQUENCE_SUB.END:
                                {
                                    tutorialSequence = 1;
                                    eventSyqence = (int)INSHIP_TUTORIAL_1_SEQUENCE.INIT;
                                } break;
                        }
                    }
                } break;
            case 1: //튜토리얼 Step1 (이동, 조종 방식에 대한 튜토리얼)
                {
                    switch (eventSyqence)
                    {
                        case (int)INSHIP_TUTORIAL_1_SEQUENCE.INIT:
                            {
                                // Stops game time and pauses the level while the dialogue runs.
                                // The COMBAT step waits for updateSequence to return to
                                // INSHIP_UPDATE before restoring time.
                                Time.timeScale = 0;
                                LM.orbitCamera.slideLock = true;
                                LM.orbitCamera.zoomLock = true;
                                LM.updateSequence = LevelManager.e_UpdateSequense.PAUSE;
                                StartCoroutine(LM.DialogueCoroutine(1, 0));
                                eventSyqence = (int)INSHIP_TUTORIAL_1_SEQUENCE.COMBAT;
                            } break;
                        case (int)INSHIP_TUTORIAL_1_SEQUENCE.COMBAT:
                            {
                                if (LM.updateSequence == LevelManager.e_UpdateSequense.INSHIP_UPDATE)
                                {
                                    Time.timeScale = 1;
                                    eventSyqence = (int)INSHIP_TUTORIAL_1_SEQUENCE.MOVE;
                                    NonOrderFrame.SetActive(false);
                                    // The first waypoint is 100 units along +x from the player
                                    // ship.
                                    WayPoint.position = ChindyStatus.shipOBJ.transform.position + Vector3.right * 100;
                                    // Shows the tooltip for the current index and the Next button,
                                    // and disables multi-touch while the button is visible.
                                    ToolTipOpen();
                                    ToolTipNextButtonControl(true);
                                }
                            } break;
                        case (int)INSHIP_TUTORIAL_1_SEQUENCE.MOVE:
                            {
                                if (ToolTipProgressNum == 2)
                                {
                                    // Once tooltip 2 is reached, the check marker follows the
                                    // ship's follow UI and the Next button is hidden. Advancing
                                    // then depends on moving the ship's target object.
                                    ShipCheckUI.parent = ChindyUI.followComponentShip.transform;
                                    ShipCheckUI.localPosition = Vector3.zero;
                                    ShipCheckUI.gameObject.SetActive(true);
                                    ToolTipNextButtonControl(false);
                                    // Comparing squared lengths with 50 * 50 means the object must
                                    // be within 50 units. For example, a distance of 40 gives
                                    // 1600, which is below 2500.
                                    if ((WayPoint.position - ChindyStatus.targetOBJ.transform.position).sqrMagnitude < 50 * 50)
                                    {
                                        // The marker is returned under the tooltip's parent before
                                        // it is hidden, so it can be reused later.
                                        ShipCheckUI.parent = ToolTipBG.transform.parent;
                                        ShipCheckUI.gameObject.SetActive(false);
                                        eventSyqence = (int)INSHIP_TUTORIAL_1_SEQUENCE.SHIP_MOVE;
                                        ToolTipNext();
                                        ChindyStatus.shipOBJ.tag = "Untagged";
                                        ChindyStatus.targetOBJ.tag = "Untagged";
                                    }
                                }
                            } break;
                        case (int)INSHIP_TUTORIAL_1_SEQUENCE.SHIP_MOVE:
                            {
                                if (ToolTipProgressNum == 3)
                                {
                                    // Tooltip 3 waits for the ship itself, not its target, to
                                    // reach the waypoint. The next waypoint is then 100 units
                                    // along +z, and the camera is centred on the ship.
                                    if ((WayPoint.position - ChindyStatus.shipOBJ.transform.position).sqrMagnitude < 50 * 50)
                                    {
                                        WayPoint.position = ChindyStatus.shipOBJ.transform.position + Vector3.forward * 100;
                                        LM.orbitCamera.slideX = ChindyStatus.shipOBJ.transform.position.x;
                                        LM.orbitCamera.slideY = ChindyStatus.shipOBJ.transform.position.z;
                                        ToolTipNext();
                                        ToolTipNextButtonControl(true);
                                        ChindyStatus.shipOBJ.tag = "Untagged";
                                        ChindyStatus.targetOBJ.tag = "TouchCheck";
                                        // Ship movement is switched off while the player practises
                                        // moving the target.
                                        ChindyStatus.shipStatus.SMC.enabled = false;
                                        // Subtracting Vector3.left adds 30 on x. A ship at (10, 0,
                                        // 0) puts its target at (40, 0, 0).
                                        ChindyStatus.targetOBJ.transform.position = ChindyStatus.shipStatus.transform.position - Vector3.left * 30;
                                    }
                                }
                                else if (ToolTipProgressNum == 5)
                                {
                                    TargetCheckUI.parent = ChindyUI.followComponentTarget.transform;
                                    TargetCheckUI.localPosition = Vector3.zero;
                                    TargetCheckUI.gameObject.SetActive(true);
                                    ToolTipNextButtonControl(false);
                                    // Once the target reaches the waypoint, movement is enabled
                                    // again so the ship can follow.
                                    if ((WayPoint.position - ChindyStatus.targetOBJ.transform.position).sqrMagnitude < 50 * 50)
                                    {
                                        TargetCheckUI.parent = ToolTipBG.transform.parent;
                                        TargetCheckUI.gameObject.SetActive(false);
                                        ChindyStatus.shipOBJ.tag = "Untagged";
                                        ChindyStatus.targetOBJ.tag = "Untagged";
                                        ChindyStatus.shipStatus.SMC.enabled = true;
                                    }
                                    // This check runs every frame at tooltip 5, independently of
                                    // the target check above.
                                    if ((WayPoint.position - ChindyStatus.shipOBJ.transform.position).sqrMagnitude < 50 * 50)
                                    {
                                        // This fixed world point is the goal that stage 2 checks
                                        // at tooltip 11.
                                        WayPoint.position = new Vector3(-220f, 0f, -95f);
                                        LM.orbitCamera.slideX = ChindyStatus.shipOBJ.transform.position.x;
                                        LM.orbitCamera.slideY = ChindyStatus.shipOBJ.transform.position.z;
                                        ToolTipNext();
                                        ToolTipNextButtonControl(true);
                                        ChindyStatus.shipStatus.SMC.enabled = false;
                                        // The target is placed max_Volume units ahead of the ship.
                                        // With forward (0, 0, 1) and max_Volume 20, it sits 20
                                        // units along +z.
                                        ChindyStatus.targetOBJ.transform.position = ChindyStatus.shipStatus.transform.position + ChindyStatus.shipStatus.transform.forward * ChindyStatus.shipStatus.max_Volume;
                                    }
                                }
                                else if(ToolTipProgressNum == 7)
                                {
                                    ToolTipNextButtonControl(false);
                                    // SKILL_1 only hands over to stage 2, one frame later.
                                    eventSyqence = (int)INSHIP_TUTORIAL_1_SEQUENCE.SKILL_1;
                                }
                            } break;
                        case (int)INSHIP_TUTORIAL_1_SEQUENCE.SKILL_1:
                            {
                                tutorialSequence = 2;
                                eventSyqence = (int)INSHIP_TUTORIAL_2_SEQUENCE.INIT;
                            } break;
                    }
                } break;
            case 2: //튜토리얼 Step2 (스킬 사용 방식에 대한 튜토리얼)
                {
                    switch (eventSyqence)
                    {
                        case (int)INSHIP_TUTORIAL_2_SEQUENCE.INIT:
                            {
                                // The loop bound of 1 opens only slot 0.
                                for (int i = 0; i < 1; ++i) LM.OpenSlotNum[i] = true;
                                eventSyqence = (int)INSHIP_TUTORIAL_2_SEQUENCE.CHINDY_ATTACK;
                                FirstCurtainFrame.SetActive(true);
                            } break;
                        case (int)INSHIP_TUTORIAL_2_SEQUENCE.CHINDY_ATTACK:
                            {
                                if(ToolTipProgressNum == 7)
                                {
                                    ToolTipNextButtonControl(false);
                                    // At tooltip 7, the step waits until slot 0's toggleCondition
                                    // is false before hiding the curtain and moving to tooltip 8.
                                    // Tooltips 8 and 9 advance through the Next button.
                                    if (!ChindyStatus.shipStatus._InShip_Skill._SetSkill[0].toggleCondition)
                                    {
                                        FirstCurtainFrame.SetActive(false);
                                        ToolTipNext();
                                        ToolTipNextButtonControl(true);
                                    }
                                }
                                else if(ToolTipProgressNum == 9)
                                {
                                    // Tooltip 9 pins the generator marker onto the ship's power
                                    // UI.
                                    GeneratorCheckUI.parent = ChindyUI.powerUI.transform;
                                    GeneratorCheckUI.localPosition = Vector3.zero;
                                    GeneratorCheckUI.gameObject.SetActive(true);
                                }
                                else if(ToolTipProgressNum == 10)
                                {
                                    GeneratorCheckUI.parent = ToolTipBG.transform.parent;
                                    GeneratorCheckUI.gameObject.SetActive(false);
                                    eventSyqence = (int)INSHIP_TUTORIAL_2_SEQUENCE.RECOVERING_CHECK;
                                    // Tooltip 10 restores the unit status panel and touch tags and
                                    // re-enables movement.
                                    LM.gui_Setting.bb_AllyUnitStatus[0].transform.parent.gameObject.SetActive(true);
                                    ChindyStatus.shipOBJ.tag = "TouchCheck";
                                    ChindyStatus.targetOBJ.tag = "TouchCheck";
                                    ChindyStatus.shipStatus.SMC.enabled = true;
                                }
                            } break;
                        case (int)INSHIP_TUTORIAL_2_SEQUENCE.RECOVERING_CHECK:
                            {
                                if (ToolTipProgressNum == 11)  //종료, 미션 확인
                                {
                                    // Tooltip 11 unlocks the camera and waits for the ship to
                                    // reach the fixed waypoint. The enemies are then released to
                                    // move and use skills, and the battle begins.
                                    LM.orbitCamera.slideLock = false;
                                    LM.orbitCamera.zoomLock = false;
                                    ToolTipNextButtonControl(false);
                                    if ((WayPoint.position - ChindyStatus.shipOBJ.transform.position).sqrMagnitude < 50 * 50)
                                    {
                                        WayPoint.gameObject.SetActive(false);
                                        for (int i = 0; i < LM.stageLevel.enemyLevel[0].shipDatas.Count; ++i)
                                        {
                                            LM.stageLevel.enemyLevel[0].shipDatas[i].shipStatus.IsAutoMove = true;
                                            LM.stageLevel.enemyLevel[0].shipDatas[i].shipStatus.IsAutoSkill = true;
                                        }
                                        eventSyqence = (int)INSHIP_TUTORIAL_2_SEQUENCE.SHIP_BATTLE;
                                        ToolTipNext();
                                    }
                                }
                            } break;
                        case (int)INSHIP_TUTORIAL_2_SEQUENCE.SHIP_BATTLE:
                            {
                                if (ToolTipProgressNum == 12)
                                {
                                    // ToolTipNext locks the camera, so tooltip 12 unlocks it every
                                    // frame while the fight goes on.
                                    LM.orbitCamera.slideLock = false;
                                    LM.orbitCamera.zoomLock = false;
                                    // The battle counts as won once the enemy list has stayed
                                    // empty for one second. After that, tooltip 13 shows and the
                                    // camera is anchored and locked on the player ship.
                                    if (LM.enemyListData.Count == 0)
                                    {
                                        if (LocalTime + 1 < Time.time)
                                        {
                                            ToolTipNextButtonControl(true);
                                            ToolTipNext();
                                            CamAnchor(true, ChindyStatus.shipOBJ.transform);
                                            LM.orbitCamera.slideLock = true;
                                            LM.orbitCamera.zoomLock = true;
                                        }
                                    }
                                    else
                                    {
                                        LocalTime = Time.time;
                                    }
                                }
                                else if(ToolTipProgressNum == 14)
                                {
                                    // The second curtain is visible only while tooltip 14 is
                                    // current. Tooltip 15 hides it and moves on.
                                    SecondCurtainFrame.SetActive(true);
                                }
                                else if(ToolTipProgressNum == 15)
                                {
                                    SecondCurtainFrame.SetActive(false);
                                    ToolTipNextButtonControl(false);
                                    LocalTime = Time.time;
                                    eventSyqence = (int)INSHIP_TUTORIAL_2_SEQUENCE.ENGINE_PRODUCTION_CHECK;
                                }
                            } break;
                        case (int)INSHIP_TUTORIAL_2_SEQUENCE.ENGINE_PRODUCTION_CHECK:
                            {
                                // Sets the saved engine status to half its maximum (100 gives 50)
                                // and ends the in-ship level. The step waits while no saved game
                                // data exists.
                                if (XmlSaveLoad.Game_Data != null)
                                {
                                    ShipInfomation SI = XmlSaveLoad.Game_Data.ShipInfo[0];
                                    SI.EngineStatus = SI.EngineMaxStatus / 2;
                                    // The changed copy is written back into ShipInfo[0].
                                    XmlSaveLoad.Game_Data.ShipInfo[0] = SI;
                                    LM.updateSequence = LevelManager.e_UpdateSequense.INSHIP_END;
                                    eventSyqence = (int)INSHIP_TUTORIAL_2_SEQUENCE.END;
                                }
                            } break;
                        case (int)INSHIP_TUTORIAL_2_SEQUENCE.END:
                            {

                            } break;
                    }
                } break;
            default:
                {
                    
                } break;
        }
    }

    public void ToolTipClose()
    {
        // Hides the tooltip panel and releases both camera locks.
        if(ToolTipBG.activeSelf)ToolTipBG.SetActive(false);
        LM.orbitCamera.slideLock = false;
        LM.orbitCamera.zoomLock = false;
    }

    public void ToolTipOpen()
    {
        // Indices at or beyond the array length are ignored, so nothing is shown and the camera is
        // not locked.
        if(ToolTipProgressNum < IsUseToolTip.Length)
        {
            IsUseToolTip[ToolTipProgressNum] = true;
            if (!ToolTipBG.activeSelf) ToolTipBG.SetActive(true);
            ToolTipText.text = T_ToolTipText[ToolTipProgressNum];
            LM.orbitCamera.slideLock = true;
            LM.orbitCamera.zoomLock = true;
        }
    }

    public void ToolTipNext()
    {
        // The count is raised even when the new index is past the array. Step checks can therefore
        // reach values such as 15, while the displayed text stays at the last shown tooltip.
        ToolTipProgressNum++;
        if (ToolTipProgressNum < IsUseToolTip.Length)
        {
            IsUseToolTip[ToolTipProgressNum] = true;
            if (!ToolTipBG.activeSelf) ToolTipBG.SetActive(true);
            ToolTipText.text = T_ToolTipText[ToolTipProgressNum];
            LM.orbitCamera.slideLock = true;
            LM.orbitCamera.zoomLock = true;
        }
    }

    public void ToolTipNextButtonControl(bool activeSetting)
    {
        ToolTipNextButton.SetActive(activeSetting);
        // Multi-touch is off while the Next button is shown and on while it is hidden.
        if (activeSetting)
        {
            Input.multiTouchEnabled = false;
        }
        else
        {
            Input.multiTouchEnabled = true;
        }
    }

    public void TextUIConvert()
    {
        string xmlPopupCode = null;
        // The language code names the XML attribute that holds the text. When no status data is
        // loaded, the code falls back to "Kor".
        if (XmlSaveLoad.Status_Data != null)
        {
            xmlPopupCode = XmlSaveLoad.Status_Data.GameLanguage;
        }
        else
        {
            xmlPopupCode = "Kor";
        }

        TextAsset xmlAsset;
        XmlDocument xmlDoc = new XmlDocument();
        XmlNodeList xmlList;
        string Current_Level = Application.loadedLevelName;

        xmlAsset = Resources.Load("XML/Text/Resource_String_Main") as TextAsset;
        xmlDoc.LoadXml(xmlAsset.text);

        // Only the children of the document's last node are scanned. The XML text has already been
        // parsed into xmlDoc before unused assets are unloaded.
        xmlList = xmlDoc.LastChild.ChildNodes;
        Resources.UnloadUnusedAssets();

        // Temp_i is the next expected key number, written with two digits: 0 gives "01" and 9
        // gives "10". A node only matches the next expected key, so keys must appear in order, and
        // any key out of order is passed over.
        int Temp_i = 0;
        for (int i = 0; i < xmlList.Count; i++)
        {
            string num = null;
            if (Temp_i + 1 < 10)
            {
                num = "0" + (Temp_i + 1).ToString();
            }
            else
            {
                num = (Temp_i + 1).ToString();
            }
            //DATABASE TEXT UI 
            if (xmlList[i].InnerXml == "TUTORIAL_INSHIP_TOOLTIP_TEXT_" + num)
            {
                string tempSentence = xmlList[i].Attributes[xmlPopupCode].InnerText;
                StringBuilder tempStringBuilder = new StringBuilder();

                for (int j = 0; j < tempSentence.Length; j++)
                {
                    char Text = tempSentence[j];

                    // '$' becomes a line break.
                    if (Text == '$') tempStringBuilder.Append("\n");
                    else if (Text == '%')
                    {
                        // '%' starts a two-character code, so each '%' must be followed by two
                        // characters. "CT" inserts the current level, and any other code is
                        // dropped. With level 5, "Lv %CT$go" becomes "Lv 5", a newline, then "go".
                        string TextCode = tempSentence.Substring(j + 1, 2);
                        switch (TextCode)
                        {
                            case "CT":
                                {
                                    tempStringBuilder.Append(XmlSaveLoad.Game_Data.CurrentLevel.ToString()); // (CurrentLevel)
                                } break;
                        }
                        j += 2;
                        continue;
                    }
                    else
                    {
                        Text = tempSentence[j];
                        tempStringBuilder.Append(Text);
                    }
                }
                T_ToolTipText[Temp_i] = tempStringBuilder.ToString();
                Temp_i++;
                // Scanning stops as soon as every tooltip slot is filled.
                if (T_ToolTipText.Length == Temp_i) break;
            }
        }
    }

    Transform LastTarget;
    /// <summary>
    /// The camera's slide-end flag is cleared only when the target changes. A step that waits on
    /// IsAnchorSlideEnd therefore needs a new target, because re-anchoring to the same transform
    /// keeps the old flag.
    /// </summary>
    public void CamAnchor(bool useAnchor, Transform target)
    {
        if(LastTarget != target)
        {
            LastTarget = target;
            LM.orbitCamera.IsAnchorSlideEnd = false;
        }
        LM.orbitCamera.useAnchor = useAnchor;
        LM.orbitCamera.anchorTarget = target;
    }

    //튜토리얼 단계별 진행순서
    enum INSHIP_TUTORIAL_SEQUENCE_SUB
    {
        /// <summary>
        /// Starting at -1 lets the stage 0 steps run from -1 to 5.
        /// </summary>
        INIT = -1,
        ANCHOR_INIT,
        STAY_WAVE,
        ENEMY_INIT,
        STAY_ENEMY,
        INIT_END,
        END
    }

    enum INSHIP_TUTORIAL_1_SEQUENCE
    {
        /// <summary>
        /// Stage 1 steps are numbered from 0. They are stored in the same eventSyqence field and
        /// compared after an int cast.
        /// </summary>
        INIT,
        COMBAT,
        MOVE,
        SHIP_MOVE,
        SKILL_1
    }

    enum INSHIP_TUTORIAL_2_SEQUENCE
    {
        /// <summary>
        /// Stage 2 steps are also numbered from 0. END has no actions, so the tutorial stays there
        /// once the engine status has been saved.
        /// </summary>
        INIT,
        CHINDY_ATTACK,
        RECOVERING_CHECK,
        SHIP_BATTLE,
        ENGINE_PRODUCTION_CHECK,
        END
    }
}
