/*
 * Drives the space station's service center, where ships and units are repaired for gold and
 * particles, and its store, which has buy and sell trays. Clicking a service slot selects a ship
 * or unit and zeroes RecoveryHealthAmount. ServiceFrameReset then previews the health and the
 * costs of a partial repair and a full repair, and colors each button gray when it cannot be
 * afforded. The service button recomputes the cost, charges it, writes the healed record back,
 * clears the selection and has BridgeMng refresh. In the store, TrayClick picks a tray and asks
 * BridgeMng for its list, and a slot click shows that item's prices.
 */
using UnityEngine;
using System.Linq;
using System.Xml.Serialization;

public partial class Bridge_ButtonManager : MonoBehaviour {
	
	/// <summary>
	/// Fills the service panel for ship slot Slotnum when ShipCheck is true, otherwise for unit
	/// slot Slotnum. The "Button" row previews healing RecoveryHealthAmount and the "PerfectButton"
	/// row previews healing all missing health. Every cost follows the same formula as
	/// SpaceStationServiceButtonClick: base fee plus health times factor, rounded.
	/// </summary>
	void ServiceFrameReset(bool ShipCheck,int Slotnum){
		int GoldNum;
		int ParticleNum;
		if(ShipCheck){
			// The health values are cast to float because integer division would truncate.
			// Example: current 60, recovery 20 and max 200 give 80 / 200 * 100 = 40, so the label
			// shows "40%" and the next label shows "80 / 200".
			Percent = Mathf.RoundToInt(((float)XmlSaveLoad.Game_Data.ShipInfo[Slotnum].ShipCurrentHealth + (float)RecoveryHealthAmount) / (float)XmlSaveLoad.Game_Data.ShipInfo[Slotnum].ShipMaxHealth * 100);
			
			ServiceCenter_UI.transform.FindChild("Health/PercentLabel").GetComponent<UILabel>().text = Percent + "%";

			ServiceCenter_UI.transform.FindChild("Health/HealthLabel").GetComponent<UILabel>().text = (XmlSaveLoad.Game_Data.ShipInfo[Slotnum].ShipCurrentHealth + RecoveryHealthAmount) + " / " + XmlSaveLoad.Game_Data.ShipInfo[Slotnum].ShipMaxHealth;

			// Partial-repair cost is the base fee plus recovered health times the station factor.
			// Example: base 100, factor 2.5 and recovery 20 give 100 + 50 = 150 gold.
			GoldNum = Mathf.RoundToInt(BridgeMng.CurrentStation.DefaultShipServiceGold + RecoveryHealthAmount * BridgeMng.CurrentStation.DefaultShipServiceGoldFactor);
			ParticleNum = Mathf.RoundToInt(BridgeMng.CurrentStation.DefaultShipServiceParticle + RecoveryHealthAmount * BridgeMng.CurrentStation.DefaultShipServiceParticleFactor);
			
			// With no partial amount chosen, the labels read "0" and the button is grayed even
			// though the base fee is nonzero. SpaceStationServiceButtonClick refuses clicks on a
			// button whose sprite color equals Color.gray, so this color doubles as the enabled
			// flag.
			if(RecoveryHealthAmount != 0){
				ServiceCenter_UI.transform.FindChild("GoldFrame/DisLabel").GetComponent<UILabel>().text = GoldNum.ToString("n0");
				ServiceCenter_UI.transform.FindChild("ParticleFrame/DisLabel").GetComponent<UILabel>().text = ParticleNum.ToString("n0");
				if(XmlSaveLoad.Game_Data.Gold < GoldNum || XmlSaveLoad.Game_Data.Particles < ParticleNum){
					// The sprite color and the tween's "from" color are assigned the same value,
					// so the tween starts from the resting color.
					ServiceCenter_UI.transform.FindChild("Button").GetComponent<UISprite>().color = ServiceCenter_UI.transform.FindChild("Button").GetComponent<TweenColor>().from = Color.gray;
				}else{
					ServiceCenter_UI.transform.FindChild("Button").GetComponent<UISprite>().color = ServiceCenter_UI.transform.FindChild("Button").GetComponent<TweenColor>().from = GreenColor;
				}
			}else{
				ServiceCenter_UI.transform.FindChild("GoldFrame/DisLabel").GetComponent<UILabel>().text = ServiceCenter_UI.transform.FindChild("ParticleFrame/DisLabel").GetComponent<UILabel>().text = "0";
				ServiceCenter_UI.transform.FindChild("Button").GetComponent<UISprite>().color = ServiceCenter_UI.transform.FindChild("Button").GetComponent<TweenColor>().from = Color.gray;
			}

			// Full-repair cost uses the missing health (max minus current) in place of
			// RecoveryHealthAmount. Example: max 200 and current 60 give 140 missing, so with base
			// 100 and factor 2.5 the cost is 450 gold.
			GoldNum = Mathf.RoundToInt(BridgeMng.CurrentStation.DefaultShipServiceGold + (XmlSaveLoad.Game_Data.ShipInfo[Slotnum].ShipMaxHealth - XmlSaveLoad.Game_Data.ShipInfo[Slotnum].ShipCurrentHealth) * BridgeMng.CurrentStation.DefaultShipServiceGoldFactor);
			ParticleNum = Mathf.RoundToInt(BridgeMng.CurrentStation.DefaultShipServiceParticle + (XmlSaveLoad.Game_Data.ShipInfo[Slotnum].ShipMaxHealth - XmlSaveLoad.Game_Data.ShipInfo[Slotnum].ShipCurrentHealth) * BridgeMng.CurrentStation.DefaultShipServiceParticleFactor);
			
			ServiceCenter_UI.transform.FindChild("GoldFrameforPerfect/DisLabel").GetComponent<UILabel>().text = GoldNum.ToString("n0");
			ServiceCenter_UI.transform.FindChild("ParticleFrameforPerfect/DisLabel").GetComponent<UILabel>().text = ParticleNum.ToString("n0");
			if(XmlSaveLoad.Game_Data.Gold < GoldNum || XmlSaveLoad.Game_Data.Particles < ParticleNum){
				ServiceCenter_UI.transform.FindChild("PerfectButton").GetComponent<UISprite>().color = ServiceCenter_UI.transform.FindChild("PerfectButton").GetComponent<TweenColor>().from = Color.gray;
			}else{
				ServiceCenter_UI.transform.FindChild("PerfectButton").GetComponent<UISprite>().color = ServiceCenter_UI.transform.FindChild("PerfectButton").GetComponent<TweenColor>().from = GreenColor;
			}

		}else{
			Percent = Mathf.RoundToInt(((float)XmlSaveLoad.Game_Data.UnitInfo[Slotnum].UnitCurrentHealth + (float)RecoveryHealthAmount) / (float)XmlSaveLoad.Game_Data.UnitInfo[Slotnum].UnitMaxHealth * 100);

			ServiceCenter_UI.transform.FindChild("Health/PercentLabel").GetComponent<UILabel>().text = Percent + "%";
			
			ServiceCenter_UI.transform.FindChild("Health/HealthLabel").GetComponent<UILabel>().text = (XmlSaveLoad.Game_Data.UnitInfo[Slotnum].UnitCurrentHealth + RecoveryHealthAmount) + " / " + XmlSaveLoad.Game_Data.UnitInfo[Slotnum].UnitMaxHealth;

			GoldNum = Mathf.RoundToInt(BridgeMng.CurrentStation.DefaultUnitServiceGold + RecoveryHealthAmount * BridgeMng.CurrentStation.DefaultUnitServiceGoldFactor);
			ParticleNum = Mathf.RoundToInt(BridgeMng.CurrentStation.DefaultUnitServiceParticle + RecoveryHealthAmount * BridgeMng.CurrentStation.DefaultUnitServiceParticleFactor);
			
			// Units whose second skill is one of two specific research indexes, with that research
			// completed, get both costs cut by Effect[1] percent. Example: Effect[1] = 20 turns
			// 150 into round(150 * 80 * 0.01) = 120. Ships have no such reduction.
			if(XmlSaveLoad.Game_Data.UnitInfo[Slotnum].UnitSkillList[1].ResearchIndex == "1010402" || XmlSaveLoad.Game_Data.UnitInfo[Slotnum].UnitSkillList[1].ResearchIndex == "1010502"){
				if(XmlSaveLoad.Game_Data.UnitInfo[Slotnum].UnitSkillList[1].ResearchCompleteCheck){
					GoldNum = Mathf.RoundToInt(GoldNum * (100 - XmlSaveLoad.Game_Data.UnitInfo[Slotnum].UnitSkillList[1].Effect[1]) * 0.01f);
					ParticleNum = Mathf.RoundToInt(ParticleNum * (100 - XmlSaveLoad.Game_Data.UnitInfo[Slotnum].UnitSkillList[1].Effect[1]) * 0.01f);
				}
			}
			
			// Same display and affordability rule as the ship branch, applied to the discounted
			// unit costs.
			if(RecoveryHealthAmount != 0){
				ServiceCenter_UI.transform.FindChild("GoldFrame/DisLabel").GetComponent<UILabel>().text = GoldNum.ToString("n0");
				ServiceCenter_UI.transform.FindChild("ParticleFrame/DisLabel").GetComponent<UILabel>().text = ParticleNum.ToString("n0");
				if(XmlSaveLoad.Game_Data.Gold < GoldNum || XmlSaveLoad.Game_Data.Particles < ParticleNum){
					ServiceCenter_UI.transform.FindChild("Button").GetComponent<UISprite>().color = ServiceCenter_UI.transform.FindChild("Button").GetComponent<TweenColor>().from = Color.gray;
				}else{
					ServiceCenter_UI.transform.FindChild("Button").GetComponent<UISprite>().color = ServiceCenter_UI.transform.FindChild("Button").GetComponent<TweenColor>().from = GreenColor;
				}
			}else{
				ServiceCenter_UI.transform.FindChild("GoldFrame/DisLabel").GetComponent<UILabel>().text = ServiceCenter_UI.transform.FindChild("ParticleFrame/DisLabel").GetComponent<UILabel>().text = "0";
				ServiceCenter_UI.transform.FindChild("Button").GetComponent<UISprite>().color = ServiceCenter_UI.transform.FindChild("Button").GetComponent<TweenColor>().from = Color.gray;
			}

			GoldNum = Mathf.RoundToInt(BridgeMng.CurrentStation.DefaultUnitServiceGold + (XmlSaveLoad.Game_Data.UnitInfo[Slotnum].UnitMaxHealth - XmlSaveLoad.Game_Data.UnitInfo[Slotnum].UnitCurrentHealth) * BridgeMng.CurrentStation.DefaultUnitServiceGoldFactor);
			ParticleNum = Mathf.RoundToInt(BridgeMng.CurrentStation.DefaultUnitServiceParticle + (XmlSaveLoad.Game_Data.UnitInfo[Slotnum].UnitMaxHealth - XmlSaveLoad.Game_Data.UnitInfo[Slotnum].UnitCurrentHealth) * BridgeMng.CurrentStation.DefaultUnitServiceParticleFactor);
			
			// The discount is applied again to the full-repair cost so that both preview rows
			// match what SpaceStationServiceButtonClick charges for a unit.
			if(XmlSaveLoad.Game_Data.UnitInfo[Slotnum].UnitSkillList[1].ResearchIndex == "1010402" || XmlSaveLoad.Game_Data.UnitInfo[Slotnum].UnitSkillList[1].ResearchIndex == "1010502"){
				if(XmlSaveLoad.Game_Data.UnitInfo[Slotnum].UnitSkillList[1].ResearchCompleteCheck){
					GoldNum = Mathf.RoundToInt(GoldNum * (100 - XmlSaveLoad.Game_Data.UnitInfo[Slotnum].UnitSkillList[1].Effect[1]) * 0.01f);
					ParticleNum = Mathf.RoundToInt(ParticleNum * (100 - XmlSaveLoad.Game_Data.UnitInfo[Slotnum].UnitSkillList[1].Effect[1]) * 0.01f);
				}
			}
			
			ServiceCenter_UI.transform.FindChild("GoldFrameforPerfect/DisLabel").GetComponent<UILabel>().text = GoldNum.ToString("n0");
			ServiceCenter_UI.transform.FindChild("ParticleFrameforPerfect/DisLabel").GetComponent<UILabel>().text = ParticleNum.ToString("n0");
			if(XmlSaveLoad.Game_Data.Gold < GoldNum || XmlSaveLoad.Game_Data.Particles < ParticleNum){
				ServiceCenter_UI.transform.FindChild("PerfectButton").GetComponent<UISprite>().color = ServiceCenter_UI.transform.FindChild("PerfectButton").GetComponent<TweenColor>().from = Color.gray;
			}else{
				ServiceCenter_UI.transform.FindChild("PerfectButton").GetComponent<UISprite>().color = ServiceCenter_UI.transform.FindChild("PerfectButton").GetComponent<TweenColor>().from = GreenColor;
			}
		}
		// The health panel is shown whenever a slot is previewed and is hidden again after a
		// successful service.
		ServiceCenter_UI.transform.FindChild("Health").gameObject.SetActive(true);
	}
	
	
	/// <summary>
	/// The slot object's name is a type letter followed by the slot index. Example: "S3" parses to
	/// 3 and selects ship slot 3. The number is parsed before the prefix is checked, so a name
	/// without a numeric tail throws here.
	/// </summary>
	void SpaceStationServiceSlotClick(GameObject Obj){
		int Num = int.Parse(Obj.name.Substring(1, (Obj.name.Length - 1)).ToString());
		
		// Only one station button is highlighted at a time: the previous one returns to white
		// before the new one turns green.
		if(Current_StationButton != null){
			Current_StationButton.GetComponent<UISprite>().color = Color.white;
		}
		Current_StationButton = Obj;
		Current_StationButton.GetComponent<UISprite>().color = GreenColor;
		
		// Selecting one kind sets the other kind's index to -1, which means none. Zeroing
		// RecoveryHealthAmount starts the preview with no partial repair chosen. A name beginning
		// with any other letter changes only the highlight.
		if(Obj.name[0] == 'S'){
			CurrentSelectServiceShipSlotNum = Num;
			CurrentSelectServiceUnitSlotNum = -1;
			RecoveryHealthAmount = 0;
			ServiceFrameReset (true, Num);
		}else if(Obj.name[0] == 'U'){
			CurrentSelectServiceUnitSlotNum = Num;
			CurrentSelectServiceShipSlotNum = -1;
			RecoveryHealthAmount = 0;
			ServiceFrameReset (false, Num);
		}
	}
	/// <summary>
	/// Exits when nothing is selected or when ServiceFrameReset grayed the clicked button because
	/// it was unaffordable or had nothing to repair.
	/// </summary>
	void SpaceStationServiceButtonClick(GameObject Obj){
		if((CurrentSelectServiceShipSlotNum == -1 && CurrentSelectServiceUnitSlotNum == -1) || Obj.GetComponent<UISprite>().color == Color.gray) return;
		
		int GoldAmount;
		int ParticleAmount;
		
		// PerfectButton replaces any partial amount with the full missing health. The other button
		// proceeds only if a partial amount was set.
		if(Obj.name == "PerfectButton"){
			if(CurrentSelectServiceShipSlotNum != -1){
				RecoveryHealthAmount = XmlSaveLoad.Game_Data.ShipInfo[CurrentSelectServiceShipSlotNum].ShipMaxHealth - XmlSaveLoad.Game_Data.ShipInfo[CurrentSelectServiceShipSlotNum].ShipCurrentHealth;
			}else if(CurrentSelectServiceUnitSlotNum != -1){
				RecoveryHealthAmount = XmlSaveLoad.Game_Data.UnitInfo[CurrentSelectServiceUnitSlotNum].UnitMaxHealth - XmlSaveLoad.Game_Data.UnitInfo[CurrentSelectServiceUnitSlotNum].UnitCurrentHealth;
			}
		}else{
			if(RecoveryHealthAmount == 0) return;
		}

		if(CurrentSelectServiceShipSlotNum != -1){

			// The cost is recomputed with the preview formula instead of being read from the
			// labels, so any change to the formula must be made in both places.
			GoldAmount = Mathf.RoundToInt(BridgeMng.CurrentStation.DefaultShipServiceGold + RecoveryHealthAmount * BridgeMng.CurrentStation.DefaultShipServiceGoldFactor);
			ParticleAmount = Mathf.RoundToInt(BridgeMng.CurrentStation.DefaultShipServiceParticle + RecoveryHealthAmount * BridgeMng.CurrentStation.DefaultShipServiceParticleFactor);
			
			// Funds are checked again before charging. On failure the method returns with the
			// selection and preview left as they were. The gold spent is also added to the
			// RecoveryGold total.
			if(XmlSaveLoad.Game_Data.Gold >= GoldAmount && XmlSaveLoad.Game_Data.Particles >= ParticleAmount){
				XmlSaveLoad.Game_Data.Gold -= GoldAmount;
				XmlSaveLoad.Game_Data.RecoveryGold += GoldAmount;
				XmlSaveLoad.Game_Data.Particles -= ParticleAmount;
				// The record is read out, healed and assigned back into its slot, so the change
				// reaches Game_Data even if ShipInfomation is a value type.
				ShipInfomation ServiceShip = XmlSaveLoad.Game_Data.ShipInfo[CurrentSelectServiceShipSlotNum];
				ServiceShip.ShipCurrentHealth += RecoveryHealthAmount;
				XmlSaveLoad.Game_Data.ShipInfo[CurrentSelectServiceShipSlotNum] = ServiceShip;
			}else{
				return ;
			}
		}else if(CurrentSelectServiceUnitSlotNum != -1){
			
			GoldAmount = Mathf.RoundToInt(BridgeMng.CurrentStation.DefaultUnitServiceGold + RecoveryHealthAmount * BridgeMng.CurrentStation.DefaultUnitServiceGoldFactor);
			ParticleAmount = Mathf.RoundToInt(BridgeMng.CurrentStation.DefaultUnitServiceParticle + RecoveryHealthAmount * BridgeMng.CurrentStation.DefaultUnitServiceParticleFactor);
			
			// Same research-based discount as the preview, so the amount charged equals the amount
			// shown.
			if(XmlSaveLoad.Game_Data.UnitInfo[CurrentSelectServiceUnitSlotNum].UnitSkillList[1].ResearchIndex == "1010402" || XmlSaveLoad.Game_Data.UnitInfo[CurrentSelectServiceUnitSlotNum].UnitSkillList[1].ResearchIndex == "1010502"){
				if(XmlSaveLoad.Game_Data.UnitInfo[CurrentSelectServiceUnitSlotNum].UnitSkillList[1].ResearchCompleteCheck){
					GoldAmount = Mathf.RoundToInt(GoldAmount * (100 - XmlSaveLoad.Game_Data.UnitInfo[CurrentSelectServiceUnitSlotNum].UnitSkillList[1].Effect[1]) * 0.01f);
					ParticleAmount = Mathf.RoundToInt(ParticleAmount * (100 - XmlSaveLoad.Game_Data.UnitInfo[CurrentSelectServiceUnitSlotNum].UnitSkillList[1].Effect[1]) * 0.01f);
				}
			}
			
			if(XmlSaveLoad.Game_Data.Gold >= GoldAmount && XmlSaveLoad.Game_Data.Particles >= ParticleAmount){
				XmlSaveLoad.Game_Data.Gold -= GoldAmount;
				XmlSaveLoad.Game_Data.RecoveryGold += GoldAmount;
				XmlSaveLoad.Game_Data.Particles -= ParticleAmount;
				// Same read, modify and write-back as the ship branch, here for UnitInfomation.
				UnitInfomation ServiceUnit = XmlSaveLoad.Game_Data.UnitInfo[CurrentSelectServiceUnitSlotNum];
				ServiceUnit.UnitCurrentHealth += RecoveryHealthAmount;
				XmlSaveLoad.Game_Data.UnitInfo[CurrentSelectServiceUnitSlotNum] = ServiceUnit;
			}else{
				return ;
			}
		}


		
		// After a successful service, all four cost labels are blanked and the health panel is
		// hidden.
		ServiceCenter_UI.transform.FindChild("GoldFrame/DisLabel").GetComponent<UILabel>().text = ServiceCenter_UI.transform.FindChild("ParticleFrameforPerfect/DisLabel").GetComponent<UILabel>().text = ServiceCenter_UI.transform.FindChild("GoldFrameforPerfect/DisLabel").GetComponent<UILabel>().text = ServiceCenter_UI.transform.FindChild("ParticleFrame/DisLabel").GetComponent<UILabel>().text = string.Empty;
		ServiceCenter_UI.transform.FindChild("Health").gameObject.SetActive(false);
		
		// The selection resets to -1 and the partial amount to zero, so the next click must select
		// a slot again. BridgeMng then refreshes the currency display and rebuilds the service
		// center.
		CurrentSelectServiceUnitSlotNum = CurrentSelectServiceShipSlotNum = -1;
		Current_StationButton.GetComponent<UISprite>().color = Color.white;
		Current_StationButton = null;
		RecoveryHealthAmount = 0;
		BridgeMng.GoldParticleRefresh();
		BridgeMng.ServiceCenterSetting();
	}
	
	
	
	
	
	
	/// <summary>
	/// Clears the lounge selection and its highlight, which is restored to black here rather than
	/// white, and hides the lounge stat frame.
	/// </summary>
	public void SpaceStationStoreReset(){
		
		CurrentSelectLoungeSlotNum = -1;
		if(Current_StationButton != null){
			Current_StationButton.GetComponent<UISprite>().color = Color.black;
		}
		Current_StationButton = null;
		Lounge_UI.transform.FindChild("StatFrame").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Store slot names are plain integer indexes into the current tray's list. TraySprite must
	/// already be set by TrayClick, because its name decides which list the index refers to.
	/// </summary>
	void SpaceStationStoreSlotClick(GameObject Obj){
		int Num;
		Num = int.Parse(Obj.name);
		if(StoreSlot != null){
			StoreSlot.GetComponent<UISprite>().color = Color.gray;
		}
		
		StoreSlot = Obj;
		StoreSlot.GetComponent<UISprite>().color = GreenColor;
		
		int GoldAmount;
		int ParticleAmount;
		
		SpaceStationItemProduct UnitProduct;
		SpaceStationItemProduct ShipProduct;
		// TraySprite's name is a four-character prefix followed by "BuyTray" or "SellTray", and
		// its first letter U or S chooses the unit or ship list. Buy prices come from BridgeMng's
		// current product lists, indexed by the slot number.
		if(TraySprite.name.Substring(4, TraySprite.name.Length - 4) == "BuyTray"){
			if(TraySprite.name[0] == 'U'){
				UnitProduct = BridgeMng.CurrentUnitItemProductList[Num];
				GoldAmount = UnitProduct.Product.GoldPrice;
				ParticleAmount = UnitProduct.Product.ParticlePrice;
				
				Store_UI.transform.FindChild("GoldFrame/Label").GetComponent<UILabel>().text = GoldAmount.ToString("n0");
				Store_UI.transform.FindChild("ParticleFrame/Label").GetComponent<UILabel>().text = ParticleAmount.ToString("n0");
				
				// As in the service center, the action button is grayed when either price exceeds
				// what the player holds.
				if(XmlSaveLoad.Game_Data.Gold < GoldAmount || XmlSaveLoad.Game_Data.Particles < ParticleAmount){
					Store_UI.transform.FindChild ("Button").GetComponent<UISprite>().color = Color.gray;
				}else{
					Store_UI.transform.FindChild ("Button").GetComponent<UISprite>().color = GreenColor;
				}
			}else if(TraySprite.name[0] == 'S'){
				ShipProduct = BridgeMng.CurrentShipItemProductList[Num];
				GoldAmount = ShipProduct.ShipProduct.BuyGoldPrice;
				ParticleAmount = ShipProduct.ShipProduct.BuyParticlePrice;
				
				Store_UI.transform.FindChild("GoldFrame/Label").GetComponent<UILabel>().text = GoldAmount.ToString("n0");
				Store_UI.transform.FindChild("ParticleFrame/Label").GetComponent<UILabel>().text = ParticleAmount.ToString("n0");
				
				if(XmlSaveLoad.Game_Data.Gold < GoldAmount || XmlSaveLoad.Game_Data.Particles < ParticleAmount){
					Store_UI.transform.FindChild ("Button").GetComponent<UISprite>().color = Color.gray;
				}else{
					Store_UI.transform.FindChild ("Button").GetComponent<UISprite>().color = GreenColor;
				}
			}

		}else if(TraySprite.name.Substring(4, TraySprite.name.Length - 4) == "SellTray"){
			if(TraySprite.name[0] == 'U'){
				Store_UI.transform.FindChild("GoldFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.Inventory[Num].SellGoldPrice.ToString("n0");
				Store_UI.transform.FindChild("ParticleFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.Inventory[Num].SellParticlePrice.ToString("n0");
			}else if(TraySprite.name[0] == 'S'){
				Store_UI.transform.FindChild("GoldFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.ShipItemInventory[Num].SellGoldPrice.ToString("n0");
				Store_UI.transform.FindChild("ParticleFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.ShipItemInventory[Num].SellParticlePrice.ToString("n0");
			}
			
			
			
			Store_UI.transform.FindChild ("Button").GetComponent<UISprite>().color = GreenColor;
		}
	}
	
	/// <summary>
	/// Switching trays first drops the slot selection, grays the action button and blanks both
	/// price labels, so no price from the old list stays on screen.
	/// </summary>
	void TrayClick(GameObject Obj){
		if(StoreSlot != null){
			StoreSlot.GetComponent<UISprite>().color = Color.gray;
		}
		Store_UI.transform.FindChild ("Button").GetComponent<UISprite>().color = Color.gray;
		StoreSlot = null;
		Store_UI.transform.FindChild("GoldFrame/Label").GetComponent<UILabel>().text = Store_UI.transform.FindChild("ParticleFrame/Label").GetComponent<UILabel>().text = string.Empty;
		
		// A buy tray highlights itself, grays the previous tray and sets the button caption to the
		// localized purchase text. It then requests list 1 for units or 2 for ships.
		if(Obj.name.Substring(4, Obj.name.Length - 4) == "BuyTray"){
			
			if(TraySprite != null){
				TraySprite.color = Color.gray;
			}

			TraySprite = Obj.GetComponent<UISprite>();
			TraySprite.color = new Color(1.0f, 0.7529412f, 0.0f);
			Store_UI.transform.FindChild("Button/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Bridge", "SPACESTATION_STORE_BUTTON_PURCHASE");
			
			if(Obj.name[0] == 'U'){
				BridgeMng.StoreList(1);
			}else if(Obj.name[0] == 'S'){
				BridgeMng.StoreList(2);
			}
		}else if(Obj.name.Substring(4, Obj.name.Length - 4) == "SellTray"){//Sell
			if(TraySprite != null){
				TraySprite.color = Color.gray;
			}

			TraySprite = Obj.GetComponent<UISprite>();
			TraySprite.color = new Color(1.0f, 0.7529412f, 0.0f);
			Store_UI.transform.FindChild("Button/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Bridge", "SPACESTATION_STORE_BUTTON_SELL");
			
			if(Obj.name[0] == 'U'){
				BridgeMng.StoreList(3);
			}else if(Obj.name[0] == 'S'){
				BridgeMng.StoreList(4);
			}
		}
	}
}
