/*
 * Drives the unit training panel, the item info popup and the delete popups for items, units and
 * ships. Each handler reads or changes the saved game in XmlSaveLoad.Game_Data, then has BridgeMng
 * redraw the panels that depend on it. The handlers share the selection fields CurrentSlotNum,
 * CurrentSelectItemNum and CurrentEquipCheck with the screen fields CurrentUIName and
 * CurrentBackUI. A delete is two steps: DeleteClick, UnitDeleteClick or ShipDeleteClick opens a
 * popup, then DeleteConfirm or DeleteCancel acts on it. Deleting a unit or ship shifts every
 * stored index above it down by one, so research entries and lineup slots still point at the same
 * entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public partial class Bridge_ButtonManager : MonoBehaviour {
	
	/// <summary>
	/// Opens the training panel for the unit at CurrentSlotNum. Setting CurrentBackUI first makes
	/// the back action treat this panel as the current screen.
	/// </summary>
	private void UnitTraningButton()
	{
		CurrentBackUI = "UnitTraning";
		
		
		
		List<ResearchInfo> ResearchingList = XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitSkillList;
		
		int i=0;
		Transform TempTransform;
		// There are six fixed icon slots, named "01_ResearchIcon" to "06_ResearchIcon" because
		// (i+1).ToString("00") turns i=0 into "01". Slots past the end of the skill list are
		// hidden, so a unit with 4 skills shows only 01 to 04.
		for(i=0;i<6;i++)
		{
			TempTransform = UnitTraning_UI.transform.FindChild("TraningBG/"+(i+1).ToString("00")+"_ResearchIcon");
			if(i < ResearchingList.Count)
			{
				TempTransform.GetComponent<UISprite>().color = Color.white;
				UISprite IconSprite = TempTransform.FindChild("Icon").GetComponent<UISprite>();
				// The research index is used directly as the sprite name, so the atlas needs a
				// sprite for every index in use.
				IconSprite.spriteName = ResearchingList[i].ResearchIndex;
				if(ResearchingList[i].ResearchCompleteCheck)
				{
					TempTransform.FindChild("Icon").GetComponent<UISprite>().color = GreenColor;
				}
				else
				{
					TempTransform.FindChild("Icon").GetComponent<UISprite>().color = Color.gray;
				}
				TempTransform.gameObject.SetActive(true);
			}
			else
			{
				TempTransform.gameObject.SetActive(false);
			}
		}
		
		UILabel GoldDescription = UnitTraning_UI.transform.FindChild("TraningBG/GoldFrame/DLabel").GetComponent<UILabel>();
		
		
		
		
		// The name, description, warp and gold labels are blanked and the confirm button is hidden
		// until TraningIconClick fills them for a chosen icon.
		string Temp = string.Empty;
		UnitTraning_UI.transform.FindChild("TraningBG/DescriptionFrame/DResearchNameLabel").GetComponent<UILabel>().text = Temp;
		Temp = Temp;
		UnitTraning_UI.transform.FindChild("TraningBG/DescriptionFrame/DResearchDesLabel").GetComponent<UILabel>().text = Temp;
		Temp = Temp;
		UnitTraning_UI.transform.FindChild("TraningBG/WarpFrame/DLabel").GetComponent<UILabel>().text = Temp;
		Temp = Temp;
		UnitTraning_UI.transform.FindChild("TraningBG/GoldFrame/DLabel").GetComponent<UILabel>().text = Temp;
		GoldDescription.text = Temp;
		UnitTraning_UI.transform.FindChild("TraningBG/ConfirmButton").gameObject.SetActive(false);
		
		BridgeMng.GoldParticleRefresh();
		UnitTraning_UI.SetActive(true);
		
		
		// BridgeMng keeps this flag, so the label text conversion runs only the first time the
		// panel opens.
		if(!BridgeMng.ConvertCheck_UnitTraning)
		{
			XmlSaveLoad.XmlScript.TextUIConvert(UnitTraning_UI);
			BridgeMng.ConvertCheck_UnitTraning = true;
		}
	}
	
	/// <summary>
	/// Maps a clicked icon back to the same skill list that drew it. The first two characters of
	/// its name, minus one, give the index: "03_ResearchIcon" becomes 2.
	/// </summary>
	private void TraningIconClick(GameObject Obj)
	{
		List<ResearchInfo> ResearchingList = XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitSkillList;
		int SlotNum = int.Parse(Obj.name.Substring(0,2))-1;
		
		// Only one slot stays highlighted: the previous one goes back to white before the new one
		// turns green.
		if(CurrentResearchSlot != null)
		{
			CurrentResearchSlot.color = Color.white;
		}
		CurrentResearchSlot = Obj.GetComponent<UISprite>();
		CurrentResearchSlot.color = GreenColor;
		UnitTraning_UI.transform.FindChild("TraningBG/ConfirmButton").gameObject.SetActive(true);
		// The checks run in order and the first match wins: completed, then in progress, then at
		// least 3 researches running across the whole game, then not enough gold or particles. If
		// none match, the button is green. Setting TweenColor.from to the same colour keeps the
		// button tween starting from the state colour.
		if(ResearchingList[SlotNum].ResearchCompleteCheck)
		{
			UnitTraning_UI.transform.FindChild("TraningBG/ConfirmButton").GetComponent<UISprite>().color = Color.gray;
			UnitTraning_UI.transform.FindChild("TraningBG/ConfirmButton").GetComponent<TweenColor>().from = Color.gray;
			UnitTraning_UI.transform.FindChild("TraningBG/ConfirmButton/DLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[0];
		}
		else if(ResearchingList[SlotNum].ResearchCheck)
		{
			UnitTraning_UI.transform.FindChild("TraningBG/ConfirmButton").GetComponent<UISprite>().color = Color.red;
			UnitTraning_UI.transform.FindChild("TraningBG/ConfirmButton").GetComponent<TweenColor>().from = Color.red;
			UnitTraning_UI.transform.FindChild("TraningBG/ConfirmButton/DLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[1];
		}
		else if(XmlSaveLoad.Game_Data.CurrentResearchingList.Count >= 3)
		{
			UnitTraning_UI.transform.FindChild("TraningBG/ConfirmButton").GetComponent<UISprite>().color = Color.gray;
			UnitTraning_UI.transform.FindChild("TraningBG/ConfirmButton").GetComponent<TweenColor>().from = Color.gray;
			UnitTraning_UI.transform.FindChild("TraningBG/ConfirmButton/DLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[2];
		}
		else if(XmlSaveLoad.Game_Data.Gold < ResearchingList[SlotNum].RequireGold || XmlSaveLoad.Game_Data.Particles < ResearchingList[SlotNum].RequireParticle)
		{
			UnitTraning_UI.transform.FindChild("TraningBG/ConfirmButton").GetComponent<UISprite>().color = Color.gray;
			UnitTraning_UI.transform.FindChild("TraningBG/ConfirmButton").GetComponent<TweenColor>().from = Color.gray;
			UnitTraning_UI.transform.FindChild("TraningBG/ConfirmButton/DLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[3];
		}
		else
		{
			UnitTraning_UI.transform.FindChild("TraningBG/ConfirmButton").GetComponent<UISprite>().color = GreenColor;
			UnitTraning_UI.transform.FindChild("TraningBG/ConfirmButton").GetComponent<TweenColor>().from = GreenColor;
			UnitTraning_UI.transform.FindChild("TraningBG/ConfirmButton/DLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[4];
		}
		// Only "Kor" and "Eng" are handled. Any other language leaves the name label as it was.
		if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
		{
			UnitTraning_UI.transform.FindChild("TraningBG/DescriptionFrame/DResearchNameLabel").GetComponent<UILabel>().text = ResearchingList[SlotNum].ResearchName;
		}
		else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
		{
			UnitTraning_UI.transform.FindChild("TraningBG/DescriptionFrame/DResearchNameLabel").GetComponent<UILabel>().text = ResearchingList[SlotNum].ResearchName_Eng;
		}
		UnitTraning_UI.transform.FindChild("TraningBG/DescriptionFrame/DResearchDesLabel").GetComponent<UILabel>().text = this.ResearchDescriptionConvert(ResearchingList[SlotNum]);
		// The "n0" format groups thousands and drops decimals, so 12500 becomes "12,500" under a
		// culture that uses comma separators.
		UnitTraning_UI.transform.FindChild("TraningBG/ParticleFrame/DLabel").GetComponent<UILabel>().text = ResearchingList[SlotNum].RequireParticle.ToString("n0") ;
		UnitTraning_UI.transform.FindChild("TraningBG/GoldFrame/DLabel").GetComponent<UILabel>().text = ResearchingList[SlotNum].RequireGold.ToString("n0") ;
		UnitTraning_UI.transform.FindChild("TraningBG/WarpFrame/DLabel").GetComponent<UILabel>().text = ResearchingList[SlotNum].RequireWarpCount.ToString("n0");
	}
	
	/// <summary>
	/// Goes back to the unit info screen and redraws it for the same slot before hiding the
	/// training panel.
	/// </summary>
	private void TraningEnd()
	{
		CurrentBackUI = "UnitInfo";
		BridgeMng.UnitInfomationSetting(CurrentSlotNum);
		UnitTraning_UI.SetActive(false);
		
	}
	
	
	/// <summary>
	/// A parent name starting with 'C' means an equipped slot. Any other parent name is an
	/// inventory index. For an inventory item, the fifth character of EquipIndex is parsed and 1 is
	/// subtracted, and a result of 2 or more returns without showing the popup: a '3' gives 2, so
	/// it returns.
	/// </summary>
	private void ItemInfoClick(GameObject Obj)
	{
		if(Obj.transform.parent.name[0] != 'C')
		{
			int Num =  int.Parse(Obj.transform.parent.name);
			if(int.Parse (XmlSaveLoad.Game_Data.Inventory[Num].EquipIndex[4].ToString()) -1 >= 2)
			{
				return;
			}
			// The child named after the old ItemInfoIndex is hidden before ItemInfoIndex is
			// replaced, and the child for the new index is shown afterwards. This keeps one
			// item-specific child visible and needs a child under ItemInfoUI for every EquipIndex
			// used.
			transform.FindChild("Root UI 99 ItemInfoUI/"+ItemInfoIndex.ToString()).gameObject.SetActive(false);
			ItemInfoIndex = XmlSaveLoad.Game_Data.Inventory[Num].EquipIndex;
			if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
			{
				transform.FindChild("Root UI 99 ItemInfoUI/DNameLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.Inventory[Num].EquipName;
				transform.FindChild("Root UI 99 ItemInfoUI/DescriptionLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.Inventory[Num].EquipInfoDescription;
			}
			else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
			{
				transform.FindChild("Root UI 99 ItemInfoUI/DNameLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.Inventory[Num].EquipName_Eng;
				transform.FindChild("Root UI 99 ItemInfoUI/DescriptionLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.Inventory[Num].EquipInfoDescription_Eng;
			}
			transform.FindChild("Root UI 99 ItemInfoUI/"+ItemInfoIndex.ToString()).gameObject.SetActive(true);
		}
		else
		{
			// For equipped items the selected slot number is checked instead: slots 2 and above
			// return without opening the popup.
			int EquipNum = BridgeMng.CurrentSelectEquipSlotNum;
			if(EquipNum >= 2)
			{
				return;
			}
			transform.FindChild("Root UI 99 ItemInfoUI/"+ItemInfoIndex.ToString()).gameObject.SetActive(false);
			ItemInfoIndex = XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitEquip[EquipNum].EquipIndex;
			if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
			{
				transform.FindChild("Root UI 99 ItemInfoUI/DNameLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitEquip[EquipNum].EquipName;
				transform.FindChild("Root UI 99 ItemInfoUI/DescriptionLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitEquip[EquipNum].EquipInfoDescription;
			}
			else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
			{
				transform.FindChild("Root UI 99 ItemInfoUI/DNameLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitEquip[EquipNum].EquipName_Eng;
				transform.FindChild("Root UI 99 ItemInfoUI/DescriptionLabel").GetComponent<UILabel>().text =XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitEquip[EquipNum].EquipInfoDescription_Eng;
			}
			transform.FindChild("Root UI 99 ItemInfoUI/"+ItemInfoIndex.ToString()).gameObject.SetActive(true);
		}
		transform.FindChild("Root UI 99 ItemInfoUI").gameObject.SetActive(true);
		
	}
	private void ItemInfoConfirm()
	{
		transform.FindChild("Root UI 99 ItemInfoUI").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Only shows the confirmation popup. The deletion happens in DeleteConfirm.
	/// </summary>
	private void UnitDeleteClick()
	{
		UnitDelete_UI.SetActive(true);
	}
	
	private void ShipDeleteClick()
	{
		ShipDelete_UI.SetActive(true);
	}
	
	/// <summary>
	/// What happens depends on the open screen. On "Fleet", BridgeMng draws the previous ship slot,
	/// and CurrentSlotNum is decremented only when that call returns true. On "Soldier", the item
	/// and whether it is equipped are recorded for DeleteConfirm, and its icon is shown in the item
	/// delete popup.
	/// </summary>
	private void DeleteClick(GameObject Obj)
	{
		if(CurrentUIName == "Fleet")
		{
			if(BridgeMng.ShipInfomationSetting(CurrentSlotNum-1))
			{
				CurrentSlotNum--;
			}
		}
		
		if(CurrentUIName == "Soldier")
		{
			if(Obj.transform.parent.name[0] != 'C')
			{
				CurrentSelectItemNum = int.Parse(Obj.transform.parent.name);
				CurrentEquipCheck = false;
				ItemDelete_UI.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = XmlSaveLoad.Game_Data.Inventory[CurrentSelectItemNum].EquipIndex;
			}
			else
			{
				CurrentSelectItemNum = BridgeMng.CurrentSelectEquipSlotNum;
				CurrentEquipCheck = true;
				ItemDelete_UI.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitEquip[CurrentSelectItemNum].EquipIndex;
			}
			ItemDelete_UI.SetActive(true);
		}
	}
	
	/// <summary>
	/// Closes every delete popup and resets the selection to -1 and not equipped, so a later
	/// confirm cannot reuse an old choice.
	/// </summary>
	private void DeleteCancel()
	{
		ItemDelete_UI.SetActive(false);
		UnitDelete_UI.SetActive(false);
		ShipDelete_UI.SetActive(false);
		CurrentSelectItemNum = -1;
		CurrentEquipCheck = false;
	}
	
	
	/// <summary>
	/// Chooses the action from the name of the popup root that holds the clicked button.
	/// </summary>
	private void DeleteConfirm(GameObject Obj)
	{
		switch(Obj.transform.parent.name)
		{
		case "Root UI 99 ItemDeleteUI":
			if(CurrentEquipCheck)
			{
				// ItemRevert gets the equipped item before its slot is replaced by an empty Equip.
				ItemRevert(CurrentSlotNum,XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitEquip[CurrentSelectItemNum]);
				XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitEquip[CurrentSelectItemNum] = new Equip();
				
			}
			else
			{
				// Removing an inventory item by index moves every later item down by one position.
				XmlSaveLoad.Game_Data.Inventory.RemoveAt(CurrentSelectItemNum);
			}
			
			CurrentSelectItemNum = -1;
			
			// Redraws the inventory list for the selected equip category: 0 is sub weapon, 1 main
			// weapon, 2 accessory, 3 armor and 4 supply. Any other value redraws nothing.
			if(BridgeMng.CurrentSelectEquipSlotNum == 0)
			{
				BridgeMng.UnitInventorySetting(UnitItemSlot_UI.transform.FindChild("SubWeaponSlot").gameObject);
			}
			else if(BridgeMng.CurrentSelectEquipSlotNum == 1)
			{
				BridgeMng.UnitInventorySetting(UnitItemSlot_UI.transform.FindChild("MainWeaponSlot").gameObject);
			}
			else if(BridgeMng.CurrentSelectEquipSlotNum == 2)
			{
				BridgeMng.UnitInventorySetting(UnitItemSlot_UI.transform.FindChild("AccessorySlot").gameObject);
			}
			else if(BridgeMng.CurrentSelectEquipSlotNum == 3)
			{
				BridgeMng.UnitInventorySetting(UnitItemSlot_UI.transform.FindChild("ArmorSlot").gameObject);
			}
			else if(BridgeMng.CurrentSelectEquipSlotNum == 4)
			{
				BridgeMng.UnitInventorySetting(UnitItemSlot_UI.transform.FindChild("SupplySlot").gameObject);
			}
			
			
			
			ItemDelete_UI.SetActive(false);
			
			break;
			
		case "Root UI 99 UnitDeleteUI":

			// i moves forward only when an entry is kept. After a RemoveAt the next entry slides
			// into position i and is checked on the next pass. A '1' at ResearchIndex[2] marks
			// unit research. Entries for the deleted unit are dropped, and entries for higher
			// units are decremented: deleting unit 3 turns 5 into 4.
			for(int i=0;i<XmlSaveLoad.Game_Data.CurrentResearchingList.Count;)
			{
				if(XmlSaveLoad.Game_Data.CurrentResearchingList[i].ResearchIndex[2] == '1')
				{
					if(XmlSaveLoad.Game_Data.CurrentResearchingList[i].UnitNum == CurrentSlotNum)
					{
						XmlSaveLoad.Game_Data.CurrentResearchingList.RemoveAt(i);
						if(XmlSaveLoad.Game_Data.CurrentResearchingList.Count == 0)
						{
							break;
						}
					}
					else if (XmlSaveLoad.Game_Data.CurrentResearchingList[i].UnitNum > CurrentSlotNum)
					{
						Researching Temp = XmlSaveLoad.Game_Data.CurrentResearchingList[i];
						Temp.UnitNum -=1;
						XmlSaveLoad.Game_Data.CurrentResearchingList[i] = Temp;
						i++;
					}
					else if (XmlSaveLoad.Game_Data.CurrentResearchingList[i].UnitNum < CurrentSlotNum)
					{
						i++;
					}
				}
				else
				{
					i++;
				}
			}
			BridgeMng.ResearchingListSetting();
			
			// FinalUnit holds three lineup slots, with -1 meaning empty. Any slot holding the
			// deleted unit is cleared, and higher indices move down. A cleared slot (-1) can never
			// pass the second check, because CurrentSlotNum is at least 0.
			for(int i=0;i<3;i++)
			{
				if( XmlSaveLoad.Game_Data.FinalUnit[i] == CurrentSlotNum)
				{
					XmlSaveLoad.Game_Data.FinalUnit[i] = -1;
				}
				if ( XmlSaveLoad.Game_Data.FinalUnit[i] > CurrentSlotNum)
				{
					XmlSaveLoad.Game_Data.FinalUnit[i] -= 1;
				}
			}
			
			// The unit is removed only after the index fixups, because those compare against its
			// position before removal. The player then gets 200 gold and 60 particles and returns
			// to the company screen.
			XmlSaveLoad.Game_Data.UnitInfo.RemoveAt(CurrentSlotNum);
			XmlSaveLoad.Game_Data.Gold += 200;
			XmlSaveLoad.Game_Data.Particles += 60;
			BridgeMng.GoldParticleRefresh();
			Current_UI = CompanyInformation_UI;
			CurrentUIName = "Soldier";
			CurrentBackUI = "Soldier";
			BridgeMng.CompanyInfomationSetting();
			UnitInformation_UI.SetActive(false);
			UnitDelete_UI.SetActive(false);
			CompanyInformation_UI.SetActive(true);

			break;
			
		case "Root UI 99 ShipDeleteUI":
			int ShipSlot = CurrentSlotNum;
			// TempShip refers to the same array as FinalShip, so the edits change the saved lineup
			// directly. Negative or out-of-range entries become -1, the deleted ship becomes -1,
			// and higher entries are decremented. With ShipSlot 1, {0,1,2} becomes {0,-1,1}. The
			// range check uses the ship count from before the removal.
			int[] TempShip = XmlSaveLoad.Game_Data.FinalShip;
			for(int i=0; i<TempShip.Length;i++)
			{
				if(TempShip[i]<0)
				{
					TempShip[i] = -1;
				}
				else if(TempShip[i] >= XmlSaveLoad.Game_Data.ShipInfo.Count)
				{
					TempShip[i] = -1;
				}
				else if(TempShip[i] == ShipSlot)
				{
					TempShip[i] = -1;
				}
				else if (TempShip[i] > ShipSlot)
				{
					TempShip[i] -= 1;
				}
			}
			XmlSaveLoad.Game_Data.FinalShip = TempShip;
			
			
			// A '2' at ResearchIndex[2] marks ship research. After a RemoveAt, i-- with continue
			// re-checks position i, which now holds the next entry. Kept entries are written back
			// so a decremented UnitNum is stored.
			for(int i=0;i<XmlSaveLoad.Game_Data.CurrentResearchingList.Count;i++)
			{
				Researching ResearchTemp = XmlSaveLoad.Game_Data.CurrentResearchingList[i];
				if(ResearchTemp.ResearchIndex[2].ToString() == "2")
				{
					if(ResearchTemp.UnitNum == ShipSlot)
					{
						XmlSaveLoad.Game_Data.CurrentResearchingList.RemoveAt(i);
						i--;
						continue;
					}
					else if (ResearchTemp.UnitNum > ShipSlot)
					{
						ResearchTemp.UnitNum -= 1;
					}
				}
				XmlSaveLoad.Game_Data.CurrentResearchingList[i] = ResearchTemp;
			}
			
			BridgeMng.ResearchingListSetting();
			// The ship is removed after the index fixups, which are based on its old position. The
			// same refund of 200 gold and 60 particles is given, and the player returns to the
			// fleet screen.
			XmlSaveLoad.Game_Data.ShipInfo.RemoveAt(CurrentSlotNum);
			XmlSaveLoad.Game_Data.Gold += 200;
			XmlSaveLoad.Game_Data.Particles += 60;
			BridgeMng.GoldParticleRefresh();
			Current_UI = FleetInformation_UI;
			CurrentUIName = "Fleet";
			CurrentBackUI = "Fleet";
			BridgeMng.FleetInfomationSetting();
			
			ShipInfomation_UI.SetActive(false);
			ShipDelete_UI.SetActive(false);
			FleetInformation_UI.SetActive(true);
			break;
		}
	}
}
