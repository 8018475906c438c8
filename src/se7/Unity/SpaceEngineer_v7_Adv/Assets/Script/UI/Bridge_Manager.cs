/*
 * Fills the bridge screen's NGUI panels from the shared save data in XmlSaveLoad.Game_Data: the
 * equipment list for one equip slot, the unit and ship final-choice panels, and the background
 * slider. Each list reuses the existing children of its grid in order, instantiates a prefab only
 * when it runs out of children, and rebinds every label, sprite and toggle on each call. After a
 * choice is made, InGameLoad or InShipLoad checks the FinalUnit or FinalShip array and starts a
 * coroutine that loads the clear-load scene. UnitResearchApply writes research stat bonuses back
 * into the saved unit list.
 */
using UnityEngine;
using System.Collections;

public partial class Bridge_Manager : MonoBehaviour {

	// 아군 장착 무기를 표시해주는 함수.
	private void UnitItemListSetting(int EquipSlotNum)
	{
		// 아이템 리스트를 표시해줄 UI를 찾아온다.
		Transform PanelObj = ButtonMng.UnitItemSlot_UI.transform;
		// The slot pool sits directly under the Scroll View object, so the k-th matching item
		// always lands on child k.
		Transform Grid = PanelObj.FindChild("Scroll View");
		// The prefab is loaded once per call but is only instantiated when the pool has fewer
		// children than there are matching items.
		Object DSlot = Resources.Load("Prefab/Bridge/UIModel/ItemSlot");
		// SlotNum counts matching items. It is both the next child index and the horizontal
		// position index.
		int SlotNum = 0;

		// Only items whose EquipIndex has a fifth character equal to EquipSlotNum + 1 are kept.
		// For example, EquipSlotNum 2 keeps items whose fifth character is '3'. Every EquipIndex
		// must have at least five characters or the index throws.
		for(int i = 0; i < XmlSaveLoad.Game_Data.Inventory.Count; i++)
		{
			// 아이템 타입을 체크후 등록해준다.
			if(XmlSaveLoad.Game_Data.Inventory[i].EquipIndex[4].ToString() == (EquipSlotNum + 1).ToString())
			{
				GameObject DItemObj;
				// A pooled slot is reused and reactivated. Every child it shows is set again
				// below, because it may still hold another item's state.
				if(SlotNum < Grid.childCount)
				{
					DItemObj = Grid.GetChild(SlotNum).gameObject;
					DItemObj.SetActive(true);
					// The slot's name is the inventory index i, not its position in the list, so
					// it maps straight back into Game_Data.Inventory.
					Grid.GetChild(SlotNum).name = i.ToString();
				}
				else
				{
					// This runs only when all pooled children are already used.
					DItemObj = Object.Instantiate(DSlot, Vector3.zero, Quaternion.identity) as GameObject;
					DItemObj.transform.parent = Grid;
					// Slots are spaced 380 units apart, so slot 0 is at x = -230, slot 1 at 150
					// and slot 2 at 530. Reused slots keep the position they were created with.
					DItemObj.transform.localPosition = new Vector3(380 * SlotNum - 230, 340, 0);
					DItemObj.transform.localScale = Vector3.one;
					DItemObj.name = i.ToString();
				}

				Equip OneItem = XmlSaveLoad.Game_Data.Inventory[i];
				// The icon sprite is looked up by the item's EquipIndex string.
				DItemObj.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = OneItem.EquipIndex;
	
				// For any language other than "Kor" or "Eng" the name label is left as it was.
				if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
				{
					DItemObj.transform.FindChild("DItemNameLabel").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.EnterString(OneItem.EquipName);
				}
				else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
				{
					DItemObj.transform.FindChild("DItemNameLabel").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.EnterString(OneItem.EquipName_Eng);
				}

				// Exactly five star objects, 01_Star to 05_Star, exist per slot. The first
				// Effect.Count of them are shown, so 3 effects light stars 01 to 03 and hide 04
				// and 05. A count of five or more shows all five.
				for(int j = 0; j < 5; j++)
				{
					if(j < XmlSaveLoad.Game_Data.Inventory[i].Effect.Count) DItemObj.transform.FindChild((j + 1).ToString("00") + "_Star").gameObject.SetActive(true);
					else DItemObj.transform.FindChild((j + 1).ToString("00") + "_Star").gameObject.SetActive(false);
				}


				// Slot numbers below 2, including negative ones, take the weapon layout with five
				// option rows and a DPS readout.
				if(EquipSlotNum < 2)
				{
					// 무기류는 DPS를 표시해주도록 한다.
					if(OneItem.EquipIndex != "1000209")
					{
						// Only the EquipIndex "1000209" hides the DPS pair. Every other weapon
						// shows it.
						DItemObj.transform.FindChild ("DPS").GetComponent<UILabel>().text = "DPS";
						// DPS is damage divided by the EquipBulletSpeed value, rounded to an
						// integer. For example, damage 30 with a speed of 1.5 gives 20.
						DItemObj.transform.FindChild ("DEffectValueLabel").GetComponent<UILabel>().text = Mathf.RoundToInt((OneItem.EquipDamage / OneItem.EquipBulletSpeed)).ToString();
						DItemObj.transform.FindChild ("DPS").gameObject.SetActive(true);
						DItemObj.transform.FindChild ("DEffectValueLabel").gameObject.SetActive(true);

					}
					else
					{
						DItemObj.transform.FindChild ("DPS").gameObject.SetActive(false);
						DItemObj.transform.FindChild ("DEffectValueLabel").gameObject.SetActive(false);
					}

					// ConvertString supplies the option captions by fixed index. This file reads
					// indices 5 to 17, so it must hold at least 18 entries.
					DItemObj.transform.FindChild ("01_Option").GetComponent<UILabel>().text = ConvertString[5];
					DItemObj.transform.FindChild ("01_Option/Icon").GetComponent<UISprite>().spriteName = "88_01_Damage";
					DItemObj.transform.FindChild ("01_Option/Value").GetComponent<UILabel>().text = OneItem.EquipDamage.ToString();

					DItemObj.transform.FindChild ("02_Option").GetComponent<UILabel>().text = ConvertString[6];
					DItemObj.transform.FindChild ("02_Option/Icon").GetComponent<UISprite>().spriteName = "88_02_Range";
					DItemObj.transform.FindChild ("02_Option/Value").GetComponent<UILabel>().text = OneItem.EquipDistance.ToString();
					
					DItemObj.transform.FindChild ("03_Option").GetComponent<UILabel>().text = ConvertString[7];
					DItemObj.transform.FindChild ("03_Option/Icon").GetComponent<UISprite>().spriteName = "88_03_Ammo";
					// Shows current over maximum magazine, for example "12 / 30".
					DItemObj.transform.FindChild ("03_Option/Value").GetComponent<UILabel>().text = OneItem.EquipMagazine + " / " + OneItem.EquipMaxMagazine;

					DItemObj.transform.FindChild ("04_Option").GetComponent<UILabel>().text = ConvertString[8];
					DItemObj.transform.FindChild ("04_Option/Icon").GetComponent<UISprite>().spriteName = "88_04_RoF";
					// The speed is formatted to one decimal with an "s" suffix, so 2 becomes
					// "2.0s".
					DItemObj.transform.FindChild ("04_Option/Value").GetComponent<UILabel>().text = OneItem.EquipBulletSpeed.ToString("0.0") + "s";						

					DItemObj.transform.FindChild ("05_Option").GetComponent<UILabel>().text = ConvertString[9];
					DItemObj.transform.FindChild ("05_Option/Icon").GetComponent<UISprite>().spriteName = "88_05_Acc";
					DItemObj.transform.FindChild ("05_Option/Value").GetComponent<UILabel>().text = OneItem.EquipCurrentAngle.ToString();

					DItemObj.transform.FindChild ("Description").GetComponent<UILabel>().text = ButtonMng.ItemDescriptionConvert(OneItem);
					// All five option rows and the model icon are switched on explicitly, since
					// slot-2, slot-3 and slot-4 layouts hide some of them on shared pooled slots.
					DItemObj.transform.FindChild("ModelIcon").gameObject.SetActive(true);
					DItemObj.transform.FindChild ("01_Option").gameObject.SetActive(true);
					DItemObj.transform.FindChild ("02_Option").gameObject.SetActive(true);
					DItemObj.transform.FindChild ("03_Option").gameObject.SetActive(true);
					DItemObj.transform.FindChild ("04_Option").gameObject.SetActive(true);
					DItemObj.transform.FindChild ("05_Option").gameObject.SetActive(true);

					
				}

				else if(EquipSlotNum == 2 || EquipSlotNum == 3)
				{
					// Slots 2 and 3 show a single percentage row from EquipBasicEffect[0], which
					// must exist. Slot 2 prefixes "- " and slot 3 prefixes "+ ", so a value of 15
					// reads "- 15%" or "+ 15%".
					if(EquipSlotNum == 2)
					{
						DItemObj.transform.FindChild ("01_Option").GetComponent<UILabel>().text = ConvertString[9];
						DItemObj.transform.FindChild ("01_Option/Icon").GetComponent<UISprite>().spriteName = "88_05_Acc";
						DItemObj.transform.FindChild ("01_Option/Value").GetComponent<UILabel>().text = "- " + OneItem.EquipBasicEffect[0].Value + "%";
					}
					else 
					{
						DItemObj.transform.FindChild ("01_Option").GetComponent<UILabel>().text = ConvertString[10];
						DItemObj.transform.FindChild ("01_Option/Icon").GetComponent<UISprite>().spriteName = "88_10_Dodge";
						DItemObj.transform.FindChild ("01_Option/Value").GetComponent<UILabel>().text = "+ " + OneItem.EquipBasicEffect[0].Value + "%";
					}
					
					DItemObj.transform.FindChild ("Description").GetComponent<UILabel>().text = ButtonMng.ItemDescriptionConvert(OneItem);
					// The weapon-only parts (model icon, DPS pair, rows 02 to 05) are hidden so a
					// reused weapon slot does not leak them.
					DItemObj.transform.FindChild("ModelIcon").gameObject.SetActive(false);
					DItemObj.transform.FindChild ("DPS").gameObject.SetActive(false);
					DItemObj.transform.FindChild ("DEffectValueLabel").gameObject.SetActive(false);
					DItemObj.transform.FindChild ("01_Option").gameObject.SetActive(true);
					DItemObj.transform.FindChild ("02_Option").gameObject.SetActive(false);
					DItemObj.transform.FindChild ("03_Option").gameObject.SetActive(false);
					DItemObj.transform.FindChild ("04_Option").gameObject.SetActive(false);
					DItemObj.transform.FindChild ("05_Option").gameObject.SetActive(false);
				}

				else if(EquipSlotNum == 4)
				{
					// Slot 4 uses three rows: a target caption, distance and use count.
					DItemObj.transform.FindChild ("01_Option").GetComponent<UILabel>().text = ConvertString[11];

					// The six listed indices take caption 12 with the range-target icon. All other
					// indices take caption 13.
					if(OneItem.EquipIndex == "1000508" || OneItem.EquipIndex == "1000506" || OneItem.EquipIndex == "1000505" || OneItem.EquipIndex == "1000503" || OneItem.EquipIndex == "1000501" || OneItem.EquipIndex == "1000509")
					{
						DItemObj.transform.FindChild ("01_Option/Value").GetComponent<UILabel>().text = ConvertString[12];
						DItemObj.transform.FindChild ("01_Option/Icon").GetComponent<UISprite>().spriteName = "88_07_TargetRange";
					}
					else
					{
						DItemObj.transform.FindChild ("01_Option/Value").GetComponent<UILabel>().text = ConvertString[13];
						DItemObj.transform.FindChild ("01_Option/Icon").GetComponent<UISprite>().spriteName = "88_06_Target";
					}

					DItemObj.transform.FindChild ("02_Option").GetComponent<UILabel>().text = ConvertString[14];
					DItemObj.transform.FindChild ("02_Option/Icon").GetComponent<UISprite>().spriteName = "88_02_Range";
					DItemObj.transform.FindChild ("02_Option/Value").GetComponent<UILabel>().text = OneItem.EquipDistance.ToString();

					DItemObj.transform.FindChild ("03_Option").GetComponent<UILabel>().text = ConvertString[15];
					DItemObj.transform.FindChild ("03_Option/Icon").GetComponent<UISprite>().spriteName = "88_08_Count";
					DItemObj.transform.FindChild ("03_Option/Value").GetComponent<UILabel>().text = OneItem.EquipUseCount.ToString();

					DItemObj.transform.FindChild ("Description").GetComponent<UILabel>().text = ButtonMng.ItemDescriptionConvert(OneItem);
					DItemObj.transform.FindChild("ModelIcon").gameObject.SetActive(false);
					DItemObj.transform.FindChild ("DPS").gameObject.SetActive(false);
					DItemObj.transform.FindChild ("DEffectValueLabel").gameObject.SetActive(false);
					DItemObj.transform.FindChild ("01_Option").gameObject.SetActive(true);
					DItemObj.transform.FindChild ("02_Option").gameObject.SetActive(true);
					DItemObj.transform.FindChild ("03_Option").gameObject.SetActive(true);
					DItemObj.transform.FindChild ("04_Option").gameObject.SetActive(false);
					DItemObj.transform.FindChild ("05_Option").gameObject.SetActive(false);
				}
				// SlotNum advances for every matching item, even when EquipSlotNum matched none of
				// the layout branches.
				SlotNum++;
			}
		}

		// UI가 리스트의 숫자보다 더 많다면
		// 남은 UI는 비활성화해준다.
		if(SlotNum < Grid.childCount)
		{
			// Leftover pooled children are hidden rather than destroyed, so later calls can reuse
			// them. With 5 children and 3 matches, children 3 and 4 are hidden.
			for( ; SlotNum < Grid.childCount; SlotNum++)
			{
				Grid.GetChild(SlotNum).gameObject.SetActive(false);
			}
		}

		// The scroll view is recomputed and the bar reset to 0 so the refreshed list starts at its
		// beginning.
		PanelObj.FindChild ("Scroll View").GetComponent<UIScrollView>().UpdatePosition();
		PanelObj.FindChild ("Scroll Bar").GetComponent<UIScrollBar>().value = 0;
	}

	/// <summary>
	/// Rebuilds the unit-choice panel for mission NCN, with one slot per unit, marking units
	/// already listed in FinalUnit.
	/// </summary>
	public void FinalUnitChoiceSetting(string NCN)
	{
		// The music switches from Main to Prepare only when Main is playing, so repeated calls do
		// not restart the Prepare clip.
		if(ButtonMng.transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().clip == Main)
		{
			ButtonMng.transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().clip = Prepare;
			ButtonMng.transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().Play();
		}

		XmlSaveLoad.Game_Data.InShipMissionNumber = NCN;

		// The unit count is shown with two digits, for example "07".
		ButtonMng.UnitChoice_UI.transform.FindChild("SlotNumber").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.UnitInfo.Count.ToString("00");
		Object DSlot = Resources.Load("Prefab/Bridge/UIModel/SelectUnitSlot");

		for (int i = 0; i < XmlSaveLoad.Game_Data.UnitInfo.Count; i++)
		{
			GameObject DSlotObj;
			// Grid children are reused by index, following the same pooling as the item list.
			if(i < ButtonMng.UnitChoice_UI.transform.FindChild("Scroll View/Grid").childCount)
			{
				DSlotObj = ButtonMng.UnitChoice_UI.transform.FindChild("Scroll View/Grid").GetChild(i).gameObject;
				DSlotObj.SetActive(true);
			}
			else
			{
				DSlotObj = Object.Instantiate(DSlot, Vector3.zero, Quaternion.identity) as GameObject;
				DSlotObj.transform.parent = ButtonMng.UnitChoice_UI.transform.FindChild("Scroll View/Grid");
				DSlotObj.transform.localScale = Vector3.one;
				// New unit slots are spaced 470 apart, so i = 0 sits at x = -400 and i = 1 at 70.
				DSlotObj.transform.localPosition = new Vector3(470 * i - 400, 0, 0);
			}
			DSlotObj.name = i.ToString();

			// Children whose names start with '2' are destroyed. Destroy takes effect at the end
			// of the frame, so childCount and the indices stay stable during this loop.
			for(int j = 0; j < DSlotObj.transform.childCount; j++)
			{
				if(DSlotObj.transform.GetChild(j).name[0] == '2')
				{
					Destroy(DSlotObj.transform.GetChild(j).gameObject);
				}
			}

			for(int j = 0; j < 3; j++)
			{
				// FinalUnit holds up to three unit indices. If FinalUnit[1] == 4, then unit 4
				// fills FinalSlot_01, gets a red button and caption 17, and the loop stops. Units
				// not found in any entry keep caption 16.
				if(i == XmlSaveLoad.Game_Data.FinalUnit[j])
				{
					ButtonMng.UnitChoice_UI.transform.FindChild("FinalSlot_"+ j.ToString("00") + "/UnitIcon").GetComponent<UISprite>().spriteName = XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex;
					DSlotObj.transform.FindChild("SelectButton").GetComponent<UISprite>().color = Color.red;
					DSlotObj.transform.FindChild("SelectCheck/Sprite").gameObject.SetActive(true);
					DSlotObj.transform.FindChild("DSelectLabel").GetComponent<UILabel>().text = ConvertString[17];
					break;
				}
				else
				{
					DSlotObj.transform.FindChild("DSelectLabel").GetComponent<UILabel>().text = ConvertString[16];
				}
			}

			GameObject DModel = null;

			// The lookup searches the panel's own children by the unit's index string. A model is
			// loaded and instantiated only when no such child is found.
			if(ButtonMng.UnitChoice_UI.transform.FindChild(XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex) != null) {
				DModel = ButtonMng.UnitChoice_UI.transform.FindChild(XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex).gameObject;
			}

			if(DModel == null)
			{
				DModel = Resources.Load("Prefab/Bridge/Bridge Model/" + XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex) as GameObject;
				// Units whose sixth UnitIndex character is '2' skip weapon setup. For the rest,
				// the second equip entry's index is used when set, otherwise the first.
				if(XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex[5] != '2')
				{
					if(XmlSaveLoad.Game_Data.UnitInfo[i].UnitEquip[1].EquipIndex == null) UnitInfoWeaponUISetting(DModel, XmlSaveLoad.Game_Data.UnitInfo[i].UnitEquip[0].EquipIndex);
					else UnitInfoWeaponUISetting(DModel, XmlSaveLoad.Game_Data.UnitInfo[i].UnitEquip[1].EquipIndex);
				}

				// The prefab is passed to UnitInfoWeaponUISetting before it is cloned and to
				// WeaponReset after, so the clone is made from the prefab between those two calls.
				GameObject DModelObj = Object.Instantiate(DModel, Vector3.zero, Quaternion.identity) as GameObject;
				DModelObj.name = XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex;
				DModelObj.transform.parent = DSlotObj.transform;
				// The model is placed 50 units above its slot's origin.
				DModelObj.transform.localPosition = new Vector3(0, 50, 0);

				if(XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex[5] != '2') WeaponReset(DModel);
			}

			DSlotObj.transform.FindChild("UnitIcon").GetComponent<UISprite>().spriteName = XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex;
			
			if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
			{
				DSlotObj.transform.FindChild("Name/DisLabel").GetComponent<UILabel>().text = (i+1).ToString("00") + ". " + XmlSaveLoad.Game_Data.UnitInfo[i].UnitName;
			}
			else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
			{
				DSlotObj.transform.FindChild("Name/DisLabel").GetComponent<UILabel>().text = (i+1).ToString("00") + ". " + XmlSaveLoad.Game_Data.UnitInfo[i].UnitName_Eng;
			}

			DSlotObj.transform.FindChild("HPFrame/DHealthLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.UnitInfo[i].UnitCurrentHealth + " / " + XmlSaveLoad.Game_Data.UnitInfo[i].UnitMaxHealth;

			// Each bar fills to current over maximum. The float cast forces floating-point
			// division, so 3 of 10 fills 0.3.
			DSlotObj.transform.FindChild("Panic").GetComponent<UISprite>().fillAmount = (float)XmlSaveLoad.Game_Data.UnitInfo[i].PanicStatus / XmlSaveLoad.Game_Data.UnitInfo[i].PanicMaxStatus;
			DSlotObj.transform.FindChild("Fracture").GetComponent<UISprite>().fillAmount = (float)XmlSaveLoad.Game_Data.UnitInfo[i].FractureStatus / XmlSaveLoad.Game_Data.UnitInfo[i].FractureMaxStatus;
			DSlotObj.transform.FindChild("Bleed").GetComponent<UISprite>().fillAmount = (float)XmlSaveLoad.Game_Data.UnitInfo[i].BleedStatus / XmlSaveLoad.Game_Data.UnitInfo[i].BleedMaxStatus;
		}

		// With fewer than three units, scrolling and the scroll bar are off. With three or more
		// they are turned on, so each call overwrites the previous state.
		if(XmlSaveLoad.Game_Data.UnitInfo.Count < 3)
		{
			ButtonMng.UnitChoice_UI.transform.FindChild("Scroll View").GetComponent<UIScrollView>().enabled = false;
			ButtonMng.UnitChoice_UI.transform.FindChild("ScrollBar").gameObject.SetActive(false);
		}
		else
		{
			ButtonMng.UnitChoice_UI.transform.FindChild("Scroll View").GetComponent<UIScrollView>().enabled = true;
			ButtonMng.UnitChoice_UI.transform.FindChild("ScrollBar").gameObject.SetActive(true);
		}

		// Text conversion runs last, after every label on the panel has been written.
		XmlSaveLoad.XmlScript.TextUIConvert(ButtonMng.UnitChoice_UI);
	}

	void InGameLoad()
	{
		// Counts the empty (-1) entries in FinalUnit. If all three are empty, no unit was chosen
		// and nothing loads.
		int FinalCount = 0;
		for(int i = 0; i < 3; i++)
		{
			if(XmlSaveLoad.Game_Data.FinalUnit[i] == -1) FinalCount++;
		}

		if(FinalCount == 3) return;
		XmlSaveLoad.Game_Data.MoveParsec = FinalChoiceEvent.ParsecResult;		
		ButtonMng.transform.FindChild("LoadingPanel").gameObject.SetActive(true);
		// The coroutine is started by name, so the string must match the method name exactly.
		StartCoroutine("IngameSceneLoad");
	}

	IEnumerator IngameSceneLoad()
	{
		XmlSaveLoad.Game_Data.NextEventIndex = FinalChoiceEvent.NextEventIndex;

		// There is a half-second pause in scaled game time after the loading panel appears, before
		// the scene load begins.
		yield return new WaitForSeconds(0.5f);

		// Both unit and ship flows load the same scene, "03_ClearLoadScene". The loop yields once
		// per frame until the async load reports done.
		AsyncOperation AO = Application.LoadLevelAsync ("03_ClearLoadScene");
		
		while(!AO.isDone)
		{
			yield return true;
		}
	}

	/// <summary>
	/// Ship counterpart of FinalUnitChoiceSetting. It destroys children whose names start with '1',
	/// always instantiates a fresh model 320 units above the slot, and marks ships listed in
	/// FinalShip.
	/// </summary>
	public void FinalShipChoiceSetting()
	{
		if(ButtonMng.transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().clip == Main) {
			ButtonMng.transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().clip = Prepare;
			ButtonMng.transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().Play();
		}

		ButtonMng.ShipChoice_UI.transform.FindChild("SlotNumber").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.ShipInfo.Count.ToString("00");
		Object DSlot = Resources.Load("Prefab/Bridge/UIModel/SelectShipSlot");
		
		for (int i = 0; i < XmlSaveLoad.Game_Data.ShipInfo.Count; i++)
		{

			GameObject DSlotObj;
			if(i < ButtonMng.ShipChoice_UI.transform.FindChild("Scroll View/Grid").childCount)
			{
				DSlotObj = ButtonMng.ShipChoice_UI.transform.FindChild("Scroll View/Grid").GetChild(i).gameObject;
				DSlotObj.SetActive(true);
			}
			else
			{
				DSlotObj = Object.Instantiate(DSlot, Vector3.zero, Quaternion.identity) as GameObject;
				DSlotObj.transform.parent = ButtonMng.ShipChoice_UI.transform.FindChild("Scroll View/Grid");
				DSlotObj.transform.localScale = Vector3.one;
				DSlotObj.transform.localPosition = new Vector3(470 * i - 400, 0, 0);
			}
			DSlotObj.name = i.ToString();

			for(int j = 0; j < DSlotObj.transform.childCount; j++)
			{
				if(DSlotObj.transform.GetChild(j).name[0] == '1')
				{
					Destroy(DSlotObj.transform.GetChild(j).gameObject);
				}
			}

			for(int j = 0; j < 3; j++)
			{
				if(i == XmlSaveLoad.Game_Data.FinalShip[j])
				{
					ButtonMng.ShipChoice_UI.transform.FindChild("FinalSlot_"+ j.ToString("00") + "/ShipIcon").GetComponent<UISprite>().spriteName = XmlSaveLoad.Game_Data.ShipInfo[i].ShipIndex;
					DSlotObj.transform.FindChild("SeleteButton").GetComponent<UISprite>().color = Color.red;
					DSlotObj.transform.FindChild("SelectCheck/Sprite").gameObject.SetActive(true);
					DSlotObj.transform.FindChild("DSelectLabel").GetComponent<UILabel>().text = ConvertString[17];
					break;
				}
				else
				{
					DSlotObj.transform.FindChild("DSelectLabel").GetComponent<UILabel>().text = ConvertString[16];
				}
			}

			GameObject DModel = null;

			// Unlike the unit panel, no existing model is looked up, so every call adds a newly
			// instantiated ship model to the slot.
			DModel = Object.Instantiate(Resources.Load("Prefab/Bridge/Bridge Model/" + XmlSaveLoad.Game_Data.ShipInfo[i].ShipIndex), Vector3.zero, Quaternion.identity) as GameObject;
			DModel.name = XmlSaveLoad.Game_Data.ShipInfo[i].ShipIndex.ToString();
			DModel.transform.parent = DSlotObj.transform;
			DModel.transform.localPosition = new Vector3(0, 320, 0);

			DSlotObj.transform.FindChild("ShipIcon").GetComponent<UISprite>().spriteName = XmlSaveLoad.Game_Data.ShipInfo[i].ShipIndex;
			
			if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
			{
				DSlotObj.transform.FindChild("Name/DisLabel").GetComponent<UILabel>().text = (i+1).ToString("00") + ". " + XmlSaveLoad.Game_Data.ShipInfo[i].ShipName;
			}
			else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
			{
				DSlotObj.transform.FindChild("Name/DisLabel").GetComponent<UILabel>().text = (i+1).ToString("00") + ". " + XmlSaveLoad.Game_Data.ShipInfo[i].ShipName_Eng;
			}
			
			DSlotObj.transform.FindChild("HPFrame/DHealthLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.ShipInfo[i].ShipCurrentHealth + " / " + XmlSaveLoad.Game_Data.ShipInfo[i].ShipMaxHealth;

			// Engine, generator and crack bars each fill to current over maximum status.
			DSlotObj.transform.FindChild("Engine").GetComponent<UISprite>().fillAmount = (float)XmlSaveLoad.Game_Data.ShipInfo[i].EngineStatus / XmlSaveLoad.Game_Data.ShipInfo[i].EngineMaxStatus;
			DSlotObj.transform.FindChild("Generator").GetComponent<UISprite>().fillAmount = (float)XmlSaveLoad.Game_Data.ShipInfo[i].GeneratorStatus / XmlSaveLoad.Game_Data.ShipInfo[i].GeneratorMaxStatus;
			DSlotObj.transform.FindChild("Crack").GetComponent<UISprite>().fillAmount = (float)XmlSaveLoad.Game_Data.ShipInfo[i].CrackStatus / XmlSaveLoad.Game_Data.ShipInfo[i].CrackMaxStatus;

		}
		
		// The fewer-than-three rule toggles ship scrolling exactly as on the unit panel.
		if(XmlSaveLoad.Game_Data.ShipInfo.Count < 3)
		{
			ButtonMng.ShipChoice_UI.transform.FindChild("Scroll View").GetComponent<UIScrollView>().enabled = false;
			ButtonMng.ShipChoice_UI.transform.FindChild("ScrollBar").gameObject.SetActive(false);
		}
		else
		{
			ButtonMng.ShipChoice_UI.transform.FindChild("Scroll View").GetComponent<UIScrollView>().enabled = true;
			ButtonMng.ShipChoice_UI.transform.FindChild("ScrollBar").gameObject.SetActive(true);
		}

		XmlSaveLoad.XmlScript.TextUIConvert(ButtonMng.ShipChoice_UI);
	}

	void InShipLoad()
	{
		// Same guard as InGameLoad, applied to FinalShip.
		int FinalCount = 0;
		for(int i = 0; i < 3; i++)
		{
			if(XmlSaveLoad.Game_Data.FinalShip[i] == -1) FinalCount++;
		}
		
		if(FinalCount == 3) return;
		XmlSaveLoad.Game_Data.MoveParsec = FinalChoiceEvent.ParsecResult;
		ButtonMng.transform.FindChild("LoadingPanel").gameObject.SetActive(true);
		StartCoroutine("InshipSceneLoad");
	}
	
	IEnumerator InshipSceneLoad()
	{
		// NextEventIndex is stored before the wait, so it is already set when the new scene loads.
		XmlSaveLoad.Game_Data.NextEventIndex = FinalChoiceEvent.NextEventIndex;

		yield return new WaitForSeconds(0.5f);

		AsyncOperation AO = Application.LoadLevelAsync ("03_ClearLoadScene");
		
		while(!AO.isDone)
		{
			yield return true;
		}
	}

	public void Slider_Change()
	{
		// UIProgressBar.current is only set while NGUI dispatches a slider change, so this must
		// run as that slider's callback.
		float NValue = UIProgressBar.current.value;
		// Maps the slider's 0 to 1 value onto an x offset from -1000 to 0. A value of 0.25 moves
		// BGSpace to -750.
		transform.FindChild("BGSpace").transform.localPosition = new Vector3(Mathf.RoundToInt(1000 * NValue - 1000),0 ,0);
	}

	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			// When the app is paused, the option screen opens unless WarpCheck is set.
			if(!ButtonMng.WarpCheck) ButtonMng.Option();
		}
	}


	public void UnitResearchApply(int UnitSlotNum, ResearchInfo Research)
	{
		int Value = 0;
		// The unit entry is read into a local, changed, and written back.
		UnitInfomation NowUnitInfo = XmlSaveLoad.Game_Data.UnitInfo[UnitSlotNum];
		// Only the listed research indices change stats. Any other index leaves the unit unchanged
		// before the write-back.
		if(Research.ResearchIndex == "1010203" || Research.ResearchIndex == "1010402" || Research.ResearchIndex == "1010502")
		{
			// 최대 체력
			Value = Mathf.RoundToInt((float)Research.Effect[0]);
			// With a health buff percent, the research value also grows the buff. With value 20
			// and 10 percent, UnitBuffHealth rises by 2 and UnitMaxHealth by 22. Without a buff,
			// max health rises by 20.
			if(NowUnitInfo.UnitBuffHealthPercent != 0) {
				NowUnitInfo.UnitBuffHealth += Mathf.RoundToInt((Value * NowUnitInfo.UnitBuffHealthPercent) * 0.01f);
				NowUnitInfo.UnitMaxHealth += (Value + Mathf.RoundToInt((Value * NowUnitInfo.UnitBuffHealthPercent) * 0.01f));
			}
			else NowUnitInfo.UnitMaxHealth += Value;
		}
		else if (Research.ResearchIndex == "1010105")
		{
			// 기본 공격력
			Value = Mathf.RoundToInt((float)Research.Effect[0]);
			NowUnitInfo.DefaultDamage += Value;
		}
		else if (Research.ResearchIndex == "1010304" || Research.ResearchIndex == "1010605" || Research.ResearchIndex == "1010904")
		{
			// 기본 회피율
			Value = Mathf.RoundToInt((float)Research.Effect[0]);
			NowUnitInfo.DefaultDodge += Value;
		}
		else if (Research.ResearchIndex == "1010603")
		{
			// 기본 크리율
			Value = Mathf.RoundToInt((float)Research.Effect[0]);
			NowUnitInfo.DefaultCritical += Value;
		}
		// The write-back stores the change even when UnitInfomation is a value type and the local
		// is a copy.
		XmlSaveLoad.Game_Data.UnitInfo[UnitSlotNum] = NowUnitInfo;
	}
}
