/*
 * Runs the space station lounge (hiring) and service center (repair) screens of the bridge UI.
 * Clicking a lounge slot highlights it, spawns a 3D preview, fills the stat and price labels and
 * greys the hire button if either currency is short. It also stores the slot number in
 * CurrentSelectLoungeSlotNum. The hire handler reads that number, so a slot must be clicked first;
 * it rechecks funds, moves the product into the save data and redraws the slots. The service
 * methods share the selected ship or unit slot and RecoveryHealthAmount, which Plus/Minus clicks
 * change in steps of 10% of max health, kept between zero and the missing health.
 */
using UnityEngine;

public partial class Bridge_ButtonManager : MonoBehaviour {
	
	// 버튼 클릭 이미지 설정 함수.
	void SpaceStationLoungeSlotClick(GameObject Obj)
	{
		// Each lounge slot object is named after its position, "0" to "11", so the parsed name
		// indexes CurrentLoungeProductList directly; int.Parse throws if the name is not numeric.
		int Index = int.Parse(Obj.name);
		
		// 기존에 쓰던 UISprite 초기화.
		if(Current_StationButton != null)
		{
			// The previously highlighted slot goes back to black before the new one turns green,
			// so at most one slot looks selected.
			Current_StationButton.GetComponent<UISprite>().color = Color.black;
		}
		// 세팅.	
		Current_StationButton = Obj;
		Current_StationButton.GetComponent<UISprite>().color = GreenColor;
		// 함선 인지 유닛 인지 구별 분석.
		// Index에서 값 처리.
		CurrentSelectLoungeSlotNum = Index;
		
		// Product type is decided only by the length of ProductIndex: exactly 5 characters means a
		// ship, and any other length goes to the unit branch.
		if(BridgeMng.CurrentLoungeProductList[Index].ProductIndex.Length == 5)	// Ship
		{
			// Clears the previous preview model. Previews are renamed to their ship or unit index
			// below, and any child whose name starts with '1' or '2' is removed. Unity's Destroy
			// takes effect at the end of the frame, so childCount and the child indices do not
			// shift during this loop.
			for(int i=0;i<Lounge_UI.transform.childCount;i++)
			{
				if(Lounge_UI.transform.GetChild(i).name[0]== '1' || Lounge_UI.transform.GetChild(i).name[0] == '2')
				{
					Destroy(Lounge_UI.transform.GetChild(i).gameObject);
				}
			}
			GameObject ShipObj = null;
			GameObject Preview = null;
			// The prefab path is the ship index appended to a fixed Resources folder; the instance
			// is renamed to that index so the cleanup loop above can find it on the next click.
			ShipObj = Resources.Load("Prefab/Bridge/Bridge Model/" + BridgeMng.CurrentLoungeProductList[Index].ProductShip.ShipIndex) as GameObject;
			Preview =  Instantiate(ShipObj, Vector3.zero, Quaternion.identity) as GameObject;
			Preview.name = BridgeMng.CurrentLoungeProductList[Index].ProductShip.ShipIndex;
			Preview.transform.parent = Lounge_UI.transform;
			// A fixed local offset and a scale of 700 fit the 3D model inside the UI hierarchy's
			// units; the unit preview below uses a lower position.
			Preview.transform.localPosition = new Vector3(40,80,150);
			Preview.transform.localScale = new Vector3(700,700,700);
			
			// 함선 설명 텍스트.
			if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
				Lounge_UI.transform.FindChild("StatFrame/NameFrame/DisLabel").GetComponent<UILabel>().text = BridgeMng.CurrentLoungeProductList[Index].ProductShip.ShipName;
			else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
				Lounge_UI.transform.FindChild("StatFrame/NameFrame/DisLabel").GetComponent<UILabel>().text = BridgeMng.CurrentLoungeProductList[Index].ProductShip.ShipName_Eng;
				
			// 대사 처리
			
			if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
				Lounge_UI.transform.FindChild("Frame/DLabel").GetComponent<UILabel>().text = BridgeMng.CurrentLoungeProductList[Index].ProductDescription[Random.Range(0,3)];
			else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
				Lounge_UI.transform.FindChild("Frame/DLabel").GetComponent<UILabel>().text = BridgeMng.CurrentLoungeProductList[Index].ProductDescription_Eng[Random.Range(0,3)];
			

			// 함선 스텟 변경.
			Lounge_UI.transform.FindChild("StatFrame/01_Option").GetComponent<UISprite>().spriteName = "03_Fleet_Hull";
			// ConvertString entries 18 to 22 supply the ship stat captions, and entries 23 to 27
			// do the same in the unit branch; each row also swaps its icon sprite.
			Lounge_UI.transform.FindChild("StatFrame/01_Option/StatLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[18];	// 체력
			Lounge_UI.transform.FindChild("StatFrame/01_Option/ValueLabel").GetComponent<UILabel>().text = BridgeMng.CurrentLoungeProductList[Index].ProductShip.ShipMaxHealth.ToString();	// 체력 값
			
			Lounge_UI.transform.FindChild("StatFrame/02_Option").GetComponent<UISprite>().spriteName = "03_Fleet_Generator";
			Lounge_UI.transform.FindChild("StatFrame/02_Option/StatLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[19];	// 에너지
			Lounge_UI.transform.FindChild("StatFrame/02_Option/ValueLabel").GetComponent<UILabel>().text = BridgeMng.CurrentLoungeProductList[Index].ProductShip.ShipEnergy.ToString(); // 에너지 옵션
		
			Lounge_UI.transform.FindChild("StatFrame/03_Option").GetComponent<UISprite>().spriteName = "03_Fleet_Generator_Heal";
			Lounge_UI.transform.FindChild("StatFrame/03_Option/StatLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[20];	// 에너지 회복
			// Energy recovery and rotation acceleration are joined with " / s" by string
			// concatenation, so they use their default ToString form rather than a format.
			Lounge_UI.transform.FindChild("StatFrame/03_Option/ValueLabel").GetComponent<UILabel>().text = BridgeMng.CurrentLoungeProductList[Index].ProductShip.ShipEnergyRecovery + " / s";// 에너지 회복 옵션		
			
			Lounge_UI.transform.FindChild("StatFrame/04_Option").GetComponent<UISprite>().spriteName = "03_Fleet_MoveSpeed";
			Lounge_UI.transform.FindChild("StatFrame/04_Option/StatLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[21];	// 이동속도
			Lounge_UI.transform.FindChild("StatFrame/04_Option/ValueLabel").GetComponent<UILabel>().text = BridgeMng.CurrentLoungeProductList[Index].ProductShip.ShipSpeed.ToString();	// 이동속도 값
		
			Lounge_UI.transform.FindChild("StatFrame/05_Option").GetComponent<UISprite>().spriteName = "03_Fleet_RotSpeed";
			Lounge_UI.transform.FindChild("StatFrame/05_Option/StatLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[22];	// 회전가속도
			Lounge_UI.transform.FindChild("StatFrame/05_Option/ValueLabel").GetComponent<UILabel>().text = BridgeMng.CurrentLoungeProductList[Index].ProductShip.ShipRotateAccel + " / s";	// 회전가속도 값
			

			// Prices are copied into locals so the same values drive both the labels and the
			// affordability tint.
			int GoldPricetemp = BridgeMng.CurrentLoungeProductList[Index].ProductShip.GoldPrice;
			int ParticlePricetemp = BridgeMng.CurrentLoungeProductList[Index].ProductShip.ParticlePrice;
			// The "n0" format adds group separators and drops decimals, for example 12500 becomes
			// "12,500" under a culture that groups with commas.
			Lounge_UI.transform.FindChild("StatFrame/GoldFrame/DLabel").GetComponent<UILabel>().text = GoldPricetemp.ToString("n0");
			Lounge_UI.transform.FindChild("StatFrame/ParticleFrame/DLabel").GetComponent<UILabel>().text = ParticlePricetemp.ToString("n0");
			
			// Grey when either currency falls short, for example 1000 gold against a price of
			// 1200, even if particles suffice. This is only a visual cue; the hire handler checks
			// the same conditions again before spending.
			if(XmlSaveLoad.Game_Data.Gold < GoldPricetemp || XmlSaveLoad.Game_Data.Particles < ParticlePricetemp)
			{
				Lounge_UI.transform.FindChild("StatFrame/HireButton").GetComponent<UISprite>().color = Color.gray;
			}
			else
			{
				Lounge_UI.transform.FindChild("StatFrame/HireButton").GetComponent<UISprite>().color = GreenColor;
			}
		}
		else	// Unit
		{
			// Same preview cleanup as the ship branch, so switching between a ship slot and a unit
			// slot leaves only one model.
			for(int i=0;i<Lounge_UI.transform.childCount;i++)
			{
				if(Lounge_UI.transform.GetChild(i).name[0]== '1' || Lounge_UI.transform.GetChild(i).name[0] == '2')
				{
					Destroy(Lounge_UI.transform.GetChild(i).gameObject);
				}
			}
			
			GameObject UnitObj = null;
			GameObject UnitPreview = null;
			// Unit 값 처리.
			UnitObj = Resources.Load("Prefab/Bridge/Bridge Model/" + BridgeMng.CurrentLoungeProductList[Index].ProductUnit.UnitIndex) as GameObject;
			// 유닛에 무기장착 
			if(BridgeMng.CurrentLoungeProductList[Index].ProductUnit.UnitIndex[4] == '1')
			{
				// When the fifth character of UnitIndex is '1', the weapon from the first
				// equipment entry is set up on the loaded prefab before instantiation, so the
				// preview copy carries it.
				BridgeMng.UnitInfoWeaponUISetting(UnitObj,BridgeMng.CurrentLoungeProductList[Index].ProductUnit.UnitEquip[0].EquipIndex);
			}
			// Instantiation happens after the weapon setup above and before WeaponReset below;
			// swapping these calls would change what the preview shows.
			UnitPreview =  Instantiate(UnitObj, Vector3.zero, Quaternion.identity) as GameObject;
			UnitPreview.name = BridgeMng.CurrentLoungeProductList[Index].ProductUnit.UnitIndex;
			UnitPreview.transform.parent = Lounge_UI.transform;
			UnitPreview.transform.localPosition = new Vector3(100,-250,150);
			// WeaponReset is called on the loaded prefab UnitObj, not on UnitPreview, so the
			// spawned preview keeps the weapon attached earlier.
			UnitPreview.transform.localScale = new Vector3(700,700,700);
			
			// 무기 부분 리셋.
			BridgeMng.WeaponReset(UnitObj);
			
						
			// 유닛 설명 텍스트.
			if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
				Lounge_UI.transform.FindChild("StatFrame/NameFrame/DisLabel").GetComponent<UILabel>().text = BridgeMng.CurrentLoungeProductList[Index].ProductUnit.UnitName;
			else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
				Lounge_UI.transform.FindChild("StatFrame/NameFrame/DisLabel").GetComponent<UILabel>().text = BridgeMng.CurrentLoungeProductList[Index].ProductUnit.UnitName_Eng;
				
				
			// The integer Random.Range(0,3) returns 0, 1 or 2, so each product's description
			// arrays need at least three entries. Only "Kor" and "Eng" are handled; any other
			// language value leaves the previous text in place.
			if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
				Lounge_UI.transform.FindChild("Frame/DLabel").GetComponent<UILabel>().text = BridgeMng.CurrentLoungeProductList[Index].ProductDescription[Random.Range(0,3)];
			else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
				Lounge_UI.transform.FindChild("Frame/DLabel").GetComponent<UILabel>().text = BridgeMng.CurrentLoungeProductList[Index].ProductDescription_Eng[Random.Range(0,3)];
			
			// 숙소 유닛 스텟 변경.
			Lounge_UI.transform.FindChild("StatFrame/01_Option").GetComponent<UISprite>().spriteName = "04_Unit_Health";
			Lounge_UI.transform.FindChild("StatFrame/01_Option/StatLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[23];	// 체력
			Lounge_UI.transform.FindChild("StatFrame/01_Option/ValueLabel").GetComponent<UILabel>().text = BridgeMng.CurrentLoungeProductList[Index].ProductUnit.UnitMaxHealth.ToString();	// 체력 값
			
			Lounge_UI.transform.FindChild("StatFrame/02_Option").GetComponent<UISprite>().spriteName = "04_Unit_Speed";
			Lounge_UI.transform.FindChild("StatFrame/02_Option/StatLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[24];	// 이동속도
			Lounge_UI.transform.FindChild("StatFrame/02_Option/ValueLabel").GetComponent<UILabel>().text = BridgeMng.CurrentLoungeProductList[Index].ProductUnit.UnitMoveSpeed.ToString(); // 이동속도 옵션
		
			Lounge_UI.transform.FindChild("StatFrame/03_Option").GetComponent<UISprite>().spriteName = "04_Unit_Range";
			Lounge_UI.transform.FindChild("StatFrame/03_Option/StatLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[25];	// 이동범위
			// Move range gets an "m" suffix and the dodge and critical rows below get "%", all by
			// concatenation with the raw value.
			Lounge_UI.transform.FindChild("StatFrame/03_Option/ValueLabel").GetComponent<UILabel>().text = BridgeMng.CurrentLoungeProductList[Index].ProductUnit.UnitMoveRange + "m";// 이동범위 옵션		
			
			Lounge_UI.transform.FindChild("StatFrame/04_Option").GetComponent<UISprite>().spriteName = "04_Unit_Luck";
			Lounge_UI.transform.FindChild("StatFrame/04_Option/StatLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[26];	// 회피율
			Lounge_UI.transform.FindChild("StatFrame/04_Option/ValueLabel").GetComponent<UILabel>().text = BridgeMng.CurrentLoungeProductList[Index].ProductUnit.DefaultDodge + "%";	// 회피율 값
		
			Lounge_UI.transform.FindChild("StatFrame/05_Option").GetComponent<UISprite>().spriteName = "04_Unit_CriShot";
			Lounge_UI.transform.FindChild("StatFrame/05_Option/StatLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[27];	// 치명타
			Lounge_UI.transform.FindChild("StatFrame/05_Option/ValueLabel").GetComponent<UILabel>().text = BridgeMng.CurrentLoungeProductList[Index].ProductUnit.DefaultCritical + "%";	// 치명타 값
			
			int GoldPricetemp = BridgeMng.CurrentLoungeProductList[Index].ProductUnit.GoldPrice;
			int ParticlePricetemp = BridgeMng.CurrentLoungeProductList[Index].ProductUnit.ParticlePrice;
			Lounge_UI.transform.FindChild("StatFrame/GoldFrame/DLabel").GetComponent<UILabel>().text = GoldPricetemp.ToString("n0");
			Lounge_UI.transform.FindChild("StatFrame/ParticleFrame/DLabel").GetComponent<UILabel>().text = ParticlePricetemp.ToString("n0");
			
			// Same affordability tint as the ship branch, using the unit's prices.
			if(XmlSaveLoad.Game_Data.Gold < GoldPricetemp || XmlSaveLoad.Game_Data.Particles < ParticlePricetemp)
			{
				Lounge_UI.transform.FindChild("StatFrame/HireButton").GetComponent<UISprite>().color = Color.gray;
			}
			else
			{
				Lounge_UI.transform.FindChild("StatFrame/HireButton").GetComponent<UISprite>().color = GreenColor;
			}
		}
		
		
		
		// The stat panel is shown only after every label is filled, and the hire handler hides it
		// again after a purchase.
		Lounge_UI.transform.FindChild("StatFrame").gameObject.SetActive(true);
	}
	
// 인력 영입 버튼 누름.	
	void SpaceStationLoungeButtonClick()
	{
		// 머니 체크.
		if(BridgeMng.CurrentLoungeProductList[CurrentSelectLoungeSlotNum].ProductIndex.Length == 5)
		{
			// Both currencies must cover the price; equality is enough. On success the ship is
			// appended to the saved ShipInfo list and both prices are deducted.
			if(XmlSaveLoad.Game_Data.Gold >= BridgeMng.CurrentLoungeProductList[CurrentSelectLoungeSlotNum].ProductShip.GoldPrice && XmlSaveLoad.Game_Data.Particles >= BridgeMng.CurrentLoungeProductList[CurrentSelectLoungeSlotNum].ProductShip.ParticlePrice)
			{
				XmlSaveLoad.Game_Data.ShipInfo.Add(BridgeMng.CurrentLoungeProductList[CurrentSelectLoungeSlotNum].ProductShip);
				XmlSaveLoad.Game_Data.Gold -= BridgeMng.CurrentLoungeProductList[CurrentSelectLoungeSlotNum].ProductShip.GoldPrice;
				XmlSaveLoad.Game_Data.Particles -= BridgeMng.CurrentLoungeProductList[CurrentSelectLoungeSlotNum].ProductShip.ParticlePrice;
				// Cleared after a ship purchase; the unit branch clears ConvertCheck_Company
				// instead.
				BridgeMng.ConvertCheck_Fleet = false;
			}
			else
			{
				// Shows the shortage panel and returns before any state changes, so the slot stays
				// selected and the lounge list is untouched.
				transform.FindChild("Root UI 99 ResourceEmpty").gameObject.SetActive(true);
				return;
			}
		}
		else
		{
			if(XmlSaveLoad.Game_Data.Gold >= BridgeMng.CurrentLoungeProductList[CurrentSelectLoungeSlotNum].ProductUnit.GoldPrice && XmlSaveLoad.Game_Data.Particles >= BridgeMng.CurrentLoungeProductList[CurrentSelectLoungeSlotNum].ProductUnit.ParticlePrice)
			{
				XmlSaveLoad.Game_Data.UnitInfo.Add(BridgeMng.CurrentLoungeProductList[CurrentSelectLoungeSlotNum].ProductUnit);
				XmlSaveLoad.Game_Data.Gold -= BridgeMng.CurrentLoungeProductList[CurrentSelectLoungeSlotNum].ProductUnit.GoldPrice;
				XmlSaveLoad.Game_Data.Particles -= BridgeMng.CurrentLoungeProductList[CurrentSelectLoungeSlotNum].ProductUnit.ParticlePrice;
				BridgeMng.ConvertCheck_Company = false;
			}
			else
			{
				// 재화 부족 창 띄워줌.
				transform.FindChild("Root UI 99 ResourceEmpty").gameObject.SetActive(true);
				// Same early return for units, leaving selection and lists as they were.
				return;
			}
		}
		
		// 버튼 색 복원.
		Current_StationButton.GetComponent<UISprite>().color = Color.black;
		
		
				
		// 숙소 처리.
		for(int i=0;i<Lounge_UI.transform.childCount;i++)
		{
			// Removes the preview model of the purchased product, using the same leading-character
			// rule as the slot click.
			if(Lounge_UI.transform.GetChild(i).name[0]== '1' || Lounge_UI.transform.GetChild(i).name[0] == '2')
			{
				Destroy(Lounge_UI.transform.GetChild(i).gameObject);
			}
		}
		// 고용 후 대사.
		if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
			Lounge_UI.transform.FindChild("Frame/DLabel").GetComponent<UILabel>().text = BridgeMng.CurrentStation.LoungeBuyDialogue[Random.Range(0,2)];
		// The integer Random.Range(0,2) picks entry 0 or 1 of the station's after-purchase
		// dialogue.
		if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
			Lounge_UI.transform.FindChild("Frame/DLabel").GetComponent<UILabel>().text = BridgeMng.CurrentStation.LoungeBuyDialogue_Eng[Random.Range(0,2)];
		
		// The product is removed at the same index from the live list and the saved lounge list,
		// which keeps the two aligned. Later entries shift down by one, so the redraw below maps
		// slot i to entry i again.
		BridgeMng.CurrentLoungeProductList.RemoveAt(CurrentSelectLoungeSlotNum);
		XmlSaveLoad.Game_Data.SpaceLoungeProduct.RemoveAt(CurrentSelectLoungeSlotNum);
		// -1 marks that no lounge slot is selected.
		CurrentSelectLoungeSlotNum = -1;
		
		// There are twelve slot objects. Slots below the remaining count are refilled and the rest
		// hidden; for example, with 5 products left, slots 0 to 4 show and slots 5 to 11 are
		// deactivated.
		for(int i=0;i<12;i++)	// 숙소 리셋.
		{
			if(i<BridgeMng.CurrentLoungeProductList.Count)
			{
				if(BridgeMng.CurrentLoungeProductList[i].ProductIndex.Length == 5)	// Ship
				{
					// The slot icon's sprite name is the product index itself, and only the
					// matching ship or unit image is enabled.
					Lounge_UI.transform.FindChild("Scroll View/" + i.ToString() + "/ShipImage").GetComponent<UISprite>().spriteName = BridgeMng.CurrentLoungeProductList[i].ProductIndex;
					Lounge_UI.transform.FindChild("Scroll View/" + i.ToString() + "/ShipImage").gameObject.SetActive(true);
					Lounge_UI.transform.FindChild("Scroll View/" + i.ToString() + "/UnitImage").gameObject.SetActive(false);
				}
				else
				{
					Lounge_UI.transform.FindChild("Scroll View/" + i.ToString() + "/UnitImage").GetComponent<UISprite>().spriteName = BridgeMng.CurrentLoungeProductList[i].ProductIndex;
					Lounge_UI.transform.FindChild("Scroll View/" + i.ToString() + "/UnitImage").gameObject.SetActive(true);
					Lounge_UI.transform.FindChild("Scroll View/" + i.ToString() + "/ShipImage").gameObject.SetActive(false);
				}
				Lounge_UI.transform.FindChild("Scroll View/" + i.ToString()).gameObject.SetActive(true);
			}
			else
			{
				Lounge_UI.transform.FindChild("Scroll View/" + i.ToString() + "/ShipImage").gameObject.SetActive(false);
				Lounge_UI.transform.FindChild("Scroll View/" + i.ToString() + "/UnitImage").gameObject.SetActive(false);
				Lounge_UI.transform.FindChild("Scroll View/" + i.ToString()).gameObject.SetActive(false);
			}
		}
		
		// The stat panel is hidden because the selection was cleared above.
		Lounge_UI.transform.FindChild("StatFrame").gameObject.SetActive(false);
		
		// 머니 갱신.
		BridgeMng.GoldParticleRefresh();
	}
	
	// 정비센터 초기화 기능.
	public void SpaceStationServiceReset()
	{
		// Clears both price pairs, the plain repair frames and the "Perfect" frames, so no cost
		// from a previous selection remains.
		ServiceCenter_UI.transform.FindChild("GoldFrame/DisLabel").GetComponent<UILabel>().text = string.Empty;
		ServiceCenter_UI.transform.FindChild("ParticleFrame/DisLabel").GetComponent<UILabel>().text = string.Empty;
		
		ServiceCenter_UI.transform.FindChild("GoldFrameforPerfect/DisLabel").GetComponent<UILabel>().text = string.Empty;
		ServiceCenter_UI.transform.FindChild("ParticleFrameforPerfect/DisLabel").GetComponent<UILabel>().text = string.Empty;
		
		
		// 수리 버튼 가림막 처리
		ServiceCenter_UI.transform.FindChild("Health").gameObject.SetActive(false);
		
		// With both slot numbers at -1, ServicePercentClick changes nothing until a ship or unit
		// is chosen.
		CurrentSelectServiceShipSlotNum = CurrentSelectServiceUnitSlotNum = -1;

		if(Current_StationButton != null)
		{
			// Service center buttons are restored to white here, while lounge slots use black.
			Current_StationButton.GetComponent<UISprite>().color = Color.white;
		}
		// 세팅.	
		Current_StationButton =  null;
	}
	
	/// <summary>
	/// The step is 10% of max health rounded to an integer. Example with max 250, current 200 and
	/// amount 0: Plus gives 25, then 50; a third Plus finds 200+50+25 over 250, trims the step to 0
	/// and the amount stays 50. Minus then gives 25, then 0.
	/// </summary>
	void ServicePercentClick(GameObject Obj)
	{
		int temp = 0;
		// Only objects named "Plus" or "Minus" have an effect; any other name leaves
		// RecoveryHealthAmount unchanged.
		if(Obj.name == "Plus")
		{
			// 수리량 계산식.
			if(CurrentSelectServiceShipSlotNum != -1)	// 함선이 선택된 상태라면.
			{
				// A ship selection is checked before a unit selection. If the amount already
				// exceeds the missing health, it is cut back to max minus current without
				// refreshing the frame.
				if(XmlSaveLoad.Game_Data.ShipInfo[CurrentSelectServiceShipSlotNum].ShipCurrentHealth + RecoveryHealthAmount > XmlSaveLoad.Game_Data.ShipInfo[CurrentSelectServiceShipSlotNum].ShipMaxHealth)
				{
					RecoveryHealthAmount = XmlSaveLoad.Game_Data.ShipInfo[CurrentSelectServiceShipSlotNum].ShipMaxHealth - XmlSaveLoad.Game_Data.ShipInfo[CurrentSelectServiceShipSlotNum].ShipCurrentHealth;
				}
				else
				{
					// RoundToInt on a tenth of max health; for max 255 the step is 26 (25.5 rounds
					// to the even integer 26).
					temp = Mathf.RoundToInt(XmlSaveLoad.Game_Data.ShipInfo[CurrentSelectServiceShipSlotNum].ShipMaxHealth*0.1f);
					if(XmlSaveLoad.Game_Data.ShipInfo[CurrentSelectServiceShipSlotNum].ShipCurrentHealth + RecoveryHealthAmount + temp > XmlSaveLoad.Game_Data.ShipInfo[CurrentSelectServiceShipSlotNum].ShipMaxHealth)
					{		// 끝자락
						// Near the top, the step shrinks to exactly the remaining gap, so current
						// plus amount lands on max and never passes it.
						temp = XmlSaveLoad.Game_Data.ShipInfo[CurrentSelectServiceShipSlotNum].ShipMaxHealth - (XmlSaveLoad.Game_Data.ShipInfo[CurrentSelectServiceShipSlotNum].ShipCurrentHealth + RecoveryHealthAmount);
					}
					RecoveryHealthAmount += temp;
					
					// true selects the ship data for the frame refresh; the unit branch passes
					// false with the unit slot.
					ServiceFrameReset(true,CurrentSelectServiceShipSlotNum);
				}
			}
			else if(CurrentSelectServiceUnitSlotNum != -1)	// 유닛이 선택된 상태라면.
			{
				// Same clamp-then-step logic as the ship branch, applied to the selected unit's
				// health.
				if(XmlSaveLoad.Game_Data.UnitInfo[CurrentSelectServiceUnitSlotNum].UnitCurrentHealth + RecoveryHealthAmount > XmlSaveLoad.Game_Data.UnitInfo[CurrentSelectServiceUnitSlotNum].UnitMaxHealth)
				{
					RecoveryHealthAmount = XmlSaveLoad.Game_Data.UnitInfo[CurrentSelectServiceUnitSlotNum].UnitMaxHealth - XmlSaveLoad.Game_Data.UnitInfo[CurrentSelectServiceUnitSlotNum].UnitCurrentHealth;
				}
				else
				{
					// The unit step is also a rounded tenth of its max health.
					temp = Mathf.RoundToInt(XmlSaveLoad.Game_Data.UnitInfo[CurrentSelectServiceUnitSlotNum].UnitMaxHealth*0.1f);
					if(XmlSaveLoad.Game_Data.UnitInfo[CurrentSelectServiceUnitSlotNum].UnitCurrentHealth + RecoveryHealthAmount + temp > XmlSaveLoad.Game_Data.UnitInfo[CurrentSelectServiceUnitSlotNum].UnitMaxHealth)
					{		// 끝자락
						// Trims the unit's step to the remaining gap so the total stops exactly at
						// max.
						temp = XmlSaveLoad.Game_Data.UnitInfo[CurrentSelectServiceUnitSlotNum].UnitMaxHealth - (XmlSaveLoad.Game_Data.UnitInfo[CurrentSelectServiceUnitSlotNum].UnitCurrentHealth + RecoveryHealthAmount);
					}
					RecoveryHealthAmount += temp;
					
					// Refreshes the service frame for the selected unit after the amount changes.
					ServiceFrameReset(false,CurrentSelectServiceUnitSlotNum);
				}
			}
		}
		else if(Obj.name == "Minus")
		{
			// At zero or below, the amount is forced to 0 and nothing is refreshed.
			if(RecoveryHealthAmount <= 0)
			{
				RecoveryHealthAmount = 0;
				return;
			}
			
			if(CurrentSelectServiceShipSlotNum != -1)	// 함선이 선택된 상태라면.
			{
				// Minus uses the same 10% step as Plus, so alternating clicks retrace the same
				// values except where a step was trimmed at the top.
				temp = Mathf.RoundToInt(XmlSaveLoad.Game_Data.ShipInfo[CurrentSelectServiceShipSlotNum].ShipMaxHealth*0.1f);
				
				// 수리량이 0 보다 작아 질려고할때 치환처리.
				if(RecoveryHealthAmount - temp < 0)
				{
					// A final step larger than what remains is cut to the remainder, so the amount
					// stops at 0, for example 5 minus a step of 25 gives 0.
					temp = RecoveryHealthAmount;
				}
				
				RecoveryHealthAmount -= temp;
				
				
				// Refreshes the ship frame with the reduced amount.
				ServiceFrameReset(true,CurrentSelectServiceShipSlotNum);
			}
			else if(CurrentSelectServiceUnitSlotNum != -1)	// 유닛이 선택된 상태라면.
			{
				// Unit version of the 10% decrement.
				temp = Mathf.RoundToInt(XmlSaveLoad.Game_Data.UnitInfo[CurrentSelectServiceUnitSlotNum].UnitMaxHealth*0.1f);
				
				// 수리량이 0 보다 작아 질려고할때 치환처리.
				if(RecoveryHealthAmount - temp < 0)
				{
					// Cuts the unit's last step to the remainder so the amount never drops below
					// zero.
					temp = RecoveryHealthAmount;
				}
				
				// Takes the clamped step off the amount.
				RecoveryHealthAmount -= temp;
				
				// Refreshes the unit frame with the reduced amount.
				ServiceFrameReset(false,CurrentSelectServiceUnitSlotNum);
			}
		}
		
		
	}
}
