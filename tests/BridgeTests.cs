/*
 * xUnit tests that play the bridge scene "04_Bridge", its tutorial and the infinity setup reached
 * from "01_Main". Each test opens a scene with Game.Open and sends handler names, mostly with the
 * path of the widget they stand for, to the UI Root. It then checks the save data in
 * XmlSaveLoad.Game_Data, label texts and which panels are active, and every test ends with
 * Game.NoErrors. The static helpers build on one another: Warp picks a map slot and clicks through
 * the warp dialogue, and Choose pages an event to its choices. PassOneWarp joins the two, and
 * WarpToEvent and ToTheStation repeat PassOneWarp until the map offers what they need. Two tests
 * seed Random before opening, so that the events the map offers repeat from run to run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BridgeTests
{
	/// <summary>
	/// Almost every Game.Send goes to this object; only the tutorial test sends to "UI
	/// Root/Tutorial" instead.
	/// </summary>
	const string R = "UI Root";
	/// <summary>
	/// Both prefixes end in '/', so a button or label name is appended directly, as in Bottom +
	/// "FleetButton".
	/// </summary>
	const string Bottom = "UI Root/Root UI 00 BridgeUI/BottomLine/";
	const string Top = "UI Root/Root UI 00 BridgeUI/TopLine/";

	/// <summary>
	/// Read through on every access rather than kept in a field, so each test sees the data the
	/// opened scene holds.
	/// </summary>
	static GameSaveData Data { get { return XmlSaveLoad.Game_Data; } }
	/// <summary>
	/// Both components are looked up on the UI Root object anew at each use.
	/// </summary>
	static Bridge_ButtonManager Buttons { get { return Game.Find(R).GetComponent<Bridge_ButtonManager>(); } }
	static Bridge_Manager Bridge { get { return Game.Find(R).GetComponent<Bridge_Manager>(); } }

	/// <summary>
	/// Sets both currencies outright instead of adding, so a later cost can be checked as an exact
	/// balance, e.g. Rich(1000, 100) followed by one ship research leaves 850 gold.
	/// </summary>
	static void Rich(int gold, int particles)
	{
		Data.Gold = gold;
		Data.Particles = particles;
	}

	// Select the warp event of map slot SLOT (1-3), warp, click through the warp dialogue until the event is shown.
	static void Warp(int slot)
	{
		// After a warp that ends at a station the warp list can be hidden, so it is opened first
		// with the BridgeButton.
		if (!Game.Find("UI Root/Root UI 01 WarpListUI").activeSelf) Game.Send(R, "UIButtonClick", Bottom + "BridgeButton");	// from the station's tabs
		// The slot number is pasted after a "0", giving "01_WarpEvent" to "03_WarpEvent"; a number
		// of 10 or more would name no such object.
		Game.Send(R, "SelectEventUI", "UI Root/Root UI 01 WarpListUI/Scroll View/0" + slot + "_WarpEvent");
		Game.Send(R, "WarpClick", "UI Root/Root UI 01 WarpListUI/Scroll View/WarpButton");
		// Clicks the warp dialogue once per simulated second for as long as WarpCheck stays set;
		// the cap of 40 ends the loop on a stuck warp, leaving the failure to the caller's
		// asserts.
		for (int i = 0; i < 40 && Buttons.WarpCheck; i++)
		{
			Game.Wait(1f);
			Game.Send(R, "DialogueClick", "UI Root/Root UI 02 WarpDialogueUI/DialogueClick");
		}
	}

	// Read the event's text to its end and pick choice N (1-3).
	static void Choose(int n)
	{
		// Three dialogue clicks half a second apart page through the event text before the choice
		// button Select_0N is clicked; as in Warp, N above 9 names no object.
		for (int i = 0; i < 3; i++) { Game.Send(R, "DialogueClick", "UI Root/Root UI 03 EventDialogueUI/DialogueFrame"); Game.Wait(0.5f); }
		Game.Send(R, "EventDialogueClick", "UI Root/Root UI 03 EventDialogueUI/Select_0" + n);
	}

	// One warp through an event, answering with its last choice (the one that passes by).
	static void PassOneWarp()
	{
		Warp(1);
		// Only when the event panel opened: a warp onto a station shows none. The last choice is
		// picked by the count, so an event with 3 choices gets Select_03.
		if (EventShown) Choose(Bridge.CurrentEventScript.SelectScriptNum.Count);
	}

	static bool EventShown { get { return Game.Find("UI Root/Root UI 03 EventDialogueUI").activeSelf; } }

	// Warps (passing by other events and stations) until the map offers the event of icon ICON, and warps there.
	static void WarpToEvent(string icon)
	{
		// Up to 8 rounds: each looks through the three slots for an active one whose sprite name
		// equals icon and warps there; if none matches it passes one warp and looks again, and
		// after 8 misses the test fails naming the icon.
		for (int i = 0; i < 8; i++)
		{
			for (int slot = 1; slot <= 3; slot++)
			{
				GameObject warp = Game.Find("UI Root/Root UI 01 WarpListUI/Scroll View/0" + slot + "_WarpEvent");
				if (warp.activeSelf && warp.GetComponent<UISprite>().spriteName == icon) { Warp(slot); return; }
			}
			PassOneWarp();
		}
		Assert.Fail("no event " + icon);
	}

	// From a new game: one event, then the station that the map offers next in slot 1.
	static void ToTheStation()
	{
		// The first warp of a new game passes an event; the next slot-1 warp must land on a
		// station, which the three asserts below prove by no event panel, CurrentUIName
		// "SpaceStation" and the active StationUI.
		PassOneWarp();
		Warp(1);
		Assert.False(EventShown);
		Assert.Equal("SpaceStation", Buttons.CurrentUIName);
		Assert.True(Game.Find("UI Root/Root UI 10 StationUI").activeSelf);
	}

	[Fact]
	public void TheBridgeOpensANewGameWithItsFleetEventsAndStation()
	{
		Game.Open("04_Bridge");
		// A new game holds exactly one ship, "10101", three units, a current event and a station
		// with lounge dialogue.
		Assert.Single(Data.ShipInfo);
		Assert.Equal("10101", Data.ShipInfo[0].ShipIndex);
		Assert.Equal(3, Data.UnitInfo.Count);
		Assert.NotEmpty(Data.CurrentEvent);
		Assert.NotNull(Bridge.CurrentStation.LoungeBuyDialogue);
		// The gold label of a new game reads "0"; the parsec label shows CurrentRemainParsec as
		// plain ToString.
		Assert.Equal("0", Game.Label(Top + "GoldIcon/DGoldLabel"));
		Assert.Equal(Data.CurrentRemainParsec.ToString(), Game.Label(Top + "DistanceNumberLabel"));
		Assert.NotEqual("", Game.Label("UI Root/Root UI 01 WarpListUI/Scroll View/01_WarpEvent/Parsec/DLabel"));
		// Entry 16 of the convert table must not be its own key name, which shows the text was
		// looked up.
		Assert.NotEqual("BRIDGE_CONVERT_TEXT_16", Bridge.ConvertString[16]);
		Game.NoErrors();
	}

	[Fact]
	public void TabsDetailPagesAndBackWalkTheFleetAndTheCompany()
	{
		Game.Open("04_Bridge");
		Game.Send(R, "UIButtonClick", Bottom + "FleetButton");
		Assert.True(Game.Find("UI Root/Root UI 04 FleetInfoUI").activeSelf);
		// The health label reads "current / max"; a new flagship starts at 1200 of 1200.
		Assert.Equal("1200 / 1200", Game.Label("UI Root/Root UI 04 FleetInfoUI/Scroll View/Grid/0/HPFrame/DHealthLabel"));
		Game.Send(R, "DetailButtonClick", "UI Root/Root UI 04 FleetInfoUI/Scroll View/Grid/0/DetailButton");
		Assert.True(Game.Find("UI Root/Root UI 05 ShipInfoUI").activeSelf);
		Assert.Equal("Chindy", Game.Label("UI Root/Root UI 05 ShipInfoUI/DShipNameLabel"));
		Game.Send(R, "ShipInfobuttonClick", "UI Root/Root UI 05 ShipInfoUI/ShipInfoFrame/SkillButton");
		Game.Send(R, "ShipSkillClick", "UI Root/Root UI 05 ShipInfoUI/ShipInfoFrame/SkillButton/Skill/01_SkillFrame");
		Assert.NotEqual("", Game.Label("UI Root/Root UI 05 ShipInfoUI/ShipInfoFrame/SkillButton/Skill/DescriptionFrame/DSkillNameLabel"));
		// One ship only: stepping right stays on it.
		Game.Send(R, "SlotChangeClick", "UI Root/Root UI 05 ShipInfoUI/SlotRight");
		Assert.Equal(0, Buttons.CurrentSlotNum);
		Game.Send(R, "BackButtonClick", Bottom + "Backbutton");
		Assert.True(Game.Find("UI Root/Root UI 04 FleetInfoUI").activeSelf);
		Assert.False(Game.Find("UI Root/Root UI 05 ShipInfoUI").activeSelf);

		Game.Send(R, "UIButtonClick", Bottom + "SoldierButton");
		Game.Send(R, "DetailButtonClick", "UI Root/Root UI 07 CompanyInfoUI/Scroll View/Grid/0/DetailButton");
		// In the company, stepping right from unit 0 moves to unit 1, whose name the page then
		// shows.
		Game.Send(R, "SlotChangeClick", "UI Root/Root UI 08 UnitInfoUI/SlotRight");
		Assert.Equal(1, Buttons.CurrentSlotNum);
		Assert.Equal(Data.UnitInfo[1].UnitName, Game.Label("UI Root/Root UI 08 UnitInfoUI/DUnitNameLabel"));
		// From a detail page the BridgeButton goes straight to the warp list and closes that page.
		Game.Send(R, "UIButtonClick", Bottom + "BridgeButton");
		Assert.True(Game.Find("UI Root/Root UI 01 WarpListUI").activeSelf);
		Assert.False(Game.Find("UI Root/Root UI 08 UnitInfoUI").activeSelf);
		Game.NoErrors();
	}

	[Fact]
	public void RepairAndCurePayAndClearTheDamageButNotWithoutTheMoney()
	{
		Game.Open("04_Bridge");
		ShipInfomation ship = Data.ShipInfo[0];
		// The struct is copied out, changed and written back, since the list indexer returns a
		// copy.
		ship.EngineStatus = 10;
		Data.ShipInfo[0] = ship;
		UnitInfomation unit = Data.UnitInfo[1];
		unit.BleedStatus = 10;
		Data.UnitInfo[1] = unit;
		Game.Send(R, "UIButtonClick", Bottom + "FleetButton");
		Game.Send(R, "DetailButtonClick", "UI Root/Root UI 04 FleetInfoUI/Scroll View/Grid/0/DetailButton");
		// Some handlers are sent with no widget path.
		Game.Send(R, "ShipRepairButton");
		Assert.True(Game.Find("UI Root/Root UI 06 ShipRepairUI").activeSelf);
		// With the 0 gold of a new game the repair is refused and EngineStatus stays 10.
		Game.Send(R, "Repair", "UI Root/Root UI 06 ShipRepairUI/Slot_1/RepairButton");
		Assert.Equal(10, Data.ShipInfo[0].EngineStatus);
		Rich(5000, 500);
		Game.Send(R, "Repair", "UI Root/Root UI 06 ShipRepairUI/Slot_1/RepairButton");
		Assert.Equal(0, Data.ShipInfo[0].EngineStatus);
		Assert.True(Data.Gold < 5000);
		// The gold label uses the "n0" format, which groups digits by the current culture.
		Assert.Equal(Data.Gold.ToString("n0"), Game.Label(Top + "GoldIcon/DGoldLabel"));
		Game.Send(R, "RepairEnd");
		Assert.False(Game.Find("UI Root/Root UI 06 ShipRepairUI").activeSelf);

		Game.Send(R, "UIButtonClick", Bottom + "SoldierButton");
		Game.Send(R, "DetailButtonClick", "UI Root/Root UI 07 CompanyInfoUI/Scroll View/Grid/1/DetailButton");
		Game.Send(R, "UnitCureButton");
		int gold = Data.Gold;
		// Slot_3 of the cure page clears the bleeding set on unit 1 and costs gold.
		Game.Send(R, "Cure", "UI Root/Root UI 09 UnitCureUI/Slot_3/CureButton");
		Assert.Equal(0, Data.UnitInfo[1].BleedStatus);
		Assert.True(Data.Gold < gold);
		Game.Send(R, "CureEnd");
		Game.NoErrors();
	}

	[Fact]
	public void ResearchAndTrainingArePaidCountedDownByWarpsAndApplied()
	{
		Game.Open("04_Bridge");
		const string Upgrade = "UI Root/Root UI 06 ShipUpgradeUI/TraningBG/";
		const string Training = "UI Root/Root UI 09 UnitTraningUI/TraningBG/";
		Game.Send(R, "UIButtonClick", Bottom + "FleetButton");
		Game.Send(R, "DetailButtonClick", "UI Root/Root UI 04 FleetInfoUI/Scroll View/Grid/0/DetailButton");
		Game.Send(R, "ShipUpgradeButton");
		// The icon numbering is one-based against the zero-based list: 05_ResearchIcon is
		// ShipResearch[4].
		Game.Send(R, "UpgradeIconClick", Upgrade + "05_ResearchIcon");
		Game.Send(R, "ShipResearchConfirm", Upgrade + "ConfirmButton");
		Assert.Empty(Data.CurrentResearchingList);
		Rich(1000, 100);
		// With 1000 gold the same confirm now goes through: 1000 - 850 means this research costs
		// 150 gold.
		Game.Send(R, "ShipResearchConfirm", Upgrade + "ConfirmButton");
		Assert.Equal(850, Data.Gold);
		Assert.True(Data.ShipInfo[0].ShipResearch[4].ResearchCheck);
		// The confirm button's label changes to "진행 중" while the research runs.
		Assert.Equal("진행 중", Game.Label(Upgrade + "ConfirmButton/DLabel"));
		Game.Send(R, "UpgradeEnd");

		Game.Send(R, "UIButtonClick", Bottom + "SoldierButton");
		Game.Send(R, "DetailButtonClick", "UI Root/Root UI 07 CompanyInfoUI/Scroll View/Grid/0/DetailButton");
		Game.Send(R, "UnitTraningButton");
		Game.Send(R, "TraningIconClick", Training + "02_ResearchIcon");
		// The unit training costs 50 more (850 to 800) and gives a second entry in the researching
		// list.
		Game.Send(R, "UnitResearchConfirm", Training + "ConfirmButton");
		Assert.Equal(800, Data.Gold);
		Assert.Equal(2, Data.CurrentResearchingList.Count);
		// The first researching entry shows 2 warps left; the four warps below go past that for
		// both entries.
		Assert.Equal("2", Game.Label(Top + "Researching_01/DRemainWarpLabel"));
		Game.Send(R, "TraningEnd");
		Game.Send(R, "UIButtonClick", Bottom + "BridgeButton");

		// Max health is read before the warps so the +10 of the finished training can be checked
		// exactly.
		int health = Data.UnitInfo[0].UnitMaxHealth;
		for (int warp = 0; warp < 4; warp++) PassOneWarp();
		Game.NoErrors();
		Assert.Empty(Data.CurrentResearchingList);
		Assert.True(Data.UnitInfo[0].UnitSkillList[1].ResearchCompleteCheck);
		Assert.Equal(health + 10, Data.UnitInfo[0].UnitMaxHealth);
		Assert.True(Data.ShipInfo[0].ShipResearch[4].ResearchCompleteCheck);
		// The finished ship research switches on the research type of skill "12204".
		Assert.True(Data.ShipInfo[0].ShipSkill.First(skill => skill.SkillIndex == "12204").SkillResearchType);
		Assert.True(Game.Find("UI Root/Root UI 00 BridgeUI/ResearchCompleteBG").activeSelf);
		// The complete notice opens a list whose first icon is "1020105"; confirming it hides the
		// notice again.
		Game.Send(R, "ResearchCompleteUI");
		Assert.Equal("1020105", Game.Find("UI Root/Root UI 99 ResearchComplete/Frame/IconList_00/ResearchIcon").GetComponent<UISprite>().spriteName);
		Game.Send(R, "ResearchCompleteCinfirmCheck", "UI Root/Root UI 99 ResearchComplete/Frame");
		Assert.False(Game.Find("UI Root/Root UI 00 BridgeUI/ResearchCompleteBG").activeSelf);
		Game.NoErrors();
	}

	[Fact]
	public void SoldierAndShipItemsComeOffAndGoBackOnWithTheirStats()
	{
		Game.Open("04_Bridge");
		const string Items = "UI Root/Root UI 99 UnitItemUI/";
		Game.Send(R, "UIButtonClick", Bottom + "SoldierButton");
		Game.Send(R, "DetailButtonClick", "UI Root/Root UI 07 CompanyInfoUI/Scroll View/Grid/0/DetailButton");
		// An accessory that adds 20 health.
		Equip charm = new Equip("1000301");
		charm.Effect.Add(new WeaponEffect { EffectIndex = "102", EffectValue = 20 });
		Data.Inventory.Add(charm);
		// Max health is read before the charm goes on, so the +20 can be checked as an exact
		// difference.
		int health = Data.UnitInfo[0].UnitMaxHealth;
		// The accessory slot is UnitEquip[2]; taking off its item puts it in the inventory, which
		// then holds the charm and that item.
		Game.Send(R, "UnitInventorySetting", "UI Root/Root UI 08 UnitInfoUI/AccessorySlot");
		Assert.True(Game.Find(Items.TrimEnd('/')).activeSelf);
		Game.Send(R, "ItemRevertButtonClick");
		Assert.Null(Data.UnitInfo[0].UnitEquip[2].EquipIndex);
		Assert.Equal(2, Data.Inventory.Count);
		// Entry 0 is the charm, added to the inventory first, so it goes on and raises max health
		// by 20.
		Game.Send(R, "ItemSlotClick", Items + "Scroll View/0");
		Assert.Equal("1000301", Data.UnitInfo[0].UnitEquip[2].EquipIndex);
		Assert.Equal(health + 20, Data.UnitInfo[0].UnitMaxHealth);
		// Taking the charm off again brings max health back to the value read before.
		Game.Send(R, "ItemRevertButtonClick");
		Assert.Equal(health, Data.UnitInfo[0].UnitMaxHealth);
		// A list entry's own buttons: the rifle's description, then its deletion from the inventory.
		Game.Send(R, "ItemSlotClick", Items + "Scroll View/0");
		Game.Send(R, "ItemEnd", Items + "Backbutton");
		Game.Send(R, "UnitInventorySetting", "UI Root/Root UI 08 UnitInfoUI/MainWeaponSlot");
		Game.Send(R, "ItemRevertButtonClick");
		// The rifle is found by its index after being taken off, and its list position is used in
		// the widget paths.
		int rifle = Data.Inventory.FindIndex(item => item.EquipIndex == "1000202");
		Game.Send(R, "ItemInfoClick", Items + "Scroll View/" + rifle + "/InfoButton");
		Assert.Equal("R-20 Rifle", Game.Label("UI Root/Root UI 99 ItemInfoUI/DNameLabel"));
		Game.Send(R, "DeleteClick", Items + "Scroll View/" + rifle + "/DeleteButton");
		Game.Send(R, "DeleteConfirm", "UI Root/Root UI 99 ItemDeleteUI/Confirm");
		Assert.DoesNotContain(Data.Inventory, item => item.EquipIndex == "1000202");
		// The sub-weapon never comes off.
		Game.Send(R, "UnitInventorySetting", "UI Root/Root UI 08 UnitInfoUI/SubWeaponSlot");
		Game.Send(R, "ItemRevertButtonClick");
		// UnitEquip[0] keeps "1000101" after the revert click.
		Assert.Equal("1000101", Data.UnitInfo[0].UnitEquip[0].EquipIndex);
		Game.Send(R, "ItemEnd", Items + "Backbutton");
		Assert.False(Game.Find(Items.TrimEnd('/')).activeSelf);

		Game.Send(R, "UIButtonClick", Bottom + "FleetButton");
		Game.Send(R, "DetailButtonClick", "UI Root/Root UI 04 FleetInfoUI/Scroll View/Grid/0/DetailButton");
		// A ship item added to the ship inventory is put on at EquipSlot_01, which is
		// ShipEquip[0], and raises max hull.
		Data.ShipItemInventory.Add(new ShipItemStatus("3010101"));
		int hull = Data.ShipInfo[0].ShipMaxHealth;
		Game.Send(R, "ShipInventorySetting", "UI Root/Root UI 05 ShipInfoUI/EquipSlot_01");
		Game.Send(R, "ShipItemSlotClick", "UI Root/Root UI 99 ShipItemUI/Scroll View/0");
		Assert.Equal("3010101", Data.ShipInfo[0].ShipEquip[0].Index);
		Assert.True(Data.ShipInfo[0].ShipMaxHealth > hull);
		Game.Send(R, "ShipItemRevertButtonClick");
		Game.NoErrors();
		// Taking it off empties the slot, restores the hull value read before and returns the item
		// as the only entry.
		Assert.Null(Data.ShipInfo[0].ShipEquip[0].Index);
		Assert.Equal(hull, Data.ShipInfo[0].ShipMaxHealth);
		Assert.Single(Data.ShipItemInventory);
		// The description lists one effect per line, joined by "\n".
		Assert.Equal("Speed +5\nAcceleration +0.5", Buttons.ItemDescriptionConvert(new ShipItemStatus("3020101")));
		Game.NoErrors();
	}

	[Fact]
	public void AnItemIsDeletedASoldierDismissedAndAShipScrapped()
	{
		Game.Open("04_Bridge");
		Game.Send(R, "UIButtonClick", Bottom + "SoldierButton");
		// Unit 2's supply slot is UnitEquip[4]; cancelling the delete keeps its item, confirming
		// removes it.
		Game.Send(R, "DetailButtonClick", "UI Root/Root UI 07 CompanyInfoUI/Scroll View/Grid/2/DetailButton");
		Game.Send(R, "UnitInventorySetting", "UI Root/Root UI 08 UnitInfoUI/SupplySlot");
		Game.Send(R, "DeleteClick", "UI Root/Root UI 99 UnitItemUI/CurrentItemSlot/DeleteButton");
		Assert.True(Game.Find("UI Root/Root UI 99 ItemDeleteUI").activeSelf);
		Game.Send(R, "DeleteCancel");
		Assert.NotNull(Data.UnitInfo[2].UnitEquip[4].EquipIndex);
		Game.Send(R, "DeleteClick", "UI Root/Root UI 99 UnitItemUI/CurrentItemSlot/DeleteButton");
		Game.Send(R, "DeleteConfirm", "UI Root/Root UI 99 ItemDeleteUI/Confirm");
		Assert.Null(Data.UnitInfo[2].UnitEquip[4].EquipIndex);
		Game.Send(R, "ItemEnd", "UI Root/Root UI 99 UnitItemUI/Backbutton");

		// Dismissing a unit from the 0 gold of a new game gives 200 gold and 60 particles, and the
		// label follows.
		Game.Send(R, "UnitDeleteClick");
		Game.Send(R, "DeleteConfirm", "UI Root/Root UI 99 UnitDeleteUI/Confirm");
		Assert.Equal(2, Data.UnitInfo.Count);
		Assert.Equal(200, Data.Gold);
		Assert.Equal(60, Data.Particles);
		Assert.Equal("200", Game.Label(Top + "GoldIcon/DGoldLabel"));

		// A second ship is added only so there is one to scrap; scrapping pays another 200, so
		// gold goes from 200 to 400.
		Data.ShipInfo.Add(new ShipInfomation("10102"));
		Game.Send(R, "UIButtonClick", Bottom + "FleetButton");
		Game.Send(R, "DetailButtonClick", "UI Root/Root UI 04 FleetInfoUI/Scroll View/Grid/1/DetailButton");
		Game.Send(R, "ShipDeleteClick");
		Game.Send(R, "DeleteConfirm", "UI Root/Root UI 99 ShipDeleteUI/Confirm");
		Assert.Single(Data.ShipInfo);
		Assert.Equal(400, Data.Gold);
		Game.NoErrors();
	}

	[Fact]
	public void TheStationHiresHealsSellsAndBuysForTheMoney()
	{
		Game.Open("04_Bridge");
		ToTheStation();
		Assert.NotEmpty(Data.SpaceLoungeProduct);
		const string Lounge = "UI Root/Root UI 11 LoungeUI/";
		Game.Send(R, "LoungeSetting");
		// The first lounge product is picked and bought with no money, which shows the
		// ResourceEmpty popup.
		Game.Send(R, "SpaceStationLoungeSlotClick", Lounge + "Scroll View/0");
		Game.Send(R, "SpaceStationLoungeButtonClick");
		Assert.True(Game.Find("UI Root/Root UI 99 ResourceEmpty").activeSelf);
		// A product is either a ship or a unit, so the assert below checks that the sum of both
		// counts grows by one.
		int ships = Data.ShipInfo.Count, units = Data.UnitInfo.Count, offered = Data.SpaceLoungeProduct.Count;
		Rich(5000, 500);
		Game.Send(R, "SpaceStationLoungeButtonClick");
		Assert.Equal(ships + units + 1, Data.ShipInfo.Count + Data.UnitInfo.Count);
		Assert.True(Data.Gold < 5000);
		Assert.Equal(offered - 1, Data.SpaceLoungeProduct.Count);
		// The scene's lounge list must shrink with the saved product list.
		Assert.Equal(Data.SpaceLoungeProduct.Count, Bridge.CurrentLoungeProductList.Count);
		Game.Send(R, "BackButtonClick", Bottom + "Backbutton");

		const string Service = "UI Root/Root UI 12 ServiceCenterUI/";
		ShipInfomation ship = Data.ShipInfo[0];
		// The flagship starts at full hull, so 300 damage leaves it at max - 300; the repair must
		// lift it above that.
		ship.ShipCurrentHealth -= 300;
		Data.ShipInfo[0] = ship;
		Game.Send(R, "ServiceCenterSetting");
		Game.Send(R, "SpaceStationServiceSlotClick", Service + "Scroll View/S0");
		// Plus raises the repair share, so the price label is no longer "0".
		Game.Send(R, "ServicePercentClick", Service + "Plus");
		string price = Game.Label(Service + "GoldFrame/DisLabel");
		Assert.NotEqual("0", price);
		int gold = Data.Gold;
		Game.Send(R, "SpaceStationServiceButtonClick", Service + "Button");
		// The charged amount, formatted with "n0", equals the price label, and RecoveryGold
		// records the same amount.
		Assert.Equal(price, (gold - Data.Gold).ToString("n0"));
		Assert.True(Data.ShipInfo[0].ShipCurrentHealth > Data.ShipInfo[0].ShipMaxHealth - 300);
		Assert.True(Data.Gold < gold);
		Assert.Equal(gold - Data.Gold, Data.RecoveryGold);
		Game.Send(R, "BackButtonClick", Bottom + "Backbutton");

		const string Store = "UI Root/Root UI 13 StoreUI/";
		Game.Send(R, "StoreSetting");
		int products = Data.SpaceUnitItemProductList.Count, before = Data.Gold;
		Assert.True(products > 0);
		Game.Send(R, "SpaceStationStoreSlotClick", Store + "Scroll View/0");
		Game.Send(R, "SpaceStationStoreButtonClick", Store + "Button");
		// Buying the first store product makes it the only inventory entry and removes it from the
		// product list.
		Assert.Single(Data.Inventory);
		Assert.Equal(products - 1, Data.SpaceUnitItemProductList.Count);
		gold = Data.Gold;
		// In the sell tray the same item is sold back: gold rises, but stays below the balance
		// before buying.
		Game.Send(R, "TrayClick", Store + "UnitSellTray");
		Game.Send(R, "SpaceStationStoreSlotClick", Store + "Scroll View/0");
		Game.Send(R, "SpaceStationStoreButtonClick", Store + "Button");
		Assert.Empty(Data.Inventory);
		Assert.True(Data.Gold > gold);
		Assert.True(Data.Gold < before);
		Assert.Equal(Data.Gold.ToString("n0"), Game.Label(Top + "GoldIcon/DGoldLabel"));
		// Nothing picked: the button greys and nothing is bought.
		Game.Send(R, "TrayClick", Store + "UnitBuyTray");
		Game.Send(R, "SpaceStationStoreButtonClick", Store + "Button");
		Assert.Empty(Data.Inventory);
		Game.NoErrors();
	}

	[Fact]
	public void AWarpMovesOnTheMapAndCountsTheParsecs()
	{
		Game.Open("04_Bridge");
		int remain = Data.CurrentRemainParsec;
		// Selecting a map event shows the WarpButton with a distance label ending in " Parsec";
		// CancelEvent hides it again.
		Game.Send(R, "SelectEventUI", "UI Root/Root UI 01 WarpListUI/Scroll View/01_WarpEvent");
		Assert.True(Game.Find("UI Root/Root UI 01 WarpListUI/Scroll View/WarpButton").activeSelf);
		Assert.EndsWith(" Parsec", Game.Label("UI Root/Root UI 01 WarpListUI/Scroll View/WarpButton/DWarpDistanceLabel"));
		Game.Send(R, "CancelEvent");
		Assert.False(Game.Find("UI Root/Root UI 01 WarpListUI/Scroll View/WarpButton").activeSelf);
		PassOneWarp();
		// One warp lowers the remaining parsecs, updates the label and adds one record.
		Assert.True(Data.CurrentRemainParsec < remain);
		Assert.Equal(Data.CurrentRemainParsec.ToString(), Game.Label(Top + "DistanceNumberLabel"));
		Assert.Single(Data.RecordList);
		Assert.True(Game.Find("UI Root/Root UI 01 WarpListUI").activeSelf);
		Assert.False(Game.Find("UI Root/Root UI 03 EventDialogueUI").activeSelf);
		// After an event warp the station button is hidden.
		Assert.True(Game.Find(Bottom + "StationButton").activeSelf == false);
		Game.NoErrors();
	}

	[Fact]
	public void AnEventChoiceIsPaidAndItsRewardAndDamageApplied()
	{
		// Seed 3 makes the map offer the derelict event within the rounds of WarpToEvent.
		Random.InitState(3);
		Game.Open("04_Bridge");
		WarpToEvent("Warp_Derelict");
		// Boarding costs 5 particles: with none, nothing happens.
		Choose(1);
		// The index stays "5100103": with no particles the choice is refused.
		Assert.Equal("5100103", Bridge.CurrentEventScript.Index);
		// With a second cost of 50 gold on that choice, both are paid.
		Bridge.CurrentEventScript.SelectScriptNum[0].RequireResource.Add("10101");
		Bridge.CurrentEventScript.SelectScriptNum[0].RequireValue.Add(50);
		// 5 particles but no gold: the choice is still refused, so both costs are checked.
		Rich(0, 5);
		Game.Send(R, "EventDialogueClick", "UI Root/Root UI 03 EventDialogueUI/Select_01");
		Assert.Equal("5100103", Bridge.CurrentEventScript.Index);
		// With 50 gold and 5 particles both costs are paid, leaving 0 of each and moving on to
		// "5100104".
		Rich(50, 5);
		Game.Send(R, "EventDialogueClick", "UI Root/Root UI 03 EventDialogueUI/Select_01");
		Assert.Equal(0, Data.Gold);
		Assert.Equal(0, Data.Particles);
		Assert.Equal("0", Game.Label(Top + "ParticleIcon/DParticleLabel"));
		Assert.Equal("5100104", Bridge.CurrentEventScript.Index);
		Assert.Equal("Lancer", Game.Label("UI Root/Root UI 03 EventDialogueUI/Select_01/ItemSlot_01/Value"));
		// Take the derelict ship along: a new ship, and 10 % hull damage to every ship.
		Choose(1);
		Assert.True(Game.Find("UI Root/Root UI 99 SelectReward").activeSelf);
		// The reward confirm is clicked up to 4 times, stopping once its frame is hidden.
		for (int i = 0; i < 4 && Game.Find("UI Root/Root UI 99 SelectReward/Frame").activeSelf; i++)
			Game.Send(R, "RewardConfirmCheck", "UI Root/Root UI 99 SelectReward/Frame/Button");
		Assert.Equal(2, Data.ShipInfo.Count);
		Assert.Equal("10102", Data.ShipInfo[1].ShipIndex);
		// 10 % damage with integer division: a hull of 1200 ends at 1200 * 9 / 10 = 1080;
		// ShipDamage is cleared after it is applied.
		Assert.Equal(Data.ShipInfo[0].ShipMaxHealth * 9 / 10, Data.ShipInfo[0].ShipCurrentHealth);
		Assert.Equal(0, Data.ShipDamage);
		Game.NoErrors();
	}

	// A ship behind the flagship lost to an event's damage: the sortie slots after it move down with the fleet.
	[Fact]
	public void AShipLostToAnEventLeavesTheSortieSlotsOfTheOthers()
	{
		Game.Open("04_Bridge");
		// Three copies of the flagship, the middle one at 1 health, so 10 damage loses only ship
		// 1.
		Data.ShipInfo.Add(Data.ShipInfo[0]);
		Data.ShipInfo.Add(Data.ShipInfo[0]);
		ShipInfomation ship = Data.ShipInfo[1];
		ship.ShipCurrentHealth = 1;
		Data.ShipInfo[1] = ship;
		Data.FinalShip = new[] { 0, 1, 2 };
		Data.ShipDamage = 10;
		// No event opened the reward panel here, so the test activates it itself.
		Game.Find("UI Root/Root UI 99 SelectReward").SetActive(true);
		Game.Send(R, "RewardConfirmCheck", "UI Root/Root UI 99 SelectReward/Frame/Button");
		Assert.Equal(2, Data.ShipInfo.Count);
		// The lost ship's slot becomes -1 and the slot that held index 2 now holds 1, matching the
		// shortened list.
		Assert.Equal(new[] { 0, -1, 1 }, Data.FinalShip);
		Game.NoErrors();
	}

	[Fact]
	public void TheFleetLostEndsTheGameAndBackGoesToTheMenu()
	{
		Game.Open("04_Bridge");
		ShipInfomation ship = Data.ShipInfo[0];
		ship.ShipCurrentHealth = 10;
		Data.ShipInfo[0] = ship;
		// Saving first makes the save file exist, so the assert below proves the game over deletes
		// it.
		XmlSaveLoad.XmlScript.GameData_Save();
		// 50 damage on a hull of 10 loses the only ship, which ends the game.
		Data.ShipDamage = 50;
		Game.Find("UI Root/Root UI 99 SelectReward").SetActive(true);	// an event's damage, as its reward shows it
		Game.Send(R, "RewardConfirmCheck", "UI Root/Root UI 99 SelectReward/Frame/Button");
		Assert.True(Game.Find("UI Root/GameOver").activeSelf);
		Assert.False(System.IO.File.Exists(System.IO.Path.Combine(Game.DataPath, "GameSaveData.xml")));
		Assert.Empty(Data.ShipInfo);
		// From the game over BridgeBack leads to the main menu scene.
		Game.Send(R, "BridgeBack");
		Assert.True(Game.WaitScene("01_Main"));
		Game.NoErrors();
	}

	[Fact]
	public void ASortieOfChosenShipsLeavesThroughTheLoader()
	{
		// Seed 1 makes the map offer a distress event; the added second ship gives the choice list
		// two entries.
		Random.InitState(1);
		Game.Open("04_Bridge");
		Data.ShipInfo.Add(new ShipInfomation("10102"));
		WarpToEvent("Warp_Distress");
		Choose(1);
		const string Choice = "UI Root/Root UI 30 ShipChoiceUI/";
		Assert.True(Game.Find(Choice.TrimEnd('/')).activeSelf);
		// The chosen distress event sets the mission number and a reward of 100 gold.
		Assert.Equal("2010101101", Data.InShipMissionNumber);
		Assert.Equal(100, Data.RewardGold);
		// The flagship comes chosen; the last one chosen cannot be dropped.
		Assert.Equal(new[] { 0, -1, -1 }, Data.FinalShip);
		Game.Send(R, "FinalShipChoice", Choice + "Scroll View/Grid/0/SeleteButton");
		Assert.Equal(new[] { 0, -1, -1 }, Data.FinalShip);
		// Tapping ship 1 puts it in the first free slot: { 0, 1, -1 }, and that slot shows its
		// icon.
		Game.Send(R, "FinalShipChoice", Choice + "Scroll View/Grid/1/SeleteButton");
		Assert.Equal(new[] { 0, 1, -1 }, Data.FinalShip);
		Assert.Equal("10102", Game.Find(Choice + "FinalSlot_01/ShipIcon").GetComponent<UISprite>().spriteName);
		// With two chosen the flagship can now be dropped; its slot turns -1 and ship 1 stays in
		// slot 1, not moved to the front.
		Game.Send(R, "FinalShipChoice", Choice + "Scroll View/Grid/0/SeleteButton");
		Assert.Equal(new[] { -1, 1, -1 }, Data.FinalShip);
		Game.Send(R, "InShipLoad");
		Assert.True(Game.WaitScene("03_ClearLoadScene"));
		// The loader scene with this mission number leads on to "02_InShip".
		Assert.Equal("02_InShip", Loading_Manager.NextScene("03_ClearLoadScene", Data.InShipMissionNumber));
		Game.NoErrors();
	}

	[Fact]
	public void AnInfinityRunIsSetUpFromItsAccountAndStarts()
	{
		// Main menu, infinity tray, new game and difficulty confirm lead to the bridge scene.
		Game.Open("01_Main");
		Game.Send(R, "InfinityMode", "UI Root/Bottom/ModeTray/NormalTray/InfinityMode");
		Game.Send(R, "GameStart", "UI Root/Bottom/ModeTray/InfinityTray/InfinityNewGame");
		Game.Send(R, "DifficultSetting", "UI Root/ConfirmPanel/Frame/Confirm");
		Assert.True(Game.WaitScene("04_Bridge"));
		Game.Wait(0.2f);
		const string Research = "UI Root/Root UI 80 InfinityResearchUI/";
		const string Units = "UI Root/Root UI 80 InfinityUnitSelectUI/";
		const string Ships = "UI Root/Root UI 80 InfinityShipSelectUI/";
		Assert.True(Game.Find(Research.TrimEnd('/')).activeSelf);
		// The account and level of research slot 0 are read first: one research costs 10 account
		// points and raises the level by 1.
		int account = XmlSaveLoad.Status_Data.InfinityCost, level = XmlSaveLoad.Status_Data.InfinityResearchLevel[0];
		Game.Send(R, "InfinityResearchSlotClick", Research + "Scroll View/00_Slot");
		Game.Send(R, "InfinityResearchButtonClick", Research + "ResearchButton");
		Assert.Equal(account - 10, XmlSaveLoad.Status_Data.InfinityCost);
		Assert.Equal(level + 1, XmlSaveLoad.Status_Data.InfinityResearchLevel[0]);
		// The infinity run starts with 100 gold.
		Assert.Equal(100, Data.Gold);
		Game.Send(R, "InfinityResearchEnd");
		Assert.True(Game.Find(Units.TrimEnd('/')).activeSelf);
		// Two clicks on the same unit leave it chosen in slot 0.
		Game.Send(R, "InfinityUnitSelect", Units + "Scroll View/00_Slot/Button");
		Game.Send(R, "InfinityUnitSelect", Units + "Scroll View/00_Slot/Button");
		Assert.Equal(new[] { 0, -1, -1 }, Data.FinalUnit);
		// A soldier's page from the list, and back.
		Game.Send(R, "DetailButtonClick", Units + "Scroll View/00_Slot/UnitDetail");
		Assert.True(Game.Find("UI Root/Root UI 08 UnitInfoUI").activeSelf);
		Assert.False(Game.Find(Units + "Scroll View").activeSelf);
		Game.Send(R, "InfinityInfoBack", "UI Root/Root UI 08 UnitInfoUI/Backbutton");
		Assert.False(Game.Find("UI Root/Root UI 08 UnitInfoUI").activeSelf);
		Assert.True(Game.Find(Units + "Scroll View").activeSelf);
		Game.Send(R, "InfinityUnitSelectEnd", Units + "Button");
		Assert.True(Game.Find(Ships.TrimEnd('/')).activeSelf);
		// Back from ship selection returns to unit selection, whose end is sent again.
		Game.Send(R, "InfinityBackButton", Ships + "Backbutton");
		Assert.True(Game.Find(Units.TrimEnd('/')).activeSelf);
		Game.Send(R, "InfinityUnitSelectEnd", Units + "Button");
		Game.Send(R, "InfinityShipSelect", Ships + "Scroll View/00_Slot/Button");
		Game.Send(R, "InfinityShipSelect", Ships + "Scroll View/00_Slot/Button");
		Assert.Equal(new[] { 0, -1, -1 }, Data.FinalShip);
		Game.Send(R, "InfinityShipSelectEnd", Ships + "Button");
		// Once the ship selection ends the setup flag is cleared and only the one chosen ship and
		// unit are kept.
		Assert.False(XmlSaveLoad.InfiSettingCheck);
		Assert.Single(Data.ShipInfo);
		Assert.Single(Data.UnitInfo);
		Assert.True(Game.Find("UI Root/Root UI 01 WarpListUI").activeSelf);
		Assert.True(Game.Find("UI Root/Root UI 00 BridgeUI").activeSelf);
		Game.NoErrors();
	}

	// Soldiers and ships taken off between the chosen ones leave no slot that points past those kept.
	[Fact]
	public void AnInfinityFleetChosenWithAGapKeepsOnlyTheChosen()
	{
		Game.Open("01_Main");
		Game.Send(R, "InfinityMode", "UI Root/Bottom/ModeTray/NormalTray/InfinityMode");
		Game.Send(R, "GameStart", "UI Root/Bottom/ModeTray/InfinityTray/InfinityNewGame");
		Game.Send(R, "DifficultSetting", "UI Root/ConfirmPanel/Frame/Confirm");
		Assert.True(Game.WaitScene("04_Bridge"));
		Game.Wait(0.2f);
		Game.Send(R, "InfinityResearchEnd");
		// All three units are unlocked so each can be picked; clicking 00, 01, 02 and 01 again
		// frees slot 1 and leaves { 0, -1, 2 }.
		for (int i = 0; i < 3; i++) XmlSaveLoad.Status_Data.InfinityUnitUnLock[i] = true;
		foreach (string slot in new[] { "00", "01", "02", "01" })
			Game.Send(R, "InfinityUnitSelect", "UI Root/Root UI 80 InfinityUnitSelectUI/Scroll View/" + slot + "_Slot/Button");
		Assert.Equal(new[] { 0, -1, 2 }, Data.FinalUnit);
		Game.Send(R, "InfinityUnitSelectEnd", "UI Root/Root UI 80 InfinityUnitSelectUI/Button");
		// Clicking ship 00, 01 and 00 again leaves { -1, 1, -1 }.
		for (int i = 0; i < 2; i++) XmlSaveLoad.Status_Data.InfinityShipUnLock[i] = true;
		foreach (string slot in new[] { "00", "01", "00" })
			Game.Send(R, "InfinityShipSelect", "UI Root/Root UI 80 InfinityShipSelectUI/Scroll View/" + slot + "_Slot/Button");
		Assert.Equal(new[] { -1, 1, -1 }, Data.FinalShip);
		// Ending the selection keeps only the chosen, packed to the front and renumbered: ship 1
		// becomes { 0, -1, -1 }, units 0 and 2 become { 0, 1, -1 }, two units left.
		Game.Send(R, "InfinityShipSelectEnd", "UI Root/Root UI 80 InfinityShipSelectUI/Button");
		Assert.Equal(new[] { 0, -1, -1 }, Data.FinalShip);
		Assert.Equal(new[] { 0, 1, -1 }, Data.FinalUnit);
		Assert.Equal(2, Data.UnitInfo.Count);
		Game.NoErrors();
	}

	[Fact]
	public void OptionsOpenAndCloseAndTheBridgeLeavesForTheMenuOrQuits()
	{
		Game.Open("04_Bridge");
		// The Escape key opens the option panel after half a second; the Option handler closes it
		// and clears OptionCheck.
		Program.Command("key Escape");
		Game.Wait(0.5f);
		Assert.True(Game.Find("UI Root/Option").activeSelf);
		Game.Send(R, "Option");
		Assert.False(Game.Find("UI Root/Option").activeSelf);
		Assert.False(Buttons.OptionCheck);
		Game.Find("UI Root/EXITGamePanel").SetActive(true);	// the quit popup, as the scene shows it
		// Cancel hides the quit popup without a quit; Confirm sets QuitRequested.
		Game.Send(R, "GameExit", "UI Root/EXITGamePanel/Frame/Cancel");
		Assert.False(Game.Find("UI Root/EXITGamePanel").activeSelf);
		Assert.False(UnityHost.QuitRequested);
		Game.Find("UI Root/EXITGamePanel").SetActive(true);
		Game.Send(R, "GameExit", "UI Root/EXITGamePanel/Frame/Confirm");
		Assert.True(UnityHost.QuitRequested);
		// QuitRequested is read through the type, so it is cleared here before the bridge goes
		// back to the menu.
		UnityHost.QuitRequested = false;
		Game.Send(R, "BridgeBack");
		// Leaving the bridge shows the loading panel before the main menu loads.
		Assert.True(Game.Find("UI Root/LoadingPanel").activeSelf);
		Assert.True(Game.WaitScene("01_Main"));
		Game.NoErrors();
	}

	[Fact]
	public void TheBridgeTutorialWalksItsStepsAndEndsOnTheBridge()
	{
		Game.Open("04_Bridge Tutorial");
		const string Tutorial = "UI Root/Tutorial/";
		// The tutorial's first line starts with "함교에 오신 것을 환영합니다" after 3 seconds.
		Game.Wait(3f);
		Assert.StartsWith("함교에 오신 것을 환영합니다", Game.Label("UI Root/DialogueUI/DialogueLabel"));
		// The dialogue is clicked every half second until the tooltip frame shows, at most 60
		// times.
		for (int i = 0; i < 60 && !Game.Find(Tutorial + "ToolTipFrame").activeSelf; i++)
		{
			Game.Send("UI Root/Tutorial", "DialogueClick");
			Game.Wait(0.5f);
		}
		Assert.True(Game.Find(Tutorial + "00_BG").activeSelf);
		Assert.False(Game.Find("UI Root/DialogueUI").activeSelf);
		// The tooltip takes the clicks, but where a step switches it off: there the frame the step shows is clicked.
		string[] shown = { null, null, null, null, null, "Tutorial/02_BG/FocusFrame02", null, null, null, null, "Tutorial/05_BG", null, "Tutorial/06_BG",
			"BG", null, "Tutorial/07_BG/FocusFrame", null, null, null, null, null, "Root UI 01 WarpListUI/Scroll View/01_WarpEvent/09_BG", "Tutorial/11_BG" };
		// The shown array is indexed by step, with index 0 unused: null clicks the tooltip frame,
		// any other entry is appended to "UI Root/", e.g. step 5 clicks "UI
		// Root/Tutorial/02_BG/FocusFrame02"; after each click TutorialNum must equal the step.
		for (int step = 1; step <= 22; step++)
		{
			Game.Send("UI Root/Tutorial", "Click", shown[step] == null ? Tutorial + "ToolTipFrame" : "UI Root/" + shown[step]);
			Assert.Equal(step, Game.Find("UI Root/Tutorial").GetComponent<Bridge_Tutorial>().TutorialNum);
			// Step 12 breaks the engine.
			if (step == 12) Assert.Equal(0, Data.ShipInfo[0].EngineStatus);
		}
		// After step 22 the dialogue returns and is clicked until the bridge scene is loaded, at
		// most 60 times.
		Assert.True(Game.Find("UI Root/DialogueUI").activeSelf);
		for (int i = 0; i < 60 && Application.loadedLevelName != "04_Bridge"; i++)
		{
			Game.Send("UI Root/Tutorial", "DialogueClick");
			Game.Wait(0.5f);
		}
		Assert.Equal("04_Bridge", Application.loadedLevelName);
		Game.NoErrors();
	}
}
