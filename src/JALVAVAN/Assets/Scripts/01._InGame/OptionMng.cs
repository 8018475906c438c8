/*
 * Drives the options panel. Awake restores the saved graphics level, the sensitivity, music and
 * effect-volume sliders, and the language flags from XmlSaveLoad.Status_Data. Start then fills the
 * labels from the string table and hides the help panel. UI callbacks write changes back into
 * Status_Data: graphic toggles switch the quality level and screen resolution, sliders store
 * rounded values and push volume changes, and a flag click stores a new language and reloads the
 * main scene. Awake must run before Start, so that GameLanguage is already set when the labels are
 * translated.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class OptionMng : MonoBehaviour
{	
    /// <summary>
    /// Set only when the loaded scene name starts with '1'. Elsewhere it stays null, and Confirm
    /// uses that null to skip its in-game steps.
    /// </summary>
    GameMng IngameMng;

    void Awake()
    {

        // Every restore step reads Status_Data, so without saved data the controls keep their
        // scene defaults.
        if (XmlSaveLoad.Status_Data != null)
        {
            // Passing null makes GraphicOption pick the toggle from the saved level instead of
            // from a clicked button.
            GraphicOption(null);
            // On iPhone the stored sensitivity is the slider value times 0.3 (see Slider_Change),
            // so it is divided back here: a stored 0.15 shows the slider at 0.5.
            transform.FindChild("GameObject/SensitiveFrame/ProgressBar").GetComponent<UISlider>().value = (Application.platform == RuntimePlatform.IPhonePlayer) ? XmlSaveLoad.Status_Data.SensitiveLevel / 0.3f : XmlSaveLoad.Status_Data.SensitiveLevel;
            transform.FindChild("GameObject/MusicFrame/ProgressBar").GetComponent<UISlider>().value = XmlSaveLoad.Status_Data.MusicVolume;
            transform.FindChild("GameObject/EffectSoundFrame/ProgressBar").GetComponent<UISlider>().value = XmlSaveLoad.Status_Data.EffectSoundVolume;

            // Null selects the initialise path, which sets the flag tints, button states and check
            // mark for the saved language.
            LangueOption(null);
        }

        // Only the first character of the scene name is tested. Any scene whose name begins with
        // '1' counts as in-game and must have a GameMng on the main camera.
        switch (Application.loadedLevelName[0])
        {
            case '1':
                IngameMng = Camera.main.GetComponent<GameMng>();
                break;
        }
    }

    void Start()
    {
        // Runs after Awake, so LangueOption has already set GameLanguage and the labels use the
        // saved language. It also runs before the help panel is hidden, so the help labels are
        // translated as well.
        OptionTextUIConvert(this.gameObject);

		// Each help page and then the whole help panel start hidden. Tutorial later reopens only
		// the panel.
		transform.FindChild ("HowPanel/02_Fleet/Page").gameObject.SetActive(false);
		transform.FindChild ("HowPanel/03_Army/Page").gameObject.SetActive(false);
		transform.FindChild ("HowPanel/04_Station/Page").gameObject.SetActive(false);
		transform.FindChild ("HowPanel/05_InshipBat/Page").gameObject.SetActive(false);
		transform.FindChild ("HowPanel/06_UnitBat/Page").gameObject.SetActive(false);
		transform.FindChild ("HowPanel").gameObject.SetActive(false);	

		// When the parent holds no GameMng, the panel switches itself off after setup and stays
		// hidden until something activates it again.
		if(transform.parent.GetComponent<GameMng>() == null)
		{
			gameObject.SetActive(false);
		}
    }

    void GameExit()
    {
        Application.Quit();
    }

	/// <summary>
	/// Closes the panel. In game it re-enables camera movement, restores Time.timeScale from the
	/// value InGame_Button_Manager kept, then zeroes that kept value. The slow-mode overlay's alpha
	/// tween is played backwards only when slow mode is not active.
	/// </summary>
	public void Confirm()
	{
		if(IngameMng != null)
		{
			if(IngameMng.SlowCheck == false)
			{
				transform.root.FindChild("04_SlowMode/Slow").GetComponent<TweenAlpha>().PlayReverse();
			}
			IngameMng.CameraMovingCheck = true;
			Time.timeScale = transform.parent.GetComponent<InGame_Button_Manager>().timescale;
			transform.parent.GetComponent<InGame_Button_Manager>().timescale = 0;
		}

		// In the bridge scene the bridge button manager's OptionCheck flag is cleared when the
		// panel closes.
		if(Application.loadedLevelName == "04_Bridge")
		{
			transform.root.GetComponent<Bridge_ButtonManager>().OptionCheck= false;
		}

		// The scale tween is rewound and re-enabled before deactivation, so it starts from its
		// first frame when the object is next activated.
		transform.FindChild("GameObject").GetComponent<TweenScale>().ResetToBeginning();
		transform.FindChild("GameObject").GetComponent<TweenScale>().enabled = true;
		gameObject.SetActive(false);
	}


	/// <summary>
	/// Saves the status data and clears the infinity-mode flag, then leaves the scene. From any
	/// scene other than '01_Main' it reloads GameSaveData.xml, clears the in-ship mission and goes
	/// to '03_ClearLoadScene', or goes straight to '01_Main' when no game data exists. Inside
	/// '01_Main' it only closes the panel through Confirm.
	/// </summary>
	void MainScene()
	{
		if(XmlSaveLoad.Status_Data != null)
		{
			XmlSaveLoad.XmlScript.GameData_Save();
			XmlSaveLoad.InfinityModeCheck = false;
		}

		if (Application.loadedLevelName != "01_Main")
		{
			if(XmlSaveLoad.Game_Data != null)
			{
				XmlSaveLoad.XmlScript.DataLoad("GameSaveData.xml");
				XmlSaveLoad.Game_Data.InShipMissionNumber = null;
				Application.LoadLevel("03_ClearLoadScene");
			}
			else
			{
				Application.LoadLevel("01_Main");
			}
        }
        else
        {
            Confirm();
        }
    }

    /// <summary>
    /// Applies a graphics choice. Obj is the clicked toggle (LowCheck, MiddleCheck or HighCheck),
    /// or null to use the saved GraphicLevel, where 0, 1 and 2 pick the three toggles and any other
    /// value is reset to 0. A toggle whose Check child is already active changes nothing, but the
    /// resolution coroutine runs in every case.
    /// </summary>
    void GraphicOption(GameObject Obj)
    {
        if (Obj == null)
        {
            switch (XmlSaveLoad.Status_Data.GraphicLevel)
            {
                case 0:
                    Obj = this.transform.FindChild("GameObject/GraphicFrame/LowCheck").gameObject;
                    break;
                case 1:
                    Obj = this.transform.FindChild("GameObject/GraphicFrame/MiddleCheck").gameObject;
                    break;
                case 2:
                    Obj = this.transform.FindChild("GameObject/GraphicFrame/HighCheck").gameObject;
                    break;
                default:
                    XmlSaveLoad.Status_Data.GraphicLevel = 0;
                    Obj = this.transform.FindChild("GameObject/GraphicFrame/LowCheck").gameObject;
                    break;
            }
        }

        switch (Obj.name)
        {
            case "LowCheck":
                // Only one Check mark is shown at a time. The quality level is looked up by name
                // in QualitySettings.names, and the index found there is stored as GraphicLevel.
                // If no level has the name, only the check marks change.
                if (!Obj.transform.Find("Check").gameObject.activeSelf)
                {
                    Obj.transform.parent.FindChild("LowCheck/Check").gameObject.SetActive(true);
                    Obj.transform.parent.FindChild("MiddleCheck/Check").gameObject.SetActive(false);
                    Obj.transform.parent.FindChild("HighCheck/Check").gameObject.SetActive(false);
                for (int i = 0; i < QualitySettings.names.Length; i++)
                {
                    if (QualitySettings.names[i] == "LOW")
                    {
                        // The second argument false makes Unity skip its expensive changes, such
                        // as anti-aliasing, when it switches level.
                        QualitySettings.SetQualityLevel(i, false);
                        if (XmlSaveLoad.Status_Data != null)
                        {
                            XmlSaveLoad.Status_Data.GraphicLevel = i;
                        }
                        break;
                    }
                }
            }
            break;
            case "MiddleCheck":
                if (!Obj.transform.Find("Check").gameObject.activeSelf)
                {
                    Obj.transform.parent.FindChild("LowCheck/Check").gameObject.SetActive(false);
                    Obj.transform.parent.FindChild("MiddleCheck/Check").gameObject.SetActive(true);
                    Obj.transform.parent.FindChild("HighCheck/Check").gameObject.SetActive(false);
                for (int i = 0; i < QualitySettings.names.Length; i++)
                {
                    if (QualitySettings.names[i] == "MID")
                    {
                        QualitySettings.SetQualityLevel(i, false);
                        if (XmlSaveLoad.Status_Data != null)
                        {
                            XmlSaveLoad.Status_Data.GraphicLevel = i;
                        }
                        break;
                    }
                }
            }
            break;
            case "HighCheck":
                if (!Obj.transform.Find("Check").gameObject.activeSelf)
                {
                    Obj.transform.parent.FindChild("LowCheck/Check").gameObject.SetActive(false);
                    Obj.transform.parent.FindChild("MiddleCheck/Check").gameObject.SetActive(false);
                    Obj.transform.parent.FindChild("HighCheck/Check").gameObject.SetActive(true);
 
                for (int i = 0; i < QualitySettings.names.Length; i++)
                {
                    if (QualitySettings.names[i] == "HIGH")
                    {
                        QualitySettings.SetQualityLevel(i, false);
                        if (XmlSaveLoad.Status_Data != null)
                        {
                            XmlSaveLoad.Status_Data.GraphicLevel = i;
                        }
                        break;
                    }
                }
            }
            break;
        }
        // With a wait of 0 the resolution is set as soon as the coroutine starts, because the code
        // before the first yield runs at once. The wait afterwards only ends the coroutine.
        StartCoroutine(ResolutionSetting(0f));
    }

    /// <summary>
    /// Caps the screen width by graphics level: levels 0 and 1 allow 1280 pixels, level 2 allows
    /// 1600, and any other level is reset to 0. A standard resolution no wider than the cap is used
    /// as is; a wider one is scaled down to the cap with its aspect ratio kept. Example, 1920x1080
    /// at level 0: 10000*1080/1920 is 5625 in integer division, times 0.0001 gives 0.5625, and
    /// times 1280 gives 720, so the screen becomes 1280x720.
    /// </summary>
    IEnumerator ResolutionSetting(float waitTime)
    {
        int StandardWidth = 0;
        switch (XmlSaveLoad.Status_Data.GraphicLevel)
        {
            case 0:
                StandardWidth = 1280;
                break;
            case 1:
                StandardWidth = 1280;
                break;
            case 2:
                StandardWidth = 1600;
                break;
            default:
                XmlSaveLoad.Status_Data.GraphicLevel = 0;
                StandardWidth = 1280;
                break;
        }

        int R_width = Platform_Manager.PM.StandardResolution.width;
        int R_height = Platform_Manager.PM.StandardResolution.height;
        if (R_width <= StandardWidth)
        {
            Screen.SetResolution(R_width, R_height, true);
        }
        else
        {
            float T_width = StandardWidth * 1f;
            // The integer division keeps the height/width ratio to four decimal places before it
            // becomes a float.
            float T_height = (10000 * R_height / R_width) * 0.0001f;
            T_height = T_height * T_width;

            Screen.SetResolution(Mathf.RoundToInt(T_width), Mathf.RoundToInt(T_height), true);
        }
        yield return new WaitForSeconds(waitTime);
    }

    void ResolutionLog()
    {
        string log = "Current Res : " + Screen.currentResolution + " [ " + 0 + " ]";
        transform.FindChild("GameObject/Resolution").GetComponent<UILabel>().text = log;
    }

    /// <summary>
    /// Handles the language flags. With a null Obj it initialises from the saved GameLanguage; with
    /// a clicked flag's Background object it uses the name of that object's parent. Choosing the
    /// language already in use returns at once. A new choice stores the code ('Eng', 'Kor', 'Cha'
    /// or 'Rus'), moves the check mark and, for a click only, reloads '01_Main'.
    /// </summary>
    void LangueOption(GameObject Obj)
    {
        string CheckName = string.Empty;
        if (Obj == null)
        {
            Color FlagColor = new Color(1, 1, 1);
            Color EmotionColor = new Color(1, 1, 1);
            bool ButtonOnOff = true;
            // Flags are clickable only in '01_Main'. Even there, they stay clickable only when
            // there is no game data, no ship yet, or the first ship has an English name. Otherwise
            // every flag and its background get the darker tint and lose their button and
            // collider.
            if (Application.loadedLevelName == "01_Main")
            {
                if (XmlSaveLoad.Game_Data != null && XmlSaveLoad.Game_Data.ShipInfo.Count > 0)
                {
                    if (XmlSaveLoad.Game_Data.ShipInfo[0].ShipName_Eng == null || XmlSaveLoad.Game_Data.ShipInfo[0].ShipName_Eng == string.Empty || XmlSaveLoad.Game_Data.ShipInfo[0].ShipName_Eng == "0")
                    {
                        FlagColor = new Color(0.19607843f, 0.19607843f, 0.19607843f);
                        EmotionColor = new Color(0.39215687f, 0.39215687f, 0.39215687f);
                        ButtonOnOff = false;
                    }
                    else
                    {
                        FlagColor = new Color(1, 1, 1);
                        EmotionColor = new Color(1, 1, 1);
                        ButtonOnOff = true;
                    }
                }
                else
                {
                    FlagColor = new Color(1, 1, 1);
                    EmotionColor = new Color(1, 1, 1);
                    ButtonOnOff = true;
                }
            }
            else
            {
                FlagColor = new Color(0.19607843f, 0.19607843f, 0.19607843f);
                EmotionColor = new Color(0.39215687f, 0.39215687f, 0.39215687f);
                ButtonOnOff = false;
            }
            transform.FindChild("GameObject/Flag_US").GetComponent<UITexture>().color = FlagColor;
            transform.FindChild("GameObject/Flag_US/Background").GetComponent<UISprite>().color = EmotionColor;
            transform.FindChild("GameObject/Flag_US/Background").GetComponent<UIButtonMessage>().enabled = ButtonOnOff;
            transform.FindChild("GameObject/Flag_US/Background").GetComponent<BoxCollider>().enabled = ButtonOnOff;
            transform.FindChild("GameObject/Flag_KR").GetComponent<UITexture>().color = FlagColor;
            transform.FindChild("GameObject/Flag_KR/Background").GetComponent<UISprite>().color = EmotionColor;
            transform.FindChild("GameObject/Flag_KR/Background").GetComponent<UIButtonMessage>().enabled = ButtonOnOff;
            transform.FindChild("GameObject/Flag_KR/Background").GetComponent<BoxCollider>().enabled = ButtonOnOff;
            transform.FindChild("GameObject/Flag_CH").GetComponent<UITexture>().color = FlagColor;
            transform.FindChild("GameObject/Flag_CH/Background").GetComponent<UISprite>().color = EmotionColor;
            transform.FindChild("GameObject/Flag_CH/Background").GetComponent<UIButtonMessage>().enabled = ButtonOnOff;
            transform.FindChild("GameObject/Flag_CH/Background").GetComponent<BoxCollider>().enabled = ButtonOnOff;
            transform.FindChild("GameObject/Flag_RU").GetComponent<UITexture>().color = FlagColor;
            transform.FindChild("GameObject/Flag_RU/Background").GetComponent<UISprite>().color = EmotionColor;
            transform.FindChild("GameObject/Flag_RU/Background").GetComponent<UIButtonMessage>().enabled = ButtonOnOff;
            transform.FindChild("GameObject/Flag_RU/Background").GetComponent<BoxCollider>().enabled = ButtonOnOff;

            // The saved language's flag is brightened again even when the buttons are disabled, so
            // it stands out among the darker ones.
            switch (XmlSaveLoad.Status_Data.GameLanguage)
            {
                case "Eng":
                    CheckName = "Flag_US";
                    transform.FindChild("GameObject/Flag_US").GetComponent<UITexture>().color = new Color(1, 1, 1);
                    transform.FindChild("GameObject/Flag_US/Background").GetComponent<UISprite>().color = new Color(1, 1, 1);
                    break;
                case "Kor":
                    CheckName = "Flag_KR";
                    transform.FindChild("GameObject/Flag_KR").GetComponent<UITexture>().color = new Color(1, 1, 1);
                    transform.FindChild("GameObject/Flag_KR/Background").GetComponent<UISprite>().color = new Color(1, 1, 1);
                    break;
                case "Cha":
                    CheckName = "Flag_CH";
                    transform.FindChild("GameObject/Flag_CH").GetComponent<UITexture>().color = new Color(1, 1, 1);
                    transform.FindChild("GameObject/Flag_CH/Background").GetComponent<UISprite>().color = new Color(1, 1, 1);
                    break;
                case "Rus":
                    CheckName = "Flag_RU";
                    transform.FindChild("GameObject/Flag_RU").GetComponent<UITexture>().color = new Color(1, 1, 1);
                    transform.FindChild("GameObject/Flag_RU/Background").GetComponent<UISprite>().color = new Color(1, 1, 1);
                    break;
            }
            // GameLanguage is cleared so the matching case below does not take its "already
            // selected" return and does set the check marks. If the saved code is none of the
            // four, CheckName stays empty, no case matches and GameLanguage is left empty.
            XmlSaveLoad.Status_Data.GameLanguage = string.Empty;
        }
        else
        {
            // The clicked object is the flag's Background child, so its parent carries the flag
            // name.
            CheckName = Obj.transform.parent.name;
        }
        switch (CheckName)
        {
            case "Flag_US":
                if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
                {
                    return;
                }
                XmlSaveLoad.Status_Data.GameLanguage = "Eng";
                transform.FindChild("GameObject/Flag_US/Background/Check").gameObject.SetActive(true);
                transform.FindChild("GameObject/Flag_KR/Background/Check").gameObject.SetActive(false);
                transform.FindChild("GameObject/Flag_CH/Background/Check").gameObject.SetActive(false);
                transform.FindChild("GameObject/Flag_RU/Background/Check").gameObject.SetActive(false);
                break;
            case "Flag_KR":
                if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
                {
                    return;
                }
                XmlSaveLoad.Status_Data.GameLanguage = "Kor";
                transform.FindChild("GameObject/Flag_US/Background/Check").gameObject.SetActive(false);
                transform.FindChild("GameObject/Flag_KR/Background/Check").gameObject.SetActive(true);
                transform.FindChild("GameObject/Flag_CH/Background/Check").gameObject.SetActive(false);
                transform.FindChild("GameObject/Flag_RU/Background/Check").gameObject.SetActive(false);
                break;
            case "Flag_CH":
                if (XmlSaveLoad.Status_Data.GameLanguage == "Cha")
                {
                    return;
                }
                XmlSaveLoad.Status_Data.GameLanguage = "Cha";
                transform.FindChild("GameObject/Flag_US/Background/Check").gameObject.SetActive(false);
                transform.FindChild("GameObject/Flag_KR/Background/Check").gameObject.SetActive(false);
                transform.FindChild("GameObject/Flag_CH/Background/Check").gameObject.SetActive(true);
                transform.FindChild("GameObject/Flag_RU/Background/Check").gameObject.SetActive(false);
                break;
            case "Flag_RU":
                if (XmlSaveLoad.Status_Data.GameLanguage == "Rus")
                {
                    return;
                }
                XmlSaveLoad.Status_Data.GameLanguage = "Rus";
                transform.FindChild("GameObject/Flag_US/Background/Check").gameObject.SetActive(false);
                transform.FindChild("GameObject/Flag_KR/Background/Check").gameObject.SetActive(false);
                transform.FindChild("GameObject/Flag_CH/Background/Check").gameObject.SetActive(false);
                transform.FindChild("GameObject/Flag_RU/Background/Check").gameObject.SetActive(true);
                break;
        }
        // The initialise path ends here; only a click reloads the main scene.
        if (Obj == null)
        {
            return;
        }
        Application.LoadLevel("01_Main");
    }

    /// <summary>
    /// Callback for the three sliders, told apart by the name of the changed slider's parent frame
    /// (UIProgressBar.current). Each value is rounded to two decimals: 0.456 becomes Round(45.6) =
    /// 46, times 0.01 = 0.46. Nothing is stored when Status_Data is null.
    /// </summary>
    public void Slider_Change()
    {    
        float temp = UIProgressBar.current.value;

        switch (UIProgressBar.current.transform.parent.name)
        {
            case "SensitiveFrame":
				if(XmlSaveLoad.Status_Data != null)
				{
            		XmlSaveLoad.Status_Data.SensitiveLevel = Mathf.Round(temp * 100) * 0.01f;
            		switch (Application.platform)
        	        {
            	        case RuntimePlatform.Android:
                    	break;
				case RuntimePlatform.IPhonePlayer:
					// iPhone stores 30% of the slider value (slider 0.5 gives 0.15), and Awake
					// divides by 0.3 to show it again. Android and other platforms store the value
					// unchanged.
					XmlSaveLoad.Status_Data.SensitiveLevel *= 0.3f;
					break;
				default:
					break;
				}
				}
                break;
            case "MusicFrame":
				if(XmlSaveLoad.Status_Data != null)
				{
            		XmlSaveLoad.Status_Data.MusicVolume = Mathf.Round(temp * 100) * 0.01f;
					XmlSaveLoad.XmlScript.MusicVolumeControl(null);
				}				
                break;
            case "EffectSoundFrame":
				if(XmlSaveLoad.Status_Data != null)
				{
            		XmlSaveLoad.Status_Data.EffectSoundVolume = Mathf.Round(temp * 100) * 0.01f;
            		XmlSaveLoad.XmlScript.EffectVolumeControl();
				}
                break;
        }
    }

    /// <summary>
    /// Opens only the help panel. Its pages were deactivated in Start and stay hidden.
    /// </summary>
    void Tutorial()
    {
        transform.FindChild("HowPanel").gameObject.SetActive(true);
    }

    /// <summary>
    /// Fills the UILabel texts under Obj from the main string table. Each entry's inner XML is a
    /// key matched against a label's GameObject name, and the entry's attribute named after the
    /// language code ('Kor' when there is no status data) gives the text; the first matching entry
    /// wins. Labels whose name starts with 'D' are skipped, and labels without a matching key keep
    /// their text. GetComponentsInChildren without arguments returns only active labels.
    /// </summary>
    public void OptionTextUIConvert(GameObject Obj)
	{
        string COL_Name = null;

        if (XmlSaveLoad.Status_Data != null)
        {
            COL_Name = XmlSaveLoad.Status_Data.GameLanguage;
        }
        else
        {
            COL_Name = "Kor";            
        }

        TextAsset SettingXml_OP;
            XmlDocument XmlData_OP = new XmlDocument();
            SettingXml_OP = Resources.Load("XML/Text/Resource_String_Main") as TextAsset;
            XmlData_OP.LoadXml(SettingXml_OP.text);
            // LastChild is taken as the table's root element, and its children as the entries.
            XmlNodeList Str_Elem_OP = XmlData_OP.LastChild.ChildNodes;
            Resources.UnloadUnusedAssets();

        UILabel[] text_list = Obj.GetComponentsInChildren<UILabel>();
            
        for (int k = 0; k < text_list.Length; k++)
        {
            if (text_list[k].gameObject.name[0] == 'D') { continue; }

            for (int i = 0; i < Str_Elem_OP.Count; i++)
            {
                if (text_list[k].gameObject.name == Str_Elem_OP[i].InnerXml)
                {
                    text_list[k].text = Str_Elem_OP[i].Attributes[COL_Name].InnerText;
                    break;
                }
            }
        }
    }
}
