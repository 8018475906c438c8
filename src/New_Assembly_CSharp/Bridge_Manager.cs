/*
 * Fills the ship equipment panel after an equipment slot is clicked. It takes the selected slot
 * index from the clicked object's name. It then redraws all five slot tiles (highlight, item icon
 * and stars) from the saved equipment of ship XmlSaveLoad.Game_Data.ShipInfo[SelectUIUnitNum], and
 * fills or empties the detail card for the selected slot. SelectUIUnitNum must already point at
 * the ship being viewed, and CurrentSelectEquipSlotNum carries the selected slot between calls.
 * Each path ends by calling ShipItemListSetting with the selected slot and making the panel
 * active.
 */
using System;
using UnityEngine;

public partial class Bridge_Manager : MonoBehaviour
{
    //인벤토리 세팅
    public void ShipInventorySetting(GameObject Obj)
    {
        //인벤토리 UI 컨버트가 안 되어있을 경우 컨버트
        if (ConvertCheck_ShipItem == false)
        {
            // The panel is activated before its text is converted. The flag set below means this
            // conversion runs only on the first call for this Bridge_Manager, and later calls skip
            // it.
            ButtonMng.ShipItemSlot_UI.gameObject.SetActive(true);
            XmlSaveLoad.XmlScript.TextUIConvert(ButtonMng.ShipItemSlot_UI);
            ConvertCheck_ShipItem = true;
        }

        //장비 인벤토리 변수 입력
        Transform ShipItemSlotUI = ButtonMng.ShipItemSlot_UI.transform;

        //뒤로가기 버튼 현재위치 변경
        ButtonMng.CurrentBackUI = "ShipItemSlot";

        //변경값 검색 변수값 초기화
        ShipItemStatus LookUpItemStatus = new ShipItemStatus();
        //클릭한 장비슬롯에 따른 현재 장비슬롯 번호 변경
        if (Obj.name == "EquipSlot_01")
        {
            // The scroll bar is reset to 0 only when a different slot from the last one is picked,
            // so clicking the same slot again keeps its scroll position. If the object's name
            // matches none of the five slots, CurrentSelectEquipSlotNum keeps its previous value
            // and that slot is shown.
            if (CurrentSelectEquipSlotNum != 0) ButtonMng.UnitItemSlot_UI.transform.FindChild("Scroll Bar").GetComponent<UISlider>().value = 0.0f;
            CurrentSelectEquipSlotNum = 0;
        }
        else if (Obj.name == "EquipSlot_02")
        {
            if (CurrentSelectEquipSlotNum != 1) ButtonMng.UnitItemSlot_UI.transform.FindChild("Scroll Bar").GetComponent<UISlider>().value = 0.0f;
            CurrentSelectEquipSlotNum = 1;
        }
        else if (Obj.name == "EquipSlot_03")
        {
            if (CurrentSelectEquipSlotNum != 2) ButtonMng.UnitItemSlot_UI.transform.FindChild("Scroll Bar").GetComponent<UISlider>().value = 0.0f;
            CurrentSelectEquipSlotNum = 2;
        }
        else if (Obj.name == "EquipSlot_04")
        {
            if (CurrentSelectEquipSlotNum != 3) ButtonMng.UnitItemSlot_UI.transform.FindChild("Scroll Bar").GetComponent<UISlider>().value = 0.0f;
            CurrentSelectEquipSlotNum = 3;
        }
        else if (Obj.name == "EquipSlot_05")
        {
            if (CurrentSelectEquipSlotNum != 4) ButtonMng.UnitItemSlot_UI.transform.FindChild("Scroll Bar").GetComponent<UISlider>().value = 0.0f;
            CurrentSelectEquipSlotNum = 4;
        }


        //현재 선택한 장비슬롯 외 선택하지 않은 장비슬롯 회색처리
        for (int i = 0; i < 5; i++)
        {
            // The loop index i is both the tile's position (EquipSlot_01 to EquipSlot_05) and the
            // index into ShipEquip, so ShipEquip needs at least five entries.
            GameObject EquipSlotObj = null;
            if (i == 0) EquipSlotObj = ShipItemSlotUI.FindChild("EquipSlot_01").gameObject;
            else if (i == 1) EquipSlotObj = ShipItemSlotUI.FindChild("EquipSlot_02").gameObject;
            else if (i == 2) EquipSlotObj = ShipItemSlotUI.FindChild("EquipSlot_03").gameObject;
            else if (i == 3) EquipSlotObj = ShipItemSlotUI.FindChild("EquipSlot_04").gameObject;
            else if (i == 4) EquipSlotObj = ShipItemSlotUI.FindChild("EquipSlot_05").gameObject;

            // Only the tile whose index equals CurrentSelectEquipSlotNum gets
            // ButtonMng.GreenColor, and every other tile is tinted gray, so exactly one tile
            // stands out.
            if (i == CurrentSelectEquipSlotNum) EquipSlotObj.GetComponent<UISprite>().color = ButtonMng.GreenColor;
            else EquipSlotObj.GetComponent<UISprite>().color = Color.gray;
            //스타에 따른 텍스쳐, 옵션텍스트 처리
            if (XmlSaveLoad.Game_Data.ShipInfo[SelectUIUnitNum].ShipEquip[i].Index != null)
            {
                // A non-null Index means the slot holds an item. The Index string doubles as the
                // sprite name for the tile's icon.
                UISprite sp = EquipSlotObj.transform.FindChild("ItemImage").GetComponent<UISprite>();
                sp.spriteName = XmlSaveLoad.Game_Data.ShipInfo[SelectUIUnitNum].ShipEquip[i].Index;
                // Star children are named with two-digit numbers: (j + 1).ToString("00") gives
                // "01" to "05".
                for (int j = 0; j < 5; j++)
                {
                    // The first OptionStackCount stars are shown and the rest hidden. For example,
                    // with OptionStackCount 3, stars 01 to 03 are active and 04 and 05 are hidden.
                    // A count of 0 or less hides all five, and a count above 5 shows all five.
                    if (XmlSaveLoad.Game_Data.ShipInfo[SelectUIUnitNum].ShipEquip[i].OptionStackCount > j)
                    {
                        EquipSlotObj.transform.FindChild("ItemImage/" + (j + 1).ToString("00") + "_Star").gameObject.SetActive(true);
                    }
                    else
                    {
                        EquipSlotObj.transform.FindChild("ItemImage/" + (j + 1).ToString("00") + "_Star").gameObject.SetActive(false);
                    }
                }
                // An equipped tile shows its item image and hides the Empty placeholder. The else
                // branch does the reverse.
                EquipSlotObj.transform.FindChild("ItemImage").gameObject.SetActive(true);
                EquipSlotObj.transform.FindChild("Empty").gameObject.SetActive(false);
            }
            else
            {
                EquipSlotObj.transform.FindChild("ItemImage").gameObject.SetActive(false);
                EquipSlotObj.transform.FindChild("Empty").gameObject.SetActive(true);
                // The stars are hidden here as well, so stars from an item shown earlier do not
                // stay visible on a now-empty tile.
                for (int j = 0; j < 5; j++)
                {
                    EquipSlotObj.transform.FindChild("ItemImage/" + (j + 1).ToString("00") + "_Star").gameObject.SetActive(false);
                }
            }
        }

        //장비 슬롯 상세보기 정보 갱신
        LookUpItemStatus = XmlSaveLoad.Game_Data.ShipInfo[SelectUIUnitNum].ShipEquip[CurrentSelectEquipSlotNum];


        //장비 정보에 따라 장착 해제 버튼 출력 처리, 슬롯 상세보기 정보 변경
        if (LookUpItemStatus.Index == null)
        {
            // For an empty selected slot, the detail card and the unequip button are hidden and
            // the empty card is shown. Then the item list is filled for this slot.
            ShipItemSlotUI.FindChild("CurrentItemSlot").gameObject.SetActive(false);
            ShipItemSlotUI.FindChild("CurrentItemSlotEmpty").gameObject.SetActive(true);
            ShipItemSlotUI.FindChild("Button").gameObject.SetActive(false);
            ShipItemListSetting(CurrentSelectEquipSlotNum);

            // The panel is activated before the scroll view position is updated and its scroll bar
            // is set to 0, so the list starts at the top.
            ShipItemSlotUI.gameObject.SetActive(true);
            ShipItemSlotUI.transform.FindChild("Scroll View").GetComponent<UIScrollView>().UpdatePosition();
            ShipItemSlotUI.transform.FindChild("Scroll Bar").GetComponent<UIScrollBar>().value = 0.0f;
            // Returning here skips the detail-card code below, which reads the item's fields.
            return;
        }
        else
        {
            ShipItemSlotUI.FindChild("CurrentItemSlot").gameObject.SetActive(true);
            ShipItemSlotUI.FindChild("Button").gameObject.SetActive(true);
            // As on the tiles, the item's Index is used as the icon sprite name.
            ShipItemSlotUI.FindChild("CurrentItemSlot/Icon").GetComponent<UISprite>().spriteName = LookUpItemStatus.Index;
            // Only "Kor" and "Eng" are handled. For any other GameLanguage value, the name label
            // keeps whatever text it had before.
            if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
            {
                ShipItemSlotUI.FindChild("CurrentItemSlot/DItemNameLabel").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.EnterString(LookUpItemStatus.ItemName);

            }
            else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
            {
                ShipItemSlotUI.FindChild("CurrentItemSlot/DItemNameLabel").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.EnterString(LookUpItemStatus.ItemName_Eng);
            }
            // The detail card's stars follow the same rule as the tile stars: star i+1 is shown
            // while i is below OptionStackCount.
            for (int i = 0; i < 5; i++)
            {
                if (i < LookUpItemStatus.OptionStackCount)
                {
                    ShipItemSlotUI.FindChild("CurrentItemSlot/" + (i + 1).ToString("00") + "_Star").gameObject.SetActive(true);
                }
                else
                {
                    ShipItemSlotUI.FindChild("CurrentItemSlot/" + (i + 1).ToString("00") + "_Star").gameObject.SetActive(false);
                }
            }


            // The detail card has three option rows named "01_Option" to "03_Option", matching
            // indexes 0 to 2 of ItemEffectCondition, ItemEffectDescription and Value. A condition
            // of "0" marks an unused row, which is hidden in the else branch.
            for (int i = 0; i < 3; i++)
            {
                //지정한 옵션값에 따른 텍스트 적용
                if (LookUpItemStatus.ItemEffectCondition[i] != "0")
                {
                    if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
                    {
                        // The option text comes from the description array for the chosen
                        // language. For a language other than "Kor" or "Eng", the label is left
                        // unchanged.
                        ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option").GetComponent<UILabel>().text = LookUpItemStatus.ItemEffectDescription[i];
                    }
                    else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
                    {
                        ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option").GetComponent<UILabel>().text = LookUpItemStatus.ItemEffectDescription_Eng[i];
                    }

                    // The sign and unit of the value depend on the condition code. "118" is shown
                    // with a minus sign. "117" and "121" get a minus sign and a percent. "111" to
                    // "113" get a plus sign and a percent. Any other code gets a plus sign only.
                    // For example, condition "118" with Value 5 shows "- 5", and "111" with Value
                    // 5 shows "+ 5%".
                    if (LookUpItemStatus.ItemEffectCondition[i] == "118")
                    {
                        ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Value").GetComponent<UILabel>().text = "- " + LookUpItemStatus.Value[i].ToString();
                    }
                    else if (LookUpItemStatus.ItemEffectCondition[i] == "117" || LookUpItemStatus.ItemEffectCondition[i] == "121")
                    {
                        ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Value").GetComponent<UILabel>().text = "- " + LookUpItemStatus.Value[i].ToString() + "%";
                    }
                    else if (LookUpItemStatus.ItemEffectCondition[i] == "111" || LookUpItemStatus.ItemEffectCondition[i] == "112" || LookUpItemStatus.ItemEffectCondition[i] == "113")
                    {
                        ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Value").GetComponent<UILabel>().text = "+ " + LookUpItemStatus.Value[i].ToString() + "%";
                    }
                    else
                    {
                        ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Value").GetComponent<UILabel>().text = "+ " + LookUpItemStatus.Value[i].ToString();
                    }

                    // Codes "119" and "120" fall into the plain plus branch above, and the percent
                    // is appended afterward. For example, "119" with Value 10 becomes "+ 10" and
                    // then "+ 10%".
                    if (LookUpItemStatus.ItemEffectCondition[i] == "119" || LookUpItemStatus.ItemEffectCondition[i] == "120")
                    {
                        ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Value").GetComponent<UILabel>().text += "%";
                    }

                    // Each condition code from "101" to "123" selects the icon sprite for its
                    // option row. A code outside this set leaves the icon that was last set on
                    // that row.
                    switch (LookUpItemStatus.ItemEffectCondition[i])
                    {
                        case "101":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_12_Hull";
                            break;
                        case "102":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_13_Spd";
                            break;
                        case "103":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_14_SpdAccel";
                            break;
                        case "104":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_15_RotSpd";
                            break;
                        case "105":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_16_RotSpdAccel";
                            break;
                        case "106":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_17_DebuffShot";
                            break;
                        case "107":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_18_CannonCount";
                            break;
                        case "108":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_19_LaserCount";
                            break;
                        case "109":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_20_Cannon_Distance";
                            break;
                        case "110":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_21_LaserDistance";
                            break;
                        case "111":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_22_CannonDMG";
                            break;
                        case "112":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_23_LaserDMG";
                            break;
                        case "113":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_24_MissileDMG";
                            break;
                        case "114":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_25_MissileTarget";
                            break;
                        case "115":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_31_MaxPower_Range";
                            break;
                        case "116":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_26_PowerRG";
                            break;
                        case "117":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_27_SkillUsePower";
                            break;
                        case "118":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_28_RepairCost";
                            break;
                        case "119":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_29_HullRepair";
                            break;
                        case "120":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_30_ShipSurvive";
                            break;
                        case "121":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_32_Broken_Resist";
                            break;
                        case "122":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_33_Broken_Recovery";
                            break;
                        case "123":
                            ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option/Icon").GetComponent<UISprite>().spriteName = "88_34_Shield_Effect";
                            break;
                    }


                    // The row is made visible only after its text, value and icon are all set.
                    ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option").gameObject.SetActive(true);
                }
                else
                {
                    ShipItemSlotUI.FindChild("CurrentItemSlot/0" + (i + 1).ToString() + "_Option").gameObject.SetActive(false);
                }
            }

            // The long description text is built by ButtonMng.ItemDescriptionConvert from the
            // whole item record.
            ShipItemSlotUI.FindChild("CurrentItemSlot/Description").GetComponent<UILabel>().text = ButtonMng.ItemDescriptionConvert(LookUpItemStatus);

            // Showing the filled card and hiding the empty card is the mirror of the empty-slot
            // branch above, so only one of the two is visible at a time.
            ShipItemSlotUI.FindChild("CurrentItemSlot").gameObject.SetActive(true);
            ShipItemSlotUI.FindChild("CurrentItemSlotEmpty").gameObject.SetActive(false);
        }

        // Only the equipped path reaches here. It refreshes the item list for the selected slot,
        // as the empty path does before returning.
        ShipItemListSetting(CurrentSelectEquipSlotNum);

        // This is the same object as ShipItemSlotUI, so the equipped path also ends with the panel
        // active. Unlike the empty path, it does not reset the scroll view or the scroll bar.
        ButtonMng.ShipItemSlot_UI.gameObject.SetActive(true);
    }
}
