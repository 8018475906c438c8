/*
 * Routes the bridge screen's button clicks, switching which UI panel is shown and keeping a small
 * navigation state that every handler shares. CurrentUIName records the active tab and
 * CurrentBackUI records what the back button returns to. Current_UI and Current_Button hold the
 * shown panel and the highlighted tab. CurrentSlotNum and CurrentSkillObj hold the selected ship
 * or unit and skill. Panel contents come from BridgeMng, and saving, text conversion and game data
 * come from XmlSaveLoad. DetailButtonClick sets CurrentSlotNum, which the slot, skill and
 * equipment handlers then read, and BackButtonClick walks back one level per press by reading
 * CurrentBackUI.
 */
using UnityEngine;

public partial class Bridge_ButtonManager : MonoBehaviour 
{
    /// <summary>
    /// Handles the bottom-bar tab buttons. Pressing the tab that is already shown returns at once,
    /// so the panel is not rebuilt, the game is not saved again and the music is not restarted.
    /// </summary>
    private void UIButtonClick(GameObject Button)
    {
        // StationButton is matched against "SpaceStation", not "Station", because that is the name
        // the StationButton case stores.
        if ((Button.name == "BridgeButton" && CurrentUIName == "Bridge") 
          || (Button.name == "FleetButton" && CurrentUIName == "Fleet") 
          || (Button.name == "SoldierButton" && CurrentUIName == "Soldier")
          || (Button.name == "ResearchButton" && CurrentUIName == "Research")
          || (Button.name == "StationButton" && CurrentUIName == "SpaceStation"))
        {
            return;
        }
        else
        {
            // The old tab is set to grey in both the sprite and TweenColor.from, so a later colour
            // tween starts from grey and does not bring back the green highlight.
            Current_Button.GetComponent<UISprite>().color = Color.gray;
            Current_Button.GetComponent<TweenColor>().from = Color.gray;
            Current_Button = Button;
            // These overlays open on top of the info panels and are never stored in Current_UI, so
            // they are closed here one by one for every tab change.
            ShipRepair_UI.SetActive(false);
            ShipUpgrade_UI.SetActive(false);
            UnitCure_UI.SetActive(false);
            UnitTraning_UI.SetActive(false);
            UnitItemSlot_UI.SetActive(false);
            ShipItemSlot_UI.SetActive(false);
            Lounge_UI.SetActive(false);
            ServiceCenter_UI.SetActive(false);
            Store_UI.SetActive(false);

            switch (Button.name)
            {
                case "BridgeButton":
                    if (CurrentUIName != "Bridge")
                    {
                        Current_UI.SetActive(false);
                        // The dark grey here (75/255, about 0.29 per channel) marks the back
                        // button as inactive. BackButtonClick does nothing while CurrentBackUI is
                        // "Bridge".
                        BackButton.GetComponent<UISprite>().color = new Color(75.0f / 255.0f, 75.0f / 255.0f, 75.0f / 255.0f);
                        BackButton.transform.FindChild("BackbuttonArrow").GetComponent<UISprite>().color = Color.gray;
                        Current_UI = WarpBasic_UI;
                        // Both names are set to "Bridge" so that the back button has no earlier
                        // level to return to from this tab.
                        CurrentUIName = CurrentBackUI = "Bridge";
                        Current_UI.SetActive(true);

                        // Progress is saved each time the player moves to a different tab.
                        XmlSaveLoad.XmlScript.GameData_Save();

                        // The clip on the "BGM" child is swapped back to Main only while the
                        // Station clip is playing. This leaves any other clip alone and avoids
                        // restarting Main when it is already playing.
                        if (transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().clip == BridgeMng.Station)
                        {
                            transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().clip = BridgeMng.Main;
                            transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().Play();
                        }
                    }
                    break;
                case "FleetButton":
                    if (CurrentUIName != "Fleet")
                    {
                        Current_UI.SetActive(false);
                        // The teal colour (0, 170, 150)/255, about (0, 0.667, 0.588), marks the
                        // back button as active on every tab except Bridge.
                        BackButton.GetComponent<UISprite>().color = new Color(0.0f / 255.0f, 170.0f / 255.0f, 150.0f / 255.0f);
                        BackButton.transform.FindChild("BackbuttonArrow").GetComponent<UISprite>().color = Color.white;
                        Current_UI = FleetInformation_UI;
                        CurrentUIName = CurrentBackUI = "Fleet";
                        // The list is filled before SetActive(true), so the panel first appears
                        // with its contents already in place.
                        BridgeMng.FleetInfomationSetting();                        
                        Current_UI.SetActive(true);

                        // ConvertCheck_Fleet lives on BridgeMng, so TextUIConvert runs on this
                        // panel only once while that flag stays true. Resetting the flag makes the
                        // next visit convert the text again.
                        if (BridgeMng.ConvertCheck_Fleet == false)
                        {
                            XmlSaveLoad.XmlScript.TextUIConvert(Current_UI);
                            BridgeMng.ConvertCheck_Fleet = true;
                        }

                        XmlSaveLoad.XmlScript.GameData_Save();

                        if (transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().clip == BridgeMng.Station)
                        {
                            transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().clip = BridgeMng.Main;
                            transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().Play();
                        }
                    }
                    break;
                case "SoldierButton":
                    if (CurrentUIName != "Soldier")
                    {
                        Current_UI.SetActive(false);
                        BackButton.GetComponent<UISprite>().color = new Color(0.0f / 255.0f, 170.0f / 255.0f, 150.0f / 255.0f);
                        BackButton.transform.FindChild("BackbuttonArrow").GetComponent<UISprite>().color = Color.white;
                        Current_UI = CompanyInformation_UI;
                        CurrentUIName = CurrentBackUI = "Soldier";
                        // The company list is filled before the panel is shown, in the same way as
                        // the fleet case.
                        BridgeMng.CompanyInfomationSetting();
                        Current_UI.SetActive(true);

                        // ConvertCheck_Company plays the same run-once role for the company panel
                        // that ConvertCheck_Fleet plays for the fleet panel.
                        if (BridgeMng.ConvertCheck_Company == false)
                        {
                            XmlSaveLoad.XmlScript.TextUIConvert(Current_UI);
                            BridgeMng.ConvertCheck_Company = true;
                        }

                        XmlSaveLoad.XmlScript.GameData_Save();

                        if (transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().clip == BridgeMng.Station)
                        {
                            transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().clip = BridgeMng.Main;
                            transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().Play();
                        }
                    }
                    break;
                case "StationButton":
                    if (CurrentUIName != "SpaceStation")
                    {
                        Current_UI.SetActive(false);
                        Lounge_UI.SetActive(false);
                        ServiceCenter_UI.SetActive(false);
                        Store_UI.SetActive(false);
                        BackButton.GetComponent<UISprite>().color = new Color(0.0f / 255.0f, 170.0f / 255.0f, 150.0f / 255.0f);
                        BackButton.transform.FindChild("BackbuttonArrow").GetComponent<UISprite>().color = Color.white;
                        Current_UI = Station_UI;
                        CurrentUIName = CurrentBackUI = "SpaceStation";
                        Current_UI.SetActive(true);

                        XmlSaveLoad.XmlScript.GameData_Save();

                        // The station's service and store screens are reset after the station
                        // panel is shown, so each visit starts from their reset state.
                        SpaceStationServiceReset();
                        SpaceStationStoreReset();

                        // This is the reverse swap of the other tabs: the Main clip is replaced
                        // with Station music only while Main is playing.
                        if (transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().clip == BridgeMng.Main)
                        {
                            transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().clip = BridgeMng.Station;
                            transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().Play();
                        }
                    }                    
                    break;
            }
            // By this point Current_Button already refers to the clicked button (it was reassigned
            // above), so the new tab gets the green highlight.
            Current_Button.GetComponent<UISprite>().color = GreenColor;
            Current_Button.GetComponent<TweenColor>().from = GreenColor;
        }
    }

    /// <summary>
    /// Opens the detail panel for one fleet or company slot. XmlSaveLoad.InfiSettingCheck chooses
    /// between the normal tab flow and the infinity selection screens.
    /// </summary>
    private void DetailButtonClick(GameObject Obj)
    {
        if (XmlSaveLoad.InfiSettingCheck == false)
        {
            // Current_UI is hidden before the branches run. If CurrentUIName is neither "Fleet"
            // nor "Soldier", no panel takes its place.
            Current_UI.SetActive(false);
            if (CurrentUIName == "Fleet")
            {
                // Only CurrentBackUI moves to the detail level. CurrentUIName stays "Fleet", and
                // SlotChangeClick reads it to decide whether the arrows page ships or units.
                CurrentBackUI = "ShipInfo";
                Current_UI = ShipInfomation_UI;
                // The whole parent name is parsed as the slot index, so a parent named "3" selects
                // slot 3. A name that is not a number makes int.Parse throw a FormatException.
                CurrentSlotNum = int.Parse((Obj.transform.parent.name).ToString());
                BridgeMng.ShipInfomationSetting(CurrentSlotNum);
                Current_UI.SetActive(true);
            }
            else if (CurrentUIName == "Soldier")
            {
                CurrentBackUI = "UnitInfo";
                Current_UI = UnitInformation_UI;
                CurrentSlotNum = int.Parse((Obj.transform.parent.name).ToString());
                BridgeMng.UnitInfomationSetting(CurrentSlotNum);
                Current_UI.SetActive(true);
            }
        }
        else
        {
            // In this mode the first character of the clicked object's name decides the path: 'U'
            // opens unit details, and any other character opens ship details.
            if (Obj.name[0] == 'U')
            {
                // Only the first two characters of the parent name are parsed, so a parent named
                // "07…" gives slot 7. A name shorter than two characters makes Substring throw.
                CurrentSlotNum = int.Parse((Obj.transform.parent.name.Substring(0, 2)));
                BridgeMng.UnitInfomationSetting(CurrentSlotNum);  
                // Every child of the selection root is hidden except "BottomLine", so the info
                // panel covers the list while the bottom bar stays visible. Current_UI and
                // CurrentBackUI are not changed here.
                for (int i = 0; i < transform.FindChild("Root UI 80 InfinityUnitSelectUI").childCount; i++)
                {
                    if (transform.FindChild("Root UI 80 InfinityUnitSelectUI").GetChild(i).name != "BottomLine")
                    {
                        transform.FindChild("Root UI 80 InfinityUnitSelectUI").GetChild(i).gameObject.SetActive(false);
                    }
                }
                UnitInformation_UI.SetActive(true);
                // All five equipment slot objects are switched off, so no equipment slot appears
                // on the unit panel in this mode.
                UnitInformation_UI.transform.FindChild("MainWeaponSlot").gameObject.SetActive(false);
                UnitInformation_UI.transform.FindChild("SubWeaponSlot").gameObject.SetActive(false);
                UnitInformation_UI.transform.FindChild("ArmorSlot").gameObject.SetActive(false);
                UnitInformation_UI.transform.FindChild("AccessorySlot").gameObject.SetActive(false);
                UnitInformation_UI.transform.FindChild("SupplySlot").gameObject.SetActive(false);
                // Unlike the tab panels, which use a run-once flag, this panel's text is converted
                // on every open.
                XmlSaveLoad.XmlScript.TextUIConvert(UnitInformation_UI);
            }
            else
            {
                CurrentSlotNum = int.Parse((Obj.transform.parent.name.Substring(0, 2)));
                BridgeMng.ShipInfomationSetting(CurrentSlotNum);
                for (int i = 0; i < transform.FindChild("Root UI 80 InfinityShipSelectUI").childCount; i++)
                {
                    if (transform.FindChild("Root UI 80 InfinityShipSelectUI").GetChild(i).name != "BottomLine")
                    {
                        transform.FindChild("Root UI 80 InfinityShipSelectUI").GetChild(i).gameObject.SetActive(false);
                    }
                }
                ShipInfomation_UI.SetActive(true);
                ShipInfomation_UI.transform.FindChild("EquipSlot_01").gameObject.SetActive(false);
                ShipInfomation_UI.transform.FindChild("EquipSlot_02").gameObject.SetActive(false);
                ShipInfomation_UI.transform.FindChild("EquipSlot_03").gameObject.SetActive(false);
                ShipInfomation_UI.transform.FindChild("EquipSlot_04").gameObject.SetActive(false);
                ShipInfomation_UI.transform.FindChild("EquipSlot_05").gameObject.SetActive(false);
                XmlSaveLoad.XmlScript.TextUIConvert(ShipInfomation_UI);
            }
        }
    }

    /// <summary>
    /// Pages the open info panel to the previous or next slot. CurrentSlotNum changes only when the
    /// BridgeMng setting call returns true, so BridgeMng enforces the upper bound. For example,
    /// from slot 4, SlotRight asks for 5 and stays at 4 if that call returns false.
    /// </summary>
    private void SlotChangeClick(GameObject Obj)
    {
        switch (Obj.name)
        {
            case "SlotLeft":
                if (XmlSaveLoad.InfinityModeCheck == false)
                {
                    // The left arrow never asks for index -1, because at slot 0 it does nothing.
                    if (CurrentSlotNum != 0)
                    {
                        if (CurrentUIName == "Fleet")
                        {
                            if (BridgeMng.ShipInfomationSetting(CurrentSlotNum - 1))
                            {
                                CurrentSlotNum -= 1;
                            }
                            // The selected skill belonged to the previous ship, so its highlight
                            // is greyed and the skill name and description labels are emptied.
                            // This runs even when the move failed. CurrentSkillObj keeps its
                            // reference.
                            if (CurrentSkillObj != null)
                            {
                                CurrentSkillObj.color = Color.gray;
                                UILabel SkillName_label = ShipInfomation_UI.transform.FindChild("ShipInfoFrame/SkillButton/Skill/DescriptionFrame/DSkillNameLabel").GetComponent<UILabel>();
                                string Content = string.Empty;
                                ShipInfomation_UI.transform.FindChild("ShipInfoFrame/SkillButton/Skill/DescriptionFrame/DSkillDescriptionLabel").GetComponent<UILabel>().text = Content;
                                SkillName_label.text = Content;
                            }
                        }
                        // This is a separate if rather than else-if, but only one branch can match
                        // because CurrentUIName holds a single value.
                        if (CurrentUIName == "Soldier")
                        {
                            if (BridgeMng.UnitInfomationSetting(CurrentSlotNum - 1))
                            {
                                CurrentSlotNum -= 1;
                            }
                        }
                    }
                }
                else
                {
                    if (CurrentSlotNum != 0)
                    {
                        // In infinity mode the panel the arrow belongs to decides the target: a
                        // child of UnitInformation_UI pages units, and any other parent pages
                        // ships.
                        if (Obj.transform.parent == UnitInformation_UI.transform)
                        {
                            if (BridgeMng.UnitInfomationSetting(CurrentSlotNum - 1))
                            {
                                CurrentSlotNum -= 1;
                            }
                        }
                        else
                        {
                            if (BridgeMng.ShipInfomationSetting(CurrentSlotNum - 1))
                            {
                                CurrentSlotNum -= 1;
                            }
                            if (CurrentSkillObj != null)
                            {
                                CurrentSkillObj.color = Color.gray;
                                UILabel SkillName_label = ShipInfomation_UI.transform.FindChild("ShipInfoFrame/SkillButton/Skill/DescriptionFrame/DSkillNameLabel").GetComponent<UILabel>();
                                string Content = string.Empty;
                                ShipInfomation_UI.transform.FindChild("ShipInfoFrame/SkillButton/Skill/DescriptionFrame/DSkillDescriptionLabel").GetComponent<UILabel>().text = Content;
                                SkillName_label.text = Content;
                            }
                        }
                    }
                }
                break;
            case "SlotRight":
                // The right arrow has no lower-bound guard, since moving up can only be refused by
                // the setting call's return value.
                if (XmlSaveLoad.InfinityModeCheck == false)
                {
                    if (CurrentUIName == "Fleet")
                    {
                        if (BridgeMng.ShipInfomationSetting(CurrentSlotNum + 1))
                        {
                            CurrentSlotNum += 1;
                        }
                        if (CurrentSkillObj != null)
                        {
                            CurrentSkillObj.color = Color.gray;
                            UILabel SkillName_label = ShipInfomation_UI.transform.FindChild("ShipInfoFrame/SkillButton/Skill/DescriptionFrame/DSkillNameLabel").GetComponent<UILabel>();
                            string Content = string.Empty;
                            ShipInfomation_UI.transform.FindChild("ShipInfoFrame/SkillButton/Skill/DescriptionFrame/DSkillDescriptionLabel").GetComponent<UILabel>().text = Content;
                            SkillName_label.text = Content;
                        }
                    }
                    if (CurrentUIName == "Soldier")
                    {
                        if (BridgeMng.UnitInfomationSetting(CurrentSlotNum + 1))
                        {
                            CurrentSlotNum += 1;
                        }
                    }
                }
                else
                {
                    if (Obj.transform.parent == UnitInformation_UI.transform)
                    {
                        if (BridgeMng.UnitInfomationSetting(CurrentSlotNum + 1))
                        {
                            CurrentSlotNum += 1;
                        }
                    }
                    else
                    {
                        if (BridgeMng.ShipInfomationSetting(CurrentSlotNum + 1))
                        {
                            CurrentSlotNum += 1;
                        }
                        if (CurrentSkillObj != null)
                        {
                            CurrentSkillObj.color = Color.gray;
                            UILabel SkillName_label = ShipInfomation_UI.transform.FindChild("ShipInfoFrame/SkillButton/Skill/DescriptionFrame/DSkillNameLabel").GetComponent<UILabel>();
                            string Content = string.Empty;
                            ShipInfomation_UI.transform.FindChild("ShipInfoFrame/SkillButton/Skill/DescriptionFrame/DSkillDescriptionLabel").GetComponent<UILabel>().text = Content;
                            SkillName_label.text = Content;
                        }
                    }
                }
                
                break;
        }
    }

    /// <summary>
    /// Moves the green skill highlight to the clicked sprite and shows that skill's text. The
    /// previous selection, if there is one, is greyed first, and both the sprite colour and
    /// TweenColor.from are updated so the tweens match.
    /// </summary>
    private void ShipSkillClick(GameObject Obj)
    {
        if (CurrentSkillObj != null)
        {
            CurrentSkillObj.color = Color.gray;
            CurrentSkillObj.GetComponent<TweenColor>().from = Color.gray;
            CurrentSkillObj = Obj.GetComponent<UISprite>();
            CurrentSkillObj.color = GreenColor;
            CurrentSkillObj.GetComponent<TweenColor>().from = GreenColor;
        }
        else
        {
            CurrentSkillObj = Obj.GetComponent<UISprite>();
            CurrentSkillObj.color = GreenColor;
            CurrentSkillObj.GetComponent<TweenColor>().from = GreenColor;
        }
        // The skill number is the single digit at name index 1. A name whose second character is
        // '2' gives skill 2, which becomes array index 1 after the subtraction below. A non-digit
        // there makes int.Parse throw.
        int SkillNum = int.Parse((Obj.name[1]).ToString());

        SkillDescription(CurrentSlotNum, SkillNum - 1);
    }

    /// <summary>
    /// Fills the skill name and description labels for one ship and skill index, but only when that
    /// skill has a SkillIndex. For "Kor" the name comes from SkillName, and for "Eng" it comes from
    /// SkillName_Eng. The description is built by ShipSkillDescriptionConvert in both cases. Any
    /// other GameLanguage value leaves the labels unchanged.
    /// </summary>
    public void SkillDescription(int ShipNum, int SkillNum)
    {
        if (XmlSaveLoad.Game_Data.ShipInfo[ShipNum].ShipSkill[SkillNum].SkillIndex != null)
        {
            if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
            {
                ShipInfomation_UI.transform.FindChild("ShipInfoFrame/SkillButton/Skill/DescriptionFrame/DSkillNameLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.ShipInfo[ShipNum].ShipSkill[SkillNum].SkillName;
                ShipInfomation_UI.transform.FindChild("ShipInfoFrame/SkillButton/Skill/DescriptionFrame/DSkillDescriptionLabel").GetComponent<UILabel>().text = ShipSkillDescriptionConvert(XmlSaveLoad.Game_Data.ShipInfo[ShipNum].ShipSkill[SkillNum]);
            }
            else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
            {
                ShipInfomation_UI.transform.FindChild("ShipInfoFrame/SkillButton/Skill/DescriptionFrame/DSkillNameLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.ShipInfo[ShipNum].ShipSkill[SkillNum].SkillName_Eng;
                ShipInfomation_UI.transform.FindChild("ShipInfoFrame/SkillButton/Skill/DescriptionFrame/DSkillDescriptionLabel").GetComponent<UILabel>().text = ShipSkillDescriptionConvert(XmlSaveLoad.Game_Data.ShipInfo[ShipNum].ShipSkill[SkillNum]);
            }
        }
    }

    /// <summary>
    /// Toggles the ship info panel between its stat and skill tabs. The chosen tab turns amber,
    /// (255, 191, 0)/255 or about (1, 0.749, 0), and the other tab turns grey.
    /// </summary>
    private void ShipInfobuttonClick(GameObject Obj)
    {
        if (Obj.name == "StatButton")
        {
            // Leaving the skill tab hides its subpanel, greys any selected skill and empties both
            // labels, so the old text is gone when the skill tab opens again.
            ShipInfomation_UI.transform.FindChild("ShipInfoFrame/SkillButton/Skill").gameObject.SetActive(false);
            if (CurrentSkillObj != null)
            {
                CurrentSkillObj.color = Color.gray;
            }
            ShipInfomation_UI.transform.FindChild("ShipInfoFrame/SkillButton").GetComponent<UISprite>().color = Color.gray;
            UILabel SkillName_label = ShipInfomation_UI.transform.FindChild("ShipInfoFrame/SkillButton/Skill/DescriptionFrame/DSkillNameLabel").GetComponent<UILabel>();
            string Content = string.Empty;
            ShipInfomation_UI.transform.FindChild("ShipInfoFrame/SkillButton/Skill/DescriptionFrame/DSkillDescriptionLabel").GetComponent<UILabel>().text = Content;
            SkillName_label.text = Content;
            Obj.transform.FindChild("StatFrame").gameObject.SetActive(true);
            Obj.GetComponent<UISprite>().color = new Color(255.0f/255.0f,191.0f/255.0f,0.0f/255.0f);
        }
        else if(Obj.name == "SkillButton")
        {
            ShipInfomation_UI.transform.FindChild("ShipInfoFrame/StatButton/StatFrame").gameObject.SetActive(false);
            ShipInfomation_UI.transform.FindChild("ShipInfoFrame/StatButton").GetComponent<UISprite>().color = Color.gray;
            // Opening the skill tab does not restore a description. The labels stay empty until a
            // skill is clicked.
            Obj.transform.FindChild("Skill").gameObject.SetActive(true);
            Obj.GetComponent<UISprite>().color = new Color(255.0f / 255.0f, 191.0f / 255.0f, 0.0f / 255.0f);
        }
    }

    /// <summary>
    /// Goes back one level according to CurrentBackUI. Each case sets the value for the level it
    /// returns to. Ship item, repair and upgrade return to ShipInfo, then Fleet, then Bridge. Unit
    /// item, cure and training return to UnitInfo, then Soldier, then Bridge. Lounge, Service and
    /// Store return to SpaceStation, then Bridge.
    /// </summary>
    private void BackButtonClick(GameObject Button)
    {
        switch (CurrentBackUI)
        {
            case "Bridge":
                break;

            case "Fleet"://Fleet
                Current_Button.GetComponent<UISprite>().color = Color.gray;
                // The highlight is moved to the Bridge tab, which is found at the path
                // "BottomLine/BridgeButton" under BridgeBasic_UI, because going back from a tab
                // lands on the bridge view.
                Current_Button = BridgeBasic_UI.transform.FindChild("BottomLine/BridgeButton").gameObject;
                Current_Button.GetComponent<UISprite>().color = GreenColor;
                Current_Button.GetComponent<TweenColor>().from = GreenColor;
                Current_UI = WarpBasic_UI;
                BackButton.GetComponent<UISprite>().color = new Color(75.0f / 255.0f, 75.0f / 255.0f, 75.0f / 255.0f);
                BackButton.transform.FindChild("BackbuttonArrow").GetComponent<UISprite>().color = Color.gray;
                FleetInformation_UI.SetActive(false);
                WarpBasic_UI.SetActive(true);
                CurrentUIName = "Bridge";
                break;
            case "Soldier":
                Current_Button.GetComponent<UISprite>().color = Color.gray;
                Current_Button = BridgeBasic_UI.transform.FindChild("BottomLine/BridgeButton").gameObject;
                Current_Button.GetComponent<UISprite>().color = GreenColor;
                Current_Button.GetComponent<TweenColor>().from = GreenColor;
                Current_UI = WarpBasic_UI;
                BackButton.GetComponent<UISprite>().color = new Color(75.0f / 255.0f, 75.0f / 255.0f, 75.0f / 255.0f);
                BackButton.transform.FindChild("BackbuttonArrow").GetComponent<UISprite>().color = Color.gray;
                CompanyInformation_UI.SetActive(false);
                WarpBasic_UI.SetActive(true);
                CurrentUIName = "Bridge";
                break;
            case "ShipInfo":
                CurrentBackUI = "Fleet";
                Current_UI.SetActive(false);
                // The skill labels are emptied before the fleet list is refilled, so a later ship
                // info visit does not show stale skill text.
                UILabel SkillName_label = ShipInfomation_UI.transform.FindChild("ShipInfoFrame/SkillButton/Skill/DescriptionFrame/DSkillNameLabel").GetComponent<UILabel>();
                string Content = string.Empty;
                ShipInfomation_UI.transform.FindChild("ShipInfoFrame/SkillButton/Skill/DescriptionFrame/DSkillDescriptionLabel").GetComponent<UILabel>().text = Content;
                SkillName_label.text = Content;
                if (CurrentSkillObj != null)
                {
                    CurrentSkillObj.color = Color.gray;
                }
                Current_UI = FleetInformation_UI;
                // The list is refilled before it is shown, so it reflects anything changed while
                // the ship detail panel was open.
                BridgeMng.FleetInfomationSetting();
                Current_UI.SetActive(true);
                break;
            case "UnitInfo":
                CurrentBackUI = "Soldier";
                Current_UI.SetActive(false);
                Current_UI = CompanyInformation_UI;
                BridgeMng.CompanyInfomationSetting();
                Current_UI.SetActive(true);
                break;
            case "ShipItemSlot":
                CurrentBackUI = "ShipInfo";
                // Setting CurrentSelectEquipSlotNum to -1 clears the chosen equipment slot. The
                // ship panel is then refilled to show the new equipment. Current_UI still points
                // at the info panel, because the overlay was never stored there.
                BridgeMng.CurrentSelectEquipSlotNum = -1;
                BridgeMng.ShipInfomationSetting(CurrentSlotNum);
                ShipItemSlot_UI.SetActive(false);
                break;
            case "UnitItemSlot":
                CurrentBackUI = "UnitInfo";
                BridgeMng.CurrentSelectEquipSlotNum = -1;
                BridgeMng.UnitInfomationSetting(CurrentSlotNum);
                UnitItemSlot_UI.SetActive(false);
                break;
            // Repair and upgrade close their overlay and refresh the ship panel without touching
            // CurrentSelectEquipSlotNum.
            case "ShipRepair":
                CurrentBackUI = "ShipInfo";
                BridgeMng.ShipInfomationSetting(CurrentSlotNum);
                ShipRepair_UI.SetActive(false);
                break;
            case "ShipUpgrade":
                CurrentBackUI = "ShipInfo";
                BridgeMng.ShipInfomationSetting(CurrentSlotNum);
                ShipUpgrade_UI.SetActive(false);
                break;
            // Cure and training do the same for the unit panel.
            case "UnitCure":
                CurrentBackUI = "UnitInfo";
                BridgeMng.UnitInfomationSetting(CurrentSlotNum);
                UnitCure_UI.SetActive(false);
                break;
            case "UnitTraning":
                CurrentBackUI = "UnitInfo";
                BridgeMng.UnitInfomationSetting(CurrentSlotNum);
                UnitTraning_UI.SetActive(false);
                break;
            case "SpaceStation":
                // Going back from the station does the full tab switch in reverse: it dims the
                // back button, shows the bridge view, saves, swaps Station music back to Main, and
                // moves the green highlight (sprite and TweenColor.from) to the Bridge tab.
                this.CurrentUIName = this.CurrentBackUI = "Bridge";
                Current_UI.SetActive(false);
                BackButton.GetComponent<UISprite>().color = new Color(75.0f / 255.0f, 75.0f / 255.0f, 75.0f / 255.0f);
                BackButton.transform.FindChild("BackbuttonArrow").GetComponent<UISprite>().color = Color.gray;
                Current_UI = WarpBasic_UI;
                this.CurrentUIName = this.CurrentBackUI = "Bridge"; 
                Current_UI.SetActive(true);

                XmlSaveLoad.XmlScript.GameData_Save();

                if (transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().clip == BridgeMng.Station)
                {
                    transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().clip = BridgeMng.Main;
                    transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().Play();
                }

                Current_Button.GetComponent<UISprite>().color = Color.gray;
                Current_Button.GetComponent<TweenColor>().from = Color.gray;
                Current_Button = BridgeBasic_UI.transform.FindChild("BottomLine/BridgeButton").gameObject;
                Current_Button.GetComponent<UISprite>().color = GreenColor;
                Current_Button.GetComponent<TweenColor>().from = GreenColor;                
                break;
            case "Lounge":
                // Leaving the lounge calls SpaceStationStoreReset and turns the last pressed
                // station button black. Station_UI is switched back on underneath.
                SpaceStationStoreReset();
                if (Current_StationButton != null)
                {
                    Current_StationButton.GetComponent<UISprite>().color = Color.black;
                }
                CurrentBackUI = "SpaceStation";
                Lounge_UI.SetActive(false);
                Station_UI.SetActive(true);
                break;
            case "Service":
                SpaceStationServiceReset();
                CurrentBackUI = "SpaceStation";
                ServiceCenter_UI.SetActive(false);
                Station_UI.SetActive(true);
                break;
            case "Store":
                // Leaving the store resets it and greys the selected store slot, if there is one,
                // before showing the station panel again.
                SpaceStationStoreReset();
                if (StoreSlot != null)
                {
                    StoreSlot.GetComponent<UISprite>().color = Color.gray;
                }
                CurrentBackUI = "SpaceStation";
                Store_UI.SetActive(false);
                Station_UI.SetActive(true);
                break;
        }
    }

    

    /// <summary>
    /// Takes the item out of the selected unit's selected equipment slot and returns it to the
    /// shared inventory.
    /// </summary>
    private void ItemRevertButtonClick()
    {
        // When character 5 of the unit's UnitIndex is '2', only slot 3 can be emptied, and every
        // other slot returns here without a change.
        if (XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitIndex[5] == '2' && BridgeMng.CurrentSelectEquipSlotNum != 3)
        {
            return;
        }
        else
        {
            int InvenNum = BridgeMng.CurrentSelectEquipSlotNum;
            // Slot 0 and empty slots (a null EquipIndex) are never emptied.
            if (InvenNum == 0 || XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitEquip[InvenNum].EquipIndex == null)
            {
                return;
            }
            // The order matters. The item is added to Inventory and passed to ItemRevert while the
            // slot still holds it, and only afterwards is the slot replaced with a new Equip.
            XmlSaveLoad.Game_Data.Inventory.Add(XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitEquip[InvenNum]);
            ItemRevert(CurrentSlotNum, XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitEquip[InvenNum]);
            XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitEquip[InvenNum] = new Equip();

            // The slot index chooses which UnitItemSlot_UI child's inventory list is rebuilt: 1 is
            // MainWeaponSlot, 2 is AccessorySlot, 3 is ArmorSlot and 4 is SupplySlot.
            if (InvenNum == 0)
            {
                BridgeMng.UnitInventorySetting(UnitItemSlot_UI.transform.FindChild("SubWeaponSlot").gameObject);
            }
            else if (InvenNum == 1)
            {
                BridgeMng.UnitInventorySetting(UnitItemSlot_UI.transform.FindChild("MainWeaponSlot").gameObject);
            }
            else if (InvenNum == 2)
            {
                BridgeMng.UnitInventorySetting(UnitItemSlot_UI.transform.FindChild("AccessorySlot").gameObject);
            }
            else if (InvenNum == 3)
            {
                BridgeMng.UnitInventorySetting(UnitItemSlot_UI.transform.FindChild("ArmorSlot").gameObject);
            }
            else if (InvenNum == 4)
            {
                BridgeMng.UnitInventorySetting(UnitItemSlot_UI.transform.FindChild("SupplySlot").gameObject);
            }
        }
    }

    /// <summary>
    /// Does the same as ItemRevertButtonClick for a ship's equipment, with no slot restriction. A
    /// slot whose Index is null returns without a change.
    /// </summary>
    private void ShipItemRevertButtonClick()
    {
        int InvenNum = BridgeMng.CurrentSelectEquipSlotNum;
        if (XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].ShipEquip[InvenNum].Index == null)
        {
            return;
        }
        // The item goes into ShipItemInventory and BridgeMng.ShipItemRelease runs before the slot
        // is replaced with a new ShipItemStatus.
        XmlSaveLoad.Game_Data.ShipItemInventory.Add(XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].ShipEquip[InvenNum]);
        BridgeMng.ShipItemRelease(CurrentSlotNum, InvenNum);
        XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].ShipEquip[InvenNum] = new ShipItemStatus();

        // The equipment slot index maps to a child one higher in the name: index 0 rebuilds
        // EquipSlot_01, and index 2 rebuilds EquipSlot_03.
        if (InvenNum == 0)
        {
            BridgeMng.ShipInventorySetting(ShipItemSlot_UI.transform.FindChild("EquipSlot_01").gameObject);
        }
        else if (InvenNum == 1)
        {
            BridgeMng.ShipInventorySetting(ShipItemSlot_UI.transform.FindChild("EquipSlot_02").gameObject);
        }
        else if (InvenNum == 2)
        {
            BridgeMng.ShipInventorySetting(ShipItemSlot_UI.transform.FindChild("EquipSlot_03").gameObject);
        }
        else if (InvenNum == 3)
        {
            BridgeMng.ShipInventorySetting(ShipItemSlot_UI.transform.FindChild("EquipSlot_04").gameObject);
        }
        else if (InvenNum == 4)
        {
            BridgeMng.ShipInventorySetting(ShipItemSlot_UI.transform.FindChild("EquipSlot_05").gameObject);
        }
    }

    /// <summary>
    /// Closes an equipment overlay in the same way as BackButtonClick's item-slot cases. A parent
    /// named "Root UI 99 UnitItemUI" selects the unit side, and any other parent selects the ship
    /// side. Either way the equipment selection is cleared and CurrentBackUI returns to the info
    /// level.
    /// </summary>
    private void ItemEnd(GameObject Obj)
    {
        if (Obj.transform.parent.name == "Root UI 99 UnitItemUI")
        {
            CurrentBackUI = "UnitInfo";
            BridgeMng.CurrentSelectEquipSlotNum = -1;
            BridgeMng.UnitInfomationSetting(CurrentSlotNum);
            UnitItemSlot_UI.SetActive(false);
        }
        else
        {
            CurrentBackUI = "ShipInfo";
            BridgeMng.CurrentSelectEquipSlotNum = -1;
            BridgeMng.ShipInfomationSetting(CurrentSlotNum);
            ShipItemSlot_UI.SetActive(false);
        }
    }
}
