/*
 * Handles bridge-screen clicks that equip items and repair ships for the unit or ship in
 * CurrentSlotNum, reading and writing the shared XmlSaveLoad.Game_Data. An inventory click moves
 * an item between an inventory list and the equip slot chosen earlier in
 * BridgeMng.CurrentSelectEquipSlotNum, swapping with any item already there. For units, ItemRevert
 * removes the old item's stat effects before ItemApply adds the new item's, and both end with
 * BridgeMng.StatApply; ship items use BridgeMng.ShipItemRelease and ShipItemApply instead. After
 * each move the matching slot view is rebuilt. ShipRepairButton fills the repair panel from an XML
 * resource, and RepairEnd closes it and returns to ship info.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using static XmlSaveLoad;

public partial class Bridge_ButtonManager : MonoBehaviour {

    //아이템 슬롯 클릭
    void ItemSlotClick(GameObject Obj)
    {
        // Leaves everything unchanged when the sixth character of the unit's UnitIndex is '2' and
        // the selected equip slot is not 3, so such a unit can only change slot 3 (ArmorSlot in
        // the refresh below) from here. UnitIndex must have at least six characters or the indexer
        // throws before any check is made.
        if (XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitIndex[5] == '2' && BridgeMng.CurrentSelectEquipSlotNum != 3)
            return;

        //클릭한 인벤토리 슬롯
        var InventoryButton = int.Parse(Obj.name);

        //저장 해둔 셀렉트 된 장비 슬롯 번호
        var CurrentEquip = BridgeMng.CurrentSelectEquipSlotNum;

        //해당 슬롯에 아이템이 있다면 서로 아이템 교환
        if (XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitEquip[CurrentEquip].EquipIndex != null)
        {
            // Holds the currently equipped item before the slot is overwritten, so it can be
            // written back into the inventory position that the new item came from.
            var RevertItem = XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitEquip[CurrentEquip];
            // The old item's effects are stripped while it is still the one in the slot, before
            // the new item's effects are added; if the order were reversed, the unit would end up
            // with the wrong item's stats.
            ItemRevert(CurrentSlotNum, XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitEquip[CurrentEquip]);
            // The clicked slot's GameObject name is parsed as the inventory index; a name that is
            // not an integer makes int.Parse throw, and an index past the list end throws on this
            // read.
            XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitEquip[CurrentEquip]
                = XmlSaveLoad.Game_Data.Inventory[InventoryButton];
            // The new item's effects are added only after it is stored in the slot, so StatApply,
            // which runs at the end of ItemApply, sees the final equipment.
            ItemApply(CurrentSlotNum, XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitEquip[CurrentEquip]);
            // In a swap the inventory keeps its length, because the old item takes the place of
            // the one just equipped.
            XmlSaveLoad.Game_Data.Inventory[InventoryButton] = RevertItem;
        }
        else
        {
            // With the slot empty, the item moves out of the inventory and nothing comes back in.
            XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitEquip[CurrentEquip]
                = XmlSaveLoad.Game_Data.Inventory[InventoryButton];
            // Effects are applied before the inventory entry is removed, while the index still
            // points at the same item.
            ItemApply(CurrentSlotNum, XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitEquip[CurrentEquip]);
            // RemoveAt shifts every later inventory entry down one index, so slot names that still
            // use the old numbering would point at the wrong items until the view below is
            // rebuilt.
            XmlSaveLoad.Game_Data.Inventory.RemoveAt(InventoryButton);
        }

        // Maps the equip slot number to its UI child: 0 SubWeaponSlot, 1 MainWeaponSlot, 2
        // AccessorySlot, 3 ArmorSlot, 4 SupplySlot. Any other number skips the inventory refresh,
        // but the unit info is still redrawn.
        if (CurrentEquip == 0)
            BridgeMng.UnitInventorySetting(UnitItemSlot_UI.transform.FindChild("SubWeaponSlot").gameObject);
        else if(CurrentEquip == 1)
            BridgeMng.UnitInventorySetting(UnitItemSlot_UI.transform.FindChild("MainWeaponSlot").gameObject);
        else if (CurrentEquip == 2)
            BridgeMng.UnitInventorySetting(UnitItemSlot_UI.transform.FindChild("AccessorySlot").gameObject);
        else if (CurrentEquip == 3)
            BridgeMng.UnitInventorySetting(UnitItemSlot_UI.transform.FindChild("ArmorSlot").gameObject);
        else if (CurrentEquip == 4)
            BridgeMng.UnitInventorySetting(UnitItemSlot_UI.transform.FindChild("SupplySlot").gameObject);

        // Redraws the unit's info panel after the stat changes from ItemRevert and ItemApply have
        // been written back.
        BridgeMng.UnitInfomationSetting(CurrentSlotNum);
    }
    /// <summary>
    /// Follows the same swap-or-move steps as ItemSlotClick, using ShipInfo and ShipItemInventory.
    /// It has no unit-type guard, and it leaves stat changes to BridgeMng, which gets the ship slot
    /// and the equip index.
    /// </summary>
    void ShipItemSlotClick(GameObject Obj)
    {
        //클릭한 인벤토리 슬롯
        var InventoryButton = int.Parse(Obj.name);
        //저장 해둔 셀렉트 된 장비 슬롯 번호
        var CurrentEquip = BridgeMng.CurrentSelectEquipSlotNum;

        //해당 슬롯에 아이템이 있다면 서로 아이템 교환
        if (XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].ShipEquip[CurrentEquip].Index != null)
        {
            // Stores the equipped ship item so it can go back into the inventory after the slot is
            // overwritten.
            var RevertItem = XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].ShipEquip[CurrentEquip];
            //값을 잠시 저장하고...
            BridgeMng.ShipItemRelease(CurrentSlotNum, CurrentEquip);
            //선택한 인벤토리에의 값을 넣어줌
            XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].ShipEquip[CurrentEquip]
                = XmlSaveLoad.Game_Data.ShipItemInventory[InventoryButton];
            // ShipItemRelease runs before the slot is overwritten and ShipItemApply after, so each
            // reads the item that is in the slot at that moment.
            BridgeMng.ShipItemApply(CurrentSlotNum, CurrentEquip);
            //선택한 장비에 넣어줌
            XmlSaveLoad.Game_Data.ShipItemInventory[InventoryButton] = RevertItem;
        }
        else
        {
            // With the equip slot empty, the inventory item moves into it and the inventory
            // shrinks by one.
            XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].ShipEquip[CurrentEquip]
                = XmlSaveLoad.Game_Data.ShipItemInventory[InventoryButton];
            // Applied while the inventory index still refers to the moved item, before RemoveAt
            // shifts later entries.
            BridgeMng.ShipItemApply(CurrentSlotNum, CurrentEquip);

            // Later ShipItemInventory indices move down by one here, which is why the slot view is
            // rebuilt below.
            XmlSaveLoad.Game_Data.ShipItemInventory.RemoveAt(InventoryButton);
        }
        // Equip numbers 0 to 4 map to children EquipSlot_01 to EquipSlot_05; any other number
        // skips the refresh.
        if (CurrentEquip == 0)
            BridgeMng.ShipInventorySetting(ShipItemSlot_UI.transform.FindChild("EquipSlot_01").gameObject);
        else if (CurrentEquip == 1)
            BridgeMng.ShipInventorySetting(ShipItemSlot_UI.transform.FindChild("EquipSlot_02").gameObject);
        else if (CurrentEquip == 2)
            BridgeMng.ShipInventorySetting(ShipItemSlot_UI.transform.FindChild("EquipSlot_03").gameObject);
        else if (CurrentEquip == 3)
            BridgeMng.ShipInventorySetting(ShipItemSlot_UI.transform.FindChild("EquipSlot_04").gameObject);
        else if (CurrentEquip == 4)
            BridgeMng.ShipInventorySetting(ShipItemSlot_UI.transform.FindChild("EquipSlot_05").gameObject);
    }

    //아이템 장착시 캐릭터들에게 스테이터스 적용하는 함수
    void ItemApply(int UnitSlotNum, Equip ApplyEquip)
    {
        //효과가 없을 경우 패스
        if (ApplyEquip.Effect.Count > 0 || ApplyEquip.EquipBasicEffect.Length > 0)
        {
            // Edits one local SelectUnit and stores it back into UnitInfo once both effect lists
            // have been handled.
            var SelectUnit = XmlSaveLoad.Game_Data.UnitInfo[UnitSlotNum];

            // Effect is a list and EquipBasicEffect is an array, so their sizes come from Count
            // and Length. Codes that match no case are ignored.
            for (int j = 0; j < ApplyEquip.Effect.Count; j++)
            {
                // Codes 102, 103, 104 and 202 raise max health. When a percent buff is active,
                // they also add that percent of the value as buff health. For example, value 50
                // with UnitBuffHealthPercent 20 adds round(50*20*0.01) = 10 to UnitBuffHealth and
                // 60 to UnitMaxHealth.
                switch (ApplyEquip.Effect[j].EffectIndex)
                {
                    case "102":
                        {
                            if (SelectUnit.UnitBuffHealthPercent != 0)
                            {
                                SelectUnit.UnitBuffHealth +=
                            Mathf.RoundToInt(ApplyEquip.Effect[j].EffectValue * SelectUnit.UnitBuffHealthPercent * 0.01f);
                                SelectUnit.UnitMaxHealth +=
                                    ApplyEquip.Effect[j].EffectValue +
                                    Mathf.RoundToInt(ApplyEquip.Effect[j].EffectValue * SelectUnit.UnitBuffHealthPercent * 0.01f);
                            }
                            else
                            {
                                SelectUnit.UnitMaxHealth += ApplyEquip.Effect[j].EffectValue;
                            }
                            break;
                        }
                    case "103":
                        {
                            if (SelectUnit.UnitBuffHealthPercent != 0)
                            {
                                SelectUnit.UnitBuffHealth +=
                            Mathf.RoundToInt(ApplyEquip.Effect[j].EffectValue * SelectUnit.UnitBuffHealthPercent * 0.01f);
                                SelectUnit.UnitMaxHealth +=
                                    ApplyEquip.Effect[j].EffectValue +
                                    Mathf.RoundToInt(ApplyEquip.Effect[j].EffectValue * SelectUnit.UnitBuffHealthPercent * 0.01f);
                            }
                            else
                            {
                                SelectUnit.UnitMaxHealth += ApplyEquip.Effect[j].EffectValue;
                            }

                            break;
                        }
                    case "104":
                        {
                            if (SelectUnit.UnitBuffHealthPercent != 0)
                            {
                                SelectUnit.UnitBuffHealth +=
                            Mathf.RoundToInt(ApplyEquip.Effect[j].EffectValue * SelectUnit.UnitBuffHealthPercent * 0.01f);
                                SelectUnit.UnitMaxHealth +=
                                    ApplyEquip.Effect[j].EffectValue +
                                    Mathf.RoundToInt(ApplyEquip.Effect[j].EffectValue * SelectUnit.UnitBuffHealthPercent * 0.01f);
                            }
                            else
                            {
                                SelectUnit.UnitMaxHealth += ApplyEquip.Effect[j].EffectValue;
                            }

                            break;
                        }
                    // Codes 105, 106, 107 and 207 all add their value to DefaultDodge.
                    case "105":
                        {
                            SelectUnit.DefaultDodge += ApplyEquip.Effect[j].EffectValue;
                            break;
                        }
                    case "106":
                        {
                            SelectUnit.DefaultDodge += ApplyEquip.Effect[j].EffectValue;
                            break;
                        }
                    case "107":
                        {
                            SelectUnit.DefaultDodge += ApplyEquip.Effect[j].EffectValue;
                            break;
                        }
                    case "202":
                        {
                            if (SelectUnit.UnitBuffHealthPercent != 0)
                            {
                                SelectUnit.UnitBuffHealth +=
                            Mathf.RoundToInt(ApplyEquip.Effect[j].EffectValue * SelectUnit.UnitBuffHealthPercent * 0.01f);
                                SelectUnit.UnitMaxHealth +=
                                    ApplyEquip.Effect[j].EffectValue +
                                    Mathf.RoundToInt(ApplyEquip.Effect[j].EffectValue * SelectUnit.UnitBuffHealthPercent * 0.01f);
                            }
                            else
                            {
                                SelectUnit.UnitMaxHealth += ApplyEquip.Effect[j].EffectValue;
                            }

                            break;
                        }
                    // Code 203 sets the percent buff and overwrites UnitBuffHealth instead of
                    // adding to it. The buff is computed from max health at this point in the
                    // loop: UnitMaxHealth 300 with value 10 gives UnitBuffHealth 30 and
                    // UnitMaxHealth 330. Effects that run earlier are included in that base, and
                    // health effects that run later get the new percent bonus.
                    case "203":
                        {
                            SelectUnit.UnitBuffHealthPercent = (ApplyEquip.Effect[j].EffectValue);
                            SelectUnit.UnitBuffHealth = Mathf.RoundToInt(SelectUnit.UnitMaxHealth * (ApplyEquip.Effect[j].EffectValue * 0.01f));
                            SelectUnit.UnitMaxHealth += SelectUnit.UnitBuffHealth;
                            break;
                        }
                    case "207":
                        {
                            SelectUnit.DefaultDodge += ApplyEquip.Effect[j].EffectValue;
                            break;
                        }
                    // Code 213 adds its value to DefaultItemDrop.
                    case "213":
                        {
                            SelectUnit.DefaultItemDrop += ApplyEquip.Effect[j].EffectValue;
                            break;
                        }
                }
            }

            // Basic effects run after the Effect list. They use the same codes and formulas and
            // add code 108, which raises UnitMoveRange. A 203 in either list therefore changes the
            // percent bonus of health effects handled after it.
            for (int j = 0; j < ApplyEquip.EquipBasicEffect.Length; j++)
            {
                switch (ApplyEquip.EquipBasicEffect[j].Index)
                {
                    case "102":
                        {
                            if (SelectUnit.UnitBuffHealthPercent != 0)
                            {
                                SelectUnit.UnitBuffHealth +=
                            Mathf.RoundToInt(ApplyEquip.EquipBasicEffect[j].Value * SelectUnit.UnitBuffHealthPercent * 0.01f);
                                SelectUnit.UnitMaxHealth +=
                                    ApplyEquip.EquipBasicEffect[j].Value +
                                    Mathf.RoundToInt(ApplyEquip.EquipBasicEffect[j].Value * SelectUnit.UnitBuffHealthPercent * 0.01f);
                            }
                            else
                            {
                                SelectUnit.UnitMaxHealth += ApplyEquip.EquipBasicEffect[j].Value;
                            }
                            break;
                        }
                    case "103":
                        {
                            if (SelectUnit.UnitBuffHealthPercent != 0)
                            {
                                SelectUnit.UnitBuffHealth +=
                            Mathf.RoundToInt(ApplyEquip.EquipBasicEffect[j].Value * SelectUnit.UnitBuffHealthPercent * 0.01f);
                                SelectUnit.UnitMaxHealth +=
                                    ApplyEquip.EquipBasicEffect[j].Value +
                                    Mathf.RoundToInt(ApplyEquip.EquipBasicEffect[j].Value * SelectUnit.UnitBuffHealthPercent * 0.01f);
                            }
                            else
                            {
                                SelectUnit.UnitMaxHealth += ApplyEquip.EquipBasicEffect[j].Value;
                            }

                            break;
                        }
                    case "104":
                        {
                            if (SelectUnit.UnitBuffHealthPercent != 0)
                            {
                                SelectUnit.UnitBuffHealth +=
                            Mathf.RoundToInt(ApplyEquip.EquipBasicEffect[j].Value * SelectUnit.UnitBuffHealthPercent * 0.01f);
                                SelectUnit.UnitMaxHealth +=
                                    ApplyEquip.EquipBasicEffect[j].Value +
                                    Mathf.RoundToInt(ApplyEquip.EquipBasicEffect[j].Value * SelectUnit.UnitBuffHealthPercent * 0.01f);
                            }
                            else
                            {
                                SelectUnit.UnitMaxHealth += ApplyEquip.EquipBasicEffect[j].Value;
                            }

                            break;
                        }
                    case "105":
                        {
                            SelectUnit.DefaultDodge += ApplyEquip.EquipBasicEffect[j].Value;
                            break;
                        }
                    case "106":
                        {
                            SelectUnit.DefaultDodge += ApplyEquip.EquipBasicEffect[j].Value;
                            break;
                        }
                    case "107":
                        {
                            SelectUnit.DefaultDodge += ApplyEquip.EquipBasicEffect[j].Value;
                            break;
                        }
                    case "108":
                        {
                            SelectUnit.UnitMoveRange += ApplyEquip.EquipBasicEffect[j].Value;
                            break;
                        }
                    case "202":
                        {
                            if (SelectUnit.UnitBuffHealthPercent != 0)
                            {
                                SelectUnit.UnitBuffHealth +=
                            Mathf.RoundToInt(ApplyEquip.EquipBasicEffect[j].Value * SelectUnit.UnitBuffHealthPercent * 0.01f);
                                SelectUnit.UnitMaxHealth +=
                                    ApplyEquip.EquipBasicEffect[j].Value +
                                    Mathf.RoundToInt(ApplyEquip.EquipBasicEffect[j].Value * SelectUnit.UnitBuffHealthPercent * 0.01f);
                            }
                            else
                            {
                                SelectUnit.UnitMaxHealth += ApplyEquip.EquipBasicEffect[j].Value;
                            }
                            break;
                        }
                    case "203":
                        {
                            SelectUnit.UnitBuffHealthPercent = (ApplyEquip.EquipBasicEffect[j].Value);
                            SelectUnit.UnitBuffHealth = Mathf.RoundToInt(SelectUnit.UnitMaxHealth * (ApplyEquip.EquipBasicEffect[j].Value * 0.01f));
                            SelectUnit.UnitMaxHealth += SelectUnit.UnitBuffHealth;
                            break;
                        }
                    case "207":
                        {
                            SelectUnit.DefaultDodge += ApplyEquip.EquipBasicEffect[j].Value;
                            break;
                        }
                    case "213":
                        {
                            SelectUnit.DefaultItemDrop += ApplyEquip.EquipBasicEffect[j].Value;
                            break;
                        }
                }
            }
            // Writes the modified unit back into its slot in Game_Data.UnitInfo.
            XmlSaveLoad.Game_Data.UnitInfo[UnitSlotNum] = SelectUnit;

        }

        //데이터갱신
        BridgeMng.StatApply(UnitSlotNum);
    }

    //아이템 해제시 캐릭터들에게 스테이터스 원상복구
    void ItemRevert(int UnitSlotNum, Equip ApplyEquip)
    {
        // An item with no effects in either list leaves the unit unchanged, but StatApply still
        // runs at the end.
        if (ApplyEquip.Effect.Count > 0 || ApplyEquip.EquipBasicEffect.Length > 0)
        {
            var SelectUnit = XmlSaveLoad.Game_Data.UnitInfo[UnitSlotNum];

            for (int j = 0; j < ApplyEquip.Effect.Count; j++)
            {
                // Each case subtracts what the matching ItemApply case adds. After any drop in max
                // health, current health is clamped down to the new maximum.
                switch (ApplyEquip.Effect[j].EffectIndex)
                {
                    case "102":
                        {
                            // For code 102, the percent part is recomputed from the unit's current
                            // UnitBuffHealthPercent and removed from both buff and max health
                            // before the flat value is subtracted. For example, value 50 at 20
                            // percent removes 10 from UnitBuffHealth and 60 from UnitMaxHealth in
                            // total.
                            if (SelectUnit.UnitBuffHealthPercent != 0)
                            {
                                SelectUnit.UnitBuffHealth -=
                            Mathf.RoundToInt(ApplyEquip.Effect[j].EffectValue * SelectUnit.UnitBuffHealthPercent * 0.01f);
                                SelectUnit.UnitMaxHealth -=
                                    Mathf.RoundToInt(ApplyEquip.Effect[j].EffectValue * SelectUnit.UnitBuffHealthPercent * 0.01f);
                            }
                            SelectUnit.UnitMaxHealth -= ApplyEquip.Effect[j].EffectValue;
                            if (SelectUnit.UnitCurrentHealth > SelectUnit.UnitMaxHealth)
                            {
                                SelectUnit.UnitCurrentHealth = SelectUnit.UnitMaxHealth;
                            }
                            break;
                        }
                    // Codes 103, 104 and 202 subtract only the flat value from max health here,
                    // then clamp current health.
                    case "103":
                        {
                            SelectUnit.UnitMaxHealth -= ApplyEquip.Effect[j].EffectValue;
                            if (SelectUnit.UnitCurrentHealth > SelectUnit.UnitMaxHealth)
                            {
                                SelectUnit.UnitCurrentHealth = SelectUnit.UnitMaxHealth;
                            }
                            break;
                        }
                    case "104":
                        {
                            SelectUnit.UnitMaxHealth -= ApplyEquip.Effect[j].EffectValue;
                            if (SelectUnit.UnitCurrentHealth > SelectUnit.UnitMaxHealth)
                            {
                                SelectUnit.UnitCurrentHealth = SelectUnit.UnitMaxHealth;
                            }
                            break;
                        }
                    case "105":
                        {
                            SelectUnit.DefaultDodge -= ApplyEquip.Effect[j].EffectValue;
                            break;
                        }
                    case "106":
                        {
                            SelectUnit.DefaultDodge -= ApplyEquip.Effect[j].EffectValue;
                            break;
                        }
                    case "107":
                        {
                            SelectUnit.DefaultDodge -= ApplyEquip.Effect[j].EffectValue;
                            break;
                        }
                    case "202":
                        {
                            SelectUnit.UnitMaxHealth -= ApplyEquip.Effect[j].EffectValue;
                            if (SelectUnit.UnitCurrentHealth > SelectUnit.UnitMaxHealth)
                            {
                                SelectUnit.UnitCurrentHealth = SelectUnit.UnitMaxHealth;
                            }
                            break;
                        }
                    // Code 203 removes the stored UnitBuffHealth rather than recomputing it from
                    // the effect value: UnitMaxHealth 330 with buff 30 drops back to 300. Buff and
                    // percent are then reset to 0, so health effects handled after this one in the
                    // loop have no percent part to remove.
                    case "203":
                        {
                            SelectUnit.UnitMaxHealth -= SelectUnit.UnitBuffHealth;
                            if (SelectUnit.UnitCurrentHealth > SelectUnit.UnitMaxHealth)
                            {
                                SelectUnit.UnitCurrentHealth = SelectUnit.UnitMaxHealth;
                            }
                            SelectUnit.UnitBuffHealth = 0;
                            SelectUnit.UnitBuffHealthPercent = 0;
                            break;
                        }
                    case "207":
                        {
                            SelectUnit.DefaultDodge -= ApplyEquip.Effect[j].EffectValue;
                            break;
                        }
                    // Code 213 takes its value back off DefaultItemDrop.
                    case "213":
                        {
                            SelectUnit.DefaultItemDrop -= ApplyEquip.Effect[j].EffectValue;
                            break;
                        }
                }
            }

            // Basic effects are reverted after the Effect list, in the same order ItemApply added
            // them, with 108 removing the move-range bonus.
            for (int j = 0; j < ApplyEquip.EquipBasicEffect.Length; j++)
            {
                switch (ApplyEquip.EquipBasicEffect[j].Index)
                {
                    case "102":
                        {
                            if (SelectUnit.UnitBuffHealthPercent != 0)
                            {
                                SelectUnit.UnitBuffHealth -=
                            Mathf.RoundToInt(ApplyEquip.EquipBasicEffect[j].Value * SelectUnit.UnitBuffHealthPercent * 0.01f);
                                SelectUnit.UnitMaxHealth -=
                                    Mathf.RoundToInt(ApplyEquip.EquipBasicEffect[j].Value * SelectUnit.UnitBuffHealthPercent * 0.01f);
                            }
                            SelectUnit.UnitMaxHealth -= ApplyEquip.EquipBasicEffect[j].Value;
                            if (SelectUnit.UnitCurrentHealth > SelectUnit.UnitMaxHealth)
                            {
                                SelectUnit.UnitCurrentHealth = SelectUnit.UnitMaxHealth;
                            }
                            break;
                        }
                    case "103":
                        {
                            SelectUnit.UnitMaxHealth -= ApplyEquip.EquipBasicEffect[j].Value;
                            if (SelectUnit.UnitCurrentHealth > SelectUnit.UnitMaxHealth)
                            {
                                SelectUnit.UnitCurrentHealth = SelectUnit.UnitMaxHealth;
                            }
                            break;
                        }
                    case "104":
                        {
                            SelectUnit.UnitMaxHealth -= ApplyEquip.EquipBasicEffect[j].Value;
                            if (SelectUnit.UnitCurrentHealth > SelectUnit.UnitMaxHealth)
                            {
                                SelectUnit.UnitCurrentHealth = SelectUnit.UnitMaxHealth;
                            }
                            break;
                        }
                    case "105":
                        {
                            SelectUnit.DefaultDodge -= ApplyEquip.EquipBasicEffect[j].Value;
                            break;
                        }
                    case "106":
                        {
                            SelectUnit.DefaultDodge -= ApplyEquip.EquipBasicEffect[j].Value;
                            break;
                        }
                    case "107":
                        {
                            SelectUnit.DefaultDodge -= ApplyEquip.EquipBasicEffect[j].Value;
                            break;
                        }
                    // Code 108 exists only in the basic-effect list, so only this loop undoes move
                    // range.
                    case "108":
                        {
                            SelectUnit.UnitMoveRange -= ApplyEquip.EquipBasicEffect[j].Value;
                            break;
                        }
                    case "202":
                        {
                            SelectUnit.UnitMaxHealth -= ApplyEquip.EquipBasicEffect[j].Value;
                            if (SelectUnit.UnitCurrentHealth > SelectUnit.UnitMaxHealth)
                            {
                                SelectUnit.UnitCurrentHealth = SelectUnit.UnitMaxHealth;
                            }
                            break;
                        }
                    // Same as the Effect-list 203 case: removes the stored buff health from max
                    // health, clamps current health, and clears the percent buff.
                    case "203":
                        {
                            SelectUnit.UnitMaxHealth -= SelectUnit.UnitBuffHealth;
                            if (SelectUnit.UnitCurrentHealth > SelectUnit.UnitMaxHealth)
                            {
                                SelectUnit.UnitCurrentHealth = SelectUnit.UnitMaxHealth;
                            }
                            SelectUnit.UnitBuffHealth = 0;
                            SelectUnit.UnitBuffHealthPercent = 0;
                            break;
                        }
                    case "207":
                        {
                            SelectUnit.DefaultDodge -= ApplyEquip.EquipBasicEffect[j].Value;
                            break;
                        }
                    case "213":
                        {
                            SelectUnit.DefaultItemDrop -= ApplyEquip.EquipBasicEffect[j].Value;
                            break;
                        }
                }
            }
            // Stores the reduced stats back into UnitInfo before StatApply recomputes derived
            // values.
            XmlSaveLoad.Game_Data.UnitInfo[UnitSlotNum] = SelectUnit;
        }

        // StatApply runs even when the item had no effects, so the unit's derived stats are
        // refreshed on every revert.
        BridgeMng.StatApply(UnitSlotNum);
    }
    /// <summary>
    /// Opens the repair panel for the ship in CurrentSlotNum. Each of three damage parts gets a
    /// bar, a percentage label, gold and particle costs, and a repair button tinted by
    /// affordability.
    /// </summary>
    void ShipRepairButton()
    {
        // Records ShipRepair as the current panel, for back handling elsewhere in the class.
        CurrentBackUI = "ShipRepair";
        // If the resource is missing, Resources.Load returns null, the cast gives null, and
        // reading .text throws.
        var TextAssetData = Resources.Load("XML/Bridge/Bridge_Medical") as TextAsset;
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(TextAssetData.text);
        // Each InfoMedical element holds per-ship cost factors, matched by its UnitIndex text
        // against the ship's ShipIndex.
        XmlNodeList ListNodeCount = doc.GetElementsByTagName("InfoMedical");


        foreach (XmlNode KeyNode in ListNodeCount)
        {
            var ChangeKeyValue = KeyNode["UnitIndex"].InnerText;
            int GoldValue;
            int ParticleValue;

            // Only the first matching element is used, because of the break after the slot loop.
            // With no match, the panel opens showing whatever values it held before.
            if (ChangeKeyValue == XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].ShipIndex)
            {
                // Slot 1 is the engine, slot 2 the generator and slot 3 the crack. Each slot's
                // cost is its XML factor times the part's current status value.
                for (int i = 1; i <= 3; i++)
                {
                    GoldValue = 0;
                    ParticleValue = 0;

                    //엔진
                    if (i == 1)
                    {
                        // Cost grows linearly with status: a BreakGoldFactor01 of 100 and an
                        // EngineStatus of 3 give 300 gold. A status of 0 gives a cost of 0.
                        GoldValue = int.Parse(KeyNode["BreakGoldFactor01"].InnerText)
                                * XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].EngineStatus;
                        ParticleValue = int.Parse(KeyNode["BreakParticleFactor01"].InnerText)
                                * XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].EngineStatus;

                        // The bar fill is status divided by max status as floats. For example, 3
                        // out of 10 fills 0.3, and the label below shows Mathf.RoundToInt(30) as
                        // "30".
                        ShipRepair_UI.transform.FindChild("Slot_" + i + "/IconBG/Status").GetComponent<UISprite>().fillAmount
                            = (float)XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].EngineStatus
                            / (float)XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].EngineMaxStatus;
                        ShipRepair_UI.transform.FindChild("Slot_" + i + "/IconBG/DLabel").GetComponent<UILabel>().text
                            = Mathf.RoundToInt(
                            (float)XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].EngineStatus
                            / (float)XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].EngineMaxStatus * 100)
                            + "";
                    }

                    //변압기
                    if (i == 2)
                    {
                        GoldValue = int.Parse(KeyNode["BreakGoldFactor02"].InnerText)
                                * XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].GeneratorStatus;
                        ParticleValue = int.Parse(KeyNode["BreakParticleFactor02"].InnerText)
                                * XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].GeneratorStatus;

                        ShipRepair_UI.transform.FindChild("Slot_" + i + "/IconBG/Status").GetComponent<UISprite>().fillAmount
                            = (float)XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].GeneratorStatus
                            / (float)XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].GeneratorMaxStatus;
                        ShipRepair_UI.transform.FindChild("Slot_" + i + "/IconBG/DLabel").GetComponent<UILabel>().text
                            = Mathf.RoundToInt(
                            (float)XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].GeneratorStatus
                            / (float)XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].GeneratorMaxStatus * 100)
                            + "";
                    }

                    //균열
                    if (i == 3)
                    {
                        GoldValue = int.Parse(KeyNode["BreakGoldFactor03"].InnerText)
                                * XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].CrackStatus;
                        ParticleValue = int.Parse(KeyNode["BreakParticleFactor03"].InnerText)
                                * XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].CrackStatus;

                        // Slot 3 is addressed by a literal path, which names the same children
                        // that "Slot_" + i builds when i is 3.
                        ShipRepair_UI.transform.FindChild("Slot_3/IconBG/Status").GetComponent<UISprite>().fillAmount
                            = (float)XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].CrackStatus
                            / (float)XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].CrackMaxStatus;
                        ShipRepair_UI.transform.FindChild("Slot_3/IconBG/DLabel").GetComponent<UILabel>().text
                            = Mathf.RoundToInt(
                            (float)XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].CrackStatus
                            / (float)XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].CrackMaxStatus * 100)
                            + "";
                    }

                    // The "n0" format prints the whole number with the current culture's group
                    // separators and no decimals, so 12000 can appear as 12,000.
                    ShipRepair_UI.transform.FindChild("Slot_" + i + "/GoldFrame/DLabel").GetComponent<UILabel>()
                        .text = GoldValue.ToString("n0");
                    ShipRepair_UI.transform.FindChild("Slot_" + i + "/ParticleFrame/DLabel").GetComponent<UILabel>()
                            .text = ParticleValue.ToString("n0");

                    //수복 버튼
                    if (GoldValue > XmlSaveLoad.Game_Data.Gold || ParticleValue > XmlSaveLoad.Game_Data.Particles
                        || GoldValue == 0)
                    {
                        // The button is grayed when either cost is more than the player's Gold or
                        // Particles, or when the gold cost is 0, which happens whenever the part's
                        // status is 0. Setting TweenColor.from as well keeps the tween starting
                        // from the same color.
                        ShipRepair_UI.transform.FindChild("Slot_" + i + "/RepairButton").GetComponent<UISprite>().color = Color.gray;
                        ShipRepair_UI.transform.FindChild("Slot_" + i + "/RepairButton").GetComponent<TweenColor>().from = Color.gray;
                    }
                    else
                    {
                        // An affordable repair with a nonzero gold cost gets GreenColor on both
                        // the sprite and the tween start.
                        ShipRepair_UI.transform.FindChild("Slot_" + i + "/RepairButton").GetComponent<UISprite>().color = GreenColor;
                        ShipRepair_UI.transform.FindChild("Slot_" + i + "/RepairButton").GetComponent<TweenColor>().from = GreenColor;
                    }
                }
                // Stops at the first ship entry that matches, so a later duplicate entry with the
                // same index is never read.
                break;
            }
        }

        // The panel is activated after its labels are filled, so it first appears with the new
        // values.
        ShipRepair_UI.SetActive(true);

        // TextUIConvert runs on the panel only while BridgeMng.ConvertCheck_ShipRepair is false.
        // The flag is set right after, so later openings skip the conversion.
        if (!BridgeMng.ConvertCheck_ShipRepair)
        {
            XmlScript.TextUIConvert(ShipRepair_UI);
            BridgeMng.ConvertCheck_ShipRepair = true;
        }

    }

    /// <summary>
    /// Leaves the repair panel: the back target returns to ShipInfo, and the ship info view for the
    /// same slot is redrawn before the repair panel is hidden.
    /// </summary>
    void RepairEnd()
    {
        CurrentBackUI = "ShipInfo";
        BridgeMng.ShipInfomationSetting(CurrentSlotNum);
        ShipRepair_UI.SetActive(false);
    }
}
