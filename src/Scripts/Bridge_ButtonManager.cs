/*
 * Handles the bridge screen's infinity-mode ship selection, its confirm step and the back button
 * of the info panels, and expands placeholder codes in research, item, equipment and ship-skill
 * descriptions. Ship picks live in the three-slot XmlSaveLoad.Game_Data.FinalShip array, where -1
 * marks an empty slot, and each change is followed by BridgeMng.InfinityShipSelectReset so the
 * list redraws. Confirming prunes UnitInfo and ShipInfo down to the picked entries before
 * BridgeMng.InfinitySettingEnd runs.
 */
using UnityEngine;
using System.Text;

public partial class Bridge_ButtonManager : MonoBehaviour {
	
	void InfinityShipSelect(GameObject Obj)
	{
		// The ship index is the first two characters of the parent object's name, so "03..." gives
		// ship 3.
		int ShipID=int.Parse(Obj.transform.parent.name.Substring(0,2));
		// An unlocked ship toggles in or out of a slot; a locked ship is bought instead.
		if(XmlSaveLoad.Status_Data.InfinityShipUnLock[ShipID])
		{
			// Counts empty slots seen so far, so when i reaches 2 it covers slots 0 to 2.
			int DeleteCount=0;
			for(int i=0;i<XmlSaveLoad.Game_Data.FinalShip.Length;i++)
			{
				if(XmlSaveLoad.Game_Data.FinalShip[i]==-1)
				{
					DeleteCount++;
				}
				// A ship already in a slot is removed: the slot becomes -1, the button goes back
				// to green and the slot icon is cleared. With FinalShip {4,-1,7} and ShipID 7,
				// slot 2 is cleared.
				if(XmlSaveLoad.Game_Data.FinalShip[i]==ShipID)
				{
					XmlSaveLoad.Game_Data.FinalShip[i]=-1;
					Obj.GetComponent<TweenColor>().from=GreenColor;
					Obj.transform.FindChild("BRIDGE_BATTLE_BUTTON_SELECT_02").GetComponent<UILabel>().text=BridgeMng.ConvertString[16];
					BridgeMng.InfinityShipSelectReset();
					
					Obj.transform.parent.parent.parent.FindChild("FinalSlot_"+i.ToString("00")+"/ShipIcon").GetComponent<UISprite>().spriteName=string.Empty;
					return;
				}
				else if(i==2&&DeleteCount==0)
				{
					return;
				}
			}
			// Reached only when the ship was not found and a slot is free; it goes into the first
			// empty slot. With {4,-1,7} and ShipID 2, slot 1 becomes 2.
			for(int i=0;i<XmlSaveLoad.Game_Data.FinalShip.Length;i++)
			{
				if(XmlSaveLoad.Game_Data.FinalShip[i]==-1)
				{
					XmlSaveLoad.Game_Data.FinalShip[i]=ShipID;
					Obj.GetComponent<TweenColor>().from=Color.red;

					Obj.transform.FindChild("BRIDGE_BATTLE_BUTTON_SELECT_02").GetComponent<UILabel>().text=BridgeMng.ConvertString[17];

					BridgeMng.InfinityShipSelectReset();
					
					Obj.transform.parent.parent.parent.FindChild("FinalSlot_"+i.ToString("00")+"/ShipIcon").GetComponent<UISprite>().spriteName=XmlSaveLoad.Game_Data.ShipInfo[ShipID].ShipIndex;
					break;
				}
			}
		}
		else
		{	// 클릭한 유닛 잠금해제
			// The price is read back from the text of the cost label, so that label must hold a
			// plain integer.
			int UnLockCost=int.Parse(Obj.transform.parent.FindChild("Button/CostIcon/DCostLabel").GetComponent<UILabel>().text);

			// If the cost is higher than InfinityCost, nothing changes.
			if(UnLockCost <= XmlSaveLoad.Status_Data.InfinityCost)
			{
				XmlSaveLoad.Status_Data.InfinityCost-=UnLockCost;
				XmlSaveLoad.Status_Data.InfinityShipUnLock[ShipID]=true;
				BridgeMng.InfinityShipSelectReset();
			}
		}
	}
	void InfinityShipSelectEnd(GameObject Obj)
	{
		// All three slots empty means nothing was picked, so the confirm button is only greyed
		// out.
		int DeleteCount=0;
		for(int i=0;i<XmlSaveLoad.Game_Data.FinalShip.Length;i++)
		{
			if(XmlSaveLoad.Game_Data.FinalShip[i]==-1)
			{
				DeleteCount++;
			}
		}
		if(DeleteCount==3)
		{
			Obj.GetComponent<UISprite>().color=Color.gray;
		}
		else
		{
			// Acting only on a green button keeps a grey one from committing an empty selection.
			if(Obj.GetComponent<UISprite>().color==GreenColor)
			{
				// Walks backwards so RemoveAt shifts only entries already checked. Each unit whose
				// index is not in FinalUnit is dropped.
				for(int i=XmlSaveLoad.Game_Data.UnitInfo.Count-1;i>=0;i--)
				{
					bool Continues=false;
					for(int j=0;j<3;j++)
					{
						if(XmlSaveLoad.Game_Data.FinalUnit[j]==i)	// 출격유닛
						{
							Continues=true;
						}
					}
					if(!Continues)
					{
						XmlSaveLoad.Game_Data.UnitInfo.RemoveAt(i);
					}
				}
				// The kept units now sit at indexes 0 to Count-1 in their old relative order, so
				// the slots are renumbered to match and unfilled slots get -1.
				for(int i=0;i<3;i++)
				{
					if(i<XmlSaveLoad.Game_Data.UnitInfo.Count)
					{
						XmlSaveLoad.Game_Data.FinalUnit[i]=i;
					}
					else
					{
						XmlSaveLoad.Game_Data.FinalUnit[i]=-1;
					}
				}
	
				// Ships are pruned and renumbered the same way, using FinalShip.
				for(int i=XmlSaveLoad.Game_Data.ShipInfo.Count-1;i>=0;i--)
				{
					bool Continues=false;
					for(int j=0;j<3;j++)
					{
						if(XmlSaveLoad.Game_Data.FinalShip[j]==i)	// 출격유닛
						{
							Continues=true;
						}
					}
					if(!Continues)
					{
						XmlSaveLoad.Game_Data.ShipInfo.RemoveAt(i);
					}
				}
				for(int i=0;i<3;i++)
				{
					if(i<XmlSaveLoad.Game_Data.ShipInfo.Count)
					{
						XmlSaveLoad.Game_Data.FinalShip[i]=i;
					}
					else
					{
						XmlSaveLoad.Game_Data.FinalShip[i]=-1;
					}
				}
				BridgeMng.InfinitySettingEnd();
			}
		}
	}
	void InfinityInfoBack(GameObject Obj)
	{
		// The parent's name decides which info panel is closing; any other parent is treated as
		// the ship info panel.
		if(Obj.transform.parent.name=="Root UI 08 UnitInfoUI")
		{
			// Shows every child of the selection screen again except BottomLine, then the panel's
			// equipment slots.
			for(int i=0; i<transform.FindChild("Root UI 80 InfinityUnitSelectUI").childCount;i++)
			{
				if(transform.FindChild("Root UI 80 InfinityUnitSelectUI").GetChild(i).name != "BottomLine")
				{
					transform.FindChild("Root UI 80 InfinityUnitSelectUI").GetChild(i).gameObject.SetActive(true);
				}
			}
			UnitInformation_UI.transform.FindChild("MainWeaponSlot").gameObject.SetActive(true);
			UnitInformation_UI.transform.FindChild("SubWeaponSlot").gameObject.SetActive(true);
			UnitInformation_UI.transform.FindChild("ArmorSlot").gameObject.SetActive(true);
			UnitInformation_UI.transform.FindChild("AccessorySlot").gameObject.SetActive(true);
			UnitInformation_UI.transform.FindChild("SupplySlot").gameObject.SetActive(true);
		}
		else
		{
			for(int i=0; i<transform.FindChild("Root UI 80 InfinityShipSelectUI").childCount;i++)
			{
				if(transform.FindChild("Root UI 80 InfinityShipSelectUI").GetChild(i).name != "BottomLine")
				{
					transform.FindChild("Root UI 80 InfinityShipSelectUI").GetChild(i).gameObject.SetActive(true);
				}
			}
			ShipInfomation_UI.transform.FindChild("EquipSlot_01").gameObject.SetActive(true);
			ShipInfomation_UI.transform.FindChild("EquipSlot_02").gameObject.SetActive(true);
			ShipInfomation_UI.transform.FindChild("EquipSlot_03").gameObject.SetActive(true);
			ShipInfomation_UI.transform.FindChild("EquipSlot_04").gameObject.SetActive(true);
			ShipInfomation_UI.transform.FindChild("EquipSlot_05").gameObject.SetActive(true);
		}
		// The info panel itself is hidden last.
		Obj.transform.parent.gameObject.SetActive(false);
	}
	
	public string ResearchDescriptionConvert(ResearchInfo RI)
	{	// 문자열 변환(설명용)
		// If the language is neither "Kor" nor "Eng", the text "0" is expanded.
		string Description="0";
		if(XmlSaveLoad.Status_Data.GameLanguage=="Kor")
		{
			Description=RI.ResearchDescription;
		}
		else if(XmlSaveLoad.Status_Data.GameLanguage=="Eng")
		{
			Description=RI.ResearchDescription_Eng;
		}
		StringBuilder Str=new StringBuilder();
		
		for(int i=0;i<Description.Length;i++)
		{
			// '$' becomes a line break, and 'V' plus a digit 1 to 3 becomes Effect[0] to
			// Effect[2]. "+V1%$" with Effect[0]=10 gives "+10%\n".
			if(Description[i]=='$')
			{
				Str.Append("\n");
			}
			else if(Description[i]=='V')
			{
				if(Description[i+1]=='1')
				{
					Str.Append(RI.Effect[0].ToString());
				}
				else if(Description[i+1]=='2')
				{
					Str.Append(RI.Effect[1].ToString());
				}
				else if(Description[i+1]=='3')
				{
					Str.Append(RI.Effect[2].ToString());
				}
				// The character after 'V' is always skipped, even when it is not 1, 2 or 3, so
				// that pair is dropped.
				i++;
			}
			else
			{
				Str.Append(Description[i]);
			}
		}
		return Str.ToString();
	}
	public string ItemDescriptionConvert(ShipItemStatus EQ)
	{	// 문자열 변환(설명용)
		string Description=EQ.ItemDescription;
		StringBuilder Str=new StringBuilder();
		for(int i=0;i<Description.Length;i++)
		{
			if(Description[i]=='$')
			{
				Str.Append("\n");
			}
			else if(Description[i]=='0')
			{
				Str.Append(EQ.Value[0].ToString());
				i++;
			}
			else if(Description[i]=='1')
			{
				Str.Append(EQ.Value[1].ToString());
				i++;
			}
			else
			{
				Str.Append(Description[i]);
			}
		}
		return Str.ToString();
	}
	public string ItemDescriptionConvert(Equip EQ)
	{	// 문자열 변환(설명용)
		// An unknown language leaves this empty, so the result is an empty string.
		string Description="";
		if(XmlSaveLoad.Status_Data.GameLanguage=="Kor")
		{
			Description=EQ.EquipDescription;
		}
		else if(XmlSaveLoad.Status_Data.GameLanguage=="Eng")
		{
			Description=EQ.EquipDescription_Eng;
		}
		StringBuilder Str=new StringBuilder();
		for(int i=0;i<Description.Length;i++)
		{
			if(Description[i]=='$')
			{
				Str.Append("\n");
			}
			else if(Description[i]=='^')
			{
				string Temp=Description.Substring(i+1,2);
				switch(Temp)
				{
				case "BU":
					Str.Append(EQ.EquipUseCount.ToString());
					break;
				case "ER":
					Str.Append(EQ.EquipExplosionDistance.ToString());
					break;
				case "DM":
					Str.Append(EQ.EquipDamage.ToString());
					break;
				case "WD":
					Str.Append(EQ.EquipDistance.ToString());
					break;
				case "T1":
					Str.Append(EQ.EquipBasicEffect[0].TurnTiming.ToString());
					break;
				case "T2":
					Str.Append(EQ.EquipBasicEffect[1].TurnTiming.ToString());
					break;
					
				case "ED":
					Str.Append(EQ.EquipBasicEffect[1].Distance.ToString());
					break;
				case "V1":
					Str.Append(EQ.EquipBasicEffect[0].Value.ToString());
					break;
				case "V2":
					Str.Append(EQ.EquipBasicEffect[1].Value.ToString());
					break;
				}
				// Steps past both code letters, so an unknown code vanishes without output.
				i+=2;
			}
			else
			{
				Str.Append(Description[i]);
			}
		}
		return Str.ToString();
	}
	public string ShipSkillDescriptionConvert(ShipSkillInfo SSI)
	{	// 문자열 변환(설명용)
		string Description="0";
		if(XmlSaveLoad.Status_Data.GameLanguage=="Kor")
		{
			Description=SSI.SkillDescription;
		}
		else if(XmlSaveLoad.Status_Data.GameLanguage=="Eng")
		{
			Description=SSI.SkillDescription_Eng;
		}
		StringBuilder Str=new StringBuilder();
		for(int i=0;i<Description.Length;i++)
		{
			// Skill codes start with '%' instead; unknown codes are dropped in the same way. '$'
			// is left as it is here, unlike in the other converters.
			if(Description[i]=='%')
			{
				string Temp=Description.Substring(i+1,2);
				switch(Temp)
				{
				case "PW":
					Str.Append(SSI.SkillPower.ToString());
					break;
				case "PU":
					Str.Append(SSI.SkillPowerUse.ToString());
					break;
				case "PT":
					Str.Append(SSI.SkillPowerUseTime.ToString());
					break;
				case "CT":
					Str.Append(SSI.SkillCoolTime.ToString());
					break;
				case "UR":
					Str.Append(SSI.SkillUseRange.ToString());
					break;
				case "ER":
					Str.Append(SSI.SkillEffectRange.ToString());
					break;
				case "DT":
					Str.Append(SSI.SkillDurationTime.ToString());
					break;
				case "AT":
					Str.Append(SSI.SkillAimTime.ToString());
					break;
				case "OC":
					Str.Append(SSI.SkillObjectMaxCount.ToString());
					break;
				case "OT":
					Str.Append(SSI.SkillObjectChargeTime.ToString());
					break;
				case "BS":
					Str.Append(SSI.WeaponBulletSpeed.ToString());
					break;
				case "UD":
					Str.Append(SSI.WeaponDamage.ToString());
					break;
				case "VR":
					Str.Append(SSI.WeaponRange.ToString());
					break;
				case "WT":
					Str.Append(SSI.WeaponTime.ToString());
					break;
				case "OD":
					Str.Append(SSI.ObjectDamage.ToString());
					break;
				case "OS":
					Str.Append(SSI.ObjectWeaponBulletSpeed.ToString());
					break;
				}
				i+=2;
			}
			else
			{
				Str.Append(Description[i]);
			}
		}
		return Str.ToString();
	}
	
	public void Option()
	{
		// OptionCheck tracks whether the panel is open: the first call shows it, the next calls
		// OptionMng.Confirm and clears the flag.
		if(!OptionCheck)
		{
			transform.FindChild("Option").gameObject.SetActive(true);
			OptionCheck=true;
		}
		else
		{
			transform.FindChild("Option").GetComponent<OptionMng>().Confirm();
			OptionCheck=false;
		}
	}
	void GameExit(GameObject Obj)
	{
		// Only the button named "Confirm" quits; any other button hides its grandparent, the exit
		// dialog.
		if(Obj.name=="Confirm")
		{
			Application.Quit();
		}
		else
		{
			Obj.transform.parent.parent.gameObject.SetActive(false);
		}
	}
}
