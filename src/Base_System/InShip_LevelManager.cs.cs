/*
 * Builds the in-ship result screens, decides mission outcome and releases queued warp-in ships.
 * The two frame structs each scan a UI root once for named child widgets, and their InitStatus
 * fills those widgets from the shared mission data or saved game data. MissionControl loads a
 * mission's database rows when it is built. Its MissionStatusControl is then polled with the level
 * manager and returns 0 while the mission goes on, 1 on success, or 2 or 3 on failure, refreshing
 * the progress counters and texts as it goes. WarpShip queues ships with AddStack, and
 * TempLevelAddReady later places and activates them once their time has passed, feeding the level
 * manager's lists that MissionStatusControl counts.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

public partial class InShip_LevelManager : MonoBehaviour {

    public partial struct ResultUI {

        public partial struct LoseFrameUI {

            /// <summary>
            /// Finds the tray, icon and status sprites for three unit slots under Root. Every field
            /// starts null so the struct is fully assigned and the early-exit test below works.
            /// </summary>
            public LoseFrameUI(GameObject Root) {

                S_UnitTray_00 = null;
                S_UnitIcon_00 = null;
                S_UnitStatus_00 = null;

                S_UnitTray_01 = null;
                S_UnitIcon_01 = null;
                S_UnitStatus_01 = null;

                S_UnitTray_02 = null;
                S_UnitIcon_02 = null;
                S_UnitStatus_02 = null;

                // GetComponentsInChildren returns Root itself and every descendant. The scan stops
                // as soon as all nine sprites are found, and any that are never found stay null.
                Transform[] Components = Root.GetComponentsInChildren<Transform>();
                foreach (Transform spot in Components) {
                    if (S_UnitTray_00 != null
                    &&  S_UnitIcon_00 != null
                    &&  S_UnitStatus_00 != null
                    &&  S_UnitTray_01 != null
                    &&  S_UnitIcon_01 != null
                    &&  S_UnitStatus_01 != null
                    &&  S_UnitTray_02 != null
                    &&  S_UnitIcon_02 != null
                    &&  S_UnitStatus_02 != null) break;


                    // Inside a slot, the child named "Icon" becomes the icon and every other child
                    // is taken as the status sprite, so with several such children the last one
                    // wins.
                    switch (spot.name) {
                        case "Unit_00":
                        S_UnitTray_00 = spot.GetComponent<UISprite>();
                        for (int i = 0; i < spot.childCount; i++) {
                            if (spot.GetChild(i).name.Equals("Icon")) S_UnitIcon_00 = spot.GetChild(i).GetComponent<UISprite>();
                            else S_UnitStatus_00 = spot.GetChild(i).GetComponent<UISprite>();
                        }
                        break;


                        case "Unit_01":
                        S_UnitTray_01 = spot.GetComponent<UISprite>();
                        for (int i = 0; i < spot.childCount; i++) {
                            if (spot.GetChild(i).name.Equals("Icon")) S_UnitIcon_01 = spot.GetChild(i).GetComponent<UISprite>();
                            else S_UnitStatus_01 = spot.GetChild(i).GetComponent<UISprite>();
                        }
                        break;


                        case "Unit_02":
                        S_UnitTray_02 = spot.GetComponent<UISprite>();
                        for (int i = 0; i < spot.childCount; i++) {
                            if (spot.GetChild(i).name.Equals("Icon")) S_UnitIcon_02 = spot.GetChild(i).GetComponent<UISprite>();
                            else S_UnitStatus_02 = spot.GetChild(i).GetComponent<UISprite>();
                        }
                        break;
                    }
                }
            }

            /// <summary>
            /// Walks the shared reference ship list and shows each slot's ship icon, with a status
            /// marker when that ship's hull is gone. The switch handles only indexes 0 to 2, so
            /// list entries past the third are ignored.
            /// </summary>
            public void InitStatus() {
                for (int i = 0; i < InShip_ComboMissionData.CMD.LoadData.RefISList.Count; i++) {
                    // An empty slot hides both icon and status, leaving only the tray.
                    if (InShip_ComboMissionData.CMD.LoadData.RefISList[i] == null) {
                        switch (i) {
                            case 0:
                            S_UnitIcon_00.gameObject.SetActive(false);
                            S_UnitStatus_00.gameObject.SetActive(false);
                            break;

                            case 1:
                            S_UnitIcon_01.gameObject.SetActive(false);
                            S_UnitStatus_01.gameObject.SetActive(false);
                            break;

                            case 2:
                            S_UnitIcon_02.gameObject.SetActive(false);
                            S_UnitStatus_02.gameObject.SetActive(false);
                            break;
                        }
                    }
                    else {
                        string LabelShipCode = InShip_ComboMissionData.CMD.LoadData.RefISList[i].shipCode;
                        // A ship whose code is null or "0" leaves its slot's widgets as they were,
                        // without showing or hiding anything.
                        if (LabelShipCode != null && LabelShipCode != "0") {
                            switch (i) {
                                case 0:
                                S_UnitIcon_00.spriteName = LabelShipCode;
                                S_UnitIcon_00.gameObject.SetActive(true);
                                // The status sprite is shown only when hull is at or below zero,
                                // so a ship at exactly 0.0 counts as lost.
                                if (InShip_ComboMissionData.CMD.LoadData.RefISList[i].SC.varHull <= 0.0f) S_UnitStatus_00.gameObject.SetActive(true);
                                else S_UnitStatus_00.gameObject.SetActive(false);
                                break;


                                case 1:
                                S_UnitIcon_01.spriteName = LabelShipCode;
                                S_UnitIcon_01.gameObject.SetActive(true);
                                if (InShip_ComboMissionData.CMD.LoadData.RefISList[i].SC.varHull <= 0.0f) S_UnitStatus_01.gameObject.SetActive(true);
                                else S_UnitStatus_01.gameObject.SetActive(false);
                                break;


                                case 2:
                                S_UnitIcon_02.spriteName = LabelShipCode;
                                S_UnitIcon_02.gameObject.SetActive(true);
                                if (InShip_ComboMissionData.CMD.LoadData.RefISList[i].SC.varHull <= 0.0f) S_UnitStatus_02.gameObject.SetActive(true);
                                else S_UnitStatus_02.gameObject.SetActive(false);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Widgets for the game-over frame: unit tray and icon, a score label and a label whose
        /// text acts as the message template.
        /// </summary>
        public struct GameOverFrameUI {
            public UISprite S_UnitTray;
            public UISprite S_UnitIcon;
            public UILabel L_Score;
            public UILabel L_EndStatus;

            public GameOverFrameUI(GameObject Root) {

                S_UnitTray = null;
                S_UnitIcon = null;
                L_Score = null;
                L_EndStatus = null;

                // Unlike the lose frame, the names here are matched on any descendant at any
                // depth. A later object with the same name replaces an earlier match until all
                // four widgets are found.
                Transform[] Components = Root.GetComponentsInChildren<Transform>();
                foreach (Transform spot in Components) {
                    if (S_UnitTray != null
                    &&  S_UnitIcon != null
                    &&  L_Score != null
                    &&  L_EndStatus != null) break;


                    switch (spot.name) {
                        case "Unit":
                        S_UnitTray = spot.GetComponent<UISprite>();
                        break;

                        
                        case "Icon":
                        S_UnitIcon = spot.GetComponent<UISprite>();
                        break;

                        case "ScoreLabel":
                        L_Score = spot.GetComponent<UILabel>();
                        break;

                        case "StatLabel":
                        L_EndStatus = spot.GetComponent<UILabel>();
                        break;
                    }
                }
            }

            /// <summary>
            /// Fills the game-over frame from the saved game data. The icon always gets the fixed
            /// sprite name "10101", whatever ships were used.
            /// </summary>
            public void InitStatus() {
                
                S_UnitIcon.spriteName = "10101";

                L_Score.text = XmlSaveLoad.Game_Data.Score.ToString();

                int h, m, s;
                string time = string.Empty;
                // PlayTime is split into hours, minutes and seconds. For example, 3725 gives h =
                // 1, remainder 125, m = 2, s = 5, and the text "01 : 02 : 05".
                int timevalue = XmlSaveLoad.Game_Data.PlayTime;
                h = timevalue / 3600;
                timevalue = timevalue % 3600;
                m = timevalue / 60;
                timevalue = timevalue % 60;
                s = timevalue;

                // Each part below 10 gets a leading zero. Hours are not capped, so 100 hours or
                // more prints three digits.
                if (h < 10) time = time + "0" + h.ToString() + " : ";
                else time = time + h.ToString() + " : ";
                if (m < 10) time = time + "0" + m.ToString() + " : ";
                else time = time + m.ToString() + " : ";
                if (s < 10) time = time + "0" + s.ToString();
                else time = time + s.ToString();


                // The label's current text is the template. '$' becomes a newline, and '%'
                // followed by a two-letter code is replaced. The result overwrites the label, so a
                // second call finds the codes already gone.
                string Message = L_EndStatus.text;
                System.Text.StringBuilder SB = new System.Text.StringBuilder();

                for (int i = 0; i < Message.Length; i++) {
                    if (Message[i] == '$') SB.Append("\n");
                    else if (Message[i] == '%') {
                        // Every '%' needs two more characters after it, because Substring(i + 1,
                        // 2) reads exactly two. A code other than DI or TT appends nothing but is
                        // still skipped.
                        switch (Message.Substring(i + 1, 2)) {
                            case "DI": SB.Append(XmlSaveLoad.Game_Data.PlayDistance.ToString() + " parsec"); break;
                            case "TT": SB.Append(time); break;
                        }
                        // This skips the two code letters, and the loop's own i++ then moves past
                        // them. For example, "%TT$" gives the time followed by a newline.
                        i += 2;
                    }
                    else SB.Append(Message[i]);
                }




                L_EndStatus.text = SB.ToString();
            }
        }
    }

    /// <summary>
    /// Holds one mission's database rows, its type and the two progress counters and texts
    /// refreshed by MissionStatusControl.
    /// </summary>
    public class MissionControl {
        public MissionDBStatus 
            MissionDB;
        public string MissionSubTitle;
        /// <summary>
        /// Mission type: 0 by default, which the status check treats as kill everything, or a digit
        /// taken from the condition strings.
        /// </summary>
        public int MissionType;
        public string[] MissionConditionType;
        public string[] MissionProceedText;
        /// <summary>
        /// Slot values from the previous call are read before being overwritten, which is how
        /// CautionCheck detects changes between calls.
        /// </summary>
        public int[] MissionProceedCount;
        /// <summary>
        /// Once set, CautionCheck is never cleared by the code here.
        /// </summary>
        public bool CautionCheck;

        public StageSetDBStatus StageSetDB;
        public List<ObjectCreatePointStatus> ObjectCreatePointStatusList;
        public List<List<ObjectStatus>> ObjectStatusList;
        public List<WaveDBStatus> WaveDBStatusList;

        /// <summary>
        /// The lookup of the ship with code "10101" runs once. If it is not found, ChindyStatus
        /// stays null and its check is skipped from then on.
        /// </summary>
        public bool IsChindyInit;
        public InShip_Status ChindyStatus;

        /// <summary>
        /// With a null MissionDB_Index, every field keeps the empty defaults set below and no
        /// database lookups happen.
        /// </summary>
        public MissionControl(InShip_LoadDB.EventDB EDB, string MissionDB_Index) {
            MissionDB = null;
            MissionSubTitle = string.Empty;
            MissionType = 0;
            MissionConditionType = new string[3];
            MissionConditionType[0] = string.Empty;
            MissionConditionType[1] = string.Empty;
            MissionConditionType[2] = string.Empty;
            MissionProceedText = new string[2];
            MissionProceedText[0] = string.Empty;
            MissionProceedText[1] = string.Empty;
            MissionProceedCount = new int[2];
            MissionProceedCount[0] = 0;
            MissionProceedCount[1] = 0;
            CautionCheck = false;

            StageSetDB = null;
            ObjectCreatePointStatusList = new List<ObjectCreatePointStatus>();
            ObjectStatusList = new List<List<ObjectStatus>>();
            WaveDBStatusList = new List<WaveDBStatus>();

            
            IsChindyInit = false;
            ChindyStatus = null;

            if (MissionDB_Index != null) {

                MissionDB = EDB.SelectMissionDBStatusFilter(MissionDB_Index);
                StageSetDB = EDB.SelectStageSetDBStatusFilter(MissionDB_Index);

                // MissionType is the third character of a condition string, parsed as a digit. A
                // non-"0" fail condition overrides the success condition, so with both present the
                // fail condition's digit wins. A string shorter than three characters or with a
                // non-digit there would throw.
                if (MissionDB.SuccessCondition01 != null && MissionDB.SuccessCondition01 != "0") {
                    MissionType = int.Parse(MissionDB.SuccessCondition01[2].ToString());
                }
                if (MissionDB.FailCondition01 != null && MissionDB.FailCondition01 != "0") {
                    MissionType = int.Parse(MissionDB.FailCondition01[2].ToString());
                }
                // Chooses localisation keys for the subtitle and up to three condition lines. Type
                // 2 splits on whether a first mission create point is set. Type 5 fills only two
                // lines, and types 6, 3 or others leave all keys empty.
                switch (MissionType) {
                    case 1:
                    MissionSubTitle = "INSHIP_MISSION_TEXT_TITLE_01_01";
                    MissionConditionType[0] = "INSHIP_MISSION_TEXT_TITLE_01_02";
                    MissionConditionType[1] = "INSHIP_MISSION_TEXT_TITLE_01_03";
                    MissionConditionType[2] = "INSHIP_MISSION_TEXT_TITLE_01_04";
                    break; 
                    case 2:
                    if (StageSetDB.MissionCreatePointType01 != "0") {
                        MissionSubTitle = "INSHIP_MISSION_TEXT_TITLE_02_01";
                        MissionConditionType[0] = "INSHIP_MISSION_TEXT_TITLE_02_02";
                        MissionConditionType[1] = "INSHIP_MISSION_TEXT_TITLE_02_03";
                        MissionConditionType[2] = "INSHIP_MISSION_TEXT_TITLE_02_04";
                    }
                    else {
                        MissionSubTitle = "INSHIP_MISSION_TEXT_TITLE_03_01";
                        MissionConditionType[0] = "INSHIP_MISSION_TEXT_TITLE_03_02";
                        MissionConditionType[1] = "INSHIP_MISSION_TEXT_TITLE_03_03";
                        MissionConditionType[2] = "INSHIP_MISSION_TEXT_TITLE_03_04";
                    }
                    break;
                    case 4:
                    MissionSubTitle = "INSHIP_MISSION_TEXT_TITLE_04_01";
                    MissionConditionType[0] = "INSHIP_MISSION_TEXT_TITLE_04_02";
                    MissionConditionType[1] = "INSHIP_MISSION_TEXT_TITLE_04_03";
                    MissionConditionType[2] = "INSHIP_MISSION_TEXT_TITLE_04_04";
                    break;
                    case 5:
                    MissionSubTitle = "INSHIP_MISSION_TEXT_TITLE_05_01";
                    MissionConditionType[0] = "INSHIP_MISSION_TEXT_TITLE_05_02";
                    MissionConditionType[1] = "INSHIP_MISSION_TEXT_TITLE_05_03";
                    break;
                    case 6:
                    break;
                }

                // The two mission and two obstacle create point types from the stage set are
                // looked up together in one filtered query.
                List<string> Temp_Index = new List<string>();
                Temp_Index.Add(StageSetDB.MissionCreatePointType01);
                Temp_Index.Add(StageSetDB.MissionCreatePointType02);
                Temp_Index.Add(StageSetDB.ObstacleCreatePointType01);
                Temp_Index.Add(StageSetDB.ObstacleCreatePointType02);

                ObjectCreatePointStatusList = EDB.SelectObjectCreatePointStatusFilter(Temp_Index);

                // MissionIndex and ObjectTypeIndex are parallel lists, one entry per create point,
                // in the order the filter returned them.
                List<int> MissionIndex = new List<int>();
                List<int> ObjectTypeIndex = new List<int>();
                for (int i = 0; i < ObjectCreatePointStatusList.Count; i++) {
                    MissionIndex.Add(ObjectCreatePointStatusList[i].MissionType);
                    ObjectTypeIndex.Add(ObjectCreatePointStatusList[i].ObjectType);
                }

                ObjectStatusList = EDB.SelectObjectStatusFilter(MissionIndex, ObjectTypeIndex);
                WaveDBStatusList = EDB.SelectWaveDBStatusFilter(StageSetDB.WaveDifficultyType, StageSetDB.MaxWaveCount);
            }
        }

        /// <summary>
        /// Evaluates the mission each time it is called. Ship losses are checked first and may end
        /// the mission before any type-specific rule runs. The per-type switch then refreshes the
        /// counters and texts shown to the player.
        /// </summary>
        public int MissionStatusControl(InShip_LevelManager LM) {
            
            if (XmlSaveLoad.InfinityModeCheck) {

                // Infinity mode: the loop counts non-empty slots until it meets a living ship.
                // Alivetemp only matters when no ship is alive, and then it equals the number of
                // non-empty slots.
                bool AliveChecker = false;
                int Alivetemp = 0;
                for (int i = 0; i < InShip_ComboMissionData.CMD.LoadData.RefISList.Count; i++) {
                    if (InShip_ComboMissionData.CMD.LoadData.RefISList[i] == null) continue;

                    Alivetemp++;

                    if (InShip_ComboMissionData.CMD.LoadData.RefISList[i].SC.varHull > 0.0f) {
                        AliveChecker = true;
                        break;
                    }
                }

                // For example, two filled slots, both destroyed, with five saved ships gives 2.
                // With only two saved ships it gives 3. When any slot ship lives, the mission-type
                // rules below still apply.
                if (!AliveChecker && XmlSaveLoad.Game_Data.ShipInfo.Count > Alivetemp) return 2;
                else if (!AliveChecker) return 3;


            }
            else {

                if (!IsChindyInit) {
                    IsChindyInit = true;
                    // Searches only the first ally level for the ship with code "10101", skipping
                    // entries with no status. The first match is kept.
                    for (int i = 0; i < LM.stageLevel.allyLevel[0].shipDatas.Count; i++) {

                        if (LM.stageLevel.allyLevel[0].shipDatas[i].shipStatus == null) continue;

                        if (LM.stageLevel.allyLevel[0].shipDatas[i].shipStatus.shipCode == "10101") {
                            ChindyStatus = LM.stageLevel.allyLevel[0].shipDatas[i].shipStatus;
                            break;
                        }
                    }
                }

                // Losing that ship fails the mission with code 3 before the general all-ships-dead
                // check.
                if (ChindyStatus != null && ChindyStatus.SC.varHull <= 0.0f) {
                    print("Fail Type : Chindy Dead");
                    return 3;
                }

                bool AliveChecker = false;
                for (int i = 0; i < InShip_ComboMissionData.CMD.LoadData.RefISList.Count; i++) {
                    if (InShip_ComboMissionData.CMD.LoadData.RefISList[i] == null)
                        continue;
                    if (InShip_ComboMissionData.CMD.LoadData.RefISList[i].SC.varHull > 0.0f) {
                        AliveChecker = true;
                        break;
                    }

                }

                // Outside infinity mode, all slot ships dead is failure code 2. Empty slots are
                // ignored, so a list with no ships at all also counts as dead.
                if (!AliveChecker) return 2;
            }

            // Remaining enemies are those still waiting in the warp queue plus those already
            // active.
            int EnemyListTemp = 0;
            switch (MissionType) {
                case 0:
                EnemyListTemp = LM.WarpShipStack.EnemyWarpReadyCount + LM.enemyListData.Count;
                MissionProceedCount[0] = EnemyListTemp;
                MissionProceedCount[1] = LM.EnemyWave;

                // All-kill success needs no enemies left and the wave counter equal to the number
                // of enemy levels. For example, EnemyWave 3 with three enemy levels and 0
                // remaining returns 1.
                if (MissionProceedCount[0] == 0 && MissionProceedCount[1] == LM.stageLevel.enemyLevel.Count) {
                    print("Success Type : All Kill");
                    return 1;
                }
                break;

                case 1:
                // Timed mission: caution is raised only when the previous call's remaining time
                // was exactly 30 seconds. Because remaining time is truncated to whole seconds,
                // that value is reached between calls.
                if (!CautionCheck && MissionProceedCount[0] == 30) CautionCheck = true;

                // Remaining seconds are the time limit minus elapsed scene time. For example, 125
                // left shows "2 : 5", because neither part is zero-padded.
                MissionProceedCount[0] = MissionDB.SuccessValueTime01 - (int)LM.SceneLocalTime;
                MissionProceedCount[1] = MissionDB.SuccessObjectValueCount;

                int MinuteTemp = MissionProceedCount[0] / 60;
                int SecondTemp = MissionProceedCount[0] % 60;
                MissionProceedText[0] = MinuteTemp.ToString() + " : " + SecondTemp.ToString();
                MissionProceedText[1] = MissionProceedCount[1].ToString() + " / " + MissionDB.SuccessValue;
                    
                    
                // Success is tested before timeout, so reaching the required object count in the
                // same call as time running out still succeeds.
                if (MissionProceedCount[1] >= MissionDB.SuccessValue) {
                    print("Success Type : " + MissionType);
                    return 1;
                }
                if (MissionProceedCount[0] <= 0) {
                    print("Fail Type : " + MissionType);
                    return 2;
                }
                break;

                case 2:
                // With a mission create point set, the first counter counts entries in the
                // mission-end list toward SuccessValue. The second counter counts active plus
                // queued ally NPCs, and the mission fails when none are left.
                if (StageSetDB.MissionCreatePointType01 != "0") {
                    // Caution is raised the first time the mission-end count rises above its value
                    // from the previous call.
                    if (!CautionCheck && MissionProceedCount[0] < LM.missionEndListData.Count) {
                        CautionCheck = true;
                    }

                    MissionProceedCount[0] = LM.missionEndListData.Count;
                    MissionProceedCount[1] = LM.allyNpcListData.Count + LM.WarpShipStack.AllyNpcWarpReadyCount;
                    MissionProceedText[0] = MissionProceedCount[0].ToString() + " / " + MissionDB.SuccessValue.ToString();
                    MissionProceedText[1] = MissionProceedCount[1].ToString();
                    if (MissionProceedCount[0] >= MissionDB.SuccessValue) {
                        print("Success Type : " + MissionType);
                        return 1;
                    }
                    if (MissionProceedCount[1] == 0) {
                        print("Fail Type : " + MissionType);
                        return 2;
                    }
                }
                else {
                    // Without a mission create point, the ally NPC count must stay at or above
                    // SuccessValue, and dropping below it fails at once.
                    if (!CautionCheck && MissionProceedCount[0] > 0 && MissionProceedCount[0] < LM.allyNpcListData.Count) {
                        CautionCheck = true;
                    }

                    MissionProceedCount[0] = LM.allyNpcListData.Count;
                    MissionProceedCount[1] = LM.EnemyWave;
                    MissionProceedText[0] = MissionProceedCount[0].ToString() + " / " + MissionDB.SuccessValue.ToString();
                    MissionProceedText[1] = MissionProceedCount[1].ToString() + " / " + LM.stageLevel.enemyLevel.Count.ToString();
                    if (MissionProceedCount[0] >= MissionDB.SuccessValue) {
                        // While enough ally NPCs remain, success also needs every enemy wave
                        // released and no ordinary enemies left. NPC enemies are subtracted, so
                        // only non-NPC active enemies and queued enemies count.
                        EnemyListTemp = LM.WarpShipStack.EnemyWarpReadyCount + LM.enemyListData.Count - LM.enemyNpcListData.Count;
                        if (MissionProceedCount[1] == LM.stageLevel.enemyLevel.Count && EnemyListTemp == 0) {
                            print("Success Type : " + MissionType);
                            return 1;
                        }
                    }
                    else {
                        print("Fail Type : " + MissionType);
                        return 2;
                    }
                }
                break;

                case 4:
                // Type 4 counts mission-end entries against FailValue. Caution is raised when that
                // count exceeds the previous call's value.
                if (!CautionCheck && MissionProceedCount[1] < LM.missionEndListData.Count) {
                    CautionCheck = true;
                }

                MissionProceedCount[0] = LM.EnemyNpcWave;
                MissionProceedCount[1] = LM.missionEndListData.Count;
                MissionProceedText[0] = MissionProceedCount[0].ToString() + " / " + LM.stageLevel.eventEnemyLevel.Count.ToString();
                MissionProceedText[1] = MissionProceedCount[1].ToString() + " / " + MissionDB.FailValue.ToString();

                EnemyListTemp = LM.WarpShipStack.EnemyNpcWarpReadyCount + LM.enemyNpcListData.Count;
                // Success needs every event enemy wave released, no event enemy NPCs active or
                // queued, and the failure count still below FailValue. Otherwise, reaching
                // FailValue fails.
                if (MissionProceedCount[0] == LM.stageLevel.eventEnemyLevel.Count && EnemyListTemp == 0 && MissionProceedCount[1] < MissionDB.FailValue) {
                        print("Success Type : " + MissionType);
                        return 1;
                }
                if (MissionProceedCount[1] >= MissionDB.FailValue) {
                    print("Fail Type : " + MissionType);
                    return 2;
                }
                break;

                case 5:
                EnemyListTemp = 0;
                // Counts living ships across all event enemy levels, whether or not they have
                // warped in yet.
                for (int i = 0; i < LM.stageLevel.eventEnemyLevel.Count; i++) {
                    for (int j = 0; j < LM.stageLevel.eventEnemyLevel[i].shipDatas.Count; j++) {
                        if(LM.stageLevel.eventEnemyLevel[i].shipDatas[j].shipStatus.SC.varHull > 0.0f) {
                            EnemyListTemp++;
                        }
                    }
                }
                MissionProceedCount[0] = EnemyListTemp;
                MissionProceedCount[1] = MissionDB.FailObjectValueCount;
                MissionProceedText[0] = MissionProceedCount[0].ToString();
                MissionProceedText[1] = MissionProceedCount[1].ToString() + " / " + MissionDB.FailValue;
                // No living event enemies is checked before the failure count, so clearing them
                // wins over a failure reached in the same call.
                if (MissionProceedCount[0] == 0) {
                    print("Success Type : " + MissionType);
                    return 1;
                }
                if (MissionProceedCount[1] >= MissionDB.FailValue) {
                    print("Fail Type : " + MissionType);
                    return 2;
                }
                break;

                // Type 6 uses the same all-kill rule as type 0.
                case 6:
                EnemyListTemp = LM.WarpShipStack.EnemyWarpReadyCount + LM.enemyListData.Count;
                MissionProceedCount[0] = EnemyListTemp;
                MissionProceedCount[1] = LM.EnemyWave;

                if (MissionProceedCount[0] == 0 && MissionProceedCount[1] == LM.stageLevel.enemyLevel.Count) {
                    print("Success Type : All Kill");
                    return 1;
                }
                break;
            }

            // Code 0 means no outcome yet, including mission types the switch does not handle.
            return 0;
        }
    }

    public partial class WarpShip {

        /// <summary>
        /// Queue of pending warp-ins, plus per-wave-type counts of queued ships that the mission
        /// checks add to their live counts.
        /// </summary>
        public List<WarpReadyData> WarpReadyDataStack;
        public int AllyNpcWarpReadyCount,
                   EnemyNpcWarpReadyCount,
                   AllyWarpReadyCount,
                   EnemyWarpReadyCount;

        public WarpShip() {
            WarpReadyDataStack = new List<WarpReadyData>();
        }

        /// <summary>
        /// Queues only ships with a status and hull above zero, all sharing TimeInterval as their
        /// release time. TimeInterval is compared directly with Time.time, so it is an absolute
        /// time. A waveType outside the four known strings is queued without changing any counter.
        /// </summary>
        public void AddStack(string waveType, List<Ship_TargetOBJ> Ships, float TimeInterval) {
            for (int i = 0; i < Ships.Count; i++) {
                if (Ships[i].shipStatus != null && Ships[i].shipStatus.SC.varHull > 0.0f) {
                    WarpReadyData tempStatus = new WarpReadyData();
                    tempStatus.IsEff = false;
                    tempStatus.WarpType = waveType;
                    tempStatus.WarpShip = Ships[i];
                    tempStatus.WarpDelay = TimeInterval;
                    WarpReadyDataStack.Add(tempStatus);
                    switch (waveType) {
                        case "UserNpcWave": AllyNpcWarpReadyCount++; break;
                        case "EnemyNpcWave": EnemyNpcWarpReadyCount++; break;
                        case "UserWave": AllyWarpReadyCount++; break;
                        case "EnemyWave": EnemyWarpReadyCount++; break;
                    }
                    
                }
            }
        }
        

        /// <summary>
        /// Releases queued ships whose time has passed. Each entry is handled twice. On the first
        /// pass the ship is still inactive: it is placed, activated and given three more seconds.
        /// On a later pass it is already active and its entry is removed.
        /// </summary>
        public void TempLevelAddReady(InShip_LevelManager LM, WarpEff WarpEndEffStack) {
            for (int i = 0; i < WarpReadyDataStack.Count; i++) {
                if (WarpReadyDataStack[i].WarpDelay < Time.time) {
                    Ship_TargetOBJ tempShipif = WarpReadyDataStack[i].WarpShip;

                    if (!tempShipif.shipOBJ.activeSelf) {

                        // Asks for one free warp point near the ship's parent, sized by its max
                        // volume and avoiding merged obstacles, and takes the first point.
                        List<Vector3> Matching = LM._WarpPointHexagonType.WarpAreaObstacleCheck(1, tempShipif.shipOBJ.transform.parent, tempShipif.shipStatus.max_Volume, LM.obstacleMergeListData);
                        tempShipif.shipOBJ.transform.localPosition = Matching[0];
                        Matching.RemoveAt(0);

                        bool PlayerCheck = false;
                        // The tag check makes WarpReady treat ships whose body is tagged "Player"
                        // differently.
                        if (tempShipif.shipStatus.shipBody.CompareTag("Player"))
                            PlayerCheck = true;

                        LM._SoundOBJ._SoundDB.SoundUse(LM.gui_Setting.A_WarpArrive, false, tempShipif.shipOBJ.transform);
                        WarpReadyDataStack[i].IsEff = WarpEndEffStack.WarpReady(LM, PlayerCheck, tempShipif.shipOBJ.transform.position, tempShipif.shipOBJ.transform.rotation);
                        // Pushing the delay forward keeps the entry queued for three seconds so
                        // that the next pass removes it.
                        WarpReadyDataStack[i].WarpDelay = Time.time + 3.0f;

                        // Lowers the matching ready counter and moves the ship into the level
                        // manager's live lists. NPC waves are added to both their NPC list and the
                        // general side list.
                        switch (WarpReadyDataStack[i].WarpType) {
                            case "UserNpcWave":
                            AllyNpcWarpReadyCount = Mathf.Clamp(AllyNpcWarpReadyCount--, 0, AllyNpcWarpReadyCount);
                            LM.allyNpcListData.Add(WarpReadyDataStack[i].WarpShip);
                            LM.allyListData.Add(WarpReadyDataStack[i].WarpShip);
                            break;
                            case "EnemyNpcWave":
                            EnemyNpcWarpReadyCount = Mathf.Clamp(EnemyNpcWarpReadyCount--, 0, EnemyNpcWarpReadyCount);
                            LM.enemyNpcListData.Add(WarpReadyDataStack[i].WarpShip);
                            LM.enemyListData.Add(WarpReadyDataStack[i].WarpShip);
                            break;
                            case "UserWave":
                            AllyWarpReadyCount = Mathf.Clamp(AllyWarpReadyCount--, 0, AllyWarpReadyCount);
                            LM.allyListData.Add(WarpReadyDataStack[i].WarpShip);
                            break;
                            case "EnemyWave":
                            EnemyWarpReadyCount = Mathf.Clamp(EnemyWarpReadyCount--, 0, EnemyWarpReadyCount);
                            LM.enemyListData.Add(WarpReadyDataStack[i].WarpShip);
                            break;
                        }

                        // The ship is added to the obstacle data before activation, so later warp
                        // placement avoids it.
                        LM.ObstacleListRenewal(true, WarpReadyDataStack[i].WarpShip.shipStatus);
                        WarpReadyDataStack[i].WarpShip.shipOBJ.SetActive(true);
                        // The body is reattached under the mobility body at zero local position
                        // and rotation, so it follows that transform from then on.
                        WarpReadyDataStack[i].WarpShip.shipStatus.shipBody.transform.parent = WarpReadyDataStack[i].WarpShip.shipStatus.shipMobilityBody.transform;
                        WarpReadyDataStack[i].WarpShip.shipStatus.shipBody.transform.localPosition = Vector3.zero;
                        WarpReadyDataStack[i].WarpShip.shipStatus.shipBody.transform.localRotation = Quaternion.identity;
                    }
                    else {
                        WarpReadyDataStack.RemoveAt(i);
                    }
                }
            }
            // Once the queue is empty the warp effects are recycled. This runs on every call while
            // the queue stays empty.
            if (WarpReadyDataStack.Count == 0) WarpEndEffStack.WarpRecycle();

        }
    }


}
