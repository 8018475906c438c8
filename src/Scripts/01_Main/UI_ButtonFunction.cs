/*
 * Main menu controller. Start draws the continue button from whether Game_Data holds ships,
 * converts the text, hides the popups, applies the volumes, clears the reward fields and shows the
 * score stats. Button handlers branch on Obj.name; they delete save files, reset Game_Data or set
 * the difficulty, then show a random loading tooltip and start a coroutine that loads a scene
 * after half a second. A normal new game runs GameStart, DataReset, DifficultSetting if a save
 * exists, NewGameData, then NewGame or NoTutorialGame. Escape in Update closes whichever popup
 * flag is set, in a fixed order, or toggles the exit panel.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.IO;
using static XmlSaveLoad;

public class Main_Button_Manager : MonoBehaviour
{
	public AudioClip CancelUIClick;

	public string S_AppVersion;

	/// <summary>
	/// Popup flags read by Update to decide what Escape closes; it checks new game, creator, option
	/// and how-to-play in that order.
	/// </summary>
	bool HowButtonClick;
	bool ExitCheck;
	/// <summary>
	/// Set by GameStart from whether the pressed button is named FirstGame, then read by
	/// NewGameData to choose OpeningSec (NewGame) or ChapterSelect (NoTutorialGame).
	/// </summary>
	public bool TutorialCheck;
	bool NewGameButtonClick;
	bool OptionButtonCheck;
	bool CreateButtonClick;

	IEnumerator Start()
	{
		XmlSaveLoad.InfinityModeCheck = false;
		
		// A non-empty ShipInfo draws the continue button in its enabled colours; the renames give
		// the description objects text-key names and happen before the TextUIConvert call below
		// processes this object.
		if(Game_Data.ShipInfo.Count != 0)
		{
			transform.FindChild("Bottom/ModeTray/NormalTray/NewGame/Frame/DynamicLabel").name = "MAIN_COMMON_TEXT_NEWGAME_DESCRIPTION_02";
			transform.FindChild("Bottom/ModeTray/NormalTray/ContinueGame/Frame/DynamicLabel").name = "MAIN_COMMON_TEXT_CONTINUE_DESCRIPTION_02";

			transform.FindChild("Bottom/ModeTray/NormalTray/ContinueGame/MAIN_COMMON_BUTTON_CONTINUE_TITLE").GetComponent<UILabel>().color = Color.white;

			transform.FindChild("Bottom/ModeTray/NormalTray/ContinueGame").GetComponent<UISprite>().color = Color.red;
			transform.FindChild("Bottom/ModeTray/NormalTray/ContinueGame/Icon").GetComponent<UISprite>().color = Color.white;
		}
		else
		{
			// No saved ships: the continue title is tinted light gray and the button and icon a
			// darker gray.
			transform.FindChild("Bottom/ModeTray/NormalTray/NewGame/Frame/DynamicLabel").name = "MAIN_COMMON_TEXT_NEWGAME_DESCRIPTION_01";
			transform.FindChild("Bottom/ModeTray/NormalTray/ContinueGame/Frame/DynamicLabel").name = "MAIN_COMMON_TEXT_CONTINUE_DESCRIPTION_01";

			transform.FindChild("Bottom/ModeTray/NormalTray/ContinueGame/MAIN_COMMON_BUTTON_CONTINUE_TITLE").GetComponent<UILabel>().color = new Color(110f/255, 110f/255, 110f/255);

			UISprite S_Button = transform.FindChild("Bottom/ModeTray/NormalTray/ContinueGame").GetComponent<UISprite>();
			Color Temp = new Color(100f/255, 100f/255, 100f/255);
			transform.FindChild("Bottom/ModeTray/NormalTray/ContinueGame/Icon").GetComponent<UISprite>().color = Temp;
			S_Button.color = Temp;

		}
		XmlScript.TextUIConvert(gameObject);

		transform.FindChild("AppVersion").GetComponent<UILabel>().text = "App Ver - " + S_AppVersion;

		transform.FindChild("EXITGamePanel").gameObject.SetActive(false);
		transform.FindChild("ConfirmPanel").gameObject.SetActive(false);
		transform.FindChild("DifficultPanel").gameObject.SetActive(false);
		
		// Every tutorial tab page except 01_Bridge is hidden, so HowToPlayScript's default
		// selection is the only page showing.
		transform.FindChild("HowPanel/02_Fleet/Page").gameObject.SetActive(false);
		transform.FindChild("HowPanel/03_Army/Page").gameObject.SetActive(false);
		transform.FindChild("HowPanel/04_Station/Page").gameObject.SetActive(false);
		transform.FindChild("HowPanel/05_InshipBat/Page").gameObject.SetActive(false);
		transform.FindChild("HowPanel/06_UnitBat/Page").gameObject.SetActive(false);
		transform.FindChild("HowPanel").gameObject.SetActive(false);

		GameEndCheck = false;

		XmlScript.EffectVolumeControl();
		XmlScript.MusicVolumeControl(null);

		transform.FindChild("BGM").GetComponent<AudioSource>().Play();

		// The reward and damage fields are zeroed on each visit to the menu, while ShipInfo,
		// checked above, is kept.
		Game_Data.RewardGold = 0;
		Game_Data.RewardParticle = 0;
		Game_Data.ShipDamage = 0;
	    Game_Data.RewardShipIndex.Clear();
	    Game_Data.RewardUnitIndex.Clear();

		// The "n0" format adds group separators and no decimals: under a culture that uses commas,
		// 12345 shows as 12,345.
		transform.FindChild("Top/TopScore/DynamicLabel").GetComponent<UILabel>().text = Status_Data.GameHighScore.ToString("n0");
		transform.FindChild("Top/WinGameCount/DynamicLabel").GetComponent<UILabel>().text = Status_Data.GameWinCount.ToString("n0");
		transform.FindChild("Top/LoseGameCount/DynamicLabel").GetComponent<UILabel>().text = Status_Data.GameLoseCount.ToString("n0");
		
		// Resets timeScale so a value changed elsewhere does not carry into the menu; the
		// half-second WaitForSeconds in the scene-change coroutines uses scaled time.
		Time.timeScale = 1;

		yield return null;
	}
	
	void HowToPlay ()
	{
		HowButtonClick = true;
		transform.FindChild("HowPanel").gameObject.SetActive(true);
	}
	
	void Update ()
	{
		// Only the first matching flag is handled per press, so with several popups open, Escape
		// closes them one at a time in this order.
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			NGUITools.PlaySound(CancelUIClick);
			
			if(NewGameButtonClick == true)
			{
				transform.FindChild("ConfirmPanel").gameObject.SetActive(false);
				transform.FindChild("DifficultPanel").gameObject.SetActive(false);
				NewGameButtonClick = false;
			}
			else if(CreateButtonClick == true)
			{
				transform.FindChild("CreatorPanel").gameObject.SetActive(false);
				CreateButtonClick = false;
			}
			else if(OptionButtonCheck == true)
			{
				// The option popup is closed through OptionMng.Confirm rather than just being
				// deactivated.
				transform.FindChild("Option").GetComponent<OptionMng>().Confirm();
				OptionButtonCheck = false;
			}
			else if(HowButtonClick == true)
			{
				transform.FindChild("HowPanel").GetComponent<HowToPlayScript>().TutorialEnd();
				HowButtonClick = false;
			}
			else
			{
				// ExitCheck toggles the panel: the first Escape shows it and plays its scale tween
				// forward, the next hides it and rewinds the tween so it plays from the start
				// again.
				if(ExitCheck == false)
				{
					transform.FindChild("EXITGamePanel").gameObject.SetActive(true);
					transform.FindChild("EXITGamePanel/Frame").GetComponent<TweenScale>().PlayForward();
					ExitCheck = true;
				}
				else
				{
					transform.FindChild("EXITGamePanel").gameObject.SetActive(false);
					transform.FindChild("EXITGamePanel/Frame").GetComponent<TweenScale>().ResetToBeginning();
					ExitCheck = false;
				}
			}
		}
	}
	
	void ContinueGame ()
	{
		// With no saved ships there is nothing to continue, so the click does nothing.
		if(Game_Data.ShipInfo.Count == 0)
		{
			return;
		}
		transform.FindChild("Panel").gameObject.SetActive(true);
		TextAsset textXML = Resources.Load("XML/Bridge/Game_ToolTip") as TextAsset;
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.LoadXml(textXML.text);
		
		XmlNodeList elem = xmldoc.GetElementsByTagName("ToolTip");
		// Same random tooltip pick as the other loaders: a ToolTip child chosen by an index from 0
		// to Count-1.
		transform.FindChild("Panel/TooltipLabel").GetComponent<UILabel>().text = XmlScript.StringConvert("Resource_String_Tooltip", elem[0].ChildNodes[Random.Range(0, elem[0].ChildNodes.Count)].InnerText);
		StartCoroutine ( SaveScene_Change() );
	}

	/// <summary>
	/// One handler serves two buttons. InfinityMode sets the flag, calls XmlScript.InfinityMode and
	/// slides the button's grandparent forward; any other button clears the flag and plays the
	/// slide in reverse. The flag then redirects GameStart and DifficultSetting.
	/// </summary>
	void InfinityMode (GameObject Obj)
	{
		if(Obj.name == "InfinityMode")
		{
			XmlSaveLoad.InfinityModeCheck = true;
			XmlScript.InfinityMode (transform);

			Obj.transform.parent.parent.GetComponent<TweenPosition>().PlayForward();
		}
		else
		{
			XmlSaveLoad.InfinityModeCheck = false;
			XmlScript.InfinityModeBack ();

			Obj.transform.parent.parent.GetComponent<TweenPosition>().PlayReverse();
		}
	}


	void NewInfinityModeGame ()
	{
		// Reached from DifficultSetting's Confirm in infinity mode. It deletes only the infinite
		// save file, replaces Game_Data and goes straight to 04_Bridge, with no difficulty choice.
		XmlSaveLoad.InfiSettingCheck = true;
		
		XmlScript.InfinityModeStart();
		
		if(Directory.Exists(Application.persistentDataPath))
		{
			DirectoryInfo DI = new DirectoryInfo(Application.persistentDataPath);
			foreach(FileInfo FI in DI.GetFiles())
			{
				if(FI.Name == "Infinite_GameSaveData.xml")
				{
					FI.Delete();
				}
			}
		}

		Game_Data = new GameSaveData();

		transform.FindChild("Panel").gameObject.SetActive(true);
		TextAsset textXML = Resources.Load("XML/Bridge/Game_ToolTip") as TextAsset;
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.LoadXml(textXML.text);
		
		XmlNodeList elem = xmldoc.GetElementsByTagName("ToolTip");
		transform.FindChild("Panel/TooltipLabel").GetComponent<UILabel>().text = XmlScript.StringConvert("Resource_String_Tooltip", elem[0].ChildNodes[Random.Range(0, elem[0].ChildNodes.Count)].InnerText);
		
		StartCoroutine ( NoTutorialGame_Change("04_Bridge") );
	}

	void ContinueInfinityModeGame ()
	{
		// Same empty-ShipInfo guard as ContinueGame; the only difference is that it loads
		// 04_Bridge after starting infinity mode.
		if(Game_Data.ShipInfo.Count == 0)
		{
			return;
		}
		XmlSaveLoad.InfinityModeCheck = true;
		
		transform.FindChild("Panel").gameObject.SetActive(true);
		XmlScript.InfinityModeStart ();

		TextAsset textXML = Resources.Load("XML/Bridge/Game_ToolTip") as TextAsset;
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.LoadXml(textXML.text);
		
		XmlNodeList elem = xmldoc.GetElementsByTagName("ToolTip");
		transform.FindChild("Panel/TooltipLabel").GetComponent<UILabel>().text = XmlScript.StringConvert("Resource_String_Tooltip", elem[0].ChildNodes[Random.Range(0, elem[0].ChildNodes.Count)].InnerText);
		
		StartCoroutine ( NoTutorialGame_Change("04_Bridge") );
	}

	void InfinityDataReset ()
	{
		if(Directory.Exists(Application.persistentDataPath))
		{
			DirectoryInfo DI = new DirectoryInfo(Application.persistentDataPath);
			foreach(FileInfo FI in DI.GetFiles())
			{
				if(FI.Name == "Infinite_GameSaveData.xml")
				{
					FI.Delete();
				}
			}
		}
		Game_Data = new GameSaveData();

		// Game_Data was replaced just before this check, so the result depends only on what a new
		// GameSaveData holds.
		if(Game_Data.ShipInfo.Count == 0)
		{
			// The null checks let this run more than once: after the first rename the old names
			// are gone, and FindChild returns null.
			if(transform.FindChild("Bottom/ModeTray/InfinityTray/InfinityNewGame/Frame/MAIN_COMMON_TEXT_NEWGAME_DESCRIPTION_02") != null)
			{
				transform.FindChild("Bottom/ModeTray/InfinityTray/InfinityNewGame/Frame/MAIN_COMMON_TEXT_NEWGAME_DESCRIPTION_02").name = "MAIN_COMMON_TEXT_NEWGAME_DESCRIPTION_01";
			}
			
			if(transform.FindChild("Bottom/ModeTray/InfinityTray/InfinityContinueGame/Frame/MAIN_COMMON_TEXT_CONTINUE_DESCRIPTION_03") != null)
			{
				transform.FindChild("Bottom/ModeTray/InfinityTray/InfinityContinueGame/Frame/MAIN_COMMON_TEXT_CONTINUE_DESCRIPTION_03").name = "MAIN_COMMON_TEXT_CONTINUE_DESCRIPTION_01";
			}
			
			transform.FindChild("Bottom/ModeTray/InfinityTray/InfinityContinueGame/TITLE_INFINITE_BUTTON_NEWGAME").GetComponent<UILabel>().color = new Color(110f/255, 110f/255, 110f/255);
			
			UISprite S_Button = transform.FindChild("Bottom/ModeTray/InfinityTray/InfinityContinueGame").GetComponent<UISprite>();
			Color Temp = new Color(100f/255, 100f/255, 100f/255);
			transform.FindChild("Bottom/ModeTray/InfinityTray/InfinityContinueGame/Icon").GetComponent<UISprite>().color = Temp;
			S_Button.color = Temp;
		}
		
		// TextUIConvert is rerun only over the two infinity buttons, after their labels were
		// renamed.
		XmlScript.TextUIConvert(transform.FindChild("Bottom/ModeTray/InfinityTray/InfinityNewGame").gameObject);
		XmlScript.TextUIConvert(transform.FindChild("Bottom/ModeTray/InfinityTray/InfinityContinueGame").gameObject);
		
		XmlScript.AccountReset();
	}

	void Cancel (GameObject Obj)
	{
		// Closes the button's grandparent, the panel that holds it; Update's popup flags are left
		// as they were.
		Obj.transform.parent.parent.gameObject.SetActive(false);
	}

	void GameStart(GameObject Obj)
	{
		// In normal mode this records whether FirstGame was pressed and sets NewGameButtonClick so
		// Escape can close the panels that follow. In infinity mode it only opens ConfirmPanel,
		// whose Confirm goes through DifficultSetting to NewInfinityModeGame.
		if(XmlSaveLoad.InfinityModeCheck == false)
		{
			if(Obj.name == "FirstGame")
			{
				TutorialCheck = true;
			}
			else
			{
				TutorialCheck = false;
			}
			NewGameButtonClick = true;
			DataReset();
		}
		else
		{
		transform.FindChild("ConfirmPanel").gameObject.SetActive(true);
		}
	}
	
	void DataReset ()
	{
		// Deletes nothing; it only looks for GameSaveData.xml. If the file is found, ConfirmPanel
		// is shown and its Confirm leads to DifficultPanel; otherwise DifficultPanel opens
		// directly.
		if(Directory.Exists(Application.persistentDataPath))
		{
			DirectoryInfo DI = new DirectoryInfo(Application.persistentDataPath);
			foreach(FileInfo FI in DI.GetFiles())
			{
				if(FI.Name == "GameSaveData.xml")
				{
					transform.FindChild("ConfirmPanel").gameObject.SetActive(true);
					return;
				}
			}
		}
		transform.FindChild("ConfirmPanel").gameObject.SetActive(false);
		transform.FindChild("DifficultPanel").gameObject.SetActive(true);
		return;
	}
	
	void NewGame (bool Difficult)
	{
		// The old save is deleted before XmlScript.DataReset and the difficulty are applied, and
		// then GameData_Save writes the new data.
		if(Directory.Exists(Application.persistentDataPath))
		{
			DirectoryInfo DI = new DirectoryInfo(Application.persistentDataPath);
			foreach(FileInfo FI in DI.GetFiles())
			{
				if(FI.Name == "GameSaveData.xml")
				{
					FI.Delete();
				}
			}
		}
		
		XmlScript.DataReset ();
		// Original passes true, giving a factor of 1; Easy passes false, giving 0.5.
		if(Difficult == true)
		{
			Game_Data.DifficultFactor = 1;
		}
		else
		{
			Game_Data.DifficultFactor = 0.5f;
		}
		XmlScript.GameData_Save();
		
		transform.FindChild("Panel").gameObject.SetActive(true);
		TextAsset textXML = Resources.Load("XML/Bridge/Game_ToolTip") as TextAsset;
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.LoadXml(textXML.text);
		
		XmlNodeList elem = xmldoc.GetElementsByTagName("ToolTip");
		transform.FindChild("Panel/TooltipLabel").GetComponent<UILabel>().text = XmlScript.StringConvert("Resource_String_Tooltip", elem[0].ChildNodes[Random.Range(0, elem[0].ChildNodes.Count)].InnerText);
		
		// NoTutorialGame below repeats these steps and differs only in loading ChapterSelect
		// instead of OpeningSec.
		StartCoroutine ( NewScene_Change() );
	}
	
	void NoTutorialGame (bool Difficult)
	{
		if(Directory.Exists(Application.persistentDataPath))
		{
			DirectoryInfo DI = new DirectoryInfo(Application.persistentDataPath);
			foreach(FileInfo FI in DI.GetFiles())
			{
				if(FI.Name == "GameSaveData.xml")
				{
					FI.Delete();
				}
			}
		}
		
		XmlScript.DataReset ();
		if(Difficult == true)
		{
			Game_Data.DifficultFactor = 1;
		}
		else
		{
			Game_Data.DifficultFactor = 0.5f;
		}
		XmlScript.GameData_Save();
		
		transform.FindChild("Panel").gameObject.SetActive(true);
		TextAsset textXML = Resources.Load("XML/Bridge/Game_ToolTip") as TextAsset;
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.LoadXml(textXML.text);
		
		XmlNodeList elem = xmldoc.GetElementsByTagName("ToolTip");
		transform.FindChild("Panel/TooltipLabel").GetComponent<UILabel>().text = XmlScript.StringConvert("Resource_String_Tooltip", elem[0].ChildNodes[Random.Range(0, elem[0].ChildNodes.Count)].InnerText);
		
		StartCoroutine ( NoTutorialGame_Change("ChapterSelect") );
	}

	/// <summary>
	/// Waits half a second in scaled time, then loads the scene asynchronously, yielding each frame
	/// until isDone.
	/// </summary>
	public IEnumerator NoTutorialGame_Change (string Scene)
	{		
		yield return new WaitForSeconds(0.5f);
		AsyncOperation AO = Application.LoadLevelAsync(Scene);
		while(!AO.isDone)
		{
			yield return true;
		}
	}
	
	public IEnumerator NewScene_Change ()
	{		
		yield return new WaitForSeconds(0.5f);
		AsyncOperation AO = Application.LoadLevelAsync("OpeningSec");
		while(!AO.isDone)
		{
			yield return true;
		}
	}
	
	public IEnumerator SaveScene_Change ()
	{
		yield return new WaitForSeconds(0.5f);
		AsyncOperation AO = Application.LoadLevelAsync("ChapterSelect");
		while(!AO.isDone)
		{
			yield return true;
		}
	}
	

	void Option ()
	{
		transform.FindChild("Option").gameObject.SetActive(true);
		OptionButtonCheck = true;
	}
	
	/// <summary>
	/// Confirm quits; Cancel hides the panel, rewinds its tween and clears ExitCheck; any other
	/// caller shows the panel without playing the tween.
	/// </summary>
	void GameExit (GameObject Obj)
	{
		if(Obj.name == "Confirm")
		{
			Application.Quit();
		}
		else if(Obj.name == "Cancel")
		{
			transform.FindChild("EXITGamePanel").gameObject.SetActive(false);
			transform.FindChild("EXITGamePanel/Frame").GetComponent<TweenScale>().ResetToBeginning();
			ExitCheck = false;
		}
		else
		{
			transform.FindChild("EXITGamePanel").gameObject.SetActive(true);
			ExitCheck = true;
		}
	}
	
	/// <summary>
	/// Easy maps to false and Original to true; a button with any other name only hides
	/// DifficultPanel.
	/// </summary>
	void NewGameData (GameObject Obj)
	{
		if(Obj.name == "Easy")
		{
			if(TutorialCheck == true)
			{
				NewGame(false);
			}
			else
			{
				NoTutorialGame(false);
			}
		}
		else if(Obj.name == "Original")
		{
			if(TutorialCheck == true)
			{
				NewGame(true);
			}
			else
			{
				NoTutorialGame(true);
			}
		}
		
		transform.FindChild("DifficultPanel").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// In normal mode Confirm opens DifficultPanel; in infinity mode Confirm starts a new infinity
	/// game. Every button hides ConfirmPanel.
	/// </summary>
	void DifficultSetting (GameObject Obj)
	{
		if(XmlSaveLoad.InfinityModeCheck == false)
		{
			if(Obj.name == "Confirm")
			{
				transform.FindChild("DifficultPanel").gameObject.SetActive(true);
			}
			transform.FindChild("ConfirmPanel").gameObject.SetActive(false);
		}
		else
		{
			if(Obj.name == "Confirm")
			{
				NewInfinityModeGame ();
			}
			transform.FindChild("ConfirmPanel").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// This parameterless overload hides the exit panel but leaves ExitCheck set, so the next
	/// Escape takes the hide branch.
	/// </summary>
	void Cancel ()
	{
		transform.FindChild("EXITGamePanel").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Creator opens the panel and flags it so Escape can close it; any other button closes the
	/// panel and clears the flag.
	/// </summary>
	void CreatorButton (GameObject Obj)
	{
		if (Obj.name == "Creator")
		{
			Debug.Log (Obj.name);
            transform.FindChild("CreatorPanel").gameObject.SetActive(true);
			CreateButtonClick = true;
		}
		else
		{
			transform.FindChild("CreatorPanel").gameObject.SetActive(false);
			CreateButtonClick = false;
		}
	}
}
