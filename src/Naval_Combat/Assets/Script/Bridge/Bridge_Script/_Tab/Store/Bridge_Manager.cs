/*
 * Fills the store's scrolling slot list with either the station's goods for sale or the player's
 * own goods to sell, chosen by Check: 1 and 2 read the current equipment and ship-item product
 * lists, and 3 and 4 read the saved Inventory and ShipItemInventory. Each pass walks one list and
 * pairs item k with child k of the "Scroll View" transform, cloning the StoreItemSlot prefab only
 * when the list is longer than the existing children. Each slot then gets its icon, localized
 * name, up to five stars and a set of option rows, whose layout depends on the item kind. Slots
 * beyond the list are hidden, and the scroll view and scroll bar are reset to the start so the
 * list opens at its first item.
 */
using UnityEngine;

public partial class Bridge_Manager : MonoBehaviour {

	//이 함수는 상점 진입 시 제품 목록을 출력하는 처리 함수이다
	//CurrentUnitItemProductList과 CurrentShipItemProductList 변수 정보를 토대로 상품 정보를 생성
	public void StoreList(int Check){
		//상점에서 구매 및 판매가능한 제품은 스페이스스테이션 아이템과 성간 제품 총 두가지이다.
		//스페이스스테이션 제품부터 검색한다
		if(Check<=2){
			//유닛에 관한 정보를 생성하기에 앞서, 선단 및 우주탐사선 판매목록을 갱신하는지 여부를 판단한다.
			int k = 0;
			// The prefab is loaded on every call, but it is cloned only for list positions that
			// have no existing child to reuse.
			GameObject Slot = Resources.Load("Prefab/Bridge/UIModel/StoreItemSlot") as GameObject;
			// Grid's children are the slots themselves, in sibling order, so child k always shows
			// list entry k. The trailing hide loop depends on this.
			Transform Grid = ButtonMng.Store_UI.transform.FindChild("Scroll View");
			// Check 1 lists the station's equipment for sale. The item objects come from the
			// Product field of each SpaceStationItemProduct.
			if(Check==1){ //장비 및 무기류
				// k is declared outside the loop because the hide loop below continues from the
				// count this loop reaches.
				for(k = 0; k < CurrentUnitItemProductList.Count; k++){
					Transform Product;
					//이미 존재하던 물품 디테일은 재사용, 발주리스트보다 부족한 경우, 디테일 추가
					if(k<Grid.childCount){
						// A reused slot keeps its old position and is only renamed to its index,
						// so every field below must be rewritten or toggled. Otherwise values from
						// a previous listing would remain.
						Product = Grid.GetChild(k);
						Product.name = k.ToString();
					}else{
						// Setting parent to Grid appends the clone as the last child. When k
						// equals childCount, the new child therefore lands at index k, matching
						// Grid.GetChild(k) further down.
						Product = (Instantiate(Slot, Vector3.zero, Quaternion.identity) as GameObject).transform;
						Product.parent = Grid;
						Product.localScale = Vector3.one;
						// Only new slots get a position, spaced 380 units apart from 322. For
						// example, k = 0 gives x 322 and k = 2 gives x 1082.
						Product.localPosition = new Vector3(380*k+322,225,0);
						Product.name = k.ToString();
					}

					//장비 및 무기류 목록 정보 일괄 갱신 
					//1.리스트 목록이 가진 제품의 정보를 가져옴
					SpaceStationItemProduct Prd;
					Equip EQ;
					// Prd wraps the product, and EQ is the Equip whose fields fill the slot. The
					// icon sprite name is the equipment's own index string.
					Prd = CurrentUnitItemProductList[k];
					EQ = Prd.Product;
					//2.아이콘 이미지를 일괄 갱신
					Product.FindChild("Icon").GetComponent<UISprite>().spriteName = EQ.EquipIndex;
					//3.제품명을 일괄 갱신
					if(XmlSaveLoad.Status_Data.GameLanguage == "Kor"){
						// Only the "Kor" and "Eng" language values write the name. Any other value
						// leaves the label text from the slot's previous use.
						Product.FindChild("DItemNameLabel").GetComponent<UILabel>().text = 
							XmlSaveLoad.XmlScript.EnterString(EQ.EquipName);
					}else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng"){
						Product.FindChild("DItemNameLabel").GetComponent<UILabel>().text = 
							XmlSaveLoad.XmlScript.EnterString(EQ.EquipName_Eng);
					}
					//4.레어별 이펙트 갱신
					for(int LEVE = 0; LEVE < 5; LEVE++){
						// Five star objects named "01_Star" to "05_Star" are toggled so that the
						// first Effect.Count of them show. A count of 3 lights 01–03 and hides
						// 04–05, and any count of 5 or more lights all five.
						if(LEVE < CurrentUnitItemProductList[k].Product.Effect.Count){
							Product.FindChild((LEVE+1).ToString("00") + "_Star").gameObject.SetActive(true);
						}else{
							Product.FindChild((LEVE+1).ToString("00") + "_Star").gameObject.SetActive(false);
						}
					}
					//5.상세설명 목록을 일괄 갱신
					int index = int.Parse(CurrentUnitItemProductList[k].Product.EquipIndex[4].ToString())-1;
					// index is the fifth character of EquipIndex as a digit, minus one. For
					// "1000209" the character is '2', giving 1, which is the weapon layout; for
					// "1000508" it is '5', giving 4, the device layout. A non-digit there makes
					// int.Parse throw. An index under five characters throws. A digit of 6 to 9
					// enters no branch, so the option rows keep whatever the slot last showed.
					if(index<2){ //공격형 무기
						// This single index skips the DPS row and hides its label and value. Every
						// other weapon shows it.
						if(EQ.EquipIndex != "1000209"){
							Product.FindChild("DPS").GetComponent<UILabel>().text = "DPS";
							// DPS is damage divided by EquipBulletSpeed, rounded by
							// Mathf.RoundToInt, which rounds halves to the even integer. Damage
							// 120 with speed 1.5 shows 80, and damage 25 with speed 2.0 gives
							// 12.5, which shows 12.
							Product.FindChild("DEffectValueLabel").GetComponent<UILabel>().text = 
								Mathf.RoundToInt(EQ.EquipDamage/(float)EQ.EquipBulletSpeed).ToString();
							Product.FindChild("DPS").gameObject.SetActive(true);
							Product.FindChild("DEffectValueLabel").gameObject.SetActive(true);
						}else{
							Product.FindChild("DPS").gameObject.SetActive(false);
							Product.FindChild("DEffectValueLabel").gameObject.SetActive(false);
						}
						//1)데미지
						Product.FindChild("01_Option").GetComponent<UILabel>().text = ConvertString[5];
						// The captions for the five weapon rows come from ConvertString entries 5
						// to 9. The icons and values are set here from EQ.
						Product.FindChild("01_Option/Icon").GetComponent<UISprite>().spriteName = "88_01_Damage";
						Product.FindChild("01_Option/Value").GetComponent<UILabel>().text = EQ.EquipDamage.ToString();
						//2)사정거리
						Product.FindChild("02_Option").GetComponent<UILabel>().text = ConvertString[6];
						Product.FindChild("02_Option/Icon").GetComponent<UISprite>().spriteName = "88_02_Range";
						Product.FindChild("02_Option/Value").GetComponent<UILabel>().text = EQ.EquipDistance.ToString();
						//3)탄약
						Product.FindChild("03_Option").GetComponent<UILabel>().text = ConvertString[7];
						Product.FindChild("03_Option/Icon").GetComponent<UISprite>().spriteName = "88_03_Ammo";
						// Ammo is shown as current over maximum, for example "30 / 60".
						Product.FindChild("03_Option/Value").GetComponent<UILabel>().text = EQ.EquipMagazine +" / "+ EQ.EquipMaxMagazine;
						//4)장전시간
						Product.FindChild("04_Option").GetComponent<UILabel>().text = ConvertString[8];
						Product.FindChild("04_Option/Icon").GetComponent<UISprite>().spriteName = "88_04_RoF";
						// EquipBulletSpeed is shown to one decimal with an "s" suffix, for example
						// 1.5 becomes "1.5s". It is the same value used as the DPS divisor.
						Product.FindChild("04_Option/Value").GetComponent<UILabel>().text = EQ.EquipBulletSpeed.ToString("0.0") + "s";
						//5)명중률
						Product.FindChild("05_Option").GetComponent<UILabel>().text = ConvertString[9];
						Product.FindChild("05_Option/Icon").GetComponent<UISprite>().spriteName = "88_05_Acc";
						Product.FindChild("05_Option/Value").GetComponent<UILabel>().text = EQ.EquipCurrentAngle.ToString();
						// The long description text is built by ButtonMng.ItemDescriptionConvert
						// from the whole Equip.
						Product.FindChild("Description").GetComponent<UILabel>().text = 
							ButtonMng.ItemDescriptionConvert(EQ);

						//모델 이미지 표시 여부
						Product.FindChild("ModelIcon").gameObject.SetActive(true);
						//옵션 항목 표시 여부
						Product.FindChild("01_Option").gameObject.SetActive(true);
						// The weapon layout is the only equipment layout that shows all five
						// option rows.
						Product.FindChild("02_Option").gameObject.SetActive(true);
						Product.FindChild("03_Option").gameObject.SetActive(true);
						Product.FindChild("04_Option").gameObject.SetActive(true);
						Product.FindChild("05_Option").gameObject.SetActive(true);
					}else if(index==2 || index==3){

						//민첩성 및 회피
						if(index==2){
							// Index 2 reuses the accuracy caption and icon, and shows the first
							// basic effect as a reduction, for example "- 5%". EquipBasicEffect
							// must hold at least one entry.
							Product.FindChild("01_Option").GetComponent<UILabel>().text = ConvertString[9];
							Product.FindChild("01_Option/Icon").GetComponent<UISprite>().spriteName = "88_05_Acc";
							Product.FindChild("01_Option/Value").GetComponent<UILabel>().text = "- " + EQ.EquipBasicEffect[0].Value + "%";
						}else{
							Product.FindChild("01_Option").GetComponent<UILabel>().text = ConvertString[10];
							// Index 3 shows the first basic effect as a dodge increase, for
							// example "+ 5%".
							Product.FindChild("01_Option/Icon").GetComponent<UISprite>().spriteName = "88_10_Dodge";
							Product.FindChild("01_Option/Value").GetComponent<UILabel>().text = "+ " + EQ.EquipBasicEffect[0].Value + "%";
						}
						//상세설명 표기
						Product.FindChild("Description").GetComponent<UILabel>().text = 
							ButtonMng.ItemDescriptionConvert(EQ);
						//모델 이미지 표시 여부
						Product.FindChild("ModelIcon").gameObject.SetActive(false);

						//DPS 표시 여부
						Product.FindChild("DPS").gameObject.SetActive(false);
						// This layout has no DPS value, so both DPS objects are hidden.
						Product.FindChild("DEffectValueLabel").gameObject.SetActive(false);
						
						// Only the first option row is used for index 2 and 3 items.
						Product.FindChild("01_Option").gameObject.SetActive(true);
						Product.FindChild("02_Option").gameObject.SetActive(false);
						Product.FindChild("03_Option").gameObject.SetActive(false);
						Product.FindChild("04_Option").gameObject.SetActive(false);
						Product.FindChild("05_Option").gameObject.SetActive(false);
					}else if(index==4){ //기계장치
						//명칭 및 희망 직함 표기
						Product.FindChild("01_Option").GetComponent<UILabel>().text = ConvertString[11];
						// These six indices get ConvertString[12] and the target-range icon. Every
						// other device gets ConvertString[13] and the plain target icon.
						if(EQ.EquipIndex == "1000508" || EQ.EquipIndex == "1000506" || EQ.EquipIndex == "1000505" ||
						   EQ.EquipIndex == "1000503" || EQ.EquipIndex == "1000501" || EQ.EquipIndex == "1000509"){
							Product.FindChild("01_Option/Value").GetComponent<UILabel>().text = ConvertString[12];
							Product.FindChild("01_Option/Icon").GetComponent<UISprite>().spriteName = "88_07_TargetRange";
						}else{
							Product.FindChild("01_Option/Value").GetComponent<UILabel>().text = ConvertString[13];
							Product.FindChild("01_Option/Icon").GetComponent<UISprite>().spriteName = "88_06_Target";
						}

						//사거리 표기
						Product.FindChild("02_Option").GetComponent<UILabel>().text = ConvertString[14];
						Product.FindChild("02_Option/Icon").GetComponent<UISprite>().spriteName = "88_02_Range";
						// Devices reuse the range row with their own caption from
						// ConvertString[14].
						Product.FindChild("02_Option/Value").GetComponent<UILabel>().text = EQ.EquipDistance.ToString();
						//횟수 표기
						Product.FindChild("03_Option").GetComponent<UILabel>().text = ConvertString[15];
						Product.FindChild("03_Option/Icon").GetComponent<UISprite>().spriteName = "88_08_Count";
						// The third row shows EquipUseCount under the caption ConvertString[15].
						Product.FindChild("03_Option/Value").GetComponent<UILabel>().text = EQ.EquipUseCount.ToString();
						//상세설명 표기
						Product.FindChild("Description").GetComponent<UILabel>().text = 
							ButtonMng.ItemDescriptionConvert(EQ);

						//모델 이미지 표시 여부
						Product.FindChild("ModelIcon").gameObject.SetActive(false);
						//DPS 표시 여부
						Product.FindChild("DPS").gameObject.SetActive(false);
						Product.FindChild("DEffectValueLabel").gameObject.SetActive(false);
						
						// Devices show rows 1–3 and hide rows 4–5.
						Product.FindChild("01_Option").gameObject.SetActive(true);
						Product.FindChild("02_Option").gameObject.SetActive(true);
						Product.FindChild("03_Option").gameObject.SetActive(true);
						Product.FindChild("04_Option").gameObject.SetActive(false);
						Product.FindChild("05_Option").gameObject.SetActive(false);
					}
					// After the layout branch, the equipment icon is shown and the ship-item icon
					// is hidden. Both sit on every slot, and the item kind decides which one
					// shows.
					Product.FindChild("Icon").gameObject.SetActive(true);
					Product.FindChild("ShipItemIcon").gameObject.SetActive(false);
					// This is the same transform as Product, since Product was taken from or
					// appended at index k.
					Grid.GetChild(k).gameObject.SetActive(true);
					Product.FindChild("ModelIcon").gameObject.SetActive(false);
				}
			}else if(Check==2){ //선단 및 탐사선
				// Check 2 lists the station's ship items for sale, taken from the ShipProduct
				// field of CurrentShipItemProductList.
				for(k = 0; k < CurrentShipItemProductList.Count; k++){
					Transform Product;
					//이미 존재하던 물품 디테일은 재사용, 발주리스트보다 부족한 경우, 디테일 추가
					if(k<Grid.childCount){
						// The reuse and creation steps match the equipment loop. The same
						// child-index rule applies.
						Product = Grid.GetChild(k);
						Product.name = k.ToString();
					}else{
						Product = (Instantiate(Slot, Vector3.zero, Quaternion.identity) as GameObject).transform;
						Product.parent = Grid;
						Product.localScale = Vector3.one;
						Product.localPosition = new Vector3(380*k+322,225,0);
						Product.name = k.ToString();
					}
					//스페이스스테이션 매매목록 모두 일괄 갱신
					//1.리스트 목록이 가진 제품의 정보를 가져옴
					SpaceStationItemProduct Prd;
					ShipItemStatus SI;
					// SI carries the ship item's sprite index, names, star count and three effect
					// slots.
					Prd = CurrentShipItemProductList[k];
					SI = Prd.ShipProduct;
					//2.아이콘 이미지를 일괄 갱신
					Product.FindChild("ShipItemIcon").GetComponent<UISprite>().spriteName = SI.Index;
					//3.제품명을 일괄 갱신
					if(XmlSaveLoad.Status_Data.GameLanguage == "Kor"){
						// The name is written only for "Kor" or "Eng", as in the equipment branch.
						Product.FindChild("DItemNameLabel").GetComponent<UILabel>().text = 
							XmlSaveLoad.XmlScript.EnterString(SI.ItemName);
					}else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng"){
						Product.FindChild("DItemNameLabel").GetComponent<UILabel>().text = 
							XmlSaveLoad.XmlScript.EnterString(SI.ItemName_Eng);
					}
					//4.레어별 이펙트 갱신
					for(int LEVE = 0; LEVE < 5; LEVE++){
						// Stars here follow OptionStackCount rather than an effect list count. A
						// value of 2 lights "01_Star" and "02_Star".
						if(LEVE < SI.OptionStackCount){
							Product.transform.FindChild((LEVE+1).ToString("00") + "_Star").gameObject.SetActive(true);
						}else{
							Product.transform.FindChild((LEVE+1).ToString("00") + "_Star").gameObject.SetActive(false);
						}
					}
					//5.상세설명 목록을 일괄 갱신
					for(int LEVE = 0; LEVE < 3; LEVE++){
						// Each ship item has three effect slots, mapped to rows "01_Option" to
						// "03_Option". A condition code of "0" marks an empty slot and hides that
						// row. ItemEffectCondition, ItemEffectDescription and Value must each hold
						// at least three entries.
						if(SI.ItemEffectCondition[LEVE]!="0"){ //빈칸 표시가 아닐 시 텍스트 표시
							if(XmlSaveLoad.Status_Data.GameLanguage == "Kor"){
								// The row name is built as "0" plus LEVE+1, so LEVE 0 gives
								// "01_Option". This works only for the three rows used here.
								Product.transform.FindChild("0"+(LEVE+1)+"_Option").GetComponent<UILabel>().text 
									= SI.ItemEffectDescription[LEVE];
							}else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng"){
								Product.transform.FindChild("0"+(LEVE+1)+"_Option").GetComponent<UILabel>().text 
									= SI.ItemEffectDescription_Eng[LEVE];
							}
							// The value prefix depends on the code. Code 118 gives "- v", codes
							// 117 and 121 give "- v%", codes 111–113 give "+ v%", and all other
							// codes give "+ v".
							if(SI.ItemEffectCondition[LEVE]=="118"){ //마이너스 표시 문제로 기체 장갑 감소만 별도 표시
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Value").GetComponent<UILabel>().text = "- " + SI.Value[LEVE];
							}else if(SI.ItemEffectCondition[LEVE]=="117" || SI.ItemEffectCondition[LEVE]=="121"){ //퍼센트 표시로 함선 명중률 및 감속효과만 %표기 해온 것 별도 표시
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Value").GetComponent<UILabel>().text = "- " + SI.Value[LEVE] + "%";
							}else if(SI.ItemEffectCondition[LEVE]=="111" || SI.ItemEffectCondition[LEVE]=="112" || SI.ItemEffectCondition[LEVE]=="113"){
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Value").GetComponent<UILabel>().text = "+ " + SI.Value[LEVE] + "%";
							}else{
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Value").GetComponent<UILabel>().text = "+ " + SI.Value[LEVE];
							}
							// Codes 119 and 120 first get "+ v" from the general case and then
							// have "%" appended. For example, Value 10 becomes "+ 10" and then "+
							// 10%".
							if(SI.ItemEffectCondition[LEVE]=="119" || SI.ItemEffectCondition[LEVE]=="120"){ //퍼센트 표시 다시 재표기
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Value").GetComponent<UILabel>().text += "%";
							}

							// Codes 101 to 123 each select one icon sprite. A code outside that
							// range leaves the icon the slot last had.
							switch(SI.ItemEffectCondition[LEVE]) {
							case "101":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_12_Hull";
								break;
							case "102":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_13_Spd";
								break;
							case "103":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_14_SpdAccel";
								break;
							case "104":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_15_RotSpd";
								break;
							case "105":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_16_RotSpdAccel";
								break;
							case "106":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_17_DebuffShot";
								break;
							case "107":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_18_CannonCount";
								break;
							case "108":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_19_LaserCount";
								break;
							case "109":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_20_Cannon_Distance";
								break;
							case "110":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_21_LaserDistance";
								break;
							case "111":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_22_CannonDMG";
								break;
							case "112":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_23_LaserDMG";
								break;
							case "113":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_24_MissileDMG";
								break;
							case "114":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_25_MissileTarget";
								break;
							case "115":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_31_MaxPower_Range";
								break;
							case "116":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_26_PowerRG";
								break;
							case "117":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_27_SkillUsePower";
								break;
							case "118":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_28_RepairCost";
								break;
							case "119":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_29_HullRepair";
								break;
							case "120":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_30_ShipSurvive";
								break;
							case "121":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_32_Broken_Resist";
								break;
							case "122":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_33_Broken_Recovery";
								break;
							case "123":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_34_Shield_Effect";
								break;
							}
							// The row is shown only after its caption, value and icon are written.
							Product.FindChild("0"+(LEVE+1)+"_Option").gameObject.SetActive(true);
						}else{
							Product.transform.FindChild("0"+(LEVE+1)+"_Option").gameObject.SetActive(false);
						}
					}
					// Ship items use the ShipItemIcon sprite, so the model icon and the equipment
					// icon are hidden.
					Product.FindChild("ModelIcon").gameObject.SetActive(false);
					Product.FindChild("Icon").gameObject.SetActive(false);
					Product.FindChild("ShipItemIcon").gameObject.SetActive(true);
					
					Product.FindChild("DPS").gameObject.SetActive(false);
					Product.FindChild("DEffectValueLabel").gameObject.SetActive(false);
					
					// Ship items use at most three rows, so rows 4 and 5 are always hidden here.
					Product.transform.FindChild("04_Option").gameObject.SetActive(false);
					Product.transform.FindChild("05_Option").gameObject.SetActive(false);

					//상세설명 표기
					Product.transform.FindChild("Description").GetComponent<UILabel>().text = 
						ButtonMng.ItemDescriptionConvert(SI);
										

					// The slot is made visible last, after all of its content is set.
					Grid.GetChild(k).gameObject.SetActive(true);
				}
			}
			//기존보유 슬롯처리
			for(; k < Grid.childCount;k++){
				// k now equals the list length, so every remaining child is hidden, not destroyed.
				// The slots stay in place for later calls. If Check is below 1, neither loop runs
				// and all slots are hidden.
				Grid.GetChild(k).gameObject.SetActive(false);
			}
			//디텡의 위치 갱신
			Grid.GetComponent<UIScrollView>().UpdatePosition();
			// The scroll view's position is recalculated for the new set of visible slots, and the
			// scroll bar is set back to 0, the start of the list.
			ButtonMng.Store_UI.transform.FindChild("Scroll Bar").GetComponent<UISlider>().value = 0.0f;
		}else if(Check>=3){//판매처리기
			int k = 0;
			GameObject Slot = Resources.Load("Prefab/Bridge/UIModel/StoreItemSlot") as GameObject;
			Transform Grid = ButtonMng.Store_UI.transform.FindChild("Scroll View");
			if(Check==3){ //장비 및 무기류
				// The source is the saved equipment Inventory. The slot handling matches the buy
				// list.
				for(k = 0; k < XmlSaveLoad.Game_Data.Inventory.Count; k++){
					Transform Product;
					//이미 존재하던 물품 디테일은 재사용, 발주리스트보다 부족한 경우, 디테일 추가
					if(k<Grid.childCount){
						Product = Grid.GetChild(k);
						Product.name = k.ToString();
					}else{
						Product = (Instantiate(Slot, Vector3.zero, Quaternion.identity) as GameObject).transform;
						Product.parent = Grid;
						Product.localScale = Vector3.one;
						// New slots use the same 380-unit spacing from x 322.
						Product.localPosition = new Vector3(380*k+322,225,0);
						Product.name = k.ToString();
					}

					//인벤토리 목록 정보 일괄 갱신 
					//1.리스트 목록이 가진 제품의 정보를 가져옴
					Equip EQ;
					// Inventory entries are Equip objects directly, with no product wrapper.
					EQ = XmlSaveLoad.Game_Data.Inventory[k];
					//2.아이콘 이미지를 일괄 갱신
					Product.FindChild("Icon").GetComponent<UISprite>().spriteName = EQ.EquipIndex;
					//3.제품명을 일괄 갱신
					if(XmlSaveLoad.Status_Data.GameLanguage == "Kor"){
						Product.FindChild("DItemNameLabel").GetComponent<UILabel>().text = 
							XmlSaveLoad.XmlScript.EnterString(EQ.EquipName);
					}else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng"){
						Product.FindChild("DItemNameLabel").GetComponent<UILabel>().text = 
							XmlSaveLoad.XmlScript.EnterString(EQ.EquipName_Eng);
					}
					//4.레어별 이펙트 갱신
					for(int LEVE = 0; LEVE < 5; LEVE++){
						// Stars again follow the count of the equipment's Effect list, capped at
						// five.
						if(LEVE < EQ.Effect.Count){
							Product.FindChild((LEVE+1).ToString("00") + "_Star").gameObject.SetActive(true);
						}else{
							Product.FindChild((LEVE+1).ToString("00") + "_Star").gameObject.SetActive(false);
						}
					}
					
					//5.상세설명 목록을 일괄 갱신
					int index = int.Parse(EQ.EquipIndex[4].ToString())-1;
					// The same fifth-character rule sorts inventory items into the weapon, index
					// 2/3, and device layouts.
					if(index<2){ //공격형 무기
						// This index is again excluded from the DPS row.
						if(EQ.EquipIndex != "1000209"){
							Product.FindChild("DPS").GetComponent<UILabel>().text = "DPS";
							// DPS is rounded damage over EquipBulletSpeed, as in the buy list.
							Product.FindChild("DEffectValueLabel").GetComponent<UILabel>().text = 
								Mathf.RoundToInt(EQ.EquipDamage/(float)EQ.EquipBulletSpeed).ToString();
							Product.FindChild("DPS").gameObject.SetActive(true);
							Product.FindChild("DEffectValueLabel").gameObject.SetActive(true);
						}else{
							Product.FindChild("DPS").gameObject.SetActive(false);
							Product.FindChild("DEffectValueLabel").gameObject.SetActive(false);
						}
						//1)데미지
						Product.FindChild("01_Option").GetComponent<UILabel>().text = ConvertString[5];
						// The weapon rows repeat the buy-list captions from ConvertString 5–9.
						Product.FindChild("01_Option/Icon").GetComponent<UISprite>().spriteName = "88_01_Damage";
						Product.FindChild("01_Option/Value").GetComponent<UILabel>().text = EQ.EquipDamage.ToString();
						//2)사정거리
						Product.FindChild("02_Option").GetComponent<UILabel>().text = ConvertString[6];
						Product.FindChild("02_Option/Icon").GetComponent<UISprite>().spriteName = "88_02_Range";
						Product.FindChild("02_Option/Value").GetComponent<UILabel>().text = EQ.EquipDistance.ToString();
						//3)탄약
						Product.FindChild("03_Option").GetComponent<UILabel>().text = ConvertString[7];
						Product.FindChild("03_Option/Icon").GetComponent<UISprite>().spriteName = "88_03_Ammo";
						Product.FindChild("03_Option/Value").GetComponent<UILabel>().text = EQ.EquipMagazine +" / "+ EQ.EquipMaxMagazine;
						//4)장전시간
						Product.FindChild("04_Option").GetComponent<UILabel>().text = ConvertString[8];
						Product.FindChild("04_Option/Icon").GetComponent<UISprite>().spriteName = "88_04_RoF";
						Product.FindChild("04_Option/Value").GetComponent<UILabel>().text = EQ.EquipBulletSpeed.ToString("0.0") + "s";
						//5)명중률
						Product.FindChild("05_Option").GetComponent<UILabel>().text = ConvertString[9];
						Product.FindChild("05_Option/Icon").GetComponent<UISprite>().spriteName = "88_05_Acc";
						// Accuracy comes from EquipCurrentAngle, printed as the raw number.
						Product.FindChild("05_Option/Value").GetComponent<UILabel>().text = EQ.EquipCurrentAngle.ToString();
						// The description text is built by ButtonMng from the inventory item.
						Product.FindChild("Description").GetComponent<UILabel>().text = 
							ButtonMng.ItemDescriptionConvert(EQ);
						//모델 이미지 표시 여부
						Product.FindChild("ModelIcon").gameObject.SetActive(true);
						//옵션 항목 표시 여부
						Product.FindChild("01_Option").gameObject.SetActive(true);
						Product.FindChild("02_Option").gameObject.SetActive(true);
						Product.FindChild("03_Option").gameObject.SetActive(true);
						Product.FindChild("04_Option").gameObject.SetActive(true);
						Product.FindChild("05_Option").gameObject.SetActive(true);
					}else if(index==2 || index==3){

						//민첩성 및 회피
						if(index==2){
							// As in the buy list, index 2 shows a "- v%" accuracy row and index 3
							// shows a "+ v%" dodge row.
							Product.FindChild("01_Option").GetComponent<UILabel>().text = ConvertString[9];
							Product.FindChild("01_Option/Icon").GetComponent<UISprite>().spriteName = "88_05_Acc";
							Product.FindChild("01_Option/Value").GetComponent<UILabel>().text = "- " + EQ.EquipBasicEffect[0].Value + "%";
						}else{
							Product.FindChild("01_Option").GetComponent<UILabel>().text = ConvertString[10];
							Product.FindChild("01_Option/Icon").GetComponent<UISprite>().spriteName = "88_10_Dodge";
							Product.FindChild("01_Option/Value").GetComponent<UILabel>().text = "+ " + EQ.EquipBasicEffect[0].Value + "%";
						}
						//상세설명 표기
						Product.FindChild("Description").GetComponent<UILabel>().text = 
							ButtonMng.ItemDescriptionConvert(EQ);
						//모델 이미지 표시 여부
						Product.FindChild("ModelIcon").gameObject.SetActive(false);

						//DPS 표시 여부
						Product.FindChild("DPS").gameObject.SetActive(false);
						// DPS stays hidden for the one-row layout.
						Product.FindChild("DEffectValueLabel").gameObject.SetActive(false);
						
						Product.FindChild("01_Option").gameObject.SetActive(true);
						Product.FindChild("02_Option").gameObject.SetActive(false);
						Product.FindChild("03_Option").gameObject.SetActive(false);
						Product.FindChild("04_Option").gameObject.SetActive(false);
						Product.FindChild("05_Option").gameObject.SetActive(false);
					}else if(index==4){ //기계장치
						//명칭 및 희망 직함 표기
						Product.FindChild("01_Option").GetComponent<UILabel>().text = ConvertString[11];
						// The same six device indices select ConvertString[12] and the
						// target-range icon.
						if(EQ.EquipIndex == "1000508" || EQ.EquipIndex == "1000506" || EQ.EquipIndex == "1000505" ||
						   EQ.EquipIndex == "1000503" || EQ.EquipIndex == "1000501" || EQ.EquipIndex == "1000509"){
							Product.FindChild("01_Option/Value").GetComponent<UILabel>().text = ConvertString[12];
							Product.FindChild("01_Option/Icon").GetComponent<UISprite>().spriteName = "88_07_TargetRange";
						}else{
							Product.FindChild("01_Option/Value").GetComponent<UILabel>().text = ConvertString[13];
							Product.FindChild("01_Option/Icon").GetComponent<UISprite>().spriteName = "88_06_Target";
						}
						
						//사거리 표기
						Product.FindChild("02_Option").GetComponent<UILabel>().text = ConvertString[14];
						Product.FindChild("02_Option/Icon").GetComponent<UISprite>().spriteName = "88_02_Range";
						Product.FindChild("02_Option/Value").GetComponent<UILabel>().text = EQ.EquipDistance.ToString();
						//횟수 표기
						Product.FindChild("03_Option").GetComponent<UILabel>().text = ConvertString[15];
						Product.FindChild("03_Option/Icon").GetComponent<UISprite>().spriteName = "88_08_Count";
						// The use count is shown from EquipUseCount.
						Product.FindChild("03_Option/Value").GetComponent<UILabel>().text = EQ.EquipUseCount.ToString();
						//상세설명 표기
						Product.FindChild("Description").GetComponent<UILabel>().text = 
							ButtonMng.ItemDescriptionConvert(EQ);
						
						//모델 이미지 표시 여부
						Product.FindChild("ModelIcon").gameObject.SetActive(false);
						//DPS 표시 여부
						Product.FindChild("DPS").gameObject.SetActive(false);
						Product.FindChild("DEffectValueLabel").gameObject.SetActive(false);
						
						Product.FindChild("01_Option").gameObject.SetActive(true);
						Product.FindChild("02_Option").gameObject.SetActive(true);
						Product.FindChild("03_Option").gameObject.SetActive(true);
						Product.FindChild("04_Option").gameObject.SetActive(false);
						Product.FindChild("05_Option").gameObject.SetActive(false);
					}
					// Sold equipment shows the equipment icon and hides the ship-item icon.
					Product.FindChild("Icon").gameObject.SetActive(true);
					Product.FindChild("ShipItemIcon").gameObject.SetActive(false);
					Grid.GetChild(k).gameObject.SetActive(true);
				}
			}else if(Check==4){ //선단 및 탐사선
				// Check 4 lists the player's ship items from ShipItemInventory.
				for(k = 0; k < XmlSaveLoad.Game_Data.ShipItemInventory.Count; k++){
					Transform Product;
					//이미 존재하던 물품 디테일은 재사용, 발주리스트보다 부족한 경우, 디테일 추가
					if(k<Grid.childCount){
						Product = Grid.GetChild(k);
						Product.name = k.ToString();
					}else{
						Product = (Instantiate(Slot, Vector3.zero, Quaternion.identity) as GameObject).transform;
						Product.parent = Grid;
						Product.localScale = Vector3.one;
						Product.localPosition = new Vector3(380*k+322,225,0);
						Product.name = k.ToString();
					}
					//인벤토리 목록 정보 일괄 갱신 
					//1.리스트 목록이 가진 제품의 정보를 가져옴
					ShipItemStatus SI;
					// Inventory ship items are ShipItemStatus objects directly.
					SI = XmlSaveLoad.Game_Data.ShipItemInventory[k];
					//2.아이콘 이미지를 일괄 갱신
					Product.FindChild("ShipItemIcon").GetComponent<UISprite>().spriteName = SI.Index;
					//3.제품명을 일괄 갱신
					if(XmlSaveLoad.Status_Data.GameLanguage == "Kor"){
						Product.FindChild("DItemNameLabel").GetComponent<UILabel>().text = 
							XmlSaveLoad.XmlScript.EnterString(SI.ItemName);
					}else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng"){
						Product.FindChild("DItemNameLabel").GetComponent<UILabel>().text = 
							XmlSaveLoad.XmlScript.EnterString(SI.ItemName_Eng);
					}
					//4.레어별 이펙트 갱신
					for(int LEVE = 0; LEVE < 5; LEVE++){
						// Stars follow OptionStackCount, the same as for the station's ship items.
						if(LEVE < SI.OptionStackCount){
							Product.transform.FindChild((LEVE+1).ToString("00") + "_Star").gameObject.SetActive(true);
						}else{
							Product.transform.FindChild((LEVE+1).ToString("00") + "_Star").gameObject.SetActive(false);
						}
					}
					//5.상세설명 목록을 일괄 갱신
					for(int LEVE = 0; LEVE < 3; LEVE++){
						// Rows 01–03 again follow the three effect condition codes, and "0" hides
						// a row.
						if(SI.ItemEffectCondition[LEVE]!="0"){ //빈칸 표시가 아닐 시 텍스트 표시
							if(XmlSaveLoad.Status_Data.GameLanguage == "Kor"){
								Product.transform.FindChild("0"+(LEVE+1)+"_Option").GetComponent<UILabel>().text 
									= SI.ItemEffectDescription[LEVE];
							}else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng"){
								Product.transform.FindChild("0"+(LEVE+1)+"_Option").GetComponent<UILabel>().text 
									= SI.ItemEffectDescription_Eng[LEVE];
							}
							// The prefix and percent rules are the same as for the station's ship
							// items, including the extra "%" for codes 119 and 120.
							if(SI.ItemEffectCondition[LEVE]=="118"){ //마이너스 표시 문제로 기체 장갑 감소만 별도 표시
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Value").GetComponent<UILabel>().text = "- " + SI.Value[LEVE];
							}else if(SI.ItemEffectCondition[LEVE]=="117" || SI.ItemEffectCondition[LEVE]=="121"){ //퍼센트 표시로 함선 명중률 및 감속효과만 %표기 해온 것 별도 표시
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Value").GetComponent<UILabel>().text = "- " + SI.Value[LEVE] + "%";
							}else if(SI.ItemEffectCondition[LEVE]=="111" || SI.ItemEffectCondition[LEVE]=="112" || SI.ItemEffectCondition[LEVE]=="113"){
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Value").GetComponent<UILabel>().text = "+ " + SI.Value[LEVE] + "%";
							}else{
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Value").GetComponent<UILabel>().text = "+ " + SI.Value[LEVE];
							}
							if(SI.ItemEffectCondition[LEVE]=="119" || SI.ItemEffectCondition[LEVE]=="120"){ //퍼센트 표시 다시 재표기
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Value").GetComponent<UILabel>().text += "%";
							}
							// The code-to-icon mapping repeats the buy-list mapping. Unmatched
							// codes leave the icon unchanged.
							switch(SI.ItemEffectCondition[LEVE]) {
							case "101":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_12_Hull";
								break;
							case "102":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_13_Spd";
								break;
							case "103":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_14_SpdAccel";
								break;
							case "104":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_15_RotSpd";
								break;
							case "105":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_16_RotSpdAccel";
								break;
							case "106":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_17_DebuffShot";
								break;
							case "107":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_18_CannonCount";
								break;
							case "108":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_19_LaserCount";
								break;
							case "109":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_20_Cannon_Distance";
								break;
							case "110":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_21_LaserDistance";
								break;
							case "111":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_22_CannonDMG";
								break;
							case "112":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_23_LaserDMG";
								break;
							case "113":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_24_MissileDMG";
								break;
							case "114":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_25_MissileTarget";
								break;
							case "115":
								// Code 115 uses the same sprite as in the buy list.
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName = "88_31_MaxPower_Range";
								break;
							case "116":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_26_PowerRG";
								break;
							case "117":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_27_SkillUsePower";
								break;
							case "118":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_28_RepairCost";
								break;
							case "119":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_29_HullRepair";
								break;
							case "120":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_30_ShipSurvive";
								break;
							case "121":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_32_Broken_Resist";
								break;
							case "122":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_33_Broken_Recovery";
								break;
							case "123":
								Product.transform.FindChild("0"+(LEVE+1)+"_Option/Icon").GetComponent<UISprite>().spriteName
									= "88_34_Shield_Effect";
								break;
							}
							// A row is shown only when its code is not "0".
							Product.FindChild("0"+(LEVE+1)+"_Option").gameObject.SetActive(true);
						}else{
							Product.transform.FindChild("0"+(LEVE+1)+"_Option").gameObject.SetActive(false);
						}
					}
					// The icon and DPS toggles match the buy list for ship items.
					Product.FindChild("ModelIcon").gameObject.SetActive(false);
					Product.FindChild("Icon").gameObject.SetActive(false);
					Product.FindChild("ShipItemIcon").gameObject.SetActive(true);
					
					Product.FindChild("DPS").gameObject.SetActive(false);
					Product.FindChild("DEffectValueLabel").gameObject.SetActive(false);
					
					// Rows 4 and 5 stay hidden for ship items.
					Product.transform.FindChild("04_Option").gameObject.SetActive(false);
					Product.transform.FindChild("05_Option").gameObject.SetActive(false);
					//상세설명 표기
					Product.transform.FindChild("Description").GetComponent<UILabel>().text = 
						ButtonMng.ItemDescriptionConvert(SI);
					// The slot is shown after its description is written.
					Grid.GetChild(k).gameObject.SetActive(true);
				}
			}
			//기존보유 슬롯처리
			for(; k < Grid.childCount;k++){
				// Leftover children past the inventory count are hidden, as in the buy branch.
				Grid.GetChild(k).gameObject.SetActive(false);
			}
			//디텡의 위치 갱신
			Grid.GetComponent<UIScrollView>().UpdatePosition();
			// The scroll view is repositioned and the scroll bar reset to 0, so the sell list
			// opens at its first item.
			ButtonMng.Store_UI.transform.FindChild("Scroll Bar").GetComponent<UISlider>().value = 0.0f;
		}
	}
}
