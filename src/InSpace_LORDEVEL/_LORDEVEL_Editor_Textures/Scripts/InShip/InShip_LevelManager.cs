/*
 * Finds NGUI widgets under UI roots by their child names and keeps them in structs that a level
 * manager drives. One struct covers a selected ship's hull, break types and six skill slots; the
 * other covers the end-of-mission result screen. The result struct's constructor finds the line
 * effects and the win, lose and game-over frames, then builds a struct for each frame.
 * InitResultUI runs once: it reads the end type and rewards from
 * InShip_ComboMissionData.CMD.LoadData, shows the matching frame and fills it, and the win frame
 * clones a slot template per reward. WinRewardUIControl then updates the scroll arrows from the
 * scrollbar value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class InShip_LevelManager : MonoBehaviour
{
    #region [    LevelManager ScreenUI Struct    ]

    public partial struct SelectShipInfoUI
    {
        /// <summary>
        /// Scans only the direct children of UIRoot, plus one level below HullInfoFrame and below
        /// each ShipSkill0N, matching exact names. A name that is missing, or whose object lacks
        /// the component, leaves its field or array slot null, and names with no case are skipped.
        /// The suffixes 01 to 06 map to array indices 0 to 5, so Lock03 fills LockFrame[2] and
        /// ShipSkill03's children fill index 2 of SkillIcon, SkillCoolTime and SkillName.
        /// </summary>
        public SelectShipInfoUI(Transform UIRoot)
        {
            // The chained assignments give each widget field a starting null, because a C# struct
            // constructor must assign its fields. The lookup below then overwrites only the ones
            // it finds.
            AutoMoveFrame =
            AutoSkillFrame = null;

            HullValue = null;
            HullSlider =
            HullSliderBG = null;

            BreakType01 =
            BreakTypeResist01 = 

            BreakType02 =
            BreakTypeResist02 = 

            BreakType03 =
            BreakTypeResist03 = null;

            // The per-slot state arrays start with default values (false, and a Color with every
            // channel zero). Here they are only sized at six to match the six skill slots.
            SkillUse = new bool[6];
            SkillStatus = new Color[6];

            LockFrame = new UISprite[6];

            SkillFrame = new UISprite[6];
            SkillIcon = new UISprite[6];
            SkillCoolTime = new UILabel[6];
            SkillName = new UILabel[6];
            Transform CurrentFindOBJ = null;
            Transform ChildOBJ = null;

            // If a name occurs twice among the children, the later child wins, because each match
            // simply overwrites the field.
            for (int UICount = 0; UICount < UIRoot.childCount; ++UICount)
            {
                CurrentFindOBJ = UIRoot.GetChild(UICount);
                switch (CurrentFindOBJ.name)
                {
                    case "AutoMoveButton":
                        AutoMoveFrame = CurrentFindOBJ.GetComponent<UISprite>();
                        break;
                    case "AutoSkillButton":
                        AutoSkillFrame = CurrentFindOBJ.GetComponent<UISprite>();
                        break;
                    // The hull and break-type widgets are nested one level inside this frame, so
                    // its own children are scanned with a second switch.
                    case "HullInfoFrame":
                        for (int HCount = 0; HCount < CurrentFindOBJ.childCount; ++HCount)
                        {
                            ChildOBJ = CurrentFindOBJ.GetChild(HCount);
                            switch (ChildOBJ.name)
                            {
                                case "HullValue":
                                    HullValue = ChildOBJ.GetComponent<UILabel>();
                                    break;
                                case "HullSlider":
                                    HullSlider = ChildOBJ.GetComponent<UISprite>();
                                    break;
                                case "HullSliderBG":
                                    HullSliderBG = ChildOBJ.GetComponent<UISprite>();
                                    break;
                                case "BreakType01":
                                    BreakType01 = ChildOBJ.GetComponent<UISprite>();
                                    break;
                                case "BreakTypeResist01":
                                    BreakTypeResist01 = ChildOBJ.GetComponent<UISprite>();
                                    break;
                                case "BreakType02":
                                    BreakType02 = ChildOBJ.GetComponent<UISprite>();
                                    break;
                                case "BreakTypeResist02":
                                    BreakTypeResist02 = ChildOBJ.GetComponent<UISprite>();
                                    break;
                                case "BreakType03":
                                    BreakType03 = ChildOBJ.GetComponent<UISprite>();
                                    break;
                                case "BreakTypeResist03":
                                    BreakTypeResist03 = ChildOBJ.GetComponent<UISprite>();
                                    break;
                            }
                        }
                        break;
                    case "Lock01":
                        LockFrame[0] = CurrentFindOBJ.GetComponent<UISprite>();
                        break;
                    case "Lock02":
                        LockFrame[1] = CurrentFindOBJ.GetComponent<UISprite>();
                        break;
                    case "Lock03":
                        LockFrame[2] = CurrentFindOBJ.GetComponent<UISprite>();
                        break;
                    case "Lock04":
                        LockFrame[3] = CurrentFindOBJ.GetComponent<UISprite>();
                        break;
                    case "Lock05":
                        LockFrame[4] = CurrentFindOBJ.GetComponent<UISprite>();
                        break;
                    case "Lock06":
                        LockFrame[5] = CurrentFindOBJ.GetComponent<UISprite>();
                        break;
                    // The frame sprite sits on the ShipSkill0N object itself, while the icon,
                    // cooldown label and name label are its children. The same child names repeat
                    // in every slot, so the outer case alone decides the array index.
                    case "ShipSkill01":
                        SkillFrame[0] = CurrentFindOBJ.GetComponent<UISprite>();
                        for (int S01Count = 0; S01Count < CurrentFindOBJ.childCount; ++S01Count)
                        {
                            ChildOBJ = CurrentFindOBJ.GetChild(S01Count);
                            switch (ChildOBJ.name)
                            {
                                case "ShipSkillIcon":
                                    SkillIcon[0] = ChildOBJ.GetComponent<UISprite>();
                                    break;
                                case "ShipSkillCoolTime":
                                    SkillCoolTime[0] = ChildOBJ.GetComponent<UILabel>();
                                    break;
                                case "ShipSkillName":
                                    SkillName[0] = ChildOBJ.GetComponent<UILabel>();
                                    break;
                            }
                        }
                        break;
                    case "ShipSkill02":
                        SkillFrame[1] = CurrentFindOBJ.GetComponent<UISprite>();
                        for (int S02Count = 0; S02Count < CurrentFindOBJ.childCount; ++S02Count)
                        {
                            ChildOBJ = CurrentFindOBJ.GetChild(S02Count);
                            switch (ChildOBJ.name)
                            {
                                case "ShipSkillIcon":
                                    SkillIcon[1] = ChildOBJ.GetComponent<UISprite>();
                                    break;
                                case "ShipSkillCoolTime":
                                    SkillCoolTime[1] = ChildOBJ.GetComponent<UILabel>();
                                    break;
                                case "ShipSkillName":
                                    SkillName[1] = ChildOBJ.GetComponent<UILabel>();
                                    break;
                            }
                        }
                        break;
                    case "ShipSkill03":
                        SkillFrame[2] = CurrentFindOBJ.GetComponent<UISprite>();
                        for (int S03Count = 0; S03Count < CurrentFindOBJ.childCount; ++S03Count)
                        {
                            ChildOBJ = CurrentFindOBJ.GetChild(S03Count);
                            switch (ChildOBJ.name)
                            {
                                case "ShipSkillIcon":
                                    SkillIcon[2] = ChildOBJ.GetComponent<UISprite>();
                                    break;
                                case "ShipSkillCoolTime":
                                    SkillCoolTime[2] = ChildOBJ.GetComponent<UILabel>();
                                    break;
                                case "ShipSkillName":
                                    SkillName[2] = ChildOBJ.GetComponent<UILabel>();
                                    break;
                            }
                        }
                        break;
                    case "ShipSkill04":
                        SkillFrame[3] = CurrentFindOBJ.GetComponent<UISprite>();
                        for (int S04Count = 0; S04Count < CurrentFindOBJ.childCount; ++S04Count)
                        {
                            ChildOBJ = CurrentFindOBJ.GetChild(S04Count);
                            switch (ChildOBJ.name)
                            {
                                case "ShipSkillIcon":
                                    SkillIcon[3] = ChildOBJ.GetComponent<UISprite>();
                                    break;
                                case "ShipSkillCoolTime":
                                    SkillCoolTime[3] = ChildOBJ.GetComponent<UILabel>();
                                    break;
                                case "ShipSkillName":
                                    SkillName[3] = ChildOBJ.GetComponent<UILabel>();
                                    break;
                            }
                        }
                        break;
                    case "ShipSkill05":
                        SkillFrame[4] = CurrentFindOBJ.GetComponent<UISprite>();
                        for (int S05Count = 0; S05Count < CurrentFindOBJ.childCount; ++S05Count)
                        {
                            ChildOBJ = CurrentFindOBJ.GetChild(S05Count);
                            switch (ChildOBJ.name)
                            {
                                case "ShipSkillIcon":
                                    SkillIcon[4] = ChildOBJ.GetComponent<UISprite>();
                                    break;
                                case "ShipSkillCoolTime":
                                    SkillCoolTime[4] = ChildOBJ.GetComponent<UILabel>();
                                    break;
                                case "ShipSkillName":
                                    SkillName[4] = ChildOBJ.GetComponent<UILabel>();
                                    break;
                            }
                        }
                        break;
                    case "ShipSkill06":
                        SkillFrame[5] = CurrentFindOBJ.GetComponent<UISprite>();
                        for (int S06Count = 0; S06Count < CurrentFindOBJ.childCount; ++S06Count)
                        {
                            ChildOBJ = CurrentFindOBJ.GetChild(S06Count);
                            switch (ChildOBJ.name)
                            {
                                case "ShipSkillIcon":
                                    SkillIcon[5] = ChildOBJ.GetComponent<UISprite>();
                                    break;
                                case "ShipSkillCoolTime":
                                    SkillCoolTime[5] = ChildOBJ.GetComponent<UILabel>();
                                    break;
                                case "ShipSkillName":
                                    SkillName[5] = ChildOBJ.GetComponent<UILabel>();
                                    break;
                            }
                        }
                        break;
                }
            }
        }
    }

    [System.Serializable]
    public partial struct ResultUI
    {
        /// <summary>
        /// Root of the result screen; InitResultUI activates it before showing any frame.
        /// </summary>
        public GameObject RootOBJ;

        public GameObject BG_LineUI;
        /// <summary>
        /// Holds the TweenScale of the RLine01 and LLine01 children of Line, in the order they are
        /// found; InitResultUI plays each one forward.
        /// </summary>
        public List<TweenScale> T_LineEffect;
        public GameObject WinFrameOBJ;
        public GameObject LoseFrameOBJ;
        public GameObject GameOverFrameOBJ;

        public WinFrameUI WinFrame;
        public LoseFrameUI LoseFrame;
        public GameOverFrameUI GameOverFrame;

        /// <summary>
        /// Both are found beside WinFrame in the constructor. L_Dialogue receives the result text,
        /// while B_Return is only located here.
        /// </summary>
        public UILabel L_Dialogue;
        public UISprite B_Return;

        /// <summary>
        /// Both texts are null after construction and must be assigned before InitResultUI. That
        /// method copies WinDialogue into L_Dialogue for a win and LoseDialogue for a loss or a
        /// game over.
        /// </summary>
        public string WinDialogue;
        public string LoseDialogue;

        /// <summary>
        /// Guards InitResultUI so that it runs once. Because it is private, Unity does not
        /// serialize it. Because ResultUI is a struct, the flag only sticks on the instance the
        /// call goes through, not on a copy of it.
        /// </summary>
        private bool InitCheck;

        /// <summary>
        /// Precondition: RootOBJ needs a direct child named WinFrame. The dialogue and
        /// return-button search dereferences WinFrameOBJ.transform.parent, so without that child
        /// the constructor throws a NullReferenceException.
        /// </summary>
        public ResultUI(Transform RootOBJ)
        {
            this.RootOBJ = RootOBJ.gameObject;

            this.BG_LineUI = 
            this.WinFrameOBJ = 
            this.LoseFrameOBJ =
            this.GameOverFrameOBJ = null;

            this.T_LineEffect = new List<TweenScale>();
            // Becomes true once both line tweens are registered; together with the four non-null
            // objects, it lets the outer scan stop early.
            bool Mission_FIN = false;

            for (int UICount = 0; UICount < RootOBJ.childCount; ++UICount)
            {
                // 만약에 연결해야하는 UI컨포넌트가 다 연결 되었다면 반복문 중단
                if (Mission_FIN && BG_LineUI != null && WinFrameOBJ != null && LoseFrameOBJ != null && GameOverFrameOBJ != null)
                    break;

                // Each child is matched against four names, and any other child is ignored.
                if (RootOBJ.GetChild(UICount).name == "Line")
                {
                    this.BG_LineUI = RootOBJ.GetChild(UICount).gameObject;
                    Transform CurrentFindObj = RootOBJ.GetChild(UICount);

                    // 연출에 사용되는 TweenEffect를 재실행 시킬수 있도록 등록
                    for (int ChildCount = 0; ChildCount < CurrentFindObj.childCount; ++ChildCount)
                    {    
                        if (CurrentFindObj.GetChild(ChildCount).name.Equals("RLine01"))
                            this.T_LineEffect.Add(CurrentFindObj.GetChild(ChildCount).GetComponent<TweenScale>());
                        else if (CurrentFindObj.GetChild(ChildCount).name.Equals("LLine01"))
                            this.T_LineEffect.Add(CurrentFindObj.GetChild(ChildCount).GetComponent<TweenScale>());
                        // This is checked after every child, so the inner scan stops as soon as a
                        // second tween is added and later children of Line go unread. The break
                        // leaves only this inner loop.
                        if (this.T_LineEffect.Count == 2)
                        {
                            Mission_FIN = true;   // 만약 LineEffect가 2회 등록 되었다면 더 이상 해당 반복문이 돌지 않도록 조건 체크
                            break;
                        }
                    }
                }
                else if (RootOBJ.GetChild(UICount).name == "WinFrame")
                    this.WinFrameOBJ = RootOBJ.GetChild(UICount).gameObject;
                else if (RootOBJ.GetChild(UICount).name == "LoseFrame")
                    this.LoseFrameOBJ = RootOBJ.GetChild(UICount).gameObject;
                else if(RootOBJ.GetChild(UICount).name == "GameOverFrame")
                    this.GameOverFrameOBJ = RootOBJ.GetChild(UICount).gameObject;
            }

            // Each frame struct is built from the object just found. WinFrameUI searches the
            // descendants of its root, so a null WinFrameOBJ here would fail inside that
            // constructor.
            this.WinFrame = new WinFrameUI(this.WinFrameOBJ);
            this.LoseFrame = new LoseFrameUI(this.LoseFrameOBJ);
            this.GameOverFrame = new GameOverFrameUI(this.GameOverFrameOBJ);

            L_Dialogue = null;
            B_Return = null;

            // The dialogue label and return button are siblings of WinFrame, not its children, so
            // the search runs over WinFrame's parent. The label is taken from the first child of
            // DialogueFrame.
            for (int BCount = 0; BCount < this.WinFrameOBJ.transform.parent.childCount; ++BCount)
            {
                Transform BChild = this.WinFrameOBJ.transform.parent.GetChild(BCount);
                if (BChild.name == "DialogueFrame")
                    L_Dialogue = BChild.GetChild(0).GetComponent<UILabel>();
                else if (BChild.name == "BridgeButton")
                    B_Return = BChild.GetComponent<UISprite>();
            }

            WinDialogue = LoseDialogue = null;
            InitCheck = false;
        }

        /// <summary>
        /// Shows the result screen for the current end type: it activates the root and the line
        /// background, replays the line tweens, then enables exactly one of the three frames and
        /// sets the dialogue text. An end type other than 1, 2 or 3 shows the root and lines,
        /// toggles no frame and sets no dialogue. ShipItemAtlas is used only on a win, for the
        /// reward item icons.
        /// </summary>
        public void InitResultUI( UIAtlas ShipItemAtlas)
        {

            // Later calls on the same instance do nothing, so the frames are filled and the reward
            // slots cloned only once.
            if (this.InitCheck == false)
            {

                this.InitCheck = true;

                this.RootOBJ.SetActive(true);

                this.BG_LineUI.SetActive(true);
                for (int TCount = 0; TCount < this.T_LineEffect.Count; ++TCount)
                {
                    this.T_LineEffect[TCount].PlayForward();                // 상단 하단 연출 효과를 표시
                }
                // Logs the end type through MonoBehaviour's static print before branching on it.
                print("InShip_ComboMissionData.CMD.LoadData.EndType : " + InShip_ComboMissionData.CMD.LoadData.EndType);

                switch (InShip_ComboMissionData.CMD.LoadData.EndType)
                {
                    case 1:             // 승리 시퀀스로 진입, 승리 시퀀스 UI 세팅 값 표시
                        // 승리 UI에 보상에 대한 데이터 전부 아군에 관한 정보 추가
                        WinFrame.InitStatus(ShipItemAtlas);
                        // InitStatus is called on the WinFrame field itself, so the slots it
                        // clones and the sprites it records stay reachable from this struct. The
                        // frame is shown only after it has been filled.
                        this.WinFrameOBJ.SetActive(true);
                        this.LoseFrameOBJ.SetActive(false);
                        this.GameOverFrameOBJ.SetActive(false);
                        this.L_Dialogue.text = this.WinDialogue;
                        break;
                    case 2:             // 패배 시퀀스로 진입, 패배 시퀀스 UI 세팅 값 표시
                        LoseFrame.InitStatus();
                        this.WinFrameOBJ.SetActive(false);
                        this.LoseFrameOBJ.SetActive(true);
                        this.GameOverFrameOBJ.SetActive(false);
                        this.L_Dialogue.text = this.LoseDialogue;
                        break;
                    case 3:             // Failed..! 시퀀스로 진입, 시퀀스 UI 세팅 값 표시
                        GameOverFrame.InitStatus();
                        this.WinFrameOBJ.SetActive(false);
                        this.LoseFrameOBJ.SetActive(false);
                        this.GameOverFrameOBJ.SetActive(true);
                        // Game over reuses LoseDialogue; there is no separate text for it.
                        this.L_Dialogue.text = this.LoseDialogue;
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the win frame's left and right scroll arrows from the scrollbar value on every
        /// call, and does nothing for other end types, so it can be called repeatedly. With a value
        /// of 0.05 only the right arrow shows, with 0.95 only the left, and with 0.5 both. Each
        /// enabled flag is written only when it differs from the target.
        /// </summary>
        public void WinRewardUIControl()
        {
            switch (InShip_ComboMissionData.CMD.LoadData.EndType)
            {
                case 1:             // 보상 스크롤 위치에 따라 좌우 화살표 표시
                    // The 0.1 and 0.9 thresholds treat any value within 0.1 of an end as being at
                    // that end, so an arrow hides slightly before the scroll reaches its limit.
                    if (this.WinFrame.ScrollValue.value <= 0.1f)
                    {
                        if (this.WinFrame.S_ScrollArrowL.enabled)
                            this.WinFrame.S_ScrollArrowL.enabled = false;
                        if (!this.WinFrame.S_ScrollArrowR.enabled)
                            this.WinFrame.S_ScrollArrowR.enabled = true;
                    }
                    else if (this.WinFrame.ScrollValue.value >= 0.9f)
                    {
                        if (!this.WinFrame.S_ScrollArrowL.enabled)
                            this.WinFrame.S_ScrollArrowL.enabled = true;
                        if (this.WinFrame.S_ScrollArrowR.enabled)
                            this.WinFrame.S_ScrollArrowR.enabled = false;
                    }
                    else
                    {
                        if (!this.WinFrame.S_ScrollArrowL.enabled)
                            this.WinFrame.S_ScrollArrowL.enabled = true;
                        if (!this.WinFrame.S_ScrollArrowR.enabled)
                            this.WinFrame.S_ScrollArrowR.enabled = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Widgets of the victory frame: the summary labels, three ally unit icons, the scroll
        /// arrows and bar, and the scroll view that holds one cloned slot per reward. S_RewardTray
        /// collects the sprite on each clone's root, ships first and then items, and InitStatus
        /// uses it to count and recentre the slots.
        /// </summary>
        public struct WinFrameUI
        {
            public UILabel L_Score;
            public UILabel L_DeadEnemyCount;
            public UILabel L_RewardParticle;
            public UILabel L_RewardGold;
            public UILabel L_PlayTime;

            public UISprite S_Unit_00;
            public UISprite S_Unit_01;
            public UISprite S_Unit_02;

            public UISprite S_ScrollArrowL;
            public UISprite S_ScrollArrowR;

            public UIScrollBar ScrollValue;
            public Transform ScrollRoot;
            /// <summary>
            /// Template slot under Scroll View; it is hidden as soon as it is found and is then
            /// cloned once per reward.
            /// </summary>
            public GameObject ResultItemSlot;

            public List<UISprite> S_RewardTray;
            public List<UISprite> S_RewardItem;
            public List<UISprite> S_RewardShip;
            public List<UISprite> S_RewardUnit;

            /// <summary>
            /// Searches the descendants of Root at every depth, not only its direct children,
            /// through GetComponentsInChildren&lt;Transform&gt;, which includes Root itself. Most
            /// labels and icons are found by a parent's name, then by the first direct child of
            /// that parent named Label or Icon.
            /// </summary>
            public WinFrameUI(GameObject Root)
            {
                this.L_Score = null;
                this.L_DeadEnemyCount = null;
                this.L_RewardParticle = null;
                this.L_RewardGold = null;
                this.L_PlayTime = null;

                this.S_Unit_00 = null;
                this.S_Unit_01 = null;
                this.S_Unit_02 = null;
                this.S_ScrollArrowL = null;
                this.S_ScrollArrowR = null;
                this.ScrollValue = null;
                this.ScrollRoot = null;
                this.ResultItemSlot = null;

                this.S_RewardTray = new List<UISprite>();
                this.S_RewardItem = new List<UISprite>();
                this.S_RewardShip = new List<UISprite>();
                this.S_RewardUnit = new List<UISprite>();

                Transform[] GetUIChild = Root.GetComponentsInChildren<Transform>();

                foreach (Transform UI in GetUIChild)
                {
                    // Stops the walk once every single-widget field is set. The reward lists play
                    // no part in this check.
                    if (this.L_Score != null && this.L_DeadEnemyCount != null && this.L_RewardParticle != null &&
                        this.L_RewardGold != null && this.L_PlayTime != null && this.S_Unit_00 != null && this.S_Unit_01 != null &&
                        this.S_Unit_02 != null && this.S_ScrollArrowL && this.S_ScrollArrowR != null && ScrollValue != null &&
                        ScrollRoot != null && ResultItemSlot != null)
                        break;

                    // Matching is on exact object names. If two descendants share a name, the
                    // later one overwrites the earlier one unless the early exit above has already
                    // stopped the walk.
                    switch (UI.name)
                    {
                        case "ScoreLabel":
                            for (int Count = 0; Count < UI.childCount; ++Count)
                            {
                                if (UI.GetChild(Count).name.Equals("Label"))
                                {
                                    this.L_Score = UI.GetChild(Count).GetComponent<UILabel>();
                                    break;
                                }
                            }
                            break;
                        case "DeadEnemyIcon":
                            for (int Count = 0; Count < UI.childCount; ++Count)
                            {
                                if (UI.GetChild(Count).name.Equals("Label"))
                                {
                                    this.L_DeadEnemyCount = UI.GetChild(Count).GetComponent<UILabel>();
                                    break;
                                }
                            }
                            break;
                        case "RewardParticleIcon":
                            for (int Count = 0; Count < UI.childCount; ++Count)
                            {
                                if (UI.GetChild(Count).name.Equals("Label"))
                                {
                                    this.L_RewardParticle = UI.GetChild(Count).GetComponent<UILabel>();
                                    break;
                                }
                            }
                            break;
                        case "RewardGoldIcon":
                            for (int Count = 0; Count < UI.childCount; ++Count)
                            {
                                if (UI.GetChild(Count).name.Equals("Label"))
                                {
                                    this.L_RewardGold = UI.GetChild(Count).GetComponent<UILabel>();
                                    break;
                                }
                            }
                            break;
                        case "PlayTimeLabel":
                            for (int Count = 0; Count < UI.childCount; ++Count)
                            {
                                if (UI.GetChild(Count).name.Equals("Label"))
                                {
                                    this.L_PlayTime = UI.GetChild(Count).GetComponent<UILabel>();
                                    break;
                                }
                            }
                            break;
                        case "Unit_00":
                            for (int Count = 0; Count < UI.childCount; ++Count)
                            {
                                if (UI.GetChild(Count).name.Equals("Icon"))
                                {
                                    this.S_Unit_00 = UI.GetChild(Count).GetComponent<UISprite>();
                                    break;
                                }
                            }
                            break;
                        case "Unit_01":
                            for (int Count = 0; Count < UI.childCount; ++Count)
                            {
                                if (UI.GetChild(Count).name.Equals("Icon"))
                                {
                                    this.S_Unit_01 = UI.GetChild(Count).GetComponent<UISprite>();
                                    break;
                                }
                            }
                            break;
                        case "Unit_02":
                            for (int Count = 0; Count < UI.childCount; ++Count)
                            {
                                if (UI.GetChild(Count).name.Equals("Icon"))
                                {
                                    this.S_Unit_02 = UI.GetChild(Count).GetComponent<UISprite>();
                                    break;
                                }
                            }
                            break;
                        // The Scroll View transform becomes the parent of the cloned slots, and
                        // its direct child ResultItemSlot is the template.
                        case "Scroll View":
                            this.ScrollRoot = UI;
                            for (int Count = 0; Count < UI.childCount; ++Count)
                            {
                                if (UI.GetChild(Count).name.Equals("ResultItemSlot"))
                                {
                                    this.ResultItemSlot = UI.GetChild(Count).gameObject;
                                    // Hiding the template keeps it from showing as an empty reward
                                    // slot. Clones copy this inactive state and are activated only
                                    // when their icon child is found.
                                    this.ResultItemSlot.SetActive(false);
                                    break;
                                }
                            }
                            break;
                        case "ScrollBar":
                            this.ScrollValue = UI.GetComponent<UIScrollBar>();
                            break;
                        case "LeftScrollArrow":
                            this.S_ScrollArrowL = UI.GetComponent<UISprite>();
                            break;
                        case "RightScrollArrow":
                            this.S_ScrollArrowR = UI.GetComponent<UISprite>();
                            break;
                    }
                }
            }

            /// <summary>
            /// Fills the victory frame from InShip_ComboMissionData.CMD.LoadData: the summary
            /// labels, up to three ally unit icons, and a cloned slot for each reward ship followed
            /// by one for each reward item, placed 130 units apart. With fewer than four slots, it
            /// recentres them and turns off the scrollbar, the scroll view and the arrows. Each
            /// call clones the slots again; InitResultUI calls it only behind its once-only guard.
            /// </summary>
            public void InitStatus(UIAtlas ShipItemAtlas)
            {
                // 승리 시퀀스에 표시될 기본적인 UI들을 초기화 합니다.
                L_Score.text = InShip_ComboMissionData.CMD.LoadData.RewardScore.ToString();
                L_DeadEnemyCount.text = InShip_ComboMissionData.CMD.LoadData.BrokenEnemyCount.ToString();
                L_RewardParticle.text = InShip_ComboMissionData.CMD.LoadData.RewardParticle.ToString();
                L_RewardGold.text = InShip_ComboMissionData.CMD.LoadData.RewardGold.ToString();

                // All three unit icons start hidden, and only entries that pass the checks below
                // turn theirs back on. A null entry, a null shipCode or a shipCode of "0" leaves
                // its slot hidden.
                S_Unit_00.enabled = false;
                S_Unit_01.enabled = false;
                S_Unit_02.enabled = false;

                // Only list indices 0 to 2 have an icon; entries at index 3 or above fall through
                // the switch and are ignored.
                for (int UCount = 0; UCount < InShip_ComboMissionData.CMD.LoadData.RefISList.Count ; ++UCount )
                {
                    if (InShip_ComboMissionData.CMD.LoadData.RefISList[UCount] == null)
                    {
                        switch (UCount)
                        {
                            case 0:
                                S_Unit_00.enabled = false;
                                break;
                            case 1:
                                S_Unit_01.enabled = false;
                                break;
                            case 2:
                                S_Unit_02.enabled = false;
                                break;
                        }
                    }
                    else if (InShip_ComboMissionData.CMD.LoadData.RefISList[UCount].shipCode != null && InShip_ComboMissionData.CMD.LoadData.RefISList[UCount].shipCode != "0")
                    {
                        switch (UCount)
                        {
                            case 0:
                                S_Unit_00.spriteName = InShip_ComboMissionData.CMD.LoadData.RefISList[0].shipCode;
                                // A ship whose hull value is zero or below gets a red-only tint.
                                // Other ships keep whatever colour the sprite already has.
                                if (InShip_ComboMissionData.CMD.LoadData.RefISList[0].SC.varHull <= 0.0f)
                                {
                                    S_Unit_00.color = new Color(0.64705884f, 0.0f, 0.0f);
                                }
                                S_Unit_00.enabled = true;
                                break;
                            case 1:
                                S_Unit_01.spriteName = InShip_ComboMissionData.CMD.LoadData.RefISList[1].shipCode;
                                if (InShip_ComboMissionData.CMD.LoadData.RefISList[1].SC.varHull <= 0.0f)
                                {
                                    S_Unit_01.color = new Color(0.64705884f, 0.0f, 0.0f);
                                }
                                S_Unit_01.enabled = true;
                                break;
                            case 2:
                                S_Unit_02.spriteName = InShip_ComboMissionData.CMD.LoadData.RefISList[2].shipCode;
                                if (InShip_ComboMissionData.CMD.LoadData.RefISList[2].SC.varHull <= 0.0f)
                                {
                                    S_Unit_02.color = new Color(0.64705884f, 0.0f, 0.0f);
                                }
                                S_Unit_02.enabled = true;
                                break;
                        }
                    }
                }


                // Slots are laid out from the template's own position, stepping x by 130 per slot.
                // Ships and items share this cursor, so the items continue to the right of the
                // ships. With the template at x = 0, two ships and one item land at x = 0, 130 and
                // 260.
                Vector3 BoxSlidePos = this.ResultItemSlot.transform.localPosition;

                for (int SCount = 0; SCount < InShip_ComboMissionData.CMD.LoadData.RewardShipInfoList.Count; ++SCount)
                {
                    // NGUITools.AddChild instantiates the template under the scroll view. The
                    // clone's root sprite is added to S_RewardTray before its children are
                    // inspected, so every clone is counted even if it never gets activated.
                    Transform RewardShip =  NGUITools.AddChild(this.ScrollRoot.gameObject, this.ResultItemSlot).transform;
                    this.S_RewardTray.Add( RewardShip.GetComponent<UISprite>());
                    for(int eCount = 0; eCount <  RewardShip.childCount; ++eCount )
                    {
                        Transform eChild = RewardShip.GetChild(eCount); 
                        // A ship slot uses its ShipIcon child and takes the sprite name from
                        // ShipIndex. The clone and the icon are activated only when that child
                        // exists.
                        if(eChild.name == "ShipIcon" )
                        {
                            RewardShip.gameObject.SetActive(true);
                            eChild.GetComponent<UISprite>().spriteName = InShip_ComboMissionData.CMD.LoadData.RewardShipInfoList[SCount].ShipIndex;
                            eChild.gameObject.SetActive(true);
                        }
                    }
                    RewardShip.transform.localPosition = BoxSlidePos;
                    BoxSlidePos.x = BoxSlidePos.x + 130.0f;
                }

                for (int SICount = 0; SICount < InShip_ComboMissionData.CMD.LoadData.RewardShipItemList.Count; ++SICount)
                {
                    

                    Transform RewardShipItem = NGUITools.AddChild(this.ScrollRoot.gameObject, this.ResultItemSlot).transform;
                    this.S_RewardTray.Add(RewardShipItem.GetComponent<UISprite>());
                    for (int rCount = 0; rCount < RewardShipItem.childCount; ++rCount)
                    {
                        Transform rChild = RewardShipItem.GetChild(rCount);
                        if (rChild.name == "ItemIcon")
                        {
                            RewardShipItem.gameObject.SetActive(true);

                            UISprite ItemIcon = rChild.GetComponent<UISprite>();
                            // The item icon is switched to the passed atlas before its sprite name
                            // is set, so the name is looked up in ShipItemAtlas rather than in the
                            // template's atlas.
                            ItemIcon.atlas = ShipItemAtlas;
                            ItemIcon.spriteName = InShip_ComboMissionData.CMD.LoadData.RewardShipItemList[SICount].Index;
                            rChild.gameObject.SetActive(true);

                            // Shows one star per option stack, matched by child index. With
                            // OptionStackCount 3, children 0, 1 and 2 of ItemIcon are activated if
                            // they are named Star_00, Star_01 and Star_02; a child at such an
                            // index with any other name is left as it was.
                            for (int iCount = 0; iCount < InShip_ComboMissionData.CMD.LoadData.RewardShipItemList[SICount].OptionStackCount; ++iCount)
                            {
                                string findstar = "Star_0" + iCount.ToString();
                                if (rChild.GetChild(iCount).name == findstar)
                                {
                                    rChild.GetChild(iCount).gameObject.SetActive(true);
                                }
                            }
                        }
                    }
                    RewardShipItem.transform.localPosition = BoxSlidePos;
                    BoxSlidePos.x = BoxSlidePos.x + 130.0f;
                }
                // Leaves the template hidden; it stays a child of the scroll view beside its
                // clones.
                this.ResultItemSlot.gameObject.SetActive(false);

                // With up to three slots everything fits, so the 130-unit spacing is recentred on
                // zero: one slot at 0, two at -65 and 65, three at -130, 0 and 130. With no slots,
                // no case matches but the scroll controls are still hidden. With four or more, the
                // layout from the template's position and the scrolling stay, and
                // WinRewardUIControl drives the arrows.
                if (this.S_RewardTray.Count < 4)
                {
                    switch (this.S_RewardTray.Count)
                    {
                        case 1:
                            this.S_RewardTray[0].transform.localPosition = Vector3.zero;
                            break;
                        case 2:
                            this.S_RewardTray[0].transform.localPosition = Vector3.right * -65.0f;
                            this.S_RewardTray[1].transform.localPosition = Vector3.right * 65.0f;
                            break;
                        case 3:
                            this.S_RewardTray[0].transform.localPosition = Vector3.right * -130.0f;
                            this.S_RewardTray[1].transform.localPosition = Vector3.zero;
                            this.S_RewardTray[2].transform.localPosition = Vector3.right * 130.0f;
                            break; 
                    }
                    // Hiding the scrollbar and arrow objects and disabling the UIScrollView keeps
                    // the short, centred row from being scrolled.
                    this.ScrollValue.gameObject.SetActive(false);
                    this.ScrollRoot.GetComponent<UIScrollView>().enabled = false;
                    this.S_ScrollArrowL.gameObject.SetActive(false);
                    this.S_ScrollArrowR.gameObject.SetActive(false);

                }
            }
        }

        public partial struct LoseFrameUI
        {
            /// <summary>
            /// Three unit slots, each with a tray, an icon and a status sprite; the suffixes 00 to
            /// 02 line up with the three ally unit slots of the win frame.
            /// </summary>
            public UISprite S_UnitTray_00;
            public UISprite S_UnitIcon_00;
            public UISprite S_UnitStatus_00;

            public UISprite S_UnitTray_01;
            public UISprite S_UnitIcon_01;
            public UISprite S_UnitStatus_01;

            public UISprite S_UnitTray_02;
            public UISprite S_UnitIcon_02;
            public UISprite S_UnitStatus_02;

        }
        #endregion
    }
}
