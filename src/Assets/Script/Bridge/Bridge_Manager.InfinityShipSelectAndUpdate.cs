/*
 * Runs the bridge scene's infinity-mode ship select screen, Escape-key back navigation, difficulty
 * loading, event rewards and the research-complete popup, all on the shared save state in
 * XmlSaveLoad and the UI references held by ButtonMng. InfinityShipSelectSetting builds the ship
 * slots in full, InfinityShipSelectReset only refreshes their lock state and the confirm button,
 * and InfinitySettingEnd closes the screen and clears InfiSettingCheck. That flag also gates
 * RewardUpdate, which applies the pending EventReward and then replaces it with a new RewardInfo.
 * Update reads ButtonMng.CurrentBackUI every frame and, on Escape, steps one screen back and
 * rewrites that name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public partial class Bridge_Manager : MonoBehaviour {

	/// <summary>
	/// Each ship's slot is found by a two-digit path built from its list position, so i = 3 gives
	/// "Scroll View/03_Slot"; InfinityShipUnLock must have at least ShipInfo.Count entries or
	/// indexing it throws.
	/// </summary>
	public void InfinityShipSelectSetting()
	{
		//Supply Value
		Transform ShopTransform = ButtonMng.transform.FindChild("Root UI 80 InfinityShipSelectUI");

		// The bottom line shows the player's current InfinityCost.
		ShopTransform.FindChild("BottomLine/CostIcon/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.Status_Data.InfinityCost.ToString();

		for(int i = 0; i < XmlSaveLoad.Game_Data.ShipInfo.Count; i++)
		{
			// The name label is set only for "Kor" or "Eng"; any other language leaves it as it
			// was. The number is 1-based, so i = 0 shows "1. " before the name.
			if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
				ShopTransform.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Name/DLabel").GetComponent<UILabel>().text = (i + 1).ToString() + ". " + XmlSaveLoad.Game_Data.ShipInfo[i].ShipName;
			else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
				ShopTransform.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Name/DLabel").GetComponent<UILabel>().text = (i + 1).ToString() + ". " + XmlSaveLoad.Game_Data.ShipInfo[i].ShipName_Eng;

			// The select button's text comes from ConvertString[16] for every slot.
			ShopTransform.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Button/BRIDGE_BATTLE_BUTTON_SELECT_02").GetComponent<UILabel>().text = ConvertString[16];

			// An unlocked ship shows its select button and hides the cost icon and lock overlay; a
			// locked ship gets the reverse.
			if(XmlSaveLoad.Status_Data.InfinityShipUnLock[i])
			{
				ShopTransform.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Button/BRIDGE_BATTLE_BUTTON_SELECT_02").gameObject.SetActive(true);
				ShopTransform.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Button/CostIcon").gameObject.SetActive(false);
				ShopTransform.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Locked").gameObject.SetActive(false);
			}
			else
			{
				ShopTransform.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Button/BRIDGE_BATTLE_BUTTON_SELECT_02").gameObject.SetActive(false);
				ShopTransform.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Button/CostIcon").gameObject.SetActive(true);
				ShopTransform.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Locked").gameObject.SetActive(true);
			}
			
			//Supply Ship
			GameObject Loader = null;
			
			// The model is a child of the slot named by ShipIndex, so looking it up first keeps
			// repeated calls from stacking a second copy.
			if(ShopTransform.FindChild("Scroll View/" + i.ToString("00") + "_Slot/" + XmlSaveLoad.Game_Data.ShipInfo[i].ShipIndex) != null)
			{
				Loader = ShopTransform.FindChild("Scroll View/" + i.ToString("00") + "_Slot/" + XmlSaveLoad.Game_Data.ShipInfo[i].ShipIndex).gameObject;
			}
			
			if(Loader == null)
			{
				// The prefab path is built from ShipIndex; if no prefab exists, Loader is null and
				// Instantiate fails.
				Loader = Resources.Load("Prefab/Bridge/Bridge Model/" + XmlSaveLoad.Game_Data.ShipInfo[i].ShipIndex) as GameObject;
				
				GameObject Fleet = Instantiate(Loader, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				Fleet.name = XmlSaveLoad.Game_Data.ShipInfo[i].ShipIndex;
				// The model is parented to its slot, and position and scale are then set in the
				// slot's local space.
				Fleet.transform.parent = ShopTransform.FindChild("Scroll View/" + i.ToString("00") + "_Slot");
				Fleet.transform.localPosition = new Vector3(0f, 300f, 100f);
				Fleet.transform.localScale = new Vector3(600f, 600f, 600f);
			}

			// The unit-select XML is loaded and parsed again on every pass of the ship loop. Every
			// UnitSelect node is scanned: a node whose UnitIndex equals the ship's index writes
			// its SelectCost into the slot, the last match wins, and no match leaves the label
			// unchanged.
			TextAsset UnitStatusTest = Resources.Load("XML/Infinity/Infinite_UnitSelect") as TextAsset;
			XmlDocument UnitStatusLoad = new XmlDocument();
			UnitStatusLoad.LoadXml(UnitStatusTest.text);
			XmlNodeList UnitStatusNodeList = UnitStatusLoad.GetElementsByTagName("UnitSelect");
			
			foreach (XmlNode UnitNode in UnitStatusNodeList)
			{
				if(UnitNode["UnitIndex"].InnerText == XmlSaveLoad.Game_Data.ShipInfo[i].ShipIndex)
				{
					ShopTransform.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Button/CostIcon/DCostLabel").GetComponent<UILabel>().text = UnitNode["SelectCost"].InnerText;
				}
			}
		}

		(ButtonMng.transform.FindChild("Root UI 80 InfinityUnitSelectUI")).gameObject.SetActive(false);
		(ShopTransform).gameObject.SetActive(true);

		// Called after the labels are filled and the screen is active, on the whole select screen
		// object.
		XmlSaveLoad.XmlScript.TextUIConvert(ShopTransform.gameObject);
	}

	/// <summary>
	/// Repeats only the lock toggling from InfinityShipSelectSetting, without rebuilding names,
	/// models or costs, then recolours the confirm button from the chosen ships.
	/// </summary>
	public void InfinityShipSelectReset()
	{
		//Supply Value
		Transform ShopTransform = ButtonMng.transform.FindChild("Root UI 80 InfinityShipSelectUI");
		
		ShopTransform.FindChild("BottomLine/CostIcon/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.Status_Data.InfinityCost.ToString();

		for(int i = 0; i < XmlSaveLoad.Game_Data.ShipInfo.Count; i++)
		{
			if(XmlSaveLoad.Status_Data.InfinityShipUnLock[i])
			{
				ShopTransform.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Button/BRIDGE_BATTLE_BUTTON_SELECT_02").gameObject.SetActive(true);
				ShopTransform.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Button/CostIcon").gameObject.SetActive(false);
				ShopTransform.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Locked").gameObject.SetActive(false);
			}
			else
			{
				ShopTransform.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Button/BRIDGE_BATTLE_BUTTON_SELECT_02").gameObject.SetActive(false);
				ShopTransform.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Button/CostIcon").gameObject.SetActive(true);
				ShopTransform.FindChild("Scroll View/" + i.ToString("00") + "_Slot/Locked").gameObject.SetActive(true);
			}
		}

		// Counts how many of the first three FinalShip entries are -1. For FinalShip {-1, 2, -1}
		// the count is 2, so the button turns green; only all three at -1 greys it.
		int WarshipNumber = 0;

		for(int i = 0; i < 3; i++)
		{
			if(XmlSaveLoad.Game_Data.FinalShip[i] == -1)
			{
				WarshipNumber += 1;
			}
		}

		if(WarshipNumber == 3)
		{
			ShopTransform.FindChild("Button").GetComponent<UISprite>().color = Color.gray;
			// TweenColor.from is set to the same colour as the sprite, so a running tween starts
			// from the colour just chosen.
			ShopTransform.FindChild("Button").GetComponent<TweenColor>().from = Color.gray;
		}
		else
		{
			ShopTransform.FindChild("Button").GetComponent<UISprite>().color = ButtonMng.GreenColor;
			ShopTransform.FindChild("Button").GetComponent<TweenColor>().from = ButtonMng.GreenColor;
		}
	}

	/// <summary>
	/// Clearing InfiSettingCheck here lets RewardUpdate work again, because it returns early while
	/// the flag is true.
	/// </summary>
	public void InfinitySettingEnd()
	{
		XmlSaveLoad.InfiSettingCheck = false;

		// The top bar's cost label is refreshed so that it shows InfinityCost as the select screen
		// left it.
		ButtonMng.BridgeBasic_UI.transform.FindChild("TopLine/InfinityCost/DynamicLabel").GetComponent<UILabel>().text = XmlSaveLoad.Status_Data.InfinityCost.ToString();

		(ButtonMng.transform.FindChild("Root UI 80 InfinityShipSelectUI")).gameObject.SetActive(false);
		ButtonMng.BridgeBasic_UI.SetActive(true);
		ButtonMng.WarpBasic_UI.SetActive(true);
	}

	/// <summary>
	/// Builds SelectScript objects from one plot file and five script text files, then attaches
	/// them to the event scripts held in XmlSaveLoad.XmlScript.
	/// </summary>
	private void SelectScriptInject()
	{
		List<SelectScript> SelectScriptList = new List<SelectScript>();

		// Files _01 to _05 are loaded into array slots 0 to 4, which is why the loop runs from 1
		// to 5 and stores at i - 1.
		XmlNodeList[] ScriptNodeList = new XmlNodeList[5];

		for(int i = 1; i < 6; i ++)
		{
			TextAsset ScriptSelectFile = Resources.Load("XML/Text/Resource_String_Event_Script_0" + i.ToString()) as TextAsset;
			XmlDocument ScriptSelectXML = new XmlDocument();
			ScriptSelectXML.LoadXml(ScriptSelectFile.text);
			// Keeps the child nodes of the document's last top-level node; these are parsed XML,
			// so the node lists remain usable after the TextAsset is unloaded on the next line.
			ScriptNodeList[i - 1] = ScriptSelectXML.LastChild.ChildNodes;
			Resources.UnloadAsset(ScriptSelectFile);
		}

		// InfinityModeCheck only chooses which plot file is read; both branches handle the nodes
		// in the same way.
		if(!XmlSaveLoad.InfinityModeCheck)
		{
			TextAsset StoryPlotFile = Resources.Load("XML/Bridge/Bridge_Event_Script") as TextAsset;
			XmlDocument StoryPlotXML = new XmlDocument();
			StoryPlotXML.LoadXml(StoryPlotFile.text);
			XmlNodeList StoryPlotList = StoryPlotXML.GetElementsByTagName("Script");
			
			foreach(XmlNode StoryNode in StoryPlotList)
			{
				// The first character of ScriptTxet picks the text file: "3..." uses
				// ScriptNodeList[2], from file _03. A non-digit throws FormatException, and '0' or
				// any digit above 5 falls outside the array.
				SelectScriptList.Add(new SelectScript(StoryNode, ScriptNodeList[int.Parse(StoryNode["ScriptTxet"].InnerText[0].ToString()) - 1]));
			}
		}
		else
		{
			TextAsset StoryPlotFile = Resources.Load("XML/Infinity/Infinite_Bridge_Event_Script") as TextAsset;
			XmlDocument StoryPlotXML = new XmlDocument();
			StoryPlotXML.LoadXml(StoryPlotFile.text);
			XmlNodeList StoryPlotList = StoryPlotXML.GetElementsByTagName("Script");
			
			foreach(XmlNode StoryNode in StoryPlotList)
			{
				SelectScriptList.Add(new SelectScript(StoryNode, ScriptNodeList[int.Parse(StoryNode["ScriptTxet"].InnerText[0].ToString()) - 1]));
			}
		}

		// For each index in every event script's SelectScriptIndex, the first SelectScript with
		// that Index is appended to SelectScriptNum; an index with no match adds nothing.
		// SelectScriptNum is not cleared here, so a second call adds the same entries again.
		for(int i = 0; i < XmlSaveLoad.XmlScript.EventScriptList.Count; i ++)
		{
			for(int j = 0; j < XmlSaveLoad.XmlScript.EventScriptList[i].SelectScriptIndex.Count; j ++)
			{
				for(int k = 0; k < SelectScriptList.Count; k ++)
				{
					if(XmlSaveLoad.XmlScript.EventScriptList[i].SelectScriptIndex[j] == SelectScriptList[k].Index)
					{
						XmlSaveLoad.XmlScript.EventScriptList[i].SelectScriptNum.Add(SelectScriptList[k]);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Escape on the keyboard, which is also the Android back key in Unity, is checked once per
	/// frame.
	/// </summary>
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// An open options panel takes priority: it is confirmed and closed, and nothing else
			// happens on that press.
			if(ButtonMng.OptionCheck)
			{
				transform.FindChild("Option").GetComponent<OptionMng>().Confirm();
				ButtonMng.OptionCheck = false;
				return;
			}

			// CurrentBackUI names the screen that is open; each case hides it, prepares its parent
			// and stores the parent's name. A value that has no case does nothing.
			switch (ButtonMng.CurrentBackUI) {
				case "Bridge":
				{
					if(!ButtonMng.WarpCheck)
					{
						ButtonMng.Option();
					}
					break;
				}

				case "Fleet":
				{
					// Fleet returns to the bridge only in the "04_Bridge" scene; in any other
					// scene, Escape opens the options panel.
					if(Application.loadedLevelName == "04_Bridge")
					{
						//Original
						ButtonMng.Current_Button.GetComponent<UISprite>().color = Color.gray;
						ButtonMng.Current_Button = ButtonMng.BridgeBasic_UI.transform.FindChild("BottomLine/BridgeButton").gameObject;
						ButtonMng.Current_Button.GetComponent<UISprite>().color = ButtonMng.GreenColor;
						ButtonMng.Current_Button.GetComponent<TweenColor>().from = ButtonMng.GreenColor;
						ButtonMng.Current_UI = ButtonMng.WarpBasic_UI;
						// The back button is dimmed to an RGB value of 75/255 to show that no
						// further step back exists at the bridge.
						ButtonMng.BackButton.GetComponent<UISprite>().color = new Color(75f / 255f, 75f / 255f, 75f / 255f);
						ButtonMng.BackButton.transform.FindChild("BackbuttonArrow").GetComponent<UISprite>().color = Color.gray;
						
						//New
						ButtonMng.FleetInformation_UI.SetActive(false);
						ButtonMng.WarpBasic_UI.SetActive(true);
						
						//Revise
						ButtonMng.CurrentBackUI = ButtonMng.CurrentUIName = "Bridge";
					}
					else
					{
						ButtonMng.Option();
					}
					
					break;
				}

				// Does the same as the Fleet case in every scene, but hides the company screen.
				case "Soldier":
				{
					//Original
					ButtonMng.Current_Button.GetComponent<UISprite>().color = Color.gray;
					ButtonMng.Current_Button = ButtonMng.BridgeBasic_UI.transform.FindChild("BottomLine/BridgeButton").gameObject;
					ButtonMng.Current_Button.GetComponent<UISprite>().color = ButtonMng.GreenColor;
					ButtonMng.Current_Button.GetComponent<TweenColor>().from = ButtonMng.GreenColor;
					ButtonMng.Current_UI = ButtonMng.WarpBasic_UI;
					ButtonMng.BackButton.GetComponent<UISprite>().color = new Color(75f / 255f, 75f / 255f, 75f / 255f);
					ButtonMng.BackButton.transform.FindChild("BackbuttonArrow").GetComponent<UISprite>().color = Color.gray;
					
					//New
					ButtonMng.CompanyInformation_UI.SetActive(false);
					ButtonMng.WarpBasic_UI.SetActive(true);
					
					//Revise
					ButtonMng.CurrentBackUI = ButtonMng.CurrentUIName = "Bridge";
					
					break;
				}

				// Going back from ship details clears the skill name and description, dims the
				// selected skill, and rebuilds the fleet list with FleetInfomationSetting before
				// showing it.
				case "ShipInfo":
				{
					if(Application.loadedLevelName == "04_Bridge")
					{
						ButtonMng.CurrentBackUI = "Fleet";

						ButtonMng.Current_UI.SetActive(false);
						ButtonMng.ShipInfomation_UI.transform.FindChild("ShipInfoFrame/SkillButton/Skill/DescriptionFrame/DSkillNameLabel").GetComponent<UILabel>().text = string.Empty;
						ButtonMng.ShipInfomation_UI.transform.FindChild("ShipInfoFrame/SkillButton/Skill/DescriptionFrame/DSkillDescriptionLabel").GetComponent<UILabel>().text = string.Empty;

						if(ButtonMng.CurrentSkillObj != null)
						{
							ButtonMng.CurrentSkillObj.color = Color.gray;
						}

						ButtonMng.Current_UI = ButtonMng.FleetInformation_UI;
						FleetInfomationSetting();
						ButtonMng.Current_UI.SetActive(true);
					}
					else
					{
						ButtonMng.Option();
					}
					
					break;
				}

				case "UnitInfo":
				{
					ButtonMng.CurrentBackUI = "Soldier";

					ButtonMng.Current_UI.SetActive(false);
					ButtonMng.Current_UI = ButtonMng.CompanyInformation_UI;
					CompanyInfomationSetting();
					ButtonMng.Current_UI.SetActive(true);

					break;
				}

				// The item-slot popup sits over the info screen, so only the popup is hidden. The
				// selected equip slot is reset to -1, and the ship info is rebuilt for the slot in
				// ButtonMng.CurrentSlotNum.
				case "ShipItemSlot":
				{
					ButtonMng.CurrentBackUI = "ShipInfo";

					CurrentSelectEquipSlotNum = -1;

					ShipInfomationSetting(ButtonMng.CurrentSlotNum);
					ButtonMng.ShipItemSlot_UI.SetActive(false);

					break;
				}

				case "UnitItemSlot":
				{
					ButtonMng.CurrentBackUI = "UnitInfo";

					CurrentSelectEquipSlotNum = -1;

					UnitInfomationSetting(ButtonMng.CurrentSlotNum);
					ButtonMng.UnitItemSlot_UI.SetActive(false);
					break;
				}

				// Repair goes back to ship info only in "04_Bridge"; any other scene opens
				// options.
				case "ShipRepair":
				{
					if(Application.loadedLevelName == "04_Bridge")
					{
						ButtonMng.CurrentBackUI = "ShipInfo";

						ShipInfomationSetting(ButtonMng.CurrentSlotNum);
						ButtonMng.ShipRepair_UI.SetActive(false);
					}
					else
					{
						ButtonMng.Option();
					}
					
					break;
				}

				case "ShipUpgrade":
				{
					ButtonMng.CurrentBackUI = "ShipInfo";

					ShipInfomationSetting(ButtonMng.CurrentSlotNum);
					ButtonMng.ShipUpgrade_UI.SetActive(false);

					break;
				}

				case "UnitCure":
				{
					ButtonMng.CurrentBackUI = "UnitInfo";

					UnitInfomationSetting(ButtonMng.CurrentSlotNum);
					ButtonMng.UnitCure_UI.SetActive(false);

					break;
				}

				case "UnitTraning":
				{
					ButtonMng.CurrentBackUI = "UnitInfo";

					UnitInfomationSetting(ButtonMng.CurrentSlotNum);
					ButtonMng.UnitTraning_UI.SetActive(false);
					break;
				}

				// Leaving the station returns to the bridge. The music switches from the Station
				// clip to Main only if Station is playing, so no other track is restarted.
				case "SpaceStation":
				{
					//UI Init
					EventChoiceUI();
					ButtonMng.CurrentBackUI = ButtonMng.CurrentUIName = "Bridge";

					ButtonMng.Current_UI.SetActive(false);
					ButtonMng.BackButton.GetComponent<UISprite>().color = new Color(75f / 255f, 75f / 255f, 75f / 255f);
					ButtonMng.BackButton.transform.FindChild("BackbuttonArrow").GetComponent<UISprite>().color = Color.gray;
					
					if(transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().clip == Station)
					{
						transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().clip = Main;
						transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().Play();
					}
					
					ButtonMng.Station_UI.SetActive(false);
					ButtonMng.WarpBasic_UI.SetActive(true);

					// The old button's TweenColor.from is greyed as well as its sprite, so its
					// tween cannot bring the highlight back.
					ButtonMng.Current_Button.GetComponent<UISprite>().color = Color.gray;
					ButtonMng.Current_Button.GetComponent<TweenColor>().from = Color.gray;
					ButtonMng.Current_Button = ButtonMng.BridgeBasic_UI.transform.FindChild("BottomLine/BridgeButton").gameObject;
					ButtonMng.Current_Button.GetComponent<UISprite>().color = ButtonMng.GreenColor;
					ButtonMng.Current_Button.GetComponent<TweenColor>().from = ButtonMng.GreenColor;
					ButtonMng.Current_UI = ButtonMng.WarpBasic_UI;

					break;
				}

				// Lounge and Store both call SpaceStationStoreReset before returning to the
				// station menu; Service calls SpaceStationServiceReset instead.
				case "Lounge":
				{
					ButtonMng.SpaceStationStoreReset();
					
					if(ButtonMng.Current_StationButton != null)
					{
						ButtonMng.Current_StationButton.GetComponent<UISprite>().color = Color.black;
					}
					
					ButtonMng.CurrentBackUI = "SpaceStation";
					ButtonMng.Lounge_UI.SetActive(false);
					ButtonMng.Station_UI.SetActive(true);

					break;
				}

				case "Service":
				{
					ButtonMng.SpaceStationServiceReset();

					ButtonMng.CurrentBackUI = "SpaceStation";
					ButtonMng.ServiceCenter_UI.SetActive(false);
					ButtonMng.Station_UI.SetActive(true);

					break;
				}

				case "Store":
				{
					ButtonMng.SpaceStationStoreReset();
					
					if(ButtonMng.StoreSlot != null)
					{
						ButtonMng.StoreSlot.GetComponent<UISprite>().color = Color.gray;
					}
					
					ButtonMng.CurrentBackUI = "SpaceStation";
					ButtonMng.Store_UI.SetActive(false);
					ButtonMng.Station_UI.SetActive(true);

					break;
				}
			}
		}
	}

	/// <summary>
	/// Finds the EventRate node whose EventDifficultyType equals CurrentGameLevel and stops at the
	/// first match; if none matches, CurrentEventRate is left as it was. When LevelChange is false,
	/// only the rate is reloaded.
	/// </summary>
	private void LevelChange(bool LevelChange)
	{
		TextAsset BridgeManagerXML = Resources.Load("XML/Bridge/Bridge_EventRate") as TextAsset;
		XmlDocument LoadSkill = new XmlDocument();
		LoadSkill.LoadXml(BridgeManagerXML.text);
		XmlNodeList EventRateNodeList = LoadSkill.GetElementsByTagName("EventRate");
		
		foreach(XmlNode Node in EventRateNodeList)
		{
			if(LevelChange)
			{
				if(int.Parse(Node["EventDifficultyType"].InnerText) == CurrentGameLevel)
				{
					CurrentEventRate = new EventRate(Node);

					// Levels 2 to 5 each report their own achievement; other levels report none,
					// and nothing is reported when no Platform_Manager exists.
					if(Platform_Manager.PM != null)
					{
						if(CurrentGameLevel == 2)
							Platform_Manager.PM.Platform_ReportAchievement("ACHIEVEMENT_ID_LEVEL_2");
						else if(CurrentGameLevel == 3)
							Platform_Manager.PM.Platform_ReportAchievement("ACHIEVEMENT_ID_LEVEL_3");
						else if(CurrentGameLevel == 4)
							Platform_Manager.PM.Platform_ReportAchievement("ACHIEVEMENT_ID_LEVEL_4");
						else if(CurrentGameLevel == 5)
							Platform_Manager.PM.Platform_ReportAchievement("ACHIEVEMENT_ID_LEVEL_5");
					}
					
					// Moving to a level sets the remaining parsecs to that level's MaxLevelParsec
					// and resets the warp count to 0.
					XmlSaveLoad.Game_Data.Level = CurrentGameLevel;
					XmlSaveLoad.Game_Data.CurrentRemainParsec = CurrentEventRate.MaxLevelParsec;
					XmlSaveLoad.Game_Data.CurrentWarpCount = 0;
					break;
				}
			}
			else
			{
				if(int.Parse(Node["EventDifficultyType"].InnerText) == CurrentGameLevel)
				{
					CurrentEventRate = new EventRate(Node);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Skips when no reward is pending (Index is null or "0") or while infinity setup is open.
	/// </summary>
	private void RewardUpdate()
	{
		if(XmlSaveLoad.Game_Data.EventReward.Index == null || XmlSaveLoad.Game_Data.EventReward.Index == "0" || XmlSaveLoad.InfiSettingCheck)
			return;

		// The first four characters of Index pick the reward kind; an Index shorter than four
		// characters throws. A code with no case applies nothing, but the reward is still cleared
		// at the end.
		switch(XmlSaveLoad.Game_Data.EventReward.Index.ToString().Substring(0, 4))
		{
			case "1104":
			{
				// Characters 4 and 5 choose the resource: "110401" is 01, which is 2 or less, so
				// gold is added; "110403" adds particles.
				if(int.Parse(XmlSaveLoad.Game_Data.EventReward.Index.ToString().Substring(4, 2)) <= 2)
					XmlSaveLoad.Game_Data.RewardGold += UnityEngine.Random.Range(XmlSaveLoad.Game_Data.EventReward.MinValue, XmlSaveLoad.Game_Data.EventReward.MaxValue);
				else
					XmlSaveLoad.Game_Data.RewardParticle += UnityEngine.Random.Range(XmlSaveLoad.Game_Data.EventReward.MinValue, XmlSaveLoad.Game_Data.EventReward.MaxValue);
				break;
			}
			case "1201":
			{
				for(int i = 0; i < XmlSaveLoad.Game_Data.CurrentResearchingList.Count; i ++)
				{
					// Each element is copied out, changed and stored back; this write-back is what
					// makes the change persist if Researching is a struct.
					Researching TempResearch = XmlSaveLoad.Game_Data.CurrentResearchingList[i];
					// Every research in progress has MinValue warps removed from its requirement,
					// with no lower limit, so the count can drop below zero.
					TempResearch.RequireWarpCount -= XmlSaveLoad.Game_Data.EventReward.MinValue;
					XmlSaveLoad.Game_Data.CurrentResearchingList[i] = TempResearch;
				}
				break;
			}
			
			case "1202":
			{
				for(int i = 0; i < XmlSaveLoad.Game_Data.CurrentResearchingList.Count; i ++)
				{
					// Characters 1 and 2 of ResearchIndex give the research group: 1202 affects
					// group "01", and 1203 affects group "02".
					if(XmlSaveLoad.Game_Data.CurrentResearchingList[i].ResearchIndex.Substring(1, 2) == "01")
					{
						Researching TempResearch = XmlSaveLoad.Game_Data.CurrentResearchingList[i];
						TempResearch.RequireWarpCount -= XmlSaveLoad.Game_Data.EventReward.MinValue;
						XmlSaveLoad.Game_Data.CurrentResearchingList[i] = TempResearch;
					}
				}
				break;
			}
			
			case "1203":
			{
				for(int i = 0; i < XmlSaveLoad.Game_Data.CurrentResearchingList.Count; i ++)
				{
					if(XmlSaveLoad.Game_Data.CurrentResearchingList[i].ResearchIndex.Substring(1, 2) == "02")
					{
						Researching TempResearch = XmlSaveLoad.Game_Data.CurrentResearchingList[i];
						TempResearch.RequireWarpCount -= XmlSaveLoad.Game_Data.EventReward.MinValue;
						XmlSaveLoad.Game_Data.CurrentResearchingList[i] = TempResearch;
					}
				}
				break;
			}
			
			case "1301":
			{
				for(int i = 0; i < XmlSaveLoad.Game_Data.UnitInfo.Count; i ++)
				{
					UnitInfomation TempUnit = XmlSaveLoad.Game_Data.UnitInfo[i];
					// MinValue is read as a percentage of max health: with a maximum of 200 and
					// MinValue 25, 200 × 25 × 0.01 = 50 health is added, then capped at the
					// maximum.
					TempUnit.UnitCurrentHealth += Mathf.RoundToInt(XmlSaveLoad.Game_Data.UnitInfo[i].UnitMaxHealth * XmlSaveLoad.Game_Data.EventReward.MinValue * 0.01f);
					
					if(TempUnit.UnitCurrentHealth > TempUnit.UnitMaxHealth)
						TempUnit.UnitCurrentHealth = TempUnit.UnitMaxHealth;
					
					XmlSaveLoad.Game_Data.UnitInfo[i] = TempUnit;
				}
				break;
			}
			
			case "1302":
			{
				for(int i = 0; i < XmlSaveLoad.Game_Data.UnitInfo.Count; i ++)
				{
					UnitInfomation TempUnit = XmlSaveLoad.Game_Data.UnitInfo[i];
					// Each status drops by MinValue percent of its own maximum, and the following
					// checks stop it at 0.
					TempUnit.PanicStatus -= Mathf.RoundToInt(XmlSaveLoad.Game_Data.UnitInfo[i].PanicMaxStatus * XmlSaveLoad.Game_Data.EventReward.MinValue * 0.01f);
					TempUnit.FractureStatus -= Mathf.RoundToInt(XmlSaveLoad.Game_Data.UnitInfo[i].FractureMaxStatus * XmlSaveLoad.Game_Data.EventReward.MinValue * 0.01f);
					TempUnit.BleedStatus -= Mathf.RoundToInt(XmlSaveLoad.Game_Data.UnitInfo[i].BleedMaxStatus * XmlSaveLoad.Game_Data.EventReward.MinValue * 0.01f);
					
					if(TempUnit.PanicStatus < 0)
						TempUnit.PanicStatus = 0;
					
					if(TempUnit.FractureStatus < 0)
						TempUnit.FractureStatus = 0;
					
					if(TempUnit.BleedStatus < 0)
						TempUnit.BleedStatus = 0;
					
					XmlSaveLoad.Game_Data.UnitInfo[i] = TempUnit;
				}
				break;
			}
			
			case "1401":
			{
				for(int i = 0; i < XmlSaveLoad.Game_Data.ShipInfo.Count; i ++)
				{
					ShipInfomation TempShip = XmlSaveLoad.Game_Data.ShipInfo[i];
					// Ship health uses the same percentage rule as unit health, capped at
					// ShipMaxHealth.
					TempShip.ShipCurrentHealth += Mathf.RoundToInt(XmlSaveLoad.Game_Data.ShipInfo[i].ShipMaxHealth * XmlSaveLoad.Game_Data.EventReward.MinValue * 0.01f);
					
					if(TempShip.ShipCurrentHealth > TempShip.ShipMaxHealth)
						TempShip.ShipCurrentHealth = TempShip.ShipMaxHealth;
					
					XmlSaveLoad.Game_Data.ShipInfo[i] = TempShip;
				}
				break;
			}
			
			case "1402":
			{
				for(int i = 0; i < XmlSaveLoad.Game_Data.ShipInfo.Count; i ++)
				{
					ShipInfomation TempShip = XmlSaveLoad.Game_Data.ShipInfo[i];
					// Engine, generator and crack statuses each drop by MinValue percent of their
					// own maximums, floored at 0 below.
					TempShip.EngineStatus -= Mathf.RoundToInt(XmlSaveLoad.Game_Data.ShipInfo[i].EngineMaxStatus * XmlSaveLoad.Game_Data.EventReward.MinValue * 0.01f);
					TempShip.GeneratorStatus -= Mathf.RoundToInt(XmlSaveLoad.Game_Data.ShipInfo[i].GeneratorMaxStatus * XmlSaveLoad.Game_Data.EventReward.MinValue * 0.01f);
					TempShip.CrackStatus -= Mathf.RoundToInt(XmlSaveLoad.Game_Data.ShipInfo[i].CrackMaxStatus * XmlSaveLoad.Game_Data.EventReward.MinValue * 0.01f);
					
					if(TempShip.EngineStatus < 0)
						TempShip.EngineStatus = 0;
					
					if(TempShip.GeneratorStatus < 0)
						TempShip.GeneratorStatus = 0;
					
					if(TempShip.CrackStatus < 0)
						TempShip.CrackStatus = 0;
					
					XmlSaveLoad.Game_Data.ShipInfo[i] = TempShip;
				}
				break;
			}
		}
		
		// Replaces the reward, so the next call sees a fresh RewardInfo instead of applying the
		// same reward again.
		XmlSaveLoad.Game_Data.EventReward = new RewardInfo();
	}

	/// <summary>
	/// Shows the research-complete popup with one row for each icon slot whose sprite is not
	/// "Alpha".
	/// </summary>
	private void ResearchCompleteUI()
	{
		int Lenth = 0;

		for(int i = 0; i < 3; i++)
		{
			if(ButtonMng.transform.FindChild("Root UI 99 ResearchComplete/Frame/IconList_" + i.ToString("00") + "/ResearchIcon").GetComponent<UISprite>().spriteName != "Alpha")
			{
				ButtonMng.transform.FindChild("Root UI 99 ResearchComplete/Frame/IconList_" + i.ToString("00")).gameObject.SetActive(true);
				Lenth += 1;
			}
			else
			{
				ButtonMng.transform.FindChild("Root UI 99 ResearchComplete/Frame/IconList_" + i.ToString("00")).gameObject.SetActive(false);
			}
		}

		ButtonMng.transform.FindChild("Root UI 99 ResearchComplete").gameObject.SetActive(true);
		// The description text is taken from the Resource_String_Bridge string table each time the
		// popup opens.
		ButtonMng.transform.FindChild("Root UI 99 ResearchComplete/Frame/BRIDGE_RESEARCH_TEXT_DESCRIPTION").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Bridge", "BRIDGE_RESEARCH_TEXT_DESCRIPTION");
		// The frame height is 25 plus 75 for each visible row, at a fixed width of 380; two
		// visible rows give 25 + 2 × 75 = 175.
		ButtonMng.transform.FindChild("Root UI 99 ResearchComplete/Frame").GetComponent<UISprite>().SetDimensions(380, 25 + Lenth * 75);
	}
}
