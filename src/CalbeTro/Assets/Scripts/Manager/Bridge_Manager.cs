/*
 * Fills the bridge screens from the saved game data in XmlSaveLoad: it switches the store between
 * its shop and inventory lists, builds the fleet and company slot lists, and fills the detail view
 * for one ship. The fleet and company lists reuse the existing children of "Scroll View/Grid" as a
 * pool, create more from a prefab when the data has more entries, and hide the leftovers. The ship
 * detail view keeps one 3D model visible through CurrentInfoUIObj and stores the chosen slot in
 * SelectUIUnitNum. StoreSwap expects CurrentStoreButton to be assigned before its first call.
 */
using UnityEngine;


public partial class Bridge_Manager : MonoBehaviour {
    /// <summary>
    /// Switches the store panel on the first character of the pressed button's name. "S" shows the
    /// store scroll view and bar and hides the inventory pair. Any other first character does the
    /// reverse.
    /// </summary>
    private void StoreSwap(GameObject Obj)
    {
        if(Obj.name[0].ToString() == "S")
        {
            ButtonMng.Store_UI.transform.FindChild("ProductFrame/StoreScroll View").gameObject.SetActive(true);
            ButtonMng.Store_UI.transform.FindChild("ProductFrame/StoreScrollBar").gameObject.SetActive(true);
            ButtonMng.Store_UI.transform.FindChild("ProductFrame/InvenScroll View").gameObject.SetActive(false);
            ButtonMng.Store_UI.transform.FindChild("ProductFrame/InvenScrollBar").gameObject.SetActive(false);
            // The button label is cleared in both branches, so text left over from the previous
            // tab never stays after a swap.
            ButtonMng.Store_UI.transform.FindChild("ProductFrame/Button/Label").GetComponent<UILabel>().text = "";
        }
        else
        {
            ButtonMng.Store_UI.transform.FindChild("ProductFrame/StoreScroll View").gameObject.SetActive(false);
            ButtonMng.Store_UI.transform.FindChild("ProductFrame/StoreScrollBar").gameObject.SetActive(false);
            ButtonMng.Store_UI.transform.FindChild("ProductFrame/InvenScroll View").gameObject.SetActive(true);
            ButtonMng.Store_UI.transform.FindChild("ProductFrame/InvenScrollBar").gameObject.SetActive(true);
            ButtonMng.Store_UI.transform.FindChild("ProductFrame/Button/Label").GetComponent<UILabel>().text = "";
        }

        // The previously selected button goes back to gray before the reference moves, so only one
        // tab is highlighted. The new one gets RGB (1, 192/255 ≈ 0.753, 0).
        CurrentStoreButton.GetComponent<UISprite>().color = Color.gray;
        CurrentStoreButton = Obj;
        CurrentStoreButton.GetComponent<UISprite>().color = new Color(255.0f/255.0f, 192.0f/255.0f, 0.0f/255.0f);
    }

    //Fleet Infomation
    public void FleetInfomationSetting()
    {
        // The slot counter shows the number of ships, not the number of slot objects, which can be
        // higher because hidden pooled slots are kept.
        ButtonMng.FleetInformation_UI.transform.FindChild("DSlotNumber").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.ShipInfo.Count.ToString();
        GameObject ShipSlot = Resources.Load("Prefab/Bridge/UIModel/ShipSlot") as GameObject;
        // i is declared outside the loop so the second loop below can continue from the first
        // unused pooled slot.
        int i = 0;
        for ( ; i < XmlSaveLoad.Game_Data.ShipInfo.Count; i++)
        {
            GameObject SlotObj = null;
            // Existing grid children are reused by position. A new slot is instantiated only when
            // the ship count exceeds the pool size.
            if (i < ButtonMng.FleetInformation_UI.transform.FindChild("Scroll View/Grid").childCount)
            {
                SlotObj = ButtonMng.FleetInformation_UI.transform.FindChild("Scroll View/Grid").GetChild (i).gameObject;
                SlotObj.SetActive(true);
            }
            else
            {
                SlotObj = Instantiate(ShipSlot, Vector3.zero, Quaternion.identity) as GameObject;
                SlotObj.transform.parent = ButtonMng.FleetInformation_UI.transform.FindChild ("Scroll View/Grid");
                SlotObj.transform.localScale = Vector3.one;
                // Slots are spaced 454 units apart on x, starting at -527. For example, i=0 gives
                // -527, i=1 gives -73 and i=2 gives 381.
                SlotObj.transform.localPosition = new Vector3(-527 + 454 * i, 26.0f, 0.0f);
            }
            
            // Renaming the slot to its index keeps the names consistent whether the slot was
            // reused or newly created.
            SlotObj.name = i.ToString();
            // Outside infinity mode only the first slot, index 0, has its HeroFrame switched on.
            if(XmlSaveLoad.InfinityModeCheck == false && i == 0)
            {
                SlotObj.transform.FindChild("HeroFrame").gameObject.SetActive(true);
            }
            
            // Children whose name starts with '1' are destroyed. Unity's Destroy takes effect at
            // the end of the frame, so childCount and GetChild(j) stay stable while this loop
            // runs.
            for (int j=0; j<SlotObj.transform.childCount; j++)
            {
                if(SlotObj.transform.GetChild(j).name[0] == '1')
                {
                    Destroy(SlotObj.transform.GetChild(j).gameObject);
                }
            }

            GameObject Ship = null;
            if (ButtonMng.FleetInformation_UI.transform.FindChild(XmlSaveLoad.Game_Data.ShipInfo[i].ShipIndex) != null)
            {
                Ship = ButtonMng.FleetInformation_UI.transform.FindChild("Scroll View/Grid/" + i.ToString("00") + "_ShipSlot/" + XmlSaveLoad.Game_Data.ShipInfo[i].ShipIndex).gameObject;
            }
            if(Ship == null)
            {
                // A new model is loaded by ShipIndex from the Bridge Model resources. It is named
                // after that index and placed 320 units above the slot's origin.
                Ship = Instantiate(Resources.Load("Prefab/Bridge/Bridge Model/" + XmlSaveLoad.Game_Data.ShipInfo[i].ShipIndex), Vector3.zero, Quaternion.identity) as GameObject;
                Ship.name = XmlSaveLoad.Game_Data.ShipInfo[i].ShipIndex.ToString();
                Ship.transform.parent = SlotObj.transform;
                Ship.transform.localPosition = new Vector3(0.0f, 320.0f, 0.0f);
            }
            
            // Only "Kor" and "Eng" are handled. With any other language value the name label keeps
            // whatever text it had. The label gets a two-digit number, so ship i=0 reads "01. "
            // followed by its name.
            if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
            {
                SlotObj.transform.FindChild("Name/DLabel").GetComponent<UILabel>().text = (i+1).ToString("00") + ". " + XmlSaveLoad.Game_Data.ShipInfo[i].ShipName;
            }
            else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
            {
                SlotObj.transform.FindChild("Name/DLabel").GetComponent<UILabel>().text = (i+1).ToString("00") + ". " + XmlSaveLoad.Game_Data.ShipInfo[i].ShipName_Eng;
            }
            SlotObj.transform.FindChild("HPFrame/DHealthLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.ShipInfo[i].ShipCurrentHealth + " / " + XmlSaveLoad.Game_Data.ShipInfo[i].ShipMaxHealth;
            // Each gauge's fillAmount is the status divided by its maximum as floats. For example,
            // a generator at 30 of 60 fills 0.5 of the sprite.
            SlotObj.transform.FindChild("HPFrame/Generator").GetComponent<UISprite>().fillAmount = ((float)XmlSaveLoad.Game_Data.ShipInfo[i].GeneratorStatus) / ((float)XmlSaveLoad.Game_Data.ShipInfo[i].GeneratorMaxStatus);
            SlotObj.transform.FindChild("HPFrame/Engine").GetComponent<UISprite>().fillAmount = ((float)XmlSaveLoad.Game_Data.ShipInfo[i].EngineStatus) / ((float)XmlSaveLoad.Game_Data.ShipInfo[i].EngineMaxStatus);
            SlotObj.transform.FindChild("HPFrame/Crack").GetComponent<UISprite>().fillAmount = ((float)XmlSaveLoad.Game_Data.ShipInfo[i].CrackStatus) / ((float)XmlSaveLoad.Game_Data.ShipInfo[i].CrackMaxStatus);
            SlotObj.SetActive(true);
        }
        // Pooled slots beyond the ship count are hidden rather than destroyed, so a later call
        // with more ships can reuse them.
        for (; i < ButtonMng.FleetInformation_UI.transform.FindChild("Scroll View/Grid").childCount; i++)
        {
            ButtonMng.FleetInformation_UI.transform.FindChild("Scroll View/Grid").GetChild(i).gameObject.SetActive(false);
        }

        // With 0 to 2 ships the scroll view is disabled. With 3 or more it can be dragged.
        if(XmlSaveLoad.Game_Data.ShipInfo.Count < 3)
        {
            ButtonMng.FleetInformation_UI.transform.FindChild("Scroll View").GetComponent<UIScrollView>().enabled = false;
        }
        else
        {
            ButtonMng.FleetInformation_UI.transform.FindChild("Scroll View").GetComponent<UIScrollView>().enabled = true;
        }
    }

    // Component Method1 - Ship Information Setting
    public bool ShipInfomationSetting(int SlotNum)
    {
        // An out-of-range slot returns false and leaves the panel untouched, so callers can use
        // the result to stop paging past the last ship.
        if(SlotNum < XmlSaveLoad.Game_Data.ShipInfo.Count)
        {
            // ConvertCheck_Shipinfo makes TextUIConvert run once per lifetime of this flag. The
            // panel is activated before that first conversion.
            if(ConvertCheck_Shipinfo == false)
            {
                ButtonMng.ShipInfomation_UI.SetActive(true);
                XmlSaveLoad.XmlScript.TextUIConvert(ButtonMng.ShipInfomation_UI);
                ConvertCheck_Shipinfo = true;
            }

            GameObject Ship = null;
            // The selected slot is recorded before anything else so other handlers can act on the
            // ship shown here.
            SelectUIUnitNum = SlotNum;
            //+ Ship Mesh Setting
            if (ButtonMng.ShipInfomation_UI.transform.FindChild(XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipIndex.ToString()) != null)
            {
                Ship = ButtonMng.ShipInfomation_UI.transform.FindChild(XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipIndex.ToString()).gameObject;
            }

            // Mission으로 확인 할 때만 쓰는코드
            if(XmlSaveLoad.InfiSettingCheck == true)
            {
                ButtonMng.ShipInfomation_UI.transform.FindChild("Backbutton").gameObject.SetActive(true);
            }
            else
            {
                ButtonMng.ShipInfomation_UI.transform.FindChild("Backbutton").gameObject.SetActive(false);
            }
            
            // Normal Mode로 확인 할 때만 
            if(XmlSaveLoad.InfiSettingCheck == false)
            {
                // In normal mode the fire button appears for every ship except slot 0. For
                // example, SlotNum 0 hides it and SlotNum 2 shows it. When InfiSettingCheck is
                // true the button is left as it was.
                if (SlotNum >= 1) ButtonMng.ShipInfomation_UI.transform.FindChild("FireButton").gameObject.SetActive(true);
                else ButtonMng.ShipInfomation_UI.transform.FindChild("FireButton").gameObject.SetActive(false);
            }

            // A model is created only when no direct child of the panel carries this ShipIndex
            // name. Because the new model is parented directly to the panel under that name, later
            // visits to the same ship find and reuse it.
            if (Ship == null)
            {
                Ship = Instantiate(Resources.Load("Prefab/Bridge/Bridge Model/" + XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipIndex), Vector3.zero, Quaternion.identity) as GameObject;
                Ship.name = XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipIndex.ToString();

                Ship.transform.parent = ButtonMng.ShipInfomation_UI.transform;
                Ship.transform.localPosition = new Vector3(0.0f, 70.0f, 400.0f);
                Ship.transform.localScale = new Vector3(1000.0f, 1000.0f, 1000.0f);

            }
            // Hiding the previous model before switching CurrentInfoUIObj keeps exactly one ship
            // model visible, even when several have been created over time.
            if (CurrentInfoUIObj != null)
            {
                CurrentInfoUIObj.SetActive(false);
            }

            CurrentInfoUIObj = Ship;
            CurrentInfoUIObj.SetActive(true);

            //UI Text Setting
            if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
            {
                ButtonMng.ShipInfomation_UI.transform.FindChild("DShipNameLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipName;
                ButtonMng.ShipInfomation_UI.transform.FindChild("DShipDescriptionLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipDescription;
            }
            else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
            {
                ButtonMng.ShipInfomation_UI.transform.FindChild("DShipNameLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipName_Eng;
                ButtonMng.ShipInfomation_UI.transform.FindChild("DShipDescriptionLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipDescription_Eng;
            }
            ButtonMng.ShipInfomation_UI.transform.FindChild("ShipInfoFrame/StatButton/StatFrame/BRIDGE_SHIP_INFO_STATUS_TEXT_HULL/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipCurrentHealth + " / " + XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipMaxHealth;
            ButtonMng.ShipInfomation_UI.transform.FindChild("ShipInfoFrame/StatButton/StatFrame/BRIDGE_SHIP_INFO_STATUS_TEXT_POWER/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipEnergy.ToString();
            ButtonMng.ShipInfomation_UI.transform.FindChild("ShipInfoFrame/StatButton/StatFrame/BRIDGE_SHIP_INFO_STATUS_TEXT_POWERCHARGE/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipEnergyRecovery.ToString() + " / s";
            ButtonMng.ShipInfomation_UI.transform.FindChild("ShipInfoFrame/StatButton/StatFrame/BRIDGE_SHIP_INFO_STATUS_TEXT_MOVESPEED/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipSpeed.ToString();
            ButtonMng.ShipInfomation_UI.transform.FindChild("ShipInfoFrame/StatButton/StatFrame/BRIDGE_SHIP_INFO_STATUS_TEXT_TURNSPEED/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipRotateAccel.ToString() + " / s";
            // The slot label is one-based. For example, SlotNum 0 with 4 ships reads "1 / 4".
            ButtonMng.ShipInfomation_UI.transform.FindChild("DSlotLabel").GetComponent<UILabel>().text = (SlotNum + 1) + " / " + XmlSaveLoad.Game_Data.ShipInfo.Count;

            // Casting the status to float forces float division before dividing by the maximum.
            // The percentage label below rounds the same ratio times 100. For example, 2 of 3
            // gives 66.67, shown as "67".
            ButtonMng.ShipInfomation_UI.transform.FindChild ("ShipInfoFrame/StatButton/StatFrame/GeneratorIcon").GetComponent<UISprite> ().fillAmount =  (float)XmlSaveLoad.Game_Data.ShipInfo [SlotNum].GeneratorStatus / XmlSaveLoad.Game_Data.ShipInfo [SlotNum].GeneratorMaxStatus;
            ButtonMng.ShipInfomation_UI.transform.FindChild ("ShipInfoFrame/StatButton/StatFrame/GeneratorIcon/DAmount").GetComponent<UILabel> ().text = Mathf.RoundToInt ((float)XmlSaveLoad.Game_Data.ShipInfo [SlotNum].GeneratorStatus / XmlSaveLoad.Game_Data.ShipInfo [SlotNum].GeneratorMaxStatus * 100.0f).ToString ();

            ButtonMng.ShipInfomation_UI.transform.FindChild ("ShipInfoFrame/StatButton/StatFrame/EngineIcon").GetComponent<UISprite> ().fillAmount =  (float)XmlSaveLoad.Game_Data.ShipInfo [SlotNum].EngineStatus / XmlSaveLoad.Game_Data.ShipInfo [SlotNum].EngineMaxStatus;
            ButtonMng.ShipInfomation_UI.transform.FindChild ("ShipInfoFrame/StatButton/StatFrame/EngineIcon/DAmount").GetComponent<UILabel> ().text = Mathf.RoundToInt ((float)XmlSaveLoad.Game_Data.ShipInfo [SlotNum].EngineStatus / XmlSaveLoad.Game_Data.ShipInfo [SlotNum].EngineMaxStatus * 100.0f).ToString ();

            ButtonMng.ShipInfomation_UI.transform.FindChild ("ShipInfoFrame/StatButton/StatFrame/CrackIcon").GetComponent<UISprite> ().fillAmount =  (float)XmlSaveLoad.Game_Data.ShipInfo [SlotNum].CrackStatus / XmlSaveLoad.Game_Data.ShipInfo [SlotNum].CrackMaxStatus;
            ButtonMng.ShipInfomation_UI.transform.FindChild ("ShipInfoFrame/StatButton/StatFrame/CrackIcon/DAmount").GetComponent<UILabel> ().text = Mathf.RoundToInt ((float)XmlSaveLoad.Game_Data.ShipInfo [SlotNum].CrackStatus / XmlSaveLoad.Game_Data.ShipInfo [SlotNum].CrackMaxStatus * 100.0f).ToString ();

            // Reserch Setting
            for (int i=0; i<7; i++)
            {
                if(i < XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipResearch.Count)
                {
                    ButtonMng.ShipInfomation_UI.transform.FindChild((i+1).ToString("00") + "_ResearchIcon").GetComponent<UISprite>().spriteName = XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipResearch[i].ResearchIndex;
                    // Unfinished research is tinted gray and finished research white, so the
                    // icon's color shows whether that research is complete.
                    if(!XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipResearch[i].ResearchCompleteCheck)
                    {
                        ButtonMng.ShipInfomation_UI.transform.FindChild((i+1).ToString("00") + "_ResearchIcon").GetComponent<UISprite>().color = Color.gray;
                    }
                    else
                    {
                        ButtonMng.ShipInfomation_UI.transform.FindChild((i+1).ToString("00") + "_ResearchIcon").GetComponent<UISprite>().color = Color.white;
                    }
                }
                else
                {
                    ButtonMng.ShipInfomation_UI.transform.FindChild((i+1).ToString("00") + "_ResearchIcon").GetComponent<UISprite>().spriteName = "Alpha";
                }
            }

            // Skill Setting
            for (int i=0; i<XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipSkill.Count; i++)
            {
                if(XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipSkill[i].SkillIndex != "0")
                {
                    UIAtlas SkillAtlas;
                    SkillAtlas = ButtonMng.ShipInfomation_UI.transform.FindChild ("ShipInfoFrame/SkillButton/Skill/0" + (i+1) + "_SkillFrame").GetComponent<UISprite> ().atlas;
                    // The sprite used is the first atlas entry, in atlas list order, whose name
                    // contains the SkillIndex. If no entry matches, the frame keeps its current
                    // sprite but is still shown.
                    for(int j=0; j<SkillAtlas.spriteList.Count; j++)
                    {
                        if(SkillAtlas.spriteList[j].name.Contains(XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipSkill[i].SkillIndex))
                        {
                            ButtonMng.ShipInfomation_UI.transform.FindChild ("ShipInfoFrame/SkillButton/Skill/0" + (i+1) + "_SkillFrame").GetComponent<UISprite> ().spriteName = SkillAtlas.spriteList[j].name;
                            break;
                        }
                    }
                    ButtonMng.ShipInfomation_UI.transform.FindChild ("ShipInfoFrame/SkillButton/Skill/0" + (i+1) + "_SkillFrame").gameObject.SetActive(true);
                }
                else
                {
                    ButtonMng.ShipInfomation_UI.transform.FindChild ("ShipInfoFrame/SkillButton/Skill/0" + (i+1) + "_SkillFrame").gameObject.SetActive(false);
                }
                
            }
            
            // Equip Setting
            for(int i=0; i<5; i++)
            {
                GameObject Equip = null;
                // The switch maps loop index i to the slot object "EquipSlot_0" plus i+1.
                switch(i)
                {
                case 0:
                    Equip = ButtonMng.ShipInfomation_UI.transform.FindChild("EquipSlot_01").gameObject;
                    break;
                case 1:
                    Equip = ButtonMng.ShipInfomation_UI.transform.FindChild("EquipSlot_02").gameObject;
                    break;
                case 2:
                    Equip = ButtonMng.ShipInfomation_UI.transform.FindChild("EquipSlot_03").gameObject;
                    break;
                case 3:
                    Equip = ButtonMng.ShipInfomation_UI.transform.FindChild("EquipSlot_04").gameObject;
                    break;
                case 4:
                    Equip = ButtonMng.ShipInfomation_UI.transform.FindChild("EquipSlot_05").gameObject;
                    break;
                }
                // A null Index marks an empty slot. Otherwise the item image is shown and its
                // sprite is named after the Index.
                if(XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipEquip[i].Index != null)
                {
                    Equip.transform.FindChild("ItemImage").GetComponent<UISprite>().spriteName 
                        = XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipEquip[i].Index;
                    // OptionStackCount decides how many of the five stars are lit. For example, a
                    // count of 3 turns on stars 01 to 03 and turns off 04 and 05.
                    for(int j=0; j<5; j++)
                    {
                        if(j < XmlSaveLoad.Game_Data.ShipInfo[SlotNum].ShipEquip[i].OptionStackCount)
                        {
                            Equip.transform.FindChild("ItemImage/" + (j+1).ToString("00") + "_Star").gameObject.SetActive(true);
                        }
                        else
                        {
                            Equip.transform.FindChild("ItemImage/" + (j+1).ToString("00") + "_Star").gameObject.SetActive(false);
                        }
                    }
                    Equip.transform.FindChild("ItemImage").gameObject.SetActive(true);
                    Equip.transform.FindChild("Empty").gameObject.SetActive(false);
                }
                else
                {
                    Equip.transform.FindChild("ItemImage").gameObject.SetActive(false);
                    Equip.transform.FindChild("Empty").gameObject.SetActive(true);
                    // For an empty slot all five stars are turned off as well, so stars from a
                    // previously shown item don't remain under the hidden image.
                    for(int j=0; j<5; j++)
                    {
                        Equip.transform.FindChild("ItemImage/" + (j+1).ToString("00") + "_Star").gameObject.SetActive(false);
                    }
                }
            }
            return true;
        }
        else
        {
            return false;
        }
    }
    

    // Component Method2 - Company Information Setting
    public void CompanyInfomationSetting()
    {
        // Works like the fleet list but for units: the counter, pooling, 454-unit spacing and
        // hiding of extra slots follow the same steps over UnitInfo.
        ButtonMng.CompanyInformation_UI.transform.FindChild("SlotNumber").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.UnitInfo.Count.ToString();
        GameObject SlotPrefab = Resources.Load("Prefab/Bridge/UIModel/UnitSlot") as GameObject;
        int i = 0;
        for(; i< XmlSaveLoad.Game_Data.UnitInfo.Count; i++)
        {
            GameObject SlotObj = null;
            if(i < ButtonMng.CompanyInformation_UI.transform.FindChild("Scroll View/Grid").childCount)
            {
                SlotObj = ButtonMng.CompanyInformation_UI.transform.FindChild("Scroll View/Grid").GetChild(i).gameObject;
                SlotObj.SetActive(true);
            }
            else
            {
                SlotObj = Instantiate(SlotPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                SlotObj.transform.parent = ButtonMng.CompanyInformation_UI.transform.FindChild("Scroll View/Grid");
                SlotObj.transform.localScale = Vector3.one;
                SlotObj.transform.localPosition = new Vector3(-527 + 454 * i, 26.0f, 0.0f);
            }
            
            SlotObj.name = i.ToString();

            // Outside infinity mode the HeroFrame is shown for the first three slots, indexes 0 to
            // 2.
            if(XmlSaveLoad.InfinityModeCheck == false && i < 3)
            {
                SlotObj.transform.FindChild("HeroFrame").gameObject.SetActive(true);
            }

            // Children whose name starts with '2' are destroyed here. Destruction is deferred to
            // the end of the frame, so this loop's indexing holds.
            for (int j=0; j<SlotObj.transform.childCount; j++)
            {
                if(SlotObj.transform.GetChild(j).name[0] == '2')
                {
                    Destroy(SlotObj.transform.GetChild(j).gameObject);
                }
            }

            GameObject Unit = null;
            if (ButtonMng.CompanyInformation_UI.transform.FindChild(XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex) != null)
            {
                Unit = ButtonMng.CompanyInformation_UI.transform.FindChild(XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex).gameObject;
            }
            if(Unit == null)
            {
                // Unit holds the loaded prefab asset, not a scene copy, until Instantiate below
                // makes the copy.
                Unit = Resources.Load("Prefab/Bridge/Bridge Model/" + XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex) as GameObject;
                //Wepon Hide Setting
                if(XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex[5] != '2')
                {
                    // The equip index passed is UnitEquip[1] when set, and otherwise UnitEquip[0].
                    // For example, an empty second entry falls back to the first.
                    if(XmlSaveLoad.Game_Data.UnitInfo[i].UnitEquip[1].EquipIndex == null)
                    {
                        UnitInfoWeaponUISetting(Unit,XmlSaveLoad.Game_Data.UnitInfo[i].UnitEquip[0].EquipIndex);
                    }
                    else
                    {
                        UnitInfoWeaponUISetting(Unit,XmlSaveLoad.Game_Data.UnitInfo[i].UnitEquip[1].EquipIndex);
                    }
                }
                
                // The copy is taken after UnitInfoWeaponUISetting and before WeaponReset, both of
                // which receive the prefab. It is named by UnitIndex and placed 50 units above the
                // slot's origin.
                GameObject UnitObj = Instantiate(Unit, Vector3.zero, Quaternion.identity) as GameObject;
                UnitObj.name = XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex;
                UnitObj.transform.parent = SlotObj.transform;
                UnitObj.transform.localPosition = new Vector3(0.0f, 50.0f, 0.0f);

                //Wepon Hide Setting
                if(XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex[5] != '2')
                {
                    WeaponReset(Unit);
                }
            }

            // As in the fleet list, only "Kor" and "Eng" set the name label. Any other language
            // leaves the earlier text in place.
            if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
            {
                SlotObj.transform.FindChild("Name/DLabel").GetComponent<UILabel>().text = (i+1).ToString("00") + ". " + XmlSaveLoad.Game_Data.UnitInfo[i].UnitName;
            }
            else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
            {
                SlotObj.transform.FindChild("Name/DLabel").GetComponent<UILabel>().text = (i+1).ToString("00") + ". " + XmlSaveLoad.Game_Data.UnitInfo[i].UnitName_Eng;
            }
            SlotObj.transform.FindChild("HPFrame/DHealthLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.UnitInfo[i].UnitCurrentHealth + " / " + XmlSaveLoad.Game_Data.UnitInfo[i].UnitMaxHealth;
            // The panic, fracture and bleed gauges each fill by status over maximum. For example,
            // bleed at 10 of 40 fills 0.25.
            SlotObj.transform.FindChild("HPFrame/Panic").GetComponent<UISprite>().fillAmount = ((float)XmlSaveLoad.Game_Data.UnitInfo[i].PanicStatus) / ((float)XmlSaveLoad.Game_Data.UnitInfo[i].PanicMaxStatus);
            SlotObj.transform.FindChild("HPFrame/Fracture").GetComponent<UISprite>().fillAmount = ((float)XmlSaveLoad.Game_Data.UnitInfo[i].FractureStatus) / ((float)XmlSaveLoad.Game_Data.UnitInfo[i].FractureMaxStatus);
            SlotObj.transform.FindChild("HPFrame/Bleed").GetComponent<UISprite>().fillAmount = ((float)XmlSaveLoad.Game_Data.UnitInfo[i].BleedStatus) / ((float)XmlSaveLoad.Game_Data.UnitInfo[i].BleedMaxStatus);
        }
        // Leftover pooled unit slots are hidden so they can be reused by a later call with a
        // larger company.
        for(; i<ButtonMng.CompanyInformation_UI.transform.FindChild ("Scroll View/Grid").childCount; i++)
        {
            ButtonMng.CompanyInformation_UI.transform.FindChild ("Scroll View/Grid").GetChild(i).gameObject.SetActive(false);
        }
    }
}
