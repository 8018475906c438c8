/*
 * Plays the battle scene end to end. Open starts each case: it opens the main menu scene, resets
 * the save data, writes the sortie and mission number into Game_Data, seeds Random and loads the
 * battle scene. ToBattle then clicks through the dialogue until the fleets exist. After that,
 * Calm, Skill, UseSkill, Near and Drag act through messages and input sent to the level manager's
 * object, with enemy targets named by their paths under the first wave's parent. Results are read
 * back from the level manager's lists, the ships' status objects, InShip_ComboMissionData's
 * EndType and the save data. Level, Ally and Enemy look the scene up again on every read, so after
 * a second Open in the same test they follow the new scene.
 */
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

public class InShipTests
{
	/// <summary>
	/// Path of the object that carries both the level manager and the battle camera; every battle
	/// message and every screen projection goes through it.
	/// </summary>
	const string LM = "Load DB/Main Camera";
	/// <summary>
	/// Ends with a slash so that button names append directly; Skill trims the slash to find the
	/// panel itself.
	/// </summary>
	const string Info = "Load DB/UI Root/Basic/SelectShipInfo/";
	/// <summary>
	/// Parent of the first enemy wave; AllyUnitReleaseSelectClick takes targets as a path under it,
	/// so only first-wave ships can be aimed at this way (the second wave sits under
	/// 1EnemyWaveCenter).
	/// </summary>
	const string Enemies = "Load DB/InShipParentOBJ/0EnemyWaveCenter/";

	/// <summary>
	/// Found anew on each read, so it refers to the current scene's manager even after a reload.
	/// </summary>
	static InShip_LevelManager Level { get { return Game.Find(LM).GetComponent<InShip_LevelManager>(); } }
	/// <summary>
	/// The first entry of allyListData; it throws an index error if read before ToBattle has filled
	/// the list.
	/// </summary>
	static InShip_Status Ally { get { return Level.allyListData[0].shipStatus; } }
	/// <summary>
	/// Read from the stage data of wave 0 rather than from enemyListData, so i follows the stage's
	/// ship order.
	/// </summary>
	static InShip_Status Enemy(int i) { return Level.stageLevel.enemyLevel[0].shipDatas[i].shipStatus; }

	// A new game whose first ship is in the sortie (or the SORTIE slots) for MISSION, as the Bridge's sortie leaves the
	// save; then the battle.
	static void Open(string mission = "2010101101", params int[] sortie)
	{
		// Order matters: menu scene, reset, then the fields the battle scene reads, then the load;
		// fields written before the reset would be left to whatever the reset sets.
		Game.Open("01_Main");
		XmlSaveLoad.XmlScript.DataReset();
		// With no SORTIE the first slot holds ship 0 and the others -1; passing -1, 0, -1 puts
		// ship 0 in the second slot.
		XmlSaveLoad.Game_Data.FinalShip = sortie.Length > 0 ? sortie : new int[] { 0, -1, -1 };
		XmlSaveLoad.Game_Data.InShipMissionNumber = mission;
		// Seeded before the load so that the scene's random rolls repeat from run to run.
		Random.InitState(7);
		UnityHost.LoadScene("02_InShip");
	}

	// Clicks through the pre-battle dialogue and waits for the fleets to warp in.
	static void ToBattle()
	{
		// Up to 20 one-second rounds, clicking the dialogue each round, then up to 50 × 0.1 s for
		// one ally and at least two enemy entries; neither loop throws on timeout, so a stalled
		// scene shows up in the caller's asserts.
		for (int i = 0; i < 20 && Level.updateSequence != 1; i++) { Game.Wait(1); Game.Send(LM, "DialogueClick"); }
		for (int i = 0; i < 50 && (Level.allyListData.Count == 0 || Level.enemyListData.Count < 2); i++) Game.Wait(0.1f);
		Game.Wait(0.5f);
	}

	// The enemies hold still and keep their skills, so that what a test does is what happens.
	static void Calm()
	{
		// Only ships already in enemyListData are changed; ships spawned later keep their own
		// settings.
		foreach (var e in Level.enemyListData)
		{
			e.shipStatus.IsAutoMove = false;
			e.shipStatus.IsAutoSkill = false;
			e.shipStatus.SMC.mainTargetInfo.TargetChange(Vector3.zero);
		}
	}

	// A button of the selected ship's panel; the panel shows when a click is released, so one is made first.
	static void Skill(string button)
	{
		// When the info panel is inactive, a Mouse0 key press and a 0.1 s wait come first, so the
		// button message reaches a shown panel.
		if (!Game.Find(Info.TrimEnd('/')).activeInHierarchy) { Program.Command("key Mouse0"); Game.Wait(0.1f); }
		// The same message toggles: pressed on a running skill it switches the skill off.
		Game.Send(LM, "SkillButtonStatus", Info + button);
	}

	// The enemy I put within reach in front of the ally ship.
	static InShip_Status Near(int i, float distance = 200)
	{
		// Places enemy i DISTANCE ahead of the ally and i × 60 to its right, so several enemies do
		// not overlap; for example i = 1 and distance 200 give 200 ahead and 60 to the side.
		InShip_Status enemy = Enemy(i);
		enemy.transform.position = Ally.transform.position + Ally.transform.forward * distance + Ally.transform.right * (i * 60);
		// Velocity is zeroed so the enemy stays on the spot it was moved to.
		enemy.GetComponent<Rigidbody>().velocity = Vector3.zero;
		return enemy;
	}

	/// <summary>
	/// Reads the table file from disk on each call and returns CHILD of the first ELEMENT whose
	/// Index equals INDEX, or null; float.Parse then throws on that null, and an element without an
	/// Index child throws on lookup.
	/// </summary>
	static string Xml(string file, string element, string index, string child)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(UnityHost.ResourcesPath, "XML/Ship/" + file + ".xml"));
		foreach (XmlNode node in doc.GetElementsByTagName(element))
			if (node["Index"].InnerText == index) return node[child].InnerText;
		return null;
	}

	[Fact]
	public void EnteringABattleLoadsTheTablesSpawnsBothFleetsAndPlaysTheDialogue()
	{
		Open();
		// Checked before ToBattle, so the dialogue is still up; two seconds is the time allowed
		// for the tables to load.
		Game.Wait(2);
		InShip_LoadDB db = Game.Find("Load DB").GetComponent<InShip_LoadDB>();
		Assert.True(db.XMLLoadEnd);
		Assert.NotEmpty(db._SkillDB.user_Skills);
		Assert.NotEmpty(db._WeaponDB.UserWeaponDataList);
		Assert.NotEmpty(db._ShipDB.EnemyShipDataList);
		Assert.Equal("2010101101", Level.LevelMissionDB.MissionDB.MissionIndex);
		Assert.True(Game.Find("Load DB/UI Root/Dialogue").activeSelf);
		Assert.NotEqual("", Game.Label("Load DB/UI Root/Dialogue/DialogueLabel"));
		ToBattle();
		Assert.Equal(1, Level.updateSequence);
		Assert.False(Game.Find("Load DB/UI Root/Dialogue").activeSelf);
		// The sortie's ship with the values of its table rows, and the distress call's wave: one Hauler (its own pool).
		Assert.Equal("10101", Ally.shipCode);
		// Expected values come from the table file rather than fixed numbers, so edits to the rows
		// change both sides.
		Assert.Equal(float.Parse(Xml("Inship_User_Vessel_Status", "UserVesselStatus", "10101", "HP")), Ally.SC.maxHull);
		Assert.Equal(float.Parse(Xml("Inship_User_Vessel_Status", "UserVesselStatus", "10101", "Power")), Ally.SC.maxPower);
		// Slot order matters: index 0 is the cannon that ShipSkill01 fires in the other tests, and
		// UseSkill(n) takes index n - 1.
		Assert.Equal(new[] { 10101, 10102, 12204, 11205, 12205, 14204 }, Ally._InShip_Skill._SetSkill.Select(s => s.indexCode));
		Assert.Equal(new[] { "20102" }, Level.stageLevel.enemyLevel[0].shipDatas.Select(d => d.shipStatus.shipCode));
		Assert.Equal(float.Parse(Xml("Inship_Enemy_Vessel_Status", "EnemyVesselStatus", "20102", "HP")), Enemy(0).SC.maxHull);
		Assert.Equal("10101", Game.Find("Load DB/UI Root/Basic/SelectShipInfo/ShipSkill01/ShipSkillIcon").GetComponent<UISprite>().spriteName);
		Game.NoErrors();
	}

	[Fact]
	public void TheTrayPicksAShipAndATouchOnTheFieldSendsItThereButNotToAPointTooClose()
	{
		Open();
		ToBattle();
		Calm();
		InShip_Status ship = Ally;
		// Taken before any order; while its parent is still the ship's transform, no move order
		// has taken effect.
		Transform moveTarget = ship.SMC.mainTargetInfo.objInfo;
		Camera cam = Game.Find(LM).GetComponent<Camera>();
		// Too close to the ship: the order is dropped.
		Game.Send(LM, "AllyUnitButtonClick", "Load DB/UI Root/Basic/Tray/Unit01");
		// A point only 10 units beside the ship, projected to the screen for the click.
		UnityHost.MoveMouse(cam.WorldToScreenPoint(ship.transform.position + new Vector3(10, 0, 0)));
		UnityHost.PressKey(KeyCode.Mouse0);
		Game.Wait(0.2f);
		Assert.Same(ship.transform, moveTarget.parent);
		// Far away: the move target goes there and the ship follows.
		Vector3 point = ship.transform.position + new Vector3(200, 0, 100);
		// Put on y = 0 so the point lies on the battle plane the click is cast onto.
		point.y = 0;
		Game.Send(LM, "AllyUnitButtonClick", "Load DB/UI Root/Basic/Tray/Unit01");
		UnityHost.MoveMouse(cam.WorldToScreenPoint(point));
		UnityHost.PressKey(KeyCode.Mouse0);
		Game.Wait(0.2f);
		// The move target must land within 30 units of the point, and the ship must be at least 20
		// units closer after 8 s.
		Assert.True((moveTarget.position - point).magnitude < 30f);
		float before = (ship.transform.position - point).magnitude;
		Game.Wait(8);
		Assert.True((ship.transform.position - point).magnitude < before - 20);
		// Released on an enemy: the enemy is the target.
		InShip_Status enemy = Enemy(0);
		Game.Send(LM, "AllyUnitButtonClick", "Load DB/UI Root/Basic/Tray/Unit01");
		// Read immediately after the release, with no wait.
		Game.Send(LM, "AllyUnitReleaseSelectClick", Enemies + enemy.name);
		Assert.Same(enemy.transform, Level.selectTarget);
		Game.NoErrors();
	}

	[Fact]
	public void AWeaponSkillFiresAtItsTargetButNotAtAnAllyWithoutEnergyOrWhileCoolingDown()
	{
		Open();
		ToBattle();
		Calm();
		InShip_Status raider = Near(0);
		// In these asserts toggleCondition stays true whenever a press is refused and turns false
		// once the skill runs.
		SkillFunction cannon = Ally._InShip_Skill._SetSkill[0];
		// Not enough energy: nothing starts.
		float power = Ally.SC.varPower;
		// Set to 5 so the cost cannot be met; the saved value is put back before the next attempt.
		Ally.SC.varPower = 5;
		Skill("ShipSkill01");
		Game.Send(LM, "AllyUnitReleaseSelectClick", Enemies + raider.name);
		Assert.True(cannon.toggleCondition);
		// A friendly ship is the wrong target for a weapon.
		Ally.SC.varPower = power;
		Skill("ShipSkill01");
		Game.Send(LM, "AllyUnitReleaseSelectClick", "Load DB/InShipParentOBJ/AllyWaveCenter/" + Ally.name);
		Assert.True(cannon.toggleCondition);
		// The enemy: the skill takes its energy and the cannon's shells lower the target's hull.
		Skill("ShipSkill01");
		Game.Send(LM, "AllyUnitReleaseSelectClick", Enemies + raider.name);
		Assert.False(cannon.toggleCondition);
		Assert.Equal(raider, cannon.SkillTarget);
		// Allows one unit above power - usePower; for example power 100 and usePower 30 pass at 71
		// or less.
		Assert.True(Ally.SC.varPower <= power - cannon.usePower + 1);
		float hull = raider.SC.varHull;
		Game.Wait(6);
		Assert.True(raider.SC.varHull < hull);
		// Switched off, it cools down: pressed again at once it does not start.
		Skill("ShipSkill01");
		Assert.True(cannon.toggleCondition);
		Assert.False(cannon.reuseCheck);
		Skill("ShipSkill01");
		Game.Send(LM, "AllyUnitReleaseSelectClick", Enemies + raider.name);
		Assert.True(cannon.toggleCondition);
		Game.NoErrors();
	}

	static bool WaitFor(System.Func<bool> condition, float seconds)
	{
		// Polls every 0.5 s, and a final check follows the loop, so a condition that turns true
		// during the last wait still counts; 10 seconds gives at most 20 waits, and 0 gives only
		// the check.
		for (float t = 0; t < seconds && !condition(); t += 0.5f) Game.Wait(0.5f);
		return condition();
	}

	// Skill button N (1-6), then the enemy as the target (a charge skill first charges for its aim time).
	static SkillFunction UseSkill(int n, InShip_Status target)
	{
		// N runs from 1 to 6; any other value throws on the index.
		SkillFunction skill = Ally._InShip_Skill._SetSkill[n - 1];
		// Filled to the maximum so that energy never blocks the use.
		Ally.SC.varPower = Ally.SC.maxPower;
		Skill("ShipSkill0" + n);
		// Only a charge skill waits out its channel time before the release; the others are
		// released at once.
		if (skill.chargeType) Game.Wait(skill.channalTimeInterval);
		Game.Send(LM, "AllyUnitReleaseSelectClick", Enemies + target.name);
		return skill;
	}

	[Fact]
	public void MissilesDronesMinesWarpAndStrikeTakeEnergyCoolDownAndHitTheirTarget()
	{
		Open();
		ToBattle();
		Calm();
		InShip_Status raider = Near(0);
		float hull = raider.SC.varHull;
		SkillFunction missile = UseSkill(2, raider);
		Assert.False(missile.toggleCondition);
		Assert.True(Ally.SC.varPower < Ally.SC.maxPower);
		Assert.True(WaitFor(() => raider.SC.varHull < hull, 10));
		// Presses the missile button again, which switches the missile off before the drones are
		// used.
		Skill("ShipSkill02");
		hull = raider.SC.varHull;
		SkillFunction drones = UseSkill(3, raider);
		InShip_Drone squadron = drones.skillOBJ[0].GetComponent<InShip_Drone>();
		Assert.True(WaitFor(() => raider.SC.varHull < hull, 15));
		// Passes if the squadron has drones in either pool.
		Assert.NotEmpty(squadron.Stock_Pool.Concat(squadron.Use_Pool));
		SkillFunction mines = UseSkill(4, raider);
		Assert.Contains(mines.skillOBJ[0].GetComponent<InShip_MineOBJ>().instMineOBJ, m => m.activeSelf);
		// A charge skill aimed before its charge is done is cancelled; charged, the warp takes the ship to its target.
		SkillFunction warp = Ally._InShip_Skill._SetSkill[4];
		// Released at once, before its charge is done, which leaves reuseCheck false; the wait
		// then covers its cool time plus one second.
		Skill("ShipSkill05");
		Game.Send(LM, "AllyUnitReleaseSelectClick", Enemies + raider.name);
		Assert.False(warp.reuseCheck);
		Game.Wait(warp.coolTimeInterval + 1);
		// Moves the raider back in front of the ally, since the ship may have moved, and measures
		// the gap the warp must close by 100 within 3 s.
		Near(0);
		float distance = (raider.transform.position - Ally.transform.position).magnitude;
		UseSkill(5, raider);
		Assert.True(WaitFor(() => (raider.transform.position - Ally.transform.position).magnitude < distance - 100, 3));
		Near(0, 100);
		hull = raider.SC.varHull;
		UseSkill(6, raider);
		Game.Wait(3);
		Assert.True(raider.SC.varHull < hull);
		Game.NoErrors();
	}

	[Fact]
	public void TheAutoButtonsHandTheSelectedShipToItsAIAndTheEnemiesActOnTheirOwn()
	{
		Open();
		ToBattle();
		Assert.False(Ally.IsAutoMove);
		Skill("AutoMoveButton");
		Skill("AutoSkillButton");
		Assert.True(Ally.IsAutoMove);
		Assert.True(Ally.IsAutoSkill);
		Vector3 start = Enemy(0).transform.position;
		float hull = Ally.SC.varHull;
		Game.Wait(15);
		Assert.True((Enemy(0).transform.position - start).magnitude > 10);
		// Either side taking damage is enough, since the auto AI and the enemies may trade in
		// either order.
		Assert.True(Ally.SC.varHull < hull || Enemy(0).SC.varHull < Enemy(0).SC.maxHull);
		Skill("AutoMoveButton");
		Assert.False(Ally.IsAutoMove);
		Game.NoErrors();
	}

	[Fact]
	public void SlowMotionCameraModesOptionAndQuitPopups()
	{
		Open();
		ToBattle();
		InShip_SlowMotion slow = Game.Find("Load DB/UI Root/Basic/SlowMotion").GetComponent<InShip_SlowMotion>();
		Game.Send("Load DB/UI Root/Basic/SlowMotion", "SlowMotion");
		// nowTimeScale is checked at once, while Time.timeScale is only checked after a second of
		// easing.
		Assert.Equal(slow.slowScale, slow.nowTimeScale);
		Game.Wait(1);
		Assert.True(Time.timeScale < 1f);
		Game.Send("Load DB/UI Root/Basic/SlowMotion", "SlowMotion");
		Game.Wait(1);
		Assert.True(Time.timeScale > 0.95f);
		Game.Send(LM, "CameraRotationModeControl");
		Assert.True(Level.IsCamRotationMode);
		// The CamMode object is hidden in rotation mode and shows again once both modes are
		// toggled off.
		Assert.False(Game.Find("Load DB/UI Root/CamMode").activeSelf);
		Game.Send(LM, "CameraRotationModeControl");
		Game.Send(LM, "CameraSlideModeControl");
		Assert.True(Level.IsCamSlideMode);
		Game.Send(LM, "CameraSlideModeControl");
		Assert.True(Game.Find("Load DB/UI Root/CamMode").activeSelf);
		// The option menu (also the Escape key) and the quit popup pause the battle.
		Program.Command("key escape");
		Game.Wait(0.5f);
		Assert.True(Game.Find("Load DB/UI Root/Option").activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Program.Command("key escape");
		Game.Send(LM, "QuitButtonStatus");
		Game.Wait(0.5f);
		Assert.True(Game.Find("Load DB/UI Root/Quit").activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// QuitCancel gets the Cancel button's path as the clicked object, and time must be back
		// above 0.95 half a second later.
		Game.Send("Load DB/UI Root/Quit/Frame/Buttons", "QuitCancel", "Load DB/UI Root/Quit/Frame/Buttons/Cancel");
		Game.Wait(0.5f);
		Assert.True(Time.timeScale > 0.95f);
		Game.NoErrors();
	}

	[Fact]
	public void TheSecondWaveWarpsInWhenTheFirstIsDestroyedAndTheMissionIsWonAfterIt()
	{
		Open("2010101102");
		XmlSaveLoad.Game_Data.PlayDistance = 100;	// the first level's stronghold: its enemies are made stronger by the distance
		ToBattle();
		// Two enemy levels: the second must warp in (EnemyWave == 2) and have a live ship before
		// the win is awaited.
		Assert.Equal(2, Level.stageLevel.enemyLevel.Count);
		Assert.Equal("함대 교전", Game.Label("Load DB/UI Root/Basic/Mission/Title"));
		// The starting ship on auto-move and auto-skill destroys the first wave, meets the second and wins.
		Skill("AutoMoveButton");
		Skill("AutoSkillButton");
		Assert.True(WaitFor(() => Level.EnemyWave == 2, 120));
		Assert.True(WaitFor(() => Level.enemyListData.Any(e => e.shipStatus.SC.varHull > 0), 10));
		// EndType is 0 while the mission is undecided; the win cases wait for 1 and the loss cases
		// for 2.
		Assert.Equal(0, InShip_ComboMissionData.CMD.LoadData.EndType);
		// At least one child of the second wave's parent must be active.
		Assert.True(Game.Find("Load DB/InShipParentOBJ/1EnemyWaveCenter").transform.Cast<Transform>().Any(t => t.gameObject.activeSelf));
		Assert.True(WaitFor(() => InShip_ComboMissionData.CMD.LoadData.EndType == 1, 150));
		Game.NoErrors();
	}

	[Fact]
	public void HoldingTheSupplyZoneCountsTowardTheMissionButNotFromOutsideItsRange()
	{
		Open("2010101103");
		ToBattle();
		Calm();
		InShip_Status zone = Level.missionListData[0].shipStatus;
		Assert.Equal("010110101", zone.name);
		Assert.Equal("보급 구역 사수", Game.Label("Load DB/UI Root/Basic/Mission/Title"));
		Assert.NotEqual("", Game.Label("Load DB/UI Root/Basic/Mission/WinCondition"));
		// Out of the zone's range: nothing is counted.
		Ally.transform.position = zone.transform.position + new Vector3(400, 0, 0);
		Ally.GetComponent<Rigidbody>().velocity = Vector3.zero;
		int count = Level.LevelMissionDB.MissionDB.SuccessObjectValueCount;
		Game.Wait(3);
		Assert.Equal(count, Level.LevelMissionDB.MissionDB.SuccessObjectValueCount);
		// Within it, the ship draws on it until the mission's count is reached: a win.
		Ally.transform.position = zone.transform.position + new Vector3(100, 0, 0);
		Ally.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Assert.True(WaitFor(() => InShip_ComboMissionData.CMD.LoadData.EndType == 1, 20));
		Assert.True(Level.LevelMissionDB.MissionDB.SuccessObjectValueCount >= Level.LevelMissionDB.MissionDB.SuccessValue);
		Assert.True(zone.SC.varPower < zone.SC.maxPower);
		Game.NoErrors();
	}

	[Fact]
	public void TheTransportFliesFromItsStartToTheExitAndWarpsOutForAWinButItsLossFailsTheEscort()
	{
		Open("2010101104");
		ToBattle();
		Calm();
		InShip_Status transport = Level.allyNpcListData[0].shipStatus;
		Assert.Equal("수송선 호위", Game.Label("Load DB/UI Root/Basic/Mission/Title"));
		Assert.True(Vector3.Distance(transport.transform.position, Game.Find("Load DB/InShipParentOBJ/MissionEnvironment/10201").transform.position) < 200);
		// A -100000 hull change, used throughout these tests as a kill; EndType must turn to 2
		// within 5 s.
		transport.ChangedHull(-100000);
		Assert.True(WaitFor(() => InShip_ComboMissionData.CMD.LoadData.EndType == 2, 5));

		// Reloaded for the second case; the transport is read again, since the old reference
		// belongs to the replaced scene.
		Open("2010101104");
		ToBattle();
		Calm();
		transport = Level.allyNpcListData[0].shipStatus;
		// Up to 60 s for the transport to reach the exit; then it must be near object 10202 and
		// gone from allyNpcListData.
		Assert.True(WaitFor(() => Level.missionEndListData.Count == 1, 60));
		Assert.True(Vector3.Distance(transport.transform.position, Game.Find("Load DB/InShipParentOBJ/MissionEnvironment/10202").transform.position) < 200);
		Assert.Empty(Level.allyNpcListData);
		Assert.True(WaitFor(() => InShip_ComboMissionData.CMD.LoadData.EndType == 1, 5));
		Game.NoErrors();
	}

	[Fact]
	public void TheBlockadeRunnerEscapingFailsTheMissionAndDestroyingItWins()
	{
		Open("2010101105");
		ToBattle();
		Calm();
		InShip_Status runner = Level.enemyNpcListData[0].shipStatus;
		// Auto-move is switched on after Calm so the runner heads for its exit.
		runner.IsAutoMove = true;
		Assert.True(Vector3.Distance(runner.transform.position, Game.Find("Load DB/InShipParentOBJ/MissionEnvironment/10501").transform.position) < 200);
		Assert.True(WaitFor(() => InShip_ComboMissionData.CMD.LoadData.EndType == 2, 60));
		Assert.Single(Level.missionEndListData);

		Open("2010101105");
		ToBattle();
		// No Calm here: the runner is killed straight away, and the win must come with no entry in
		// missionEndListData.
		Level.enemyNpcListData[0].shipStatus.ChangedHull(-100000);
		Assert.True(WaitFor(() => InShip_ComboMissionData.CMD.LoadData.EndType == 1, 5));
		Assert.Empty(Level.missionEndListData);
		Game.NoErrors();
	}

	[Fact]
	public void AWinSavesTheFleetShowsTheRewardsAndReturnsToTheBridge()
	{
		Open();
		XmlSaveLoad.Game_Data.RewardShipIndex.Add(10102);
		ToBattle();
		Calm();
		// The ally loses 200 hull, so the saved ShipCurrentHealth is checked against a value the
		// battle changed.
		Ally.ChangedHull(-200);
		foreach (var e in Level.enemyListData) e.shipStatus.ChangedHull(-100000);
		// Dialogue clicks for up to 20 s until updateSequence reaches 100, the result stage.
		for (int i = 0; i < 20 && Level.updateSequence != 100; i++) { Game.Wait(1); Game.Send(LM, "DialogueClick"); }
		Assert.Equal(100, Level.updateSequence);
		Assert.True(Game.Find("Load DB/UI Root/Result/WinFrame").activeSelf);
		Assert.Equal("1", Game.Label("Load DB/UI Root/Result/WinFrame/DeadEnemyIcon/Label"));
		// The reward ship's tile, though SaveReward has cleared RewardShipIndex; the ship has joined the fleet.
		Transform scroll = Game.Find("Load DB/UI Root/Result/WinFrame/Scroll View").transform;
		Assert.Contains(scroll.Cast<Transform>(), t => t.gameObject.activeSelf && t.Find("ShipIcon").GetComponent<UISprite>().spriteName == "10102");
		// Two ships: the starting one and the reward 10102.
		Assert.Equal(2, XmlSaveLoad.Game_Data.ShipInfo.Count);
		Assert.Equal(Mathf.RoundToInt(Ally.SC.varHull), XmlSaveLoad.Game_Data.ShipInfo[0].ShipCurrentHealth);
		// An empty mission number is what LoaderTests sends to the Bridge.
		Assert.Equal("", XmlSaveLoad.Game_Data.InShipMissionNumber);
		Game.Send(LM, "ResultLoadScene");
		Assert.True(Game.WaitScene("04_Bridge"));
		Game.NoErrors();
	}

	[Fact]
	public void LosingTheHeroShipIsGameOverAndGoesToTheMenuEvenInAStageOfACombo()
	{
		Open("2049999101");
		ToBattle();
		Calm();
		Ally.ChangedHull(-100000);
		Game.Wait(5);
		// After 5 s the result stage must show the game over frame and not the win frame.
		Assert.Equal(100, Level.updateSequence);
		Assert.True(Game.Find("Load DB/UI Root/Result/GameOverFrame").activeSelf);
		Assert.False(Game.Find("Load DB/UI Root/Result/WinFrame").activeSelf);
		Game.Send(LM, "ResultLoadScene");
		Assert.True(Game.WaitScene("01_Main"));
		Game.NoErrors();
	}

	[Fact]
	public void TheInShipEndingReturnsToTheBridge()
	{
		Game.Open("01_Main");
		XmlSaveLoad.XmlScript.DataReset();
		UnityHost.LoadScene("998_InshipEnding");
		// Allows 15 s for the ending to reach the Bridge.
		Assert.True(Game.WaitScene("04_Bridge", 15));
		Assert.True(XmlSaveLoad.Game_Data.InShipEndCheck);
		Game.NoErrors();
	}

	// A touch that presses on FROM and lets go on TO (world points on the battle plane).
	static void Drag(Vector3 from, Vector3 to)
	{
		Camera cam = Game.Find(LM).GetComponent<Camera>();
		UnityHost.MoveMouse(cam.WorldToScreenPoint(from));
		UnityHost.PressKey(KeyCode.Mouse0);
		// One step with the mouse down before the move, so the press registers at FROM.
		UnityHost.Step();
		UnityHost.MoveMouse(cam.WorldToScreenPoint(to));
		UnityHost.RunFrames(3);
	}

	[Fact]
	public void TheTutorialTeachesMovingAndASkillThenGoesToTheBridgeTutorial()
	{
		Game.Open("01_Main");
		XmlSaveLoad.XmlScript.DataReset();
		XmlSaveLoad.Game_Data.InShipMissionNumber = "1111111111";
		Random.InitState(7);
		UnityHost.LoadScene("02_InShip Tutorial");
		InShip_TutorialManager tutorial = Game.Find("Load DB/UI Root/Tutorial").GetComponent<InShip_TutorialManager>();
		bool skillUsed = false;
		var tips = new System.Collections.Generic.Dictionary<int, string>();
		// Up to 300 one-second rounds while the tutorial scene is loaded; in each round only the
		// first matching branch acts: dialogue, next button, the step 7 skill, the step 12 re-aim,
		// then the waypoint drag.
		for (int i = 0; i < 300 && Application.loadedLevelName == "02_InShip Tutorial"; i++)
		{
			Game.Wait(1);
			if (Application.loadedLevelName != "02_InShip Tutorial") break;
			// Keyed by step number, so a step whose text is read again only overwrites its own
			// entry.
			if (tutorial.ToolTipBG.activeSelf) tips[tutorial.ToolTipProgressNum] = tutorial.ToolTipText.text;
			if (Level.updateSequence == 10 && Game.Find("Load DB/UI Root/Dialogue").activeSelf) Game.Send(LM, "DialogueClick");
			else if (tutorial.ToolTipNextButton.activeSelf) Game.Send("Load DB/UI Root/Tutorial", "ToolTipNext");
			else if (tutorial.ToolTipProgressNum == 7 && Level.OpenSlotNum[0])
			{
				Skill("ShipSkill01");
				Game.Send(LM, "AllyUnitReleaseSelectClick", Enemies + Level.enemyListData[0].shipOBJ.name);
				// Overwritten on each round spent at step 7, so a later refusal there would reset
				// it to false.
				skillUsed = !Ally._InShip_Skill._SetSkill[0].toggleCondition;
			}
			else if (tutorial.ToolTipProgressNum == 12 && Ally._InShip_Skill._SetSkill[0].toggleCondition && Ally._InShip_Skill._SetSkill[0].reuseCheck
				&& Level.enemyListData.Any(e => e.shipStatus.SC.varHull > 0))
			{
				// The cannon stopped with its target: aimed at the other ship, as a player clicks it.
				Skill("ShipSkill01");
				Game.Wait(1);
				// The first live enemy; pressing and releasing on the same point aims the cannon
				// as a click would.
				Vector3 enemy = Level.enemyListData.First(e => e.shipStatus.SC.varHull > 0).shipOBJ.transform.position;
				Drag(enemy, enemy);
			}
			else if (Level.allyListData.Count > 0 && tutorial.WayPoint.gameObject.activeSelf
				&& (tutorial.WayPoint.position - Level.allyListData[0].targetOBJ.transform.position).magnitude > 40)
				Drag(Ally.transform.position, tutorial.WayPoint.position);
		}
		Assert.True(skillUsed);
		// The texts of all steps must differ: 16 distinct values.
		Assert.Equal(16, tips.Values.Distinct().Count());	// a new text at each step
		Assert.True(Game.WaitScene("04_Bridge Tutorial"));
		// The mission number is left for the loader, which sends this value to the Bridge
		// tutorial.
		Assert.Equal("2222222222", XmlSaveLoad.Game_Data.InShipMissionNumber);
		// The engine must be at exactly half its maximum, with integer division if the fields are
		// integers.
		Assert.Equal(XmlSaveLoad.Game_Data.ShipInfo[0].EngineMaxStatus / 2, XmlSaveLoad.Game_Data.ShipInfo[0].EngineStatus);
		Game.NoErrors();
	}

	[Fact]
	public void AWonStageOfAComboMissionGoesOnToTheNextStageWithTheFleetsHull()
	{
		Open("2049999101", -1, 0, -1);	// the sortie's first slot left empty
		ToBattle();
		Calm();
		// Hull lowered by 300 and captured, so carrying it over to the next stage can be checked.
		Ally.ChangedHull(-300);
		float hull = Ally.SC.varHull;
		foreach (var e in Level.enemyListData) e.shipStatus.ChangedHull(-100000);
		// Clicks for up to 20 s until the save names the next stage.
		for (int i = 0; i < 20 && XmlSaveLoad.Game_Data.InShipMissionNumber != "2049999102"; i++) { Game.Wait(1); Game.Send(LM, "DialogueClick"); }
		Assert.Equal("2049999102", XmlSaveLoad.Game_Data.InShipMissionNumber);
		// The clear load scene comes first, then the battle scene again within 10 s each.
		Assert.True(Game.WaitScene("03_ClearLoadScene", 10));
		Assert.True(Game.WaitScene("02_InShip", 10));
		Game.Wait(1);
		ToBattle();
		Assert.Equal("2049999102", Level.LevelMissionDB.MissionDB.MissionIndex);
		Assert.Equal(hull, Ally.SC.varHull);
		Game.NoErrors();
	}
}
