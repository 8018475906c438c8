// The Bridge scenes ("04_Bridge" and "04_Bridge Tutorial"): one UI root holding Bridge_Manager and Bridge_ButtonManager,
// with the UI roots the two scripts look up as its children and the links their inspectors set.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterBridge()
	{
		UnityHost.RegisterScene("04_Bridge", Bridge);
		UnityHost.RegisterScene("04_Bridge Tutorial", BridgeTutorial);
	}

	static void Bridge()
	{
		BridgeRoot();
	}

	// The same Bridge, with Bridge_Tutorial on the child "Tutorial" and its dialogue frame "DialogueUI" beside it.
	static void BridgeTutorial()
	{
		GameObject ui = BridgeRoot();
		Bridge_Tutorial tutorial = Child(ui, "Tutorial").AddComponent<Bridge_Tutorial>();
		tutorial.DialogueFrame = Child(ui, "DialogueUI");
		Child(ui, "DialogueUI/DialogueLabel").AddComponent<TypewriterEffect>();
		Child(ui, "Tutorial/ToolTipFrame").AddComponent<BoxCollider>();
		Child(ui, "Tutorial/ToolTipFrame").SetActive(false);
		Child(ui, "Tutorial/ToolTipFrame/Unhappy").SetActive(false);
		Child(ui, "Tutorial/SceneChange").SetActive(false);
		for (int i = 0; i < 12; i++) Child(ui, "Tutorial/" + i.ToString("00") + "_BG").SetActive(false);
		foreach (string frame in new[] { "02_BG/FocusFrame01", "02_BG/FocusFrame02", "07_BG/FocusFrame" }) Child(ui, "Tutorial/" + frame).SetActive(false);
		Child(ui, "Root UI 01 WarpListUI/Scroll View/CurrentSpace/08_BG").SetActive(false);
		Child(ui, "Root UI 01 WarpListUI/Scroll View/01_WarpEvent/09_BG").SetActive(false);
	}

	static GameObject BridgeRoot()
	{
		SoldierModels();
		Root("light_01");
		Root("light_02");
		GameObject ui = Root("UI Root");
		Bridge_Manager bridge = ui.AddComponent<Bridge_Manager>();
		Bridge_ButtonManager buttons = ui.AddComponent<Bridge_ButtonManager>();
		bridge.ButtonMng = buttons;
		buttons.BridgeMng = bridge;
		bridge.ConvertString = new string[30];
		for (int i = 0; i < 30; i++) bridge.ConvertString[i] = "BRIDGE_CONVERT_TEXT_" + i.ToString("00");

		buttons.BridgeBasic_UI = Child(ui, "Root UI 00 BridgeUI");
		buttons.WarpBasic_UI = Child(ui, "Root UI 01 WarpListUI");
		buttons.WarpDialogue_UI = Panel(ui, "Root UI 02 WarpDialogueUI");
		buttons.Event_Dialogue_UI = Panel(ui, "Root UI 03 EventDialogueUI");
		buttons.FleetInformation_UI = Panel(ui, "Root UI 04 FleetInfoUI");
		buttons.ShipInfomation_UI = Panel(ui, "Root UI 05 ShipInfoUI");
		buttons.ShipRepair_UI = Panel(ui, "Root UI 06 ShipRepairUI");
		buttons.ShipUpgrade_UI = Panel(ui, "Root UI 06 ShipUpgradeUI");
		buttons.CompanyInformation_UI = Panel(ui, "Root UI 07 CompanyInfoUI");
		buttons.UnitInformation_UI = Panel(ui, "Root UI 08 UnitInfoUI");
		buttons.UnitCure_UI = Panel(ui, "Root UI 09 UnitCureUI");
		buttons.UnitTraning_UI = Panel(ui, "Root UI 09 UnitTraningUI");
		buttons.UnitItemSlot_UI = Panel(ui, "Root UI 99 UnitItemUI");
		buttons.ShipItemSlot_UI = Panel(ui, "Root UI 99 ShipItemUI");
		buttons.Station_UI = Panel(ui, "Root UI 10 StationUI");
		buttons.Lounge_UI = Panel(ui, "Root UI 11 LoungeUI");
		buttons.ServiceCenter_UI = Panel(ui, "Root UI 12 ServiceCenterUI");
		buttons.Store_UI = Panel(ui, "Root UI 13 StoreUI");
		buttons.Reward_UI = Panel(ui, "Root UI 99 SelectReward");
		buttons.ItemDelete_UI = Panel(ui, "Root UI 99 ItemDeleteUI");
		buttons.UnitDelete_UI = Panel(ui, "Root UI 99 UnitDeleteUI");
		buttons.ShipDelete_UI = Panel(ui, "Root UI 99 ShipDeleteUI");
		buttons.WarpStart_UI = Panel(ui, "Root UI 20 WarpStartUI");
		buttons.WarpEnd_UI = Panel(ui, "Root UI 21 WarpEndUI");
		buttons.ShipChoice_UI = Panel(ui, "Root UI 30 ShipChoiceUI");
		buttons.UnitChoice_UI = Panel(ui, "Root UI 31 UnitChoiceUI");
		buttons.Fade_UI = Child(ui, "Fade").AddComponent<TweenAlpha>();
		buttons.Chindy = Resources.Load<Texture>("New UI/Bridge/01_Dialogue_Chindy");
		buttons.Gray = Resources.Load<Texture>("New UI/Bridge/02_Dialogue_Grey");
		buttons.Unhappy = Resources.Load<Texture>("New UI/Bridge/03_Dialogue_Unhappy");
		buttons.Current_Button = Child(buttons.BridgeBasic_UI, "BottomLine/BridgeButton");
		buttons.Current_UI = buttons.WarpBasic_UI;
		buttons.Current_StationButton = null;
		buttons.CurrentSkillObj = null;
		buttons.StoreSlot = null;
		buttons.TraySprite = null;

		// The soldier page shows the model it finds under its own name (the engine stand-in's Find never gives null).
		for (int i = 1; i <= 12; i++)
		{
			GameObject model = SoldierModel("20001" + i.ToString("00"));
			model.transform.parent = buttons.UnitInformation_UI.transform;
			model.SetActive(false);
		}
		Child(ui, "UICamera").AddComponent<Camera>();
		Child(ui, "BGM").AddComponent<AudioSource>().clip = bridge.Main;
		Child(buttons.WarpStart_UI, "Sound").AddComponent<AudioSource>();
		Child(buttons.WarpEnd_UI, "Sound").AddComponent<AudioSource>();
		Child(buttons.Event_Dialogue_UI, "DialogueFrame").AddComponent<BoxCollider>();
		Child(buttons.Event_Dialogue_UI, "DialogueFrame/DialogueLabel").AddComponent<TypewriterEffect>();
		Child(buttons.WarpDialogue_UI, "DialogueObject/DialogueLabel").AddComponent<TypewriterEffect>();
		for (int i = 1; i <= 3; i++) Child(buttons.Event_Dialogue_UI, "Select_0" + i).SetActive(false);
		// Buttons whose colour the handlers read back (green = usable): their hover tweens rest until played.
		foreach (string button in new[] { "Root UI 80 InfinityUnitSelectUI/Button", "Root UI 80 InfinityShipSelectUI/Button",
			"Root UI 12 ServiceCenterUI/Button", "Root UI 12 ServiceCenterUI/PerfectButton" })
			Child(ui, button).AddComponent<TweenColor>().enabled = false;
		Option(ui);	// its Start hides it
		foreach (string popup in new[] { "LoadingPanel", "Root UI 99 ItemInfoUI", "Root UI 99 ResourceEmpty", "Root UI 99 ResearchComplete",
			"Root UI 99 RewardCost", "Root UI 99 DeadShip", "Root UI 80 InfinityResearchUI", "Root UI 80 InfinityUnitSelectUI",
			"Root UI 80 InfinityShipSelectUI" })
			Child(ui, popup).SetActive(false);
		Child(buttons.BridgeBasic_UI, "ResearchCompleteBG").SetActive(false);
		// Buttons a player clicks that no script looks up before the click (the handlers read their names).
		foreach (string button in new[] { "Root UI 00 BridgeUI/BottomLine/FleetButton", "Root UI 00 BridgeUI/BottomLine/SoldierButton",
			"Root UI 00 BridgeUI/BottomLine/StationButton", "Root UI 02 WarpDialogueUI/DialogueClick", "Root UI 06 ShipRepairUI/Slot_1/RepairButton",
			"Root UI 06 ShipRepairUI/Slot_2/RepairButton", "Root UI 06 ShipRepairUI/Slot_3/RepairButton", "Root UI 05 ShipInfoUI/SlotLeft",
			"Root UI 05 ShipInfoUI/SlotRight", "Root UI 08 UnitInfoUI/SlotLeft", "Root UI 08 UnitInfoUI/SlotRight", "Root UI 12 ServiceCenterUI/Plus",
			"Root UI 12 ServiceCenterUI/Minus", "Root UI 13 StoreUI/UnitBuyTray", "Root UI 13 StoreUI/ShipBuyTray", "Root UI 13 StoreUI/UnitSellTray",
			"Root UI 13 StoreUI/ShipSellTray", "Root UI 99 ItemDeleteUI/Confirm", "Root UI 99 ItemDeleteUI/Cancel", "Root UI 99 UnitDeleteUI/Confirm",
			"Root UI 99 UnitDeleteUI/Cancel", "Root UI 99 ShipDeleteUI/Confirm", "Root UI 99 ShipDeleteUI/Cancel", "Root UI 99 SelectReward/Frame/Button",
			"Root UI 99 UnitItemUI/Backbutton", "Root UI 99 UnitItemUI/CurrentItemSlot/DeleteButton", "Root UI 99 UnitItemUI/CurrentItemSlot/InfoButton",
			"Root UI 99 ShipItemUI/Backbutton", "Root UI 99 ShipItemUI/CurrentItemSlot/DeleteButton", "Root UI 80 InfinityShipSelectUI/Backbutton" })
			Child(ui, button);
		QuitPopup(ui);
		for (int i = 0; i < 12; i++) Child(ui, "Root UI 80 InfinityUnitSelectUI/Scroll View/" + i.ToString("00") + "_Slot/UnitDetail");
		// The fleet list holds its ship slots ("00_ShipSlot" ..., where FleetInfomationSetting looks for a slot's ship).
		for (int i = 0; i < 12; i++) Child(buttons.FleetInformation_UI, "Scroll View/Grid/" + i.ToString("00") + "_ShipSlot/DetailButton");
		return ui;
	}

	// The soldiers' Bridge models (Prefab/Bridge/Bridge Model/<UnitIndex>): the rig, child 0, carries ModelWeapon holding
	// the pistol on the spine bone; ships and event models are blank placeholders.
	static bool soldierModels;
	static void SoldierModels()
	{
		if (soldierModels) return;
		soldierModels = true;
		// The company's, the sortie choice's and the inventory's list slots, with the buttons a player clicks on each.
		foreach (string[] slot in new[] { new[] { "UnitSlot", "DetailButton" }, new[] { "SelectShipSlot", "SeleteButton" }, new[] { "SelectUnitSlot", "SelectButton" },
			new[] { "ItemSlot", "DeleteButton", "InfoButton" } })
		{
			GameObject template = new GameObject(slot[0]);
			for (int i = 1; i < slot.Length; i++) Child(template, slot[i]);
			UnityHost.RegisterResource("Prefab/Bridge/UIModel/" + slot[0], UnityHost.MakePrefab(template));
		}
		for (int i = 1; i <= 12; i++)
			UnityHost.RegisterResource("Prefab/Bridge/Bridge Model/20001" + i.ToString("00"), UnityHost.MakePrefab(SoldierModel("20001" + i.ToString("00"))));
	}

	static GameObject SoldierModel(string index)
	{
		GameObject model = new GameObject(index);
		GameObject rig = Child(model, "Rig");
		rig.AddComponent<Animator>();
		ModelWeapon weapon = rig.AddComponent<ModelWeapon>();
		string spine = "Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/";
		weapon.WeaponObject = Child(rig, spine + "1000101");
		weapon.WeaponLeft = Child(rig, spine + "1000101/Left").transform;
		weapon.WeaponRight = Child(rig, spine + "1000101/Right").transform;
		weapon.WeaponPosition = Child(rig, spine + "1000101_DPosition").transform;
		Child(rig, spine + "Bip002 Neck/Bip002 Head");
		return model;
	}

	// An inspector UI root that the scene holds hidden until a button opens it.
	static GameObject Panel(GameObject ui, string name)
	{
		GameObject panel = Child(ui, name);
		panel.SetActive(false);
		return panel;
	}
}
