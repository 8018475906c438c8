/*
 * Fills the unit information panel for one slot of the saved unit list. It shows the unit's 3D
 * model, with the equipped weapon mesh switched on, and sets its skill icons, stat labels, status
 * gauges and equipment slots. UnitInfomationSetting is the entry point: it reuses or instantiates
 * the model, calls UnitInfoWeaponUISetting and WeaponReset around that, and then calls StatApply
 * for the labels. Shared state is ConvertCheck_Unitinfo (text conversion runs once),
 * SelectUIUnitNum (the chosen slot) and CurrentInfoUIObj (the model now on screen). Every widget
 * is found by child path under ButtonMng.UnitInformation_UI, so renaming a child in the scene
 * breaks these lookups.
 */
using UnityEngine;

public partial class Bridge_Manager : MonoBehaviour {
	#region Set_UnitInformation
	/// <summary>
	/// weapon 출력
	/// </summary>
	/// <param name="UnitObj">유닛 오브젝트</param>
	/// <param name="WeaponNumber">무기 경로</param>
	public void UnitInfoWeaponUISetting(GameObject UnitObj, string WeaponNumber) 	{
		// A null weapon number falls back to this fixed default, so a unit with no recorded weapon
		// still shows one.
		if(WeaponNumber == null)	{ WeaponNumber = "1000101";	}

		// The ModelWeapon component is read from the first child of UnitObj. The previously active
		// weapon is hidden first, so only one weapon mesh stays visible.
		ModelWeapon WeaponScript = UnitObj.transform.GetChild(0).GetComponent<ModelWeapon>();
		if(WeaponScript.WeaponObject != null)	{  WeaponScript.WeaponObject.SetActive(false);	}
		
		// The weapon is a child named WeaponNumber under the Spine1 bone. Left and Right are its
		// children, and "_DPosition" is a sibling with the suffix appended; for WeaponNumber "X"
		// these are ".../Spine1/X/Left" and ".../Spine1/X_DPosition". The named child must exist,
		// because .gameObject is read from the result.
		WeaponScript.WeaponObject = WeaponScript.transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/" + WeaponNumber).gameObject;
		WeaponScript.WeaponLeft = WeaponScript.transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/" + WeaponNumber + "/Left");
		WeaponScript.WeaponRight = WeaponScript.transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/" + WeaponNumber + "/Right");
		WeaponScript.WeaponPosition = WeaponScript.transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/" + WeaponNumber + "_DPosition");

		WeaponScript.WeaponObject.SetActive(true);
	}

	/// <summary>
	/// Hides the current weapon and clears all four weapon references. The next
	/// UnitInfoWeaponUISetting call then has nothing to hide.
	/// </summary>
	public void WeaponReset(GameObject Obj)	{
		ModelWeapon WeaponScript = Obj.transform.GetChild(0).GetComponent<ModelWeapon>();
		if(WeaponScript.WeaponObject != null)	{
			WeaponScript.WeaponObject.SetActive(false);
			WeaponScript.WeaponObject = null;
			WeaponScript.WeaponPosition = WeaponScript.WeaponLeft = WeaponScript.WeaponRight = null;
		}
	}

	#region Stat_Contents
	/// <summary>
	/// Only "Kor" and "Eng" set the name and description. Any other language value leaves those two
	/// labels as they were.
	/// </summary>
	public void StatApply(int SlotNum)	{
		if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")	{
			ButtonMng.UnitInformation_UI.transform.FindChild("DUnitNameLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitName;
			ButtonMng.UnitInformation_UI.transform.FindChild("DUnitDescriptionLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitDescription;
		}
		else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")	{
			ButtonMng.UnitInformation_UI.transform.FindChild("DUnitNameLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitName_Eng;
			ButtonMng.UnitInformation_UI.transform.FindChild("DUnitDescriptionLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitDescription_Eng;
		}

		// HP is shown as "current / max".
		ButtonMng.UnitInformation_UI.transform.FindChild("StatFrame/BRIDGE_UNIT_INFO_STATUS_TEXT_HP/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitCurrentHealth.ToString() + " / " + XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitMaxHealth.ToString();

		ButtonMng.UnitInformation_UI.transform.FindChild("StatFrame/BRIDGE_UNIT_INFO_STATUS_TEXT_MOVESPEED/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitMoveSpeed.ToString();
		// 사정거리
		ButtonMng.UnitInformation_UI.transform.FindChild("StatFrame/BRIDGE_UNIT_INFO_STATUS_TEXT_MOVERANGE/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitMoveRange.ToString() + "m";

		ButtonMng.UnitInformation_UI.transform.FindChild("StatFrame/BRIDGE_UNIT_INFO_STATUS_TEXT_DODGE/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.UnitInfo[SlotNum].DefaultDodge.ToString()+"%";
		ButtonMng.UnitInformation_UI.transform.FindChild("StatFrame/BRIDGE_UNIT_INFO_STATUS_TEXT_CRITICAL/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.UnitInfo[SlotNum].DefaultCritical.ToString()+"%";

		// The slot label is one-based: SlotNum 0 out of 4 units reads "1 / 4".
		ButtonMng.UnitInformation_UI.transform.FindChild("DSlotLabel").GetComponent<UILabel>().text = (SlotNum+1).ToString() + " / " +  XmlSaveLoad.Game_Data.UnitInfo.Count.ToString();
		// Icon Status
		ButtonMng.UnitInformation_UI.transform.FindChild("StatFrame/PanicIcon").GetComponent<UISprite>().fillAmount = ((float)XmlSaveLoad.Game_Data.UnitInfo[SlotNum].PanicStatus / XmlSaveLoad.Game_Data.UnitInfo[SlotNum].PanicMaxStatus);
		ButtonMng.UnitInformation_UI.transform.FindChild("StatFrame/PanicIcon/DAmount").GetComponent<UILabel>().text = Mathf.RoundToInt((float)XmlSaveLoad.Game_Data.UnitInfo[SlotNum].PanicStatus / XmlSaveLoad.Game_Data.UnitInfo[SlotNum].PanicMaxStatus * 100).ToString() ; 
		ButtonMng.UnitInformation_UI.transform.FindChild("StatFrame/FractureIcon").GetComponent<UISprite>().fillAmount = ((float)XmlSaveLoad.Game_Data.UnitInfo[SlotNum].FractureStatus / XmlSaveLoad.Game_Data.UnitInfo[SlotNum].FractureMaxStatus);
		ButtonMng.UnitInformation_UI.transform.FindChild("StatFrame/FractureIcon/DAmount").GetComponent<UILabel>().text = Mathf.RoundToInt((float)XmlSaveLoad.Game_Data.UnitInfo[SlotNum].FractureStatus / XmlSaveLoad.Game_Data.UnitInfo[SlotNum].FractureMaxStatus * 100).ToString() ; 
		ButtonMng.UnitInformation_UI.transform.FindChild("StatFrame/BleedIcon").GetComponent<UISprite>().fillAmount = ((float)XmlSaveLoad.Game_Data.UnitInfo[SlotNum].BleedStatus / XmlSaveLoad.Game_Data.UnitInfo[SlotNum].BleedMaxStatus);
		ButtonMng.UnitInformation_UI.transform.FindChild("StatFrame/BleedIcon/DAmount").GetComponent<UILabel>().text = Mathf.RoundToInt((float)XmlSaveLoad.Game_Data.UnitInfo[SlotNum].BleedStatus / XmlSaveLoad.Game_Data.UnitInfo[SlotNum].BleedMaxStatus * 100).ToString() ; 

	}

	#endregion

	/// <summary>
	/// Returns false and changes nothing when SlotNum is not below the unit count; returns true
	/// after the whole panel is filled.
	/// </summary>
	public bool UnitInfomationSetting(int SlotNum)	{
		if(SlotNum < XmlSaveLoad.Game_Data.UnitInfo.Count)	{
			// The first successful call activates the panel and runs the text conversion on it.
			// The flag keeps later calls from repeating it.
			if(!ConvertCheck_Unitinfo)	{
				ButtonMng.UnitInformation_UI.SetActive(true);
				XmlSaveLoad.XmlScript.TextUIConvert(ButtonMng.UnitInformation_UI);
				ConvertCheck_Unitinfo = true;
			}

			SelectUIUnitNum = SlotNum;


			//뒤로가기 버튼		
			if ( XmlSaveLoad.InfiSettingCheck ) {
				ButtonMng.UnitInformation_UI.transform.FindChild("Backbutton").gameObject.SetActive(true);
			} else {
				ButtonMng.UnitInformation_UI.transform.FindChild("Backbutton").gameObject.SetActive(false);
			}

			
			//발사 ON/OFF
			if ( !XmlSaveLoad.InfinityModeCheck ) {
				// Outside infinity mode, slots 3 and above show the fire button and lower slots
				// hide it. In infinity mode the button is left in its current state.
				if(SlotNum >= 3){
					ButtonMng.UnitInformation_UI.transform.FindChild("FireButton").gameObject.SetActive(true);
				} else {
					ButtonMng.UnitInformation_UI.transform.FindChild("FireButton").gameObject.SetActive(false);
				}
			}
			
				
			
			
			GameObject PrefabObj = null;
			GameObject ModelObj = null;
			
			#region Object Check
			//현재 출력중인 오브젝트 확인 없을시 프리팹으로 생성
			if(ButtonMng.UnitInformation_UI.transform.FindChild(XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitIndex.ToString()) != null)	{
				ModelObj = ButtonMng.UnitInformation_UI.transform.FindChild(XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitIndex.ToString()).gameObject;
			}


			if(ModelObj == null)	{
				// Loads the bridge model prefab from Resources by UnitIndex.
				PrefabObj = Resources.Load("Prefab/Bridge/Bridge Model/" + XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitIndex) as GameObject;

				#region Gun Unit Weapon Setting 
				// Units whose UnitIndex has '2' as its sixth character skip weapon setup. Other
				// units take the weapon from equip slot 1 (the main weapon slot) or, if that is
				// empty, from slot 0 (the sub weapon slot). Here the weapon is set on the prefab
				// before Instantiate, so the clone starts with that weapon active.
				if(XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitIndex[5] != '2')	{
					if(XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitEquip[1].EquipIndex == null)	{
						UnitInfoWeaponUISetting(PrefabObj, XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitEquip[0].EquipIndex);
					}
					else	{
						UnitInfoWeaponUISetting(PrefabObj, XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitEquip[1].EquipIndex);
					}
				}
				#endregion 

				// Local position and scale are set after parenting, so they place the model in the
				// panel's own space.
				ModelObj = Instantiate(PrefabObj, Vector3.zero, Quaternion.identity) as GameObject;
				// The name is set to UnitIndex so the lookup above finds this clone on the next
				// call.
				ModelObj.name = XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitIndex.ToString();
							
				ModelObj.transform.parent = ButtonMng.UnitInformation_UI.transform;
				ModelObj.transform.localPosition = new Vector3(0.0f, -320.0f, 150.0f);
				ModelObj.transform.localScale = new Vector3(800.0f,800.0f,800.0f);

				if(XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitIndex[5] != '2')	{
					// Undoes the weapon setup on the loaded prefab once the clone exists, so the
					// prefab keeps no active weapon.
					WeaponReset(PrefabObj);
				}
			}	else	{

				#region Gun Unit Weapon Setting 
				if(XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitIndex[5] != '2')	{
					if(XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitEquip[1].EquipIndex == null)	{
						UnitInfoWeaponUISetting(ModelObj, XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitEquip[0].EquipIndex);
					}
					else	{
						UnitInfoWeaponUISetting(ModelObj, XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitEquip[1].EquipIndex);
					}
				}
				#endregion

				// An existing model has its weapon swapped in place and is made active again.
				ModelObj.SetActive(true);
			}


			//Set Model Object
			if(CurrentInfoUIObj != null)
				CurrentInfoUIObj.SetActive(false);
			
			// The previously shown model has just been hidden; the new one is recorded so the next
			// call can hide it.
			CurrentInfoUIObj = ModelObj;

			CurrentInfoUIObj.SetActive(true);
			#endregion



			#region Skill UI Setting
			// Six icon slots are named "01_ResearchIcon" to "06_ResearchIcon". Skills up to the
			// list count get their sprite, white if research is complete and gray if not. Icons
			// beyond the count are hidden, so a unit with 2 skills shows 01 and 02 only.
			for(int i = 0; i < 6; i++)	{
				if(i < XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitSkillList.Count)	{
					ButtonMng.UnitInformation_UI.transform.FindChild((i+1).ToString("00") + "_ResearchIcon").GetComponent<UISprite>().spriteName = XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitSkillList[i].ResearchIndex;
					if(XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitSkillList[i].ResearchCompleteCheck)	{
						ButtonMng.UnitInformation_UI.transform.FindChild((i+1).ToString("00") + "_ResearchIcon").GetComponent<UISprite>().color = Color.white;
					}
					else	{
						ButtonMng.UnitInformation_UI.transform.FindChild((i+1).ToString("00") + "_ResearchIcon").GetComponent<UISprite>().color = Color.gray;
					}
					
					ButtonMng.UnitInformation_UI.transform.FindChild((i+1).ToString("00") + "_ResearchIcon").gameObject.SetActive(true);
				}
				else	{
					ButtonMng.UnitInformation_UI.transform.FindChild((i+1).ToString("00") + "_ResearchIcon").gameObject.SetActive(false);
				}
			}
			#endregion

			#region Stat UI Setting
			// Stat labels and gauges are refreshed last, after the model and skill icons.
			StatApply(SlotNum);
			#endregion 
			

			#region Equip UI Setting
			//Equip Slot 갯수는 5개이며, 갯수만큼 보여진다.
			for(int i = 0; i < 5; i++)	{
				GameObject SlotObj = null;
				// Maps the equip index to a slot widget: 0 Sub, 1 Main, 2 Accessory, 3 Armor, 4
				// Supply. UnitEquip must hold at least five entries.
				switch(i)	{
				case 0:
					SlotObj = ButtonMng.UnitInformation_UI.transform.FindChild("SubWeaponSlot").gameObject;
					break;
				case 1:
					SlotObj = ButtonMng.UnitInformation_UI.transform.FindChild("MainWeaponSlot").gameObject;
					break;
				case 2:
					SlotObj = ButtonMng.UnitInformation_UI.transform.FindChild("AccessorySlot").gameObject;
					break;
				case 3:
					SlotObj = ButtonMng.UnitInformation_UI.transform.FindChild("ArmorSlot").gameObject;
					break;
				case 4:
					SlotObj = ButtonMng.UnitInformation_UI.transform.FindChild("SupplySlot").gameObject;
					break;
				}


				//Equip Slot의 Item Image 확인
				if(XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitEquip[i].EquipIndex != null)	{
					SlotObj.transform.FindChild("ItemImage").GetComponent<UISprite>().spriteName = XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitEquip[i].EquipIndex;
					
					// Shows one star for each item effect, up to five. For example, 2 effects show
					// stars 01 and 02 and hide 03 to 05.
					for(int j = 0; j < 5; j++)	{
						//Item Status Effect star확인
						if(j < XmlSaveLoad.Game_Data.UnitInfo[SlotNum].UnitEquip[i].Effect.Count)	{
							SlotObj.transform.FindChild("ItemImage/" + (j+1).ToString("00") + "_Star").gameObject.SetActive(true);
						}
						else	{
							SlotObj.transform.FindChild("ItemImage/" + (j+1).ToString("00") + "_Star").gameObject.SetActive(false);
						}
					}


					SlotObj.transform.FindChild("ItemImage").gameObject.SetActive(true);
					SlotObj.transform.FindChild("Empty").gameObject.SetActive(false);
				}
				else	{
					SlotObj.transform.FindChild("ItemImage").gameObject.SetActive(false);
					SlotObj.transform.FindChild("Empty").gameObject.SetActive(true);

					// An empty slot shows its Empty marker and hides every star, so stars left
					// over from the previous unit do not stay on screen.
					for(int j = 0; j < 5; j++)	{
						SlotObj.transform.FindChild("ItemImage/" + (j+1).ToString("00") + "_Star").gameObject.SetActive(false);
					}
				}
			}
			#endregion 

			return true;
		}
		return false;
	}

	#endregion
}
