/*
 * Sets up the Bridge scene and the infinity-mode research and unit-select panels. Start reads the
 * bridge string table into Languageelem and uses it to translate ConvertString. It then loads the
 * lounge and store product pools and the normal or infinity event list, and either restores saved
 * events from XmlSaveLoad.Game_Data or chooses new ones. After that it picks the current space
 * station, starts the music and reports achievements. Languageelem has to be loaded before any
 * SpaceEvent or RewardInfo is built, because their constructors take it. The infinity methods fill
 * their panels from XML each time they are called.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System;
using System.Globalization;

public partial class Bridge_Manager : MonoBehaviour {

	
    /// <summary>
    /// UI roots and colors that every method here looks up children in; it is used without a null
    /// check, so it must be assigned before Start runs.
    /// </summary>
    public Bridge_ButtonManager ButtonMng;

    #region[Private Variables]
    /// <summary>
    /// Starts at 1 but Start overwrites it from Game_Data.CurrentLevel; in normal mode it also
    /// picks the station by the last digit of its index.
    /// </summary>
    private int CurrentGameLevel = 1;
    private int CurrentWarpCount;

    //Skill Variables
    private int EventCountResearchEffect;
    private float SelectionDecreaseResearchEffect;
    #endregion

    #region[Event]
    private SpaceEvent FinalChoiceEvent = new SpaceEvent();
    private EventRate CurrentEventRate;
    public EventScript CurrentEventScript = new EventScript();

    /// <summary>
    /// Start assigns this the saved Game_Data.CurrentEvent array itself, not a copy, so element
    /// edits made through it also land in the saved data.
    /// </summary>
    private SpaceEvent[] CurrentChoiceEvent;
    #endregion

    public SpaceStation CurrentStation;

    #region[Audio]
    public AudioClip WarpEventClick;
    public AudioClip ResourcesPurchase;
    public AudioClip ResourcesEmpty;
    public AudioClip Select02;
    public AudioClip ShipItemEquip;
    public AudioClip UnitItemEquip;

    public AudioClip Prepare;
    public AudioClip Station;
    public AudioClip Main;
    public AudioClip WarpStart;
    public AudioClip WarpEnd;
    #endregion

    #region[UIData]
    /// <summary>
    /// LoungeProductList and ItemProductList are appended to in Start from the product XML and are
    /// never cleared here.
    /// </summary>
    public List<string> WarpDialogueList = new List<string>();
    public List<ResearchInfo> CurrentResearchList = new List<ResearchInfo>();
    private List<SpaceEvent> SpaceEventList= new List<SpaceEvent>();
    private List<SpaceStationLoungeProduct> LoungeProductList = new List<SpaceStationLoungeProduct>();
    public List<SpaceStationItemProduct> ItemProductList = new List<SpaceStationItemProduct>();

    public List<SpaceStationLoungeProduct> CurrentLoungeProductList = new List<SpaceStationLoungeProduct>();
    public List<SpaceStationItemProduct> CurrentUnitItemProductList = new List<SpaceStationItemProduct>();
    public List<SpaceStationItemProduct> CurrentShipItemProductList = new List<SpaceStationItemProduct>();
    #endregion

    private int SelectUIUnitNum = -1;
    private int FinalEventSlotNum = -1;

    public int CurrentSelectEquipSlotNum = -1;

    //Convert 체크 변수
    public bool ConvertCheck_Fleet;
    public bool ConvertCheck_Company;

    public bool ConvertCheck_Shipinfo;
    public bool ConvertCheck_Unitinfo;
    public bool ConvertCheck_ShipRepair;
    public bool ConvertCheck_ShipUpgrade;
    public bool ConvertCheck_UnitCure;
    public bool ConvertCheck_UnitTraning;
    public bool ConvertCheck_UnitItem;
    public bool ConvertCheck_ShipItem;

    public bool ConvertCheck_Station;
    public bool ConvertCheck_Lounge;
    public bool ConvertCheck_ServiceCenter;
    public bool ConvertCheck_Store;


    /// <summary>
    /// Filled with string-table keys; Start replaces each key that matches a table node with that
    /// node's text in the current language, and keys with no match stay unchanged. Index 16 and
    /// index 28 are read directly, so the array needs at least 29 entries.
    /// </summary>
    public string[] ConvertString;

    private GameObject CurrentInfoUIObj;
    private GameObject CurrentStoreButton;
    /// <summary>
    /// Child nodes of the bridge string table's root: each node's inner XML is a key and its
    /// attributes hold one text per language. It is passed to the SpaceEvent and RewardInfo
    /// constructors.
    /// </summary>
    private XmlNodeList Languageelem;
    private string NextSceneName;
    #region[Load]
    void Start ()
    {
        TextAsset Tex = (TextAsset)Resources.Load("XML/Text/Resource_String_Bridge");
        XmlDocument Doc = new XmlDocument();
        Doc.LoadXml(Tex.text);
        // The root element is taken as the document's last child, which passes over an XML
        // declaration or comments that come before it.
        XmlNode xNode = Doc.LastChild;

        Languageelem = xNode.ChildNodes;

        Resources.UnloadUnusedAssets();

        // For each key the first matching node wins, and the inner loop stops there.
        for (int i = 0; i < ConvertString.Length; i++)
        {
            for (int j = 0; j < Languageelem.Count; j++)
            {
                if (ConvertString[i] == Languageelem[j].InnerXml)
                {
                    // The attribute is picked by the language code, so every matching node needs
                    // an attribute named after the current language.
                    ConvertString[i] = Languageelem[j].Attributes[XmlSaveLoad.Status_Data.GameLanguage].InnerText;
                    break;
                }
            }
        }

        //Lounge RandomList XML File Load
        Tex = (TextAsset)Resources.Load("XML/Bridge/Bridge_SpaceStation_Lounge_ProductRandom");
        // Doc is reused, and each LoadXml replaces whatever it held before.
        Doc.LoadXml(Tex.text);
        XmlNodeList ProductList = Doc.GetElementsByTagName("SpaceStationLounge");
        foreach(XmlNode xn in ProductList)
        {
            SpaceStationLoungeProduct Product = new SpaceStationLoungeProduct(xn);
            LoungeProductList.Add(Product);
        }

        Tex = (TextAsset)Resources.Load("XML/Bridge/Bridge_SpaceStation_Store_ProductRandom");
        Doc.LoadXml(Tex.text);
        ProductList = Doc.GetElementsByTagName("SpaceStationStore");
        foreach (XmlNode xn in ProductList)
        {
            SpaceStationItemProduct Product = new SpaceStationItemProduct(xn);
            ItemProductList.Add(Product);
        }

        XmlSaveLoad.XmlScript.TextUIConvert(this.transform.FindChild("Root UI 00 BridgeUI").gameObject);
        XmlSaveLoad.XmlScript.TextUIConvert(this.transform.FindChild("Root UI 01 WarpListUI").gameObject);
        XmlSaveLoad.XmlScript.TextUIConvert(this.transform.FindChild("GameOver").gameObject);

        // Index 28 is read right after translation, so this label shows the translated text
        // whenever the key matched.
        ButtonMng.BridgeBasic_UI.transform.FindChild("ResearchCompleteBG/DLabel").GetComponent<UILabel>().text = ConvertString[28];

        // Hides all five boss markers and the warp-button template. Near the end of Start a
        // "<level>_Boss" child of WarpBasic_UI is turned back on when no parsecs remain.
        this.transform.FindChild("Root UI 01 WarpListUI/1_Boss").gameObject.SetActive(false);
        this.transform.FindChild("Root UI 01 WarpListUI/2_Boss").gameObject.SetActive(false);
        this.transform.FindChild("Root UI 01 WarpListUI/3_Boss").gameObject.SetActive(false);
        this.transform.FindChild("Root UI 01 WarpListUI/4_Boss").gameObject.SetActive(false);
        this.transform.FindChild("Root UI 01 WarpListUI/5_Boss").gameObject.SetActive(false);
        this.transform.FindChild("Root UI 01 WarpListUI/Scroll View/WarpButton").gameObject.SetActive(false);
        this.transform.FindChild("GameOver").gameObject.SetActive(false);

        #region[Event]
        if (!XmlSaveLoad.InfinityModeCheck)
        {//Normal XML File Load
            Tex = (TextAsset)Resources.Load("XML/Bridge/Bridge_Event");
            Doc.LoadXml(Tex.text);

            ProductList = Doc.GetElementsByTagName("EventList");
            foreach (XmlNode xn in ProductList)
            {
                SpaceEvent Product = new SpaceEvent(xn, Languageelem);
                SpaceEventList.Add(Product);
            }
            CurrentGameLevel = XmlSaveLoad.Game_Data.CurrentLevel;
            // The flag passed is true only when the stored Level disagrees with CurrentLevel.
            if (XmlSaveLoad.Game_Data.Level != CurrentGameLevel)
            {
                LevelChange(true);
            }
            else
            {
                LevelChange(false);
            }
            // Saved events come first. Failing that, the in-ship end state opens the final unit
            // choice. Otherwise new events are chosen.
            if (XmlSaveLoad.Game_Data.CurrentEvent.Length != 0)
            {
                CurrentChoiceEvent = XmlSaveLoad.Game_Data.CurrentEvent;
                for (int i = 0; i < CurrentChoiceEvent.Length; i++)
                {
                    // Saved events whose basic reward index is the string "0" get a RewardInfo
                    // built from index "100000"; because the array is shared, the saved data
                    // changes as well.
                    if (CurrentChoiceEvent[i].BasicRewardIndex.Index == "0")
                    {
                        CurrentChoiceEvent[i].BasicRewardIndex = new RewardInfo("100000", Languageelem);
                    }
                }
                
                EventChoiceUI();
            }
            else if(XmlSaveLoad.Game_Data.InShipEndCheck)
            {
                // Both parsec labels get the same remaining-parsec text, and the bridge and warp
                // UI are hidden so that only the unit choice panel is visible.
                GoldParticleRefresh();
                UILabel BridgeBasicLabel = ButtonMng.BridgeBasic_UI.transform.FindChild("TopLine/DistanceNumberLabel").GetComponent<UILabel>();
                string parsecText = XmlSaveLoad.Game_Data.CurrentRemainParsec.ToString();
                ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/CurrentSpace/Parsec/DLabel").GetComponent<UILabel>().text = parsecText;
                BridgeBasicLabel.text = parsecText;
                  
                ButtonMng.BridgeBasic_UI.transform.FindChild("BottomLine").gameObject.SetActive(false);
                ButtonMng.WarpBasic_UI.gameObject.SetActive(false);
                ButtonMng.Event_Dialogue_UI.SetActive(false);
                ButtonMng.UnitChoice_UI.SetActive(true);

                FinalUnitChoiceSetting("19201101");
            }
            else
            {
                EventChoice();
                // The flag is read after EventChoice returns, so the choice UI is skipped whenever
                // it is set at that point.
                if (!XmlSaveLoad.GameEndCheck)
                {
                    EventChoiceUI();
                }
            }
            // With no ships left in the saved data, the game data is reset through XmlSaveLoad.
            if (XmlSaveLoad.Game_Data.ShipInfo.Count == 0)
            {
                XmlSaveLoad.XmlScript.DataReset();
            }

        }
        else
        {//Infinity XML File Load
            Tex = (TextAsset)Resources.Load("XML/Infinity/Infinite_Bridge_Event");
            Doc.LoadXml(Tex.text);

            ProductList = Doc.GetElementsByTagName("EventList");
            foreach (XmlNode xn in ProductList)
            {
                SpaceEvent Product = new SpaceEvent(xn, Languageelem);
                SpaceEventList.Add(Product);
            }
            CurrentGameLevel = XmlSaveLoad.Game_Data.CurrentLevel;
            // Infinity mode always passes false, whatever the stored Level holds.
            LevelChange(false);

            // With ships saved, the stored events are drawn. Without ships, the bridge and warp UI
            // are hidden and the research panel opens.
            if(XmlSaveLoad.Game_Data.ShipInfo.Count != 0)
            {
                CurrentChoiceEvent = XmlSaveLoad.Game_Data.CurrentEvent;
                EventChoiceUI();
            }
            else
            {
                ButtonMng.BridgeBasic_UI.SetActive(false);
                ButtonMng.WarpBasic_UI.SetActive(false);

                InfinityResearchSetting();
            }

            // This check runs whatever happened above, so with ships and saved events
            // EventChoiceUI is called twice in one Start.
            if(XmlSaveLoad.Game_Data.CurrentEvent.Length != 0)
            {
                CurrentChoiceEvent = XmlSaveLoad.Game_Data.CurrentEvent;
                EventChoiceUI();
            }
            else
            {
                EventChoice();
                EventChoiceUI();
            }
        }
        #endregion

        #region[EventScriptInject]
        // The flag lives on XmlScript, so SelectScriptInject runs only while it is false, and it
        // is set right afterwards.
        if (!XmlSaveLoad.XmlScript.EventScriptInjectionCheck)
        {
            SelectScriptInject();

            XmlSaveLoad.XmlScript.EventScriptInjectionCheck = true;
        }


        #endregion

        Tex = (TextAsset)Resources.Load("XML/Bridge/Bridge_SpaceStation");
        Doc.LoadXml(Tex.text);

            ProductList = Doc.GetElementsByTagName("SpaceStation");
            foreach (XmlNode xn in ProductList)
            {
                if (!XmlSaveLoad.InfinityModeCheck)
                {
                    // Only the last character of Index is compared with the level text; for
                    // example "…3" matches level 3. A level of 10 or more has two characters, so
                    // it can never match.
                    if ((xn["Index"].InnerText[xn["Index"].InnerText.Length - 1]).ToString() == CurrentGameLevel.ToString())
                    {
                        CurrentStation = new SpaceStation(xn);
                        // The first matching node wins. If none matches, CurrentStation keeps
                        // whatever value it already held.
                        break;
                    }
                }
                else
                {
                    // Infinity mode always uses the station with this fixed index.
                    if (xn["Index"].InnerText == "1030104")
                    {
                        CurrentStation = new SpaceStation(xn);
                        break;
                    }
                }
            }


        XmlSaveLoad.XmlScript.EffectVolumeControl();

        XmlSaveLoad.XmlScript.MusicVolumeControl(ButtonMng.transform.FindChild("BGM").gameObject);
        
        // When InfiSettingCheck is set, the source's clip is swapped for Prepare before Play;
        // otherwise the clip already on the source plays.
        if(XmlSaveLoad.InfiSettingCheck)
        {
            ButtonMng.transform.FindChild("BGM").GetComponent<AudioSource>().clip = Prepare;
        }
        ButtonMng.transform.FindChild("BGM").GetComponent<AudioSource>().Play();

        // Achievements are reported only when Platform_Manager.PM exists.
        if (XmlSaveLoad.Game_Data.PlayDistance >= 1000)
        {
            if (Platform_Manager.PM != null)
            {
                Platform_Manager.PM.Platform_ReportAchievement("YOUR_ACHIEVEMENT_ID_TRAVELLER");
            }
        }
        if (!XmlSaveLoad.InfinityModeCheck)
        {
            // On level 1 of normal mode, a remaining parsec value that differs from the level's
            // MaxLevelParsec triggers the second achievement.
            if (CurrentGameLevel == 1)
            {
                if (XmlSaveLoad.Game_Data.CurrentRemainParsec != CurrentEventRate.MaxLevelParsec)
                {
                    if (Platform_Manager.PM != null)
                    {
                        Platform_Manager.PM.Platform_ReportAchievement("YOUR_ACHIEVEMENT_ID_RUNAWAY");
                    }
                }
            }
        }

        ButtonMng.CurrentBackUI = "Bridge";

        if (!XmlSaveLoad.InfinityModeCheck)
        {
            // The marker name is built from the level; for example level 2 with 0 parsecs left
            // shows "2_Boss".
            if(XmlSaveLoad.Game_Data.CurrentRemainParsec == 0)
            {
                ButtonMng.WarpBasic_UI.transform.FindChild(XmlSaveLoad.Game_Data.CurrentLevel.ToString() + "_Boss").gameObject.SetActive(true);
            }
        }

        // Passing false as the second argument leaves the expensive quality changes unapplied.
        QualitySettings.SetQualityLevel(XmlSaveLoad.Status_Data.GraphicLevel,false);
    }
    #endregion

    /// <summary>
    /// Fills the research panel slot by slot in the order of the Research nodes: slot "00_Slot"
    /// gets node 0, and so on. InfinityResearchLevel must have at least as many entries as there
    /// are nodes. The displayed level is the stored level minus one, so a stored level of 1 shows
    /// "Lv. 0".
    /// </summary>
    public void InfinityResearchSetting()
    {
        Transform researchFrame = ButtonMng.transform.FindChild("Root UI 80 InfinityResearchUI");
        researchFrame.FindChild("BottomLine/CostIcon/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.Status_Data.InfinityCost.ToString();


        string WarpText = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Bridge", "INFINITE_RESEARCH_TEXT_DESCRIPTION_13");

        TextAsset Tex = (TextAsset)Resources.Load("XML/Infinity/Infinite_User_Research");
        XmlDocument Doc = new XmlDocument();
        Doc.LoadXml(Tex.text);
        XmlNodeList ProductList = Doc.GetElementsByTagName("Research");
        int count =0;
        foreach (XmlNode xn in ProductList)
        {
            int level = XmlSaveLoad.Status_Data.InfinityResearchLevel[count];
            researchFrame.FindChild("Scroll View/" + count.ToString("00") + "_Slot/DescriptionLabel").GetComponent<UILabel>().text = InfiResearchConvert(xn,level);
            // The appended line shows the value one level lower than the description. With
            // DefaultValue01 10, IncreaseValue01 5 and stored level 3, the description says 20 and
            // this line says 15; at level 1 or below it shows 0.
            if (level > 1)
            {
                researchFrame.FindChild("Scroll View/" + count.ToString("00") + "_Slot/DescriptionLabel").GetComponent<UILabel>().text = researchFrame.FindChild("Scroll View/" + count.ToString("00") + "_Slot/DescriptionLabel").GetComponent<UILabel>().text
                    + "\n(" + WarpText + (int.Parse(xn["DefaultValue01"].InnerText) + (int.Parse(xn["IncreaseValue01"].InnerText) * (level - 2))).ToString("n0") + ")";
            }
            else
            {
                researchFrame.FindChild("Scroll View/" + count.ToString("00") + "_Slot/DescriptionLabel").GetComponent<UILabel>().text = researchFrame.FindChild("Scroll View/" + count.ToString("00") + "_Slot/DescriptionLabel").GetComponent<UILabel>().text
                    +"\n("+ WarpText + "0)";
            }

            researchFrame.FindChild("Scroll View/" + count.ToString("00") + "_Slot/DNameLabel").GetComponent<UILabel>().text = "[FFC000]Lv. " + (level - 1) + "[-]  "+ XmlSaveLoad.XmlScript.StringConvert("Resource_String_Bridge", xn["ResearchNameIndex"].InnerText);
            researchFrame.FindChild("Scroll View/" + count.ToString("00") + "_Slot/Image").GetComponent<UISprite>().spriteName = xn["ResearchIndex"].InnerText; 

            UILabel CostCount = researchFrame.FindChild("Scroll View/" + count.ToString("00") + "_Slot/CostFrame/DLabel").GetComponent<UILabel>();
            // The price is DefaultCostPrice + level × (level−1) × PriceFactor. With 100, a factor
            // of 50 and level 3 that is 100 + 3·2·50 = 400, and at level 1 it is just 100.
            // PriceFactor is parsed with the invariant culture, so a value like "1.5" reads the
            // same in every locale.
            float ResearchPrice = int.Parse(xn["DefaultCostPrice"].InnerText) + ((level) * (level - 1) * float.Parse(xn["PriceFactor"].InnerText, CultureInfo.InvariantCulture));
            CostCount.text = ResearchPrice.ToString("n0");
            count++;
        }

        // The panel is activated first and converted afterwards, so TextUIConvert runs on the
        // filled-in labels.
        researchFrame.gameObject.SetActive(true);
        
        XmlSaveLoad.XmlScript.TextUIConvert(researchFrame.gameObject);
    }

    /// <summary>
    /// Expands a description template. '$' becomes a newline. "V1" and "V2" become DefaultValueNN +
    /// IncreaseValueNN × (level−1), formatted with grouping. For example "Damage +V1$" with 10, 5
    /// and level 3 gives "Damage +20" plus a newline.
    /// </summary>
    private string InfiResearchConvert(XmlNode xn,int level)
    {
        string SceneText = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Bridge", xn["ResearchDescriptionIndex"].InnerText);

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < SceneText.Length; i++)
        {
            if (SceneText[i] == '$')
            {
                sb.Append("\n");
            }
            else if (SceneText[i] == 'V')
            {
                // The character after 'V' is read without a bounds check, so a template must not
                // end in 'V'.
                if (SceneText[i + 1] == '1')
                {
                    sb.Append((int.Parse(xn["DefaultValue01"].InnerText) + (int.Parse(xn["IncreaseValue01"].InnerText) * (level - 1))).ToString("n0"));
                }
                else if (SceneText[i + 1] == '2')
                {
                    sb.Append((int.Parse(xn["DefaultValue02"].InnerText) + (int.Parse(xn["IncreaseValue02"].InnerText) * (level - 1))).ToString("n0"));
                }
                // The character after 'V' is always consumed; a 'V' followed by anything but '1'
                // or '2' drops both characters, so templates cannot hold a literal capital V.
                i++;
            }
            else
            {
                sb.Append(SceneText[i]);
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Resets infinity data first, then builds one slot per unit in Game_Data.UnitInfo: name, lock
    /// state, a 3D model instance and a select cost. InfinityUnitUnLock must have at least as many
    /// entries as UnitInfo. InfinityUnitSelectReset refreshes the lock state without creating model
    /// instances.
    /// </summary>
    public void InfinityUnitSelectSetting()
    {
        XmlSaveLoad.XmlScript.Infinity_DataReset();
        Transform unitFrame = ButtonMng.transform.FindChild("Root UI 80 InfinityUnitSelectUI");
        unitFrame.FindChild("BottomLine/CostIcon/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.Status_Data.InfinityCost.ToString();


        for (int i = 0; i < XmlSaveLoad.Game_Data.UnitInfo.Count; i++)
        {
            // Only "Kor" and "Eng" write a name; any other language leaves the name label as it
            // was.
            if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
            {
                unitFrame.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Name/DLabel").GetComponent<UILabel>().text = (i + 1).ToString()+". "+ XmlSaveLoad.Game_Data.UnitInfo[i].UnitName;
            }//여기는 유닛이름을 출력하는곳
            else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
            {
                unitFrame.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Name/DLabel").GetComponent<UILabel>().text = (i + 1).ToString() + ". " + XmlSaveLoad.Game_Data.UnitInfo[i].UnitName_Eng;
            }
            unitFrame.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Button/BRIDGE_BATTLE_BUTTON_SELECT_02").GetComponent<UILabel>().text = ConvertString[16];

            if(XmlSaveLoad.Status_Data.InfinityUnitUnLock[i])
            {
                unitFrame.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Button/BRIDGE_BATTLE_BUTTON_SELECT_02").gameObject.SetActive(true);
                unitFrame.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Button/CostIcon").gameObject.SetActive(false);
                unitFrame.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Locked").gameObject.SetActive(false);

            }
            else
            {
                unitFrame.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Button/BRIDGE_BATTLE_BUTTON_SELECT_02").gameObject.SetActive(false);
                unitFrame.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Button/CostIcon").gameObject.SetActive(true);
                unitFrame.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Locked").gameObject.SetActive(true);
            }

            //여기는 3d 로딩하는곳
            string url = "Prefab/Bridge/Bridge Model/";
            GameObject ModelGameObject = (GameObject)Resources.Load(url + XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex);

            // UnitIndex must have at least six characters. Units whose sixth character is '2' skip
            // the weapon setup.
            if (XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex[5] != '2')
            {
                // Equip slot 1 is used when it holds an index, and slot 0 is the fallback. The
                // method receives the loaded prefab before Instantiate runs, not the new instance.
                if (XmlSaveLoad.Game_Data.UnitInfo[i].UnitEquip[1].EquipIndex == null)
                {
                    UnitInfoWeaponUISetting(ModelGameObject, XmlSaveLoad.Game_Data.UnitInfo[i].UnitEquip[0].EquipIndex);
                }
                else
                {
                    UnitInfoWeaponUISetting(ModelGameObject, XmlSaveLoad.Game_Data.UnitInfo[i].UnitEquip[1].EquipIndex);
                }
            }
            GameObject instance;
            instance = Instantiate(ModelGameObject, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            // Setting parent keeps the world position, so the instance's local position and scale
            // are set only after parenting.
            instance.transform.parent = unitFrame.FindChild("Scroll View/" + i.ToString("00") + "_Slot");
            instance.transform.localPosition = new Vector3(-20, 70, 0);
            instance.transform.localScale = new Vector3(540, 540, 540);

            // The cost XML is reloaded for every unit. Every node with a matching UnitIndex writes
            // the label, so the last match wins, and with no match the label keeps its old text.
            TextAsset Tex = (TextAsset)Resources.Load("XML/Infinity/Infinite_UnitSelect");
            XmlDocument Doc = new XmlDocument();
            Doc.LoadXml(Tex.text);

            
            XmlNodeList ProductList = Doc.GetElementsByTagName("UnitSelect");
            foreach (XmlNode xn in ProductList)
            {
                if (xn["UnitIndex"].InnerText == XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex)
                {
                   unitFrame.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Button/CostIcon/DCostLabel").GetComponent<UILabel>().text = xn["SelectCost"].InnerText; 
                }
            }
        }

        ButtonMng.transform.FindChild("Root UI 80 InfinityResearchUI").gameObject.SetActive(false);
        unitFrame.gameObject.SetActive(true);

        XmlSaveLoad.XmlScript.TextUIConvert(unitFrame.gameObject);
    }

    /// <summary>
    /// Refreshes lock states and the shared cost label, then colors the start button. FinalUnit
    /// must have at least three entries.
    /// </summary>
    public void InfinityUnitSelectReset()
    {
        Transform unitFrame = ButtonMng.transform.FindChild("Root UI 80 InfinityUnitSelectUI");
        unitFrame.FindChild("BottomLine/CostIcon/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.Status_Data.InfinityCost.ToString();
        
        for (int i = 0; i < XmlSaveLoad.Game_Data.UnitInfo.Count; i++)
        {
            if(XmlSaveLoad.Status_Data.InfinityUnitUnLock[i])
            {
                unitFrame.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Button/BRIDGE_BATTLE_BUTTON_SELECT_02").gameObject.SetActive(true);
                unitFrame.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Button/CostIcon").gameObject.SetActive(false);
                unitFrame.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Locked").gameObject.SetActive(false);
            }
            else
            {
                unitFrame.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Button/BRIDGE_BATTLE_BUTTON_SELECT_02").gameObject.SetActive(false);
                unitFrame.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Button/CostIcon").gameObject.SetActive(true);
                unitFrame.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Locked").gameObject.SetActive(true);
            }
        }
        int falseCount = 0;

        for (int i = 0; i < 3; i++)
        {
            if (XmlSaveLoad.Game_Data.FinalUnit[i] == -1)
            {
                falseCount++;
            }
        }

        // Only when all three FinalUnit entries are -1 do the button and its tween start color go
        // gray; if any slot is set they use GreenColor.
        if (falseCount == 3)
        {
            unitFrame.FindChild("Button").GetComponent<UISprite>().color = Color.gray;
            unitFrame.FindChild("Button").GetComponent<TweenColor>().from = Color.gray;
        }
        else
        {
            unitFrame.FindChild("Button").GetComponent<UISprite>().color = ButtonMng.GreenColor;
            unitFrame.FindChild("Button").GetComponent<TweenColor>().from = ButtonMng.GreenColor;
        }

    }

}
