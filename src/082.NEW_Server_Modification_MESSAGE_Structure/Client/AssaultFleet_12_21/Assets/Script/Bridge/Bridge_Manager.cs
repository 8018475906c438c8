/*
 * Fills a unit's equipment panel and a ship item list from game data into NGUI widgets.
 * UnitInventorySetting marks one of five equipment slots as selected. It draws each slot's icon
 * and stars, fills the detail area for the selected item according to its slot type, and then
 * hands the same slot number to UnitItemListSetting. ShipItemListSetting treats the children of a
 * scroll view as a reusable pool: it fills one child per matching ship item, creates new ones only
 * when the pool is short, and hides the leftovers. Both methods read shared state:
 * CurrentSelectEquipSlotNum, SelectUIUnitNum, ButtonMng, ConvertString and Game_Data.
 */
using UnityEngine;
using static XmlSaveLoad;
using System;

public partial class Bridge_Manager : MonoBehaviour {
	/// <summary>
	/// Called with the clicked slot object, or with any other object to keep the current selection.
	/// Slot numbers are 0 SubWeaponSlot, 1 MainWeaponSlot, 2 AccessorySlot, 3 ArmorSlot and 4
	/// SupplySlot, and they index UnitEquip of the unit at SelectUIUnitNum.
	/// </summary>
	public void UnitInventorySetting(GameObject Obj)
	{
		// Text conversion of the panel runs once per instance; the flag stops later calls from
		// converting it again.
		if (!ConvertCheck_UnitItem) {
			ButtonMng.UnitItemSlot_UI.gameObject.SetActive (true);
			XmlScript.TextUIConvert(ButtonMng.UnitItemSlot_UI);
			ConvertCheck_UnitItem = true;
		}

		Transform ModelObj = ButtonMng.UnitItemSlot_UI.transform;
		ButtonMng.CurrentBackUI = "UnitItemSlot";

		Equip EquipInfo = new Equip ();
		if (Obj.name == "SubWeaponSlot") {
			// The scroll bar is reset only when the selection moves to a different slot, so
			// clicking the already selected slot keeps the list's scroll position.
			if (CurrentSelectEquipSlotNum != 0) {
				ButtonMng.UnitItemSlot_UI.transform.FindChild ("Scroll Bar").GetComponent<UISlider> ().value = 0.0f;
			}
			CurrentSelectEquipSlotNum = 0;
		} else if (Obj.name == "MainWeaponSlot") {
			if (CurrentSelectEquipSlotNum != 1) {
				ButtonMng.UnitItemSlot_UI.transform.FindChild ("Scroll Bar").GetComponent<UISlider> ().value = 0.0f;
			}
			CurrentSelectEquipSlotNum = 1;
		} else if (Obj.name == "AccessorySlot") {
			if (CurrentSelectEquipSlotNum != 2) {
				ButtonMng.UnitItemSlot_UI.transform.FindChild ("Scroll Bar").GetComponent<UISlider> ().value = 0.0f;
			}
			CurrentSelectEquipSlotNum = 2;
		} else if (Obj.name == "ArmorSlot") {
			if (CurrentSelectEquipSlotNum != 3) {
				ButtonMng.UnitItemSlot_UI.transform.FindChild ("Scroll Bar").GetComponent<UISlider> ().value = 0.0f;
			}
			CurrentSelectEquipSlotNum = 3;
		} else if (Obj.name == "SupplySlot") {
			if (CurrentSelectEquipSlotNum != 4) {
				ButtonMng.UnitItemSlot_UI.transform.FindChild ("Scroll Bar").GetComponent<UISlider> ().value = 0.0f;
			}
			CurrentSelectEquipSlotNum = 4;
		}

		// The loop maps i to the same child names and order as the slot numbers above. Every one
		// of these five children must exist, because a missing one makes FindChild return null and
		// the .gameObject access throws.
		for (int i = 0; i < 5; i++) {
			GameObject EquipSlotObj = null;
				
			if(i == 0){
				EquipSlotObj = ModelObj.FindChild ("SubWeaponSlot").gameObject;
			}else if(i == 1){
				EquipSlotObj = ModelObj.FindChild ("MainWeaponSlot").gameObject;
			}else if(i == 2){
				EquipSlotObj = ModelObj.FindChild ("AccessorySlot").gameObject;
			}else if(i == 3){
				EquipSlotObj = ModelObj.FindChild ("ArmorSlot").gameObject;
			}else if(i == 4){
				EquipSlotObj = ModelObj.FindChild ("SupplySlot").gameObject;
			}


			// The selected slot is tinted with ButtonMng.GreenColor and the other four turn gray,
			// so only one slot is highlighted at a time.
			if(i == CurrentSelectEquipSlotNum){
				EquipSlotObj.GetComponent<UISprite> ().color = ButtonMng.GreenColor;
			}else{
				EquipSlotObj.GetComponent<UISprite> ().color = Color.gray;
			}

			// A null EquipIndex marks an empty slot. Otherwise EquipIndex doubles as the sprite
			// name for the slot image.
			if (Game_Data.UnitInfo [SelectUIUnitNum].UnitEquip [i].EquipIndex != null) {
				EquipSlotObj.transform.FindChild ("ItemImage").GetComponent<UISprite> ().spriteName = Game_Data.UnitInfo [SelectUIUnitNum].UnitEquip [i].EquipIndex;

				// Shows one star per entry in Effect, capped at five; (a+1).ToString("00") builds
				// the names "01_Star" to "05_Star". For example, three effects show 01 to 03 and
				// hide 04 and 05.
				for(int a = 0; a < 5; a++){
					if(a < Game_Data.UnitInfo [SelectUIUnitNum].UnitEquip [i].Effect.Count){
						EquipSlotObj.transform.FindChild ("ItemImage/" + (a+1).ToString("00") + "_Star").gameObject.SetActive(true);
					}else{
						EquipSlotObj.transform.FindChild ("ItemImage/" + (a+1).ToString("00") + "_Star").gameObject.SetActive(false);
					}
				}

				EquipSlotObj.transform.FindChild ("ItemImage").gameObject.SetActive (true);
				EquipSlotObj.transform.FindChild ("Empty").gameObject.SetActive (false);
			} else {
				EquipSlotObj.transform.FindChild ("ItemImage").gameObject.SetActive (false);
				EquipSlotObj.transform.FindChild ("Empty").gameObject.SetActive (true);

				// Stars are hidden on empty slots, so a slot emptied since the last call does not
				// keep stale stars.
				for(int a = 0; a < 5; a++){
					EquipSlotObj.transform.FindChild ("ItemImage/" + (a+1).ToString("00") + "_Star").gameObject.SetActive(false);
				}
			}
		}

		// From here on the detail area describes only the selected slot's item.
		EquipInfo = Game_Data.UnitInfo[SelectUIUnitNum].UnitEquip[CurrentSelectEquipSlotNum];

		// When the selected slot is empty, the detail view and the button are hidden and the
		// placeholder is shown. The item list is still refreshed for that slot before the early
		// return, so the player can pick something to equip.
		if (EquipInfo.EquipIndex == null) {
			ModelObj.FindChild ("CurrentItemSlot").gameObject.SetActive (false);
			ModelObj.FindChild ("CurrentItemSlotEmpty").gameObject.SetActive (true);
			ModelObj.FindChild ("Button").gameObject.SetActive (false);

			UnitItemListSetting (CurrentSelectEquipSlotNum);

			ModelObj.gameObject.SetActive (true);
			return;
		}
		ModelObj.FindChild ("CurrentItemSlot").gameObject.SetActive (true);
		ModelObj.FindChild ("Button").gameObject.SetActive (true);

		ModelObj.FindChild ("CurrentItemSlot/Icon").GetComponent<UISprite> ().spriteName = EquipInfo.EquipIndex;

		// Only "Kor" and "Eng" set the name. Any other language value leaves the label with
		// whatever text it held before.
		if (Status_Data.GameLanguage == "Kor") {
			ModelObj.FindChild ("CurrentItemSlot/DItemNameLabel").GetComponent<UILabel> ().text = XmlScript.EnterString (EquipInfo.EquipName);
		} else if (Status_Data.GameLanguage == "Eng") {
			ModelObj.FindChild ("CurrentItemSlot/DItemNameLabel").GetComponent<UILabel> ().text = XmlScript.EnterString (EquipInfo.EquipName_Eng);
		}
		// Stars for the detail view follow the same rule as the slot stars above: one per Effect
		// entry, up to five.
		for (int i = 0; i < 5; i++) {
			if (i < EquipInfo.Effect.Count) {
				ModelObj.FindChild ("CurrentItemSlot/" + (i+1).ToString("00") + "_Star").gameObject.SetActive (true);
			} else {
				ModelObj.FindChild ("CurrentItemSlot/" + (i+1).ToString("00") + "_Star").gameObject.SetActive (false);
			}
		}

		// Slots 0 and 1 are weapons and show five stat rows plus a DPS value.
		if (CurrentSelectEquipSlotNum < 2) {
			// For this one listed index the DPS label and value are hidden; every other weapon
			// shows them.
			if (EquipInfo.EquipIndex != "1000209") {
				ModelObj.FindChild ("CurrentItemSlot/DPS").GetComponent<UILabel> ().text = "DPS";
				// DPS is damage divided by EquipBulletSpeed, rounded to the nearest integer. For
				// example, damage 30 with a speed of 0.4 gives 75.
				ModelObj.FindChild ("CurrentItemSlot/DEffectValueLabel").GetComponent<UILabel> ().text = Mathf.RoundToInt (EquipInfo.EquipDamage / EquipInfo.EquipBulletSpeed).ToString ();
				ModelObj.FindChild ("CurrentItemSlot/DPS").gameObject.SetActive (true);
				ModelObj.FindChild ("CurrentItemSlot/DEffectValueLabel").gameObject.SetActive (true);
			} else {
				ModelObj.FindChild ("CurrentItemSlot/DPS").gameObject.SetActive (false);
				ModelObj.FindChild ("CurrentItemSlot/DEffectValueLabel").gameObject.SetActive (false);
			}
			// ConvertString entries 5 to 9 supply the row captions for the weapon layout, so these
			// indexes must stay in step with that table.
			ModelObj.FindChild ("CurrentItemSlot/01_Option").GetComponent<UILabel> ().text = ConvertString [5];
			ModelObj.FindChild ("CurrentItemSlot/01_Option/Icon").GetComponent<UISprite> ().spriteName = "88_01_Damage";
			ModelObj.FindChild ("CurrentItemSlot/01_Option/Value").GetComponent<UILabel> ().text = EquipInfo.EquipDamage.ToString();
			
			ModelObj.FindChild ("CurrentItemSlot/02_Option").GetComponent<UILabel> ().text = ConvertString [6];
			ModelObj.FindChild ("CurrentItemSlot/02_Option/Icon").GetComponent<UISprite> ().spriteName = "88_02_Range";
			ModelObj.FindChild ("CurrentItemSlot/02_Option/Value").GetComponent<UILabel> ().text = EquipInfo.EquipDistance.ToString();
			
			ModelObj.FindChild ("CurrentItemSlot/03_Option").GetComponent<UILabel> ().text = ConvertString [7];
			ModelObj.FindChild ("CurrentItemSlot/03_Option/Icon").GetComponent<UISprite> ().spriteName = "88_03_Ammo";
			// Ammo is shown as current over maximum, for example "12 / 30".
			ModelObj.FindChild ("CurrentItemSlot/03_Option/Value").GetComponent<UILabel> ().text = EquipInfo.EquipMagazine.ToString () + " / " + EquipInfo.EquipMaxMagazine.ToString ();
			
			ModelObj.FindChild ("CurrentItemSlot/04_Option").GetComponent<UILabel> ().text = ConvertString [8];
			ModelObj.FindChild ("CurrentItemSlot/04_Option/Icon").GetComponent<UISprite> ().spriteName = "88_04_RoF";
			// The speed is written with one decimal and an "s" suffix, so 0.4 is displayed as
			// "0.4s".
			ModelObj.FindChild ("CurrentItemSlot/04_Option/Value").GetComponent<UILabel> ().text = EquipInfo.EquipBulletSpeed.ToString("0.0") + "s";
			
			ModelObj.FindChild ("CurrentItemSlot/05_Option").GetComponent<UILabel> ().text = ConvertString [9];
			ModelObj.FindChild ("CurrentItemSlot/05_Option/Icon").GetComponent<UISprite> ().spriteName = "88_05_Acc";
			ModelObj.FindChild ("CurrentItemSlot/05_Option/Value").GetComponent<UILabel> ().text = EquipInfo.EquipCurrentAngle.ToString();

			ModelObj.FindChild ("CurrentItemSlot/Description").GetComponent<UILabel> ().text = ButtonMng.ItemDescriptionConvert (EquipInfo);

			// All five rows and the model icon are switched on here, because a previous non-weapon
			// selection may have hidden them.
			ModelObj.FindChild ("CurrentItemSlot/ModelIcon").gameObject.SetActive (true);
			ModelObj.FindChild ("CurrentItemSlot/01_Option").gameObject.SetActive (true);
			ModelObj.FindChild ("CurrentItemSlot/02_Option").gameObject.SetActive (true);
			ModelObj.FindChild ("CurrentItemSlot/03_Option").gameObject.SetActive (true);
			ModelObj.FindChild ("CurrentItemSlot/04_Option").gameObject.SetActive (true);
			ModelObj.FindChild ("CurrentItemSlot/05_Option").gameObject.SetActive (true);
			// For the sub weapon slot only, the model icon is hidden again when the sixth
			// character of the unit's UnitIndex is '2'. UnitIndex must therefore be at least six
			// characters long.
			if (CurrentSelectEquipSlotNum == 0) {
				if (Game_Data.UnitInfo[SelectUIUnitNum].UnitIndex [5] == '2') {
					ModelObj.FindChild ("CurrentItemSlot/ModelIcon").gameObject.SetActive (false);
				}
			}
		} else if(CurrentSelectEquipSlotNum == 2 || CurrentSelectEquipSlotNum == 3){
			// Accessories and armor both use a single row taken from EquipBasicEffect[0], so that
			// list must not be empty. The accessory value is shown as "- N%" and the armor value
			// as "+ N%".
			if(CurrentSelectEquipSlotNum == 2){
				ModelObj.FindChild ("CurrentItemSlot/01_Option").GetComponent<UILabel> ().text = ConvertString [9];
				ModelObj.FindChild ("CurrentItemSlot/01_Option/Icon").GetComponent<UISprite> ().spriteName = "88_05_Acc";
				ModelObj.FindChild ("CurrentItemSlot/01_Option/Value").GetComponent<UILabel> ().text = "- " + EquipInfo.EquipBasicEffect[0].Value + "%";
			}else{
				ModelObj.FindChild ("CurrentItemSlot/01_Option").GetComponent<UILabel> ().text = ConvertString [10];
				ModelObj.FindChild ("CurrentItemSlot/01_Option/Icon").GetComponent<UISprite> ().spriteName = "88_10_Dodge";
				ModelObj.FindChild ("CurrentItemSlot/01_Option/Value").GetComponent<UILabel> ().text = "+ " + EquipInfo.EquipBasicEffect[0].Value + "%";
			}
			ModelObj.FindChild ("CurrentItemSlot/Description").GetComponent<UILabel> ().text = ButtonMng.ItemDescriptionConvert (EquipInfo);

			// This hides the weapon-only parts and rows 2 to 5, which a weapon shown earlier may
			// have left visible.
			ModelObj.FindChild ("CurrentItemSlot/ModelIcon").gameObject.SetActive (false);
			ModelObj.FindChild ("CurrentItemSlot/DPS").gameObject.SetActive (false);
			ModelObj.FindChild ("CurrentItemSlot/DEffectValueLabel").gameObject.SetActive (false);
			ModelObj.FindChild ("CurrentItemSlot/01_Option").gameObject.SetActive (true);
			ModelObj.FindChild ("CurrentItemSlot/02_Option").gameObject.SetActive (false);
			ModelObj.FindChild ("CurrentItemSlot/03_Option").gameObject.SetActive (false);
			ModelObj.FindChild ("CurrentItemSlot/04_Option").gameObject.SetActive (false);
			ModelObj.FindChild ("CurrentItemSlot/05_Option").gameObject.SetActive (false);
		}else if(CurrentSelectEquipSlotNum == 4){
			ModelObj.FindChild ("CurrentItemSlot/01_Option").GetComponent<UILabel> ().text = ConvertString [11];
			// Items with these six indices get ConvertString[12] and the range-target icon; every
			// other supply item gets ConvertString[13] and the plain target icon.
			if(EquipInfo.EquipIndex == "1000508" || EquipInfo.EquipIndex == "1000506" || EquipInfo.EquipIndex == "1000505" || EquipInfo.EquipIndex == "1000503" || EquipInfo.EquipIndex == "1000501" || EquipInfo.EquipIndex == "1000509"){
				ModelObj.FindChild ("CurrentItemSlot/01_Option/Value").GetComponent<UILabel> ().text = ConvertString [12];
				ModelObj.FindChild ("CurrentItemSlot/01_Option/Icon").GetComponent<UISprite> ().spriteName = "88_07_TargetRange";
			}else{
				ModelObj.FindChild ("CurrentItemSlot/01_Option/Value").GetComponent<UILabel> ().text = ConvertString [13];
				ModelObj.FindChild ("CurrentItemSlot/01_Option/Icon").GetComponent<UISprite> ().spriteName = "88_06_Target";
			}

			ModelObj.FindChild ("CurrentItemSlot/02_Option").GetComponent<UILabel> ().text = ConvertString [14];
			ModelObj.FindChild ("CurrentItemSlot/02_Option/Icon").GetComponent<UISprite> ().spriteName = "88_02_Range";
			ModelObj.FindChild ("CurrentItemSlot/02_Option/Value").GetComponent<UILabel> ().text = EquipInfo.EquipDistance.ToString();

			ModelObj.FindChild ("CurrentItemSlot/03_Option").GetComponent<UILabel> ().text = ConvertString [15];
			ModelObj.FindChild ("CurrentItemSlot/03_Option/Icon").GetComponent<UISprite> ().spriteName = "88_08_Count";
			ModelObj.FindChild ("CurrentItemSlot/03_Option/Value").GetComponent<UILabel> ().text = EquipInfo.EquipUseCount.ToString();
			
			ModelObj.FindChild ("CurrentItemSlot/Description").GetComponent<UILabel> ().text = ButtonMng.ItemDescriptionConvert (EquipInfo);

			// Rows 4 and 5 and the weapon-only parts are hidden so that nothing from an earlier
			// weapon display remains.
			ModelObj.FindChild ("CurrentItemSlot/ModelIcon").gameObject.SetActive (false);
			ModelObj.FindChild ("CurrentItemSlot/DPS").gameObject.SetActive (false);
			ModelObj.FindChild ("CurrentItemSlot/DEffectValueLabel").gameObject.SetActive (false);
			ModelObj.FindChild ("CurrentItemSlot/01_Option").gameObject.SetActive (true);
			ModelObj.FindChild ("CurrentItemSlot/02_Option").gameObject.SetActive (true);
			ModelObj.FindChild ("CurrentItemSlot/03_Option").gameObject.SetActive (true);
			ModelObj.FindChild ("CurrentItemSlot/04_Option").gameObject.SetActive (false);
			ModelObj.FindChild ("CurrentItemSlot/05_Option").gameObject.SetActive (false);
		}

		// The detail view is revealed only after all of its fields are written. The list is then
		// refreshed for the same slot, and the panel is shown last.
		ModelObj.FindChild ("CurrentItemSlot").gameObject.SetActive (true);
		ModelObj.FindChild ("CurrentItemSlotEmpty").gameObject.SetActive (false);

		UnitItemListSetting (CurrentSelectEquipSlotNum);
		ButtonMng.UnitItemSlot_UI.gameObject.SetActive (true);
	}

	/// <summary>
	/// Lists the ship inventory items that belong to equipment slot EquipSlotNum, filling pooled
	/// children of the scroll view in inventory order.
	/// </summary>
	void ShipItemListSetting(int EquipSlotNum)
	{
		Transform ItemInventoryUI = ButtonMng.ShipItemSlot_UI.transform;
		Transform ItemScroll = ItemInventoryUI.FindChild ("Scroll View");
		// The prefab is loaded on every call but instantiated only when the pool has fewer
		// children than there are matching items.
		GameObject ItemSlot = Resources.Load ("Prefab/Bridge/UIModel/ShipItemSlot") as GameObject;

		// ListCount counts the matches so far and also serves as the index of the next pooled
		// child to fill.
		int ListCount = 0;

		for (int i = 0; i < Game_Data.ShipItemInventory.Count; i++) {

			ShipItemStatus TempItem = Game_Data.ShipItemInventory [i];
			// An item matches when the third character of its Index equals EquipSlotNum + 1
			// written as a string. For example, slot 0 matches indices whose third character is
			// '1'.
			if(TempItem.Index[2].ToString() == (EquipSlotNum+1).ToString()){
				GameObject NewUnitObj;

				// A reused child is reactivated and renamed to the inventory position i, so its
				// name always reflects the item it currently shows.
				if (ListCount < ItemScroll.childCount) {
					NewUnitObj = ItemScroll.GetChild (ListCount).gameObject;

					NewUnitObj.SetActive (true);
					ItemScroll.GetChild (ListCount).name = i.ToString ();
				} else {
					NewUnitObj = Instantiate (ItemSlot, Vector3.zero, Quaternion.identity) as GameObject;
					NewUnitObj.transform.parent = ItemScroll;
					// New slots are placed in a horizontal row 380 units apart starting at x =
					// -230. For example, the third match (ListCount 2) lands at x = 530, y = 340.
					// Reused children keep the position they already had.
					NewUnitObj.transform.localPosition = new Vector3 (380 * (ListCount) - 230, 340, 0.0f);
					NewUnitObj.transform.localScale = Vector3.one;

					NewUnitObj.name = i.ToString ();
				}

				ShipItemStatus ItemInfo = Game_Data.ShipItemInventory [i];
				NewUnitObj.transform.FindChild ("Icon").GetComponent<UISprite> ().spriteName = ItemInfo.Index;

				if (Status_Data.GameLanguage == "Kor") {
					NewUnitObj.transform.FindChild ("DItemNameLabel").GetComponent<UILabel> ().text = XmlScript.EnterString (ItemInfo.ItemName);
				} else if (Status_Data.GameLanguage == "Eng") {
					NewUnitObj.transform.FindChild ("DItemNameLabel").GetComponent<UILabel> ().text = XmlScript.EnterString (ItemInfo.ItemName_Eng);
				}

				// One star is shown per OptionStackCount, capped at five.
				for (int j = 0; j < 5; j++) {
					if (j < Game_Data.ShipItemInventory [i].OptionStackCount) {
						NewUnitObj.transform.FindChild ((j + 1).ToString ("00") + "_Star").gameObject.SetActive (true);
					} else {
						NewUnitObj.transform.FindChild ((j + 1).ToString ("00") + "_Star").gameObject.SetActive (false);
					}
				}
				// Each item has up to three effect rows, and a condition of "0" hides that row.
				// ItemEffectCondition, Value and both description arrays need at least three
				// entries.
				for (int j = 0; j < 3; j++) {
					if (ItemInfo.ItemEffectCondition [j] != "0") {
						if (Status_Data.GameLanguage == "Kor") {
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option").GetComponent<UILabel> ().text = ItemInfo.ItemEffectDescription[j];
						} else if (Status_Data.GameLanguage == "Eng") {
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option").GetComponent<UILabel> ().text = ItemInfo.ItemEffectDescription_Eng[j];
						}
						// The sign and suffix depend on the condition code. "118" gets a minus
						// with no percent; "117" and "121" get a minus with a percent; "111" to
						// "113" get a plus with a percent; all other codes get a plus alone.
						if (ItemInfo.ItemEffectCondition [j] == "118") {
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Value").GetComponent<UILabel> ().text = "- " + ItemInfo.Value [j].ToString ();
						} else if (ItemInfo.ItemEffectCondition [j] == "117" || ItemInfo.ItemEffectCondition [j] == "121") {
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Value").GetComponent<UILabel> ().text = "- " + ItemInfo.Value [j].ToString () + "%";
						} else if (ItemInfo.ItemEffectCondition [j] == "111" || ItemInfo.ItemEffectCondition [j] == "112" || ItemInfo.ItemEffectCondition [j] == "113") {
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Value").GetComponent<UILabel> ().text = "+ " + ItemInfo.Value [j].ToString () + "%";
						} else {
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Value").GetComponent<UILabel> ().text = "+ " + ItemInfo.Value[j].ToString();
						}

						// "119" and "120" fall into the plain plus branch above and then have "%"
						// appended, so a value of 5 becomes "+ 5%".
						if (ItemInfo.ItemEffectCondition [j] == "119" || ItemInfo.ItemEffectCondition [j] == "120") {
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Value").GetComponent<UILabel> ().text += "%";
						}

						// The icon is chosen by condition code. A code outside "101" to "123" sets
						// no sprite, so a reused slot keeps the icon from its previous item.
						switch (ItemInfo.ItemEffectCondition [j]) {
						case "101":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_12_Hull";
							break;
						case "102":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_13_Spd";
							break;
						case "103":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_14_SpdAccel";
							break;
						case "104":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_15_RotSpd";
							break;
						case "105":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_16_RotSpdAccel";
							break;
						case "106":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_17_DebuffShot";
							break;
						case "107":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_18_CannonCount";
							break;
						case "108":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_19_LaserCount";
							break;
						case "109":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_20_Cannon_Distance";
							break;
						case "110":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_21_LaserDistance";
							break;
						case "111":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_22_CannonDMG";
							break;
						case "112":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_23_LaserDMG";
							break;
						case "113":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_24_MissileDMG";
							break;
						case "114":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_25_MissileTarget";
							break;
						case "115":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_31_MaxPower_Range";
							break;
						case "116":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_26_PowerRG";
							break;
						case "117":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_27_SkillUsePower";
							break;
						case "118":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_28_RepairCost";
							break;
						case "119":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_29_HullRepair";
							break;
						case "120":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_30_ShipSurvive";
							break;
						case "121":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_32_Broken_Resist";
							break;
						case "122":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_33_Broken_Recovery";
							break;
						case "123":
							NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option/Icon").GetComponent<UISprite> ().spriteName = "88_34_Shield_Effect";
							break;
						}

						NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option").gameObject.SetActive (true);
					} else {
						NewUnitObj.transform.FindChild ("0" + (j + 1) + "_Option").gameObject.SetActive (false);
					}
				}

				// The description is written last, after the rows, and is built from the same item
				// record.
				NewUnitObj.transform.FindChild ("Description").GetComponent<UILabel> ().text = ButtonMng.ItemDescriptionConvert (ItemInfo);

				ListCount++;
			}
		}

		// Repositions the scroll view now that the set of active children has changed.
		ItemScroll.GetComponent<UIScrollView> ().UpdatePosition ();

		// The list always opens scrolled to its start, whatever slot was shown before.
		ItemInventoryUI.transform.FindChild ("Scroll Bar").GetComponent<UIScrollBar> ().value = 0.0f;

		// Pooled children beyond the number of matches are deactivated rather than destroyed. For
		// example, 4 matches with 6 children hides children 4 and 5, keeping them for a later,
		// longer list.
		if (ListCount < ItemScroll.childCount) {
			for (; ListCount < ItemScroll.childCount;) {
				ItemScroll.GetChild (ListCount).gameObject.SetActive (false);
				ListCount++;
			}
		}
	}
}
