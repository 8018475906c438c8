using System;
using UnityEngine;
using Xunit;

// The ground battle, played as the Player builds it: buttons through their messages, the world through the
// pointer (placed over a point of the ground, pressed there).
public class InGameTests
{
	const string Order = "UI Root/01_OrderFrame/";

	static GameMng Mng { get { return Camera.main.GetComponent<GameMng>(); } }

	// A saved game whose sortie party is these units (the founders, or units hired beside them; null leaves a slot
	// empty), then SCENE opened on it.
	static void Party(string scene, params string[] units)
	{
		// Opening the main scene first gives a booted game whose save can then be reset and
		// rewritten below.
		Game.Open("01_Main");
		XmlSaveLoad.XmlScript.DataReset();
		// -1 marks an empty slot. All three slots are cleared first, so a null unit, or a list
		// shorter than three, leaves those slots empty.
		XmlSaveLoad.Game_Data.FinalUnit = new[] { -1, -1, -1 };
		for (int i = 0; i < units.Length; i++)
		{
			if (units[i] == null) continue;
			// A unit already in the save is reused. Otherwise it is appended and its slot is the
			// last index. FinalUnit holds positions in UnitInfo, not unit numbers.
			int slot = Array.FindIndex(XmlSaveLoad.Game_Data.UnitInfo.ToArray(), u => u.UnitIndex == units[i]);
			if (slot < 0)
			{
				XmlSaveLoad.Game_Data.UnitInfo.Add(new UnitInfomation(units[i]));
				slot = XmlSaveLoad.Game_Data.UnitInfo.Count - 1;
			}
			XmlSaveLoad.Game_Data.FinalUnit[i] = slot;
		}
		XmlSaveLoad.Game_Data.WinDialogue = XmlSaveLoad.Game_Data.LoseDialogue = "0";
		XmlSaveLoad.XmlScript.GameData_Save();
		// keepSave is true so the scene loads the save just written instead of a fresh one.
		Game.Open(scene, true);
	}

	static void Battle(string scene) { Party(scene, "2000101", "2000102", "2000103"); }

	// The opening dialogue clicked through, then the camera's tour (boss scenes) waited for.
	static void Talk()
	{
		// This clicks at most 40 times, 0.5 s apart, and stops as soon as the dialogue is hidden.
		for (int i = 0; i < 40 && Game.Find("UI Root/DialogueUI").activeSelf; i++)
		{
			Game.Send("UI Root", "DialogueClick");
			Game.Wait(0.5f);
		}
		// This waits up to 100 × 0.5 s = 50 s for CameraMovingCheck to turn true. Scenes with no
		// tour pass at once if it is already true.
		for (int i = 0; i < 100 && !Mng.CameraMovingCheck; i++) Game.Wait(0.5f);
	}

	// The pointer over a point of the world, pressed there (down one frame, up the next).
	static void Click(Vector3 world)
	{
		UnityHost.MoveMouse(Camera.main.WorldToScreenPoint(world));
		// One frame is run after the move so the pointer's new position is seen before the press.
		UnityHost.RunFrames(1);
		UnityHost.PressKey(KeyCode.Mouse0);
		Game.Wait(0.2f);
	}

	// A unit chosen from the tray (the camera glides to it).
	static void Select(int slot)
	{
		Game.Send("UI Root", "TrayClick", "UI Root/UnitTray/UnitTray_" + slot);
		Game.Wait(1);
	}

	// An area attack toward a point, with the count the bullet bar is left at (all of the magazine).
	static void Shoot(Vector3 toward)
	{
		Game.Send("UI Root", "Attack", Order + "Order/ShootButton");
		Click(toward);
		Game.Send("UI Root", "AttackConfirm");
	}

	// The planning ended; the turn played out until the next planning phase (or the mission's end).
	static void EndTurn()
	{
		int turn = Mng.TurnCount;
		Game.Send("UI Root", "Ready", "UI Root/00_BasicFrame/TurnEndButton");
		// The loop stops when the turn number changes or the mission ends, at most 50 waits of 0.5
		// s each.
		for (float t = 0; t < 25 && Mng.TurnCount == turn && Mng.MissionEndCheck == ""; t += 0.5f) Game.Wait(0.5f);
	}

	[Fact]
	public void EnteringABattleDeploysTheCompanyWithItsLoadoutsAndTheEnemies()
	{
		Battle("11001101");
		Assert.Equal(XmlSaveLoad.XmlScript.StringConvert("INGAME_MISSION_NAME_11001101"), Game.Label("UI Root/00_BasicFrame/DMissionTitle"));
		Assert.Equal(3, Mng.PU.Count);
		Assert.Equal("Rifle", Mng.PU[0].MainWeapon.GetType().Name);
		// A full magazine holds 10. The reload test later expects it back at 10 with 50 in
		// reserve.
		Assert.Equal(10, Mng.PU[0].MainWeapon.Magazine);
		Assert.Equal("Shotgun", Mng.PU[1].MainWeapon.GetType().Name);
		Assert.Equal("Minigun", Mng.PU[2].MainWeapon.GetType().Name);
		Assert.Equal("Pistol", Mng.PU[0].SubWeapon.GetType().Name);
		Assert.NotEqual("0", Mng.PU[0].MainWeapon.Name);
		Assert.Equal(2, Mng.PU[0].RemainSupplyCount);
		Assert.Equal(2, Mng.EU.Count);
		Assert.Equal("2000102", Game.Find("UI Root/UnitTray/UnitTray_2").GetComponent<UISprite>().spriteName);
		Assert.True(Game.Find("UI Root/DialogueUI").activeSelf);
		Assert.False(Game.Find("UI Root/00_BasicFrame").activeSelf);
		Talk();
		Assert.False(Game.Find("UI Root/DialogueUI").activeSelf);
		Assert.True(Game.Find("UI Root/00_BasicFrame").activeSelf);
		Game.NoErrors();
	}

	[Fact]
	public void AnEmptySortieSlotLeavesItsTrayButtonOut()
	{
		Party("11001101", "2000101", "2000102");
		Assert.Equal(2, Mng.PU.Count);
		Assert.False(Game.Find("UI Root/UnitTray/UnitTray_3").activeSelf);
		Game.NoErrors();
	}

	[Fact]
	public void SelectingAUnitShowsItsOrdersAndSwitchesItsWeapon()
	{
		Battle("11001101");
		Talk();
		Select(1);
		Player_Unit unit = Mng.PU[0];
		Assert.Equal(0, Mng.SelectUnitNum);
		Assert.True(Game.Find(Order).activeSelf);
		Assert.Equal("2000101", Game.Find(Order + "Order/UnitIcon").GetComponent<UISprite>().spriteName);
		Assert.Equal("1000202", Game.Find(Order + "MainWeaponButton/WeaponIcon").GetComponent<UISprite>().spriteName);
		Assert.Equal(1, unit.SelectWeapon);
		Game.Send("UI Root", "WeaponSwap", Order + "SubWeaponButton");
		Assert.Equal(0, unit.SelectWeapon);
		Assert.True(Game.Find(Order + "SubWeaponButton/CheckBox/Check").activeSelf);
		Assert.True(unit.GetComponent<WeaponAIM>().SubWeaponObject.activeSelf);
		Assert.False(unit.GetComponent<WeaponAIM>().MainWeaponObject.activeSelf);
		Game.Send("UI Root", "WeaponSwap", Order + "SubWeaponButton");
		Assert.Equal(0, unit.SelectWeapon);
		Select(2);
		Assert.Equal(1, Mng.SelectUnitNum);
		Assert.Equal("2000102", Game.Find(Order + "Order/UnitIcon").GetComponent<UISprite>().spriteName);
		Game.NoErrors();
	}

	[Fact]
	public void PlanningMovesAttacksAimsReloadsSuppliesAndCancels()
	{
		Battle("11001101");
		Talk();
		Player_Unit rifle = Mng.PU[0], shotgun = Mng.PU[1], minigun = Mng.PU[2];
		Enemy_Unit enemy = Mng.EU[1];

		// A move beyond the unit's reach stops at its move distance (the second leg takes the rest).
		Select(1);
		Vector3 start = rifle.transform.position;
		Game.Send("UI Root", "Move");
		Click(start + new Vector3(0, 0, 40));
		Assert.Equal(3, rifle.TurnBehaviour[0]);
		Assert.Equal(3, rifle.TurnBehaviour[1]);
		// The first leg's length must equal MoveDistance to one decimal place, although the click
		// was 40 away.
		Assert.Equal(rifle.MoveDistance, Vector3.Distance(start, rifle.MoveTarget[0]), 1);
		Assert.Equal("40_Ingame_Move_Icon", Game.Find(Order + "Order/UnitIcon/Order_0/Icon").GetComponent<UISprite>().spriteName);
		Game.Send("UI Root", "OrderCancel", Order + "Order/UnitIcon/Order_0");
		Assert.Equal(0, rifle.TurnBehaviour[0]);
		Assert.Equal(0, rifle.TurnBehaviour[1]);

		// An area attack with the count the bullet bar gives, then the C4 thrown; both slots are taken.
		Game.Send("UI Root", "Attack", Order + "Order/ShootButton");
		Click(Mng.EU[0].transform.position + new Vector3(1, 0, 0));
		Assert.True(rifle.BulletSettingCheck);
		// With the bar at a third of the way, the label and AttackBullet both read 4 of the 10
		// rounds.
		Program.Command("slide \"UI Root/02_ActionBar/AttackFrame/BulletBar\" 0.3333");
		Assert.Equal("4", Game.Label("UI Root/02_ActionBar/AttackFrame/DynamicLabel"));
		Assert.Equal(4, rifle.AttackBullet[0]);
		Game.Send("UI Root", "AttackConfirm");
		Assert.Equal(1, rifle.TurnBehaviour[0]);
		Game.Send("UI Root", "Supply");
		Click(start + new Vector3(2, 0, 6));
		Assert.Equal(5, rifle.TurnBehaviour[1]);
		Assert.Equal(1, rifle.RemainSupplyCount);
		Game.Send("UI Root", "OrderCancel", Order + "Order/UnitIcon/Order_1");
		Assert.Equal(0, rifle.TurnBehaviour[1]);
		Assert.Equal(2, rifle.RemainSupplyCount);

		// The reload takes both slots of a unit that is not an item carrier.
		Select(2);
		Game.Send("UI Root", "Reload");
		Assert.Equal(4, shotgun.TurnBehaviour[0]);
		Assert.Equal(9, shotgun.TurnBehaviour[1]);

		// The squad leader aims at an enemy in reach, and heals a comrade.
		Select(3);
		Game.Send("UI Root", "Aiming", Order + "Order/AimedButton");
		Click(enemy.transform.position + new Vector3(0, 3, 0));
		Assert.Equal(enemy.transform, minigun.AimTarget[0]);
		Game.Send("UI Root", "AttackConfirm");
		Assert.Equal(2, minigun.TurnBehaviour[0]);
		Game.NoErrors();
	}

	[Fact]
	public void AUnitWithoutASupplyItemCannotOrderOne()
	{
		Party("11001101", "2000110");
		Talk();
		Select(1);
		Game.Send("UI Root", "Supply");
		Assert.False(Mng.PU[0].ActiveSupplySettingCheck || Mng.PU[0].TargetSupplySettingCheck);
		Assert.Equal(0, Mng.PU[0].TurnBehaviour[0]);
		Game.NoErrors();
	}

	[Fact]
	public void TheTurnPlaysOutTheOrdersAndAnEmptyMagazineGreysTheAttack()
	{
		Battle("11001101");
		Talk();
		Player_Unit rifle = Mng.PU[0], shotgun = Mng.PU[1];
		Enemy_Unit enemy = Mng.EU[0];
		Select(1);
		Shoot(enemy.transform.position + new Vector3(1, 0, 0));
		Select(2);
		Vector3 start = shotgun.transform.position;
		Game.Send("UI Root", "Move");
		Click(start + new Vector3(0, 0, 5));
		EndTurn();
		Assert.Equal(2, Mng.TurnCount);
		Assert.Equal(0, rifle.MainWeapon.Magazine);
		Assert.True(enemy.CurrentHealth < enemy.MaxHealth);
		// The shotgun was sent 5 forward and must stand 5 from its start, with no decimal places
		// of tolerance.
		Assert.Equal(5, Vector3.Distance(start, shotgun.transform.position), 0);
		Assert.Equal(0, rifle.TurnBehaviour[0]);

		// No ammunition: the attack button is grey and ignored; the reload fills the magazine from the reserve.
		Select(1);
		Assert.Equal(Color.gray, Game.Find(Order + "Order/ShootButton").GetComponent<UISprite>().color);
		Game.Send("UI Root", "Attack", Order + "Order/ShootButton");
		Assert.False(rifle.AttackSettingCheck);
		Game.Send("UI Root", "Reload");
		EndTurn();
		Assert.Equal(10, rifle.MainWeapon.Magazine);
		Assert.Equal(50, rifle.MainWeapon.RemainMaxMagazine);
		Game.NoErrors();
	}

	// A fracture takes 30 % of the unit's dodge, its buff counted in, until it heals, and then gives back just that.
	[Fact]
	public void AFractureTakesAShareOfTheDodgeUntilItHeals()
	{
		Battle("11001101");
		Talk();
		Player_Unit unit = Mng.PU[0];
		// Worked example: 30 % of 10 + 20 = 9 is taken, leaving 1. After healing the same 9 is
		// given back, making 10.
		unit.DefaultDodge = 10;
		unit.DodgeBuff = 20;
		unit.FractureStatus = unit.FractureMaxStatus;
		EndTurn();
		Assert.Equal(1, unit.DefaultDodge);
		EndTurn();
		EndTurn();
		Assert.Equal(10, unit.DefaultDodge);
		Game.NoErrors();
	}

	// Every main weapon of the data fires through its class: each unit steps up to its target, then fires the magazine.
	[Theory]
	[InlineData("2000101", "2000102", "2000103")]
	[InlineData("2000104", "2000105", "2000106")]
	[InlineData("2000107", "2000108", "2000109")]
	[InlineData("2000110", "2000111", "2000112")]
	public void EveryWeaponKindFiresAndHurtsTheEnemies(string first, string second, string third)
	{
		Party("11001101", first, second, third);
		Talk();
		int health = Mng.EU[0].CurrentHealth + Mng.EU[1].CurrentHealth;
		for (int k = 0; k < 3; k++)
		{
			// The first two units go at the first enemy, and the third at the second.
			Enemy_Unit target = Mng.EU[k == 2 ? 1 : 0];
			Select(k + 1);
			Game.Send("UI Root", "Move");
			// Each unit moves to 4 short of its target, then the area attack is aimed 4 beyond, on
			// the far side.
			Click(target.transform.position + new Vector3(0, 0, -4));
			Shoot(target.transform.position + new Vector3(1, 0, 4));
			Assert.Equal(1, Mng.PU[k].TurnBehaviour[1]);
		}
		EndTurn();
		// A magazine below the reload count shows the weapon fired. The weapon's class name labels
		// any failure.
		foreach (Player_Unit unit in Mng.PU) Assert.True(unit.MainWeapon.Magazine < unit.MainWeaponReloadBullet, unit.MainWeapon.GetType().Name);
		Assert.True(Mng.EU[0].CurrentHealth + Mng.EU[1].CurrentHealth < health);
		Game.NoErrors();
	}

	// The supply items act: thrown ones land in reach of the thrower, grenades hurt, targeted ones reach the comrade.
	[Theory]
	[InlineData("2000101", "2000102", "2000103")]
	[InlineData("2000104", "2000105", "2000106")]
	[InlineData("2000107", "2000108", "2000109")]
	public void SupplyItemsAreUsedInTheTurn(string first, string second, string third)
	{
		Party("11001101", first, second, third);
		Talk();
		Enemy_Unit enemy = Mng.EU[0];
		for (int k = 0; k < 3; k++)
		{
			Player_Unit unit = Mng.PU[k];
			Select(k + 1);
			int count = unit.RemainSupplyCount;
			Game.Send("UI Root", "Supply");
			// Items that need a target go to the second unit, raised 3 so the pointer meets its
			// body. Thrown items go beside the first enemy.
			if (unit.TargetSupplySettingCheck) Click(Mng.PU[1].transform.position + new Vector3(0, 3, 0));
			else Click(enemy.transform.position + new Vector3(1, 0, 0));
			Assert.Equal(5, unit.TurnBehaviour[0]);
			Assert.Equal(count - 1, unit.RemainSupplyCount);
		}
		EndTurn();
		Assert.Equal(2, Mng.TurnCount);
		foreach (Player_Unit unit in Mng.PU) Assert.Equal(0, unit.TurnBehaviour[0]);
		Game.NoErrors();
	}

	[Fact]
	public void TheEnemiesFireReinforcementsArriveAndTheKappaBossFightsWithItsGenerators()
	{
		Battle("11002101");
		Talk();
		int before = 0;
		foreach (Player_Unit unit in Mng.PU) before += unit.CurrentHealth;
		// Turns are ended, at most 4, until reinforcements lift the enemy count above the starting
		// 2.
		for (int i = 0; i < 4 && Mng.EU.Count == 2; i++) EndTurn();
		Assert.True(Mng.EU.Count > 2);
		int wounded = 0;
		foreach (Player_Unit unit in Mng.PU) wounded += unit.CurrentHealth;
		Assert.True(wounded < before);
		// A killing shot ends the bullet's hit too (the bullet's knock-back finds its Rigidbody).
		foreach (Player_Unit unit in Mng.PU) unit.CurrentHealth = 1;
		for (int i = 0; i < 4 && Mng.MissionEndCheck == ""; i++) EndTurn();
		Assert.Equal("GameOver", Mng.MissionEndCheck);
		Game.NoErrors();

		// Battle reopens everything through Game.Open, so this second scene starts from a fresh
		// run.
		Battle("19101103");
		Talk();
		Enemy_Kappa kappa = Mng.EBoss[0];
		Assert.Equal(180, kappa.MaxHealth);
		Assert.Contains(kappa.LaserTarget, Mng.PU.ConvertAll(unit => unit.transform));	// its laser's mark is on one of the company
		Assert.Equal(2, Mng.KappaGenerator.Length);
		int health = 0;
		foreach (Player_Unit unit in Mng.PU) health += unit.CurrentHealth;
		EndTurn();
		int after = 0;
		foreach (Player_Unit unit in Mng.PU) after += unit.CurrentHealth;
		Assert.True(after < health);
		Assert.True(Mng.KappaGenerator[0].Turn > 0);
		Game.NoErrors();
	}

	[Fact]
	public void TheColossusFiresItsChestGunsAndItsLensLaserAndItsDeathWinsTheFinalBattle()
	{
		Battle("19201103");
		Talk();
		Enemy_Unit colossus = Mng.EU[0];
		Assert.Equal("Colossus", colossus.name);
		Ingame_LaserScript lens = colossus.GetComponentInChildren<Ingame_LaserScript>();
		// A huge health keeps the company alive while the loop watches for both the laser and some
		// damage.
		foreach (Player_Unit unit in Mng.PU) unit.CurrentHealth = unit.MaxHealth = 100000;
		// The action phases: the chest guns fire at the nearest unit; the lens picks a unit in front of it, then lasers it.
		bool lasered = false;
		int wounds = 0;
		for (int turn = 0; turn < 4 && !(lasered && wounds > 0); turn++)
		{
			int count = Mng.TurnCount;
			Game.Send("UI Root", "Ready", "UI Root/00_BasicFrame/TurnEndButton");
			// laserOn is sampled every 0.1 s through the turn, because only a moment when it was
			// on is needed.
			for (float t = 0; t < 25 && Mng.TurnCount == count; t += 0.1f) { Game.Wait(0.1f); lasered |= lens.laserOn; }
			wounds = 0;
			foreach (Player_Unit unit in Mng.PU) wounds += unit.MaxHealth - unit.CurrentHealth;
		}
		Assert.True(lasered);
		Assert.True(wounds > 0);
		colossus.CurrentHealth = 0;
		for (int i = 0; i < 50 && Mng.MissionEndCheck == ""; i++) Game.Wait(0.5f);
		Assert.Equal("Success", Mng.MissionEndCheck);
		Assert.Equal(1, Mng.IotaKill);
		Assert.False(colossus.GetComponentInChildren<ColossusLaser>().enabled);
		Game.NoErrors();
	}

	[Fact]
	public void RestartingTheGeneratorsWinsAndTheResultLeadsBackToTheBridge()
	{
		Battle("11002101");
		Talk();
		Game.Send("Generator_1", "Activate", "MissionActiveButton(Clone)");	// no unit stands by it: the click is refused
		Assert.Equal(0, Mng.MissionCount);
		for (int k = 0; k < 3; k++)
		{
			Select(k + 1);
			Game.Send("UI Root", "Move");
			Click(Game.Find("Generator_" + (k + 1)).transform.position + new Vector3(1, 0, -3));
		}
		EndTurn();
		Assert.Equal(XmlSaveLoad.XmlScript.StringConvert("INGAME_MISSION_TITLE_TEXT_01_03") + "3", Game.Label("UI Root/00_BasicFrame/DMissionTitle/DMissionLoseCondition"));
		Game.Send("UI Root", "SlowButton", "UI Root/00_BasicFrame/SlowButton");
		for (int k = 0; k < 3; k++)
		{
			Game.Send("Generator_" + (k + 1), "Activate", "MissionActiveButton(Clone)");
			Assert.Equal(k + 1, Mng.MissionCount);
			// Each activation gets 12 s to play out before the next generator.
			Game.Wait(12);
			// Slow motion is checked and switched off only after the first generator.
			if (k > 0) continue;
			Assert.Equal(0.4f, Time.timeScale);	// slow motion outlasts the camera's look at the generator
			Game.Send("UI Root", "SlowButton", "UI Root/00_BasicFrame/SlowButton");
		}
		Game.Wait(4);
		Assert.Equal("Success", Mng.MissionEndCheck);
		Assert.True(Game.Find("UI Root/05_Result/WinFrame").activeInHierarchy);
		Assert.Equal("", XmlSaveLoad.Game_Data.InShipMissionNumber);
		Game.Send("UI Root", "BridgeBack", "UI Root/05_Result/BridgeButton");
		Assert.True(Game.WaitScene("04_Bridge"));
		Game.NoErrors();
	}

	[Fact]
	public void AUnitAloneInTheLastSortieSlotIsPickedFromItsTrayAndPlaysItsTurnWithItsResearch()
	{
		Party("11001101", null, null, "2000101");
		for (int k = 0; k < XmlSaveLoad.Game_Data.UnitInfo[0].UnitSkillList.Count; k++)
		{
			var research = XmlSaveLoad.Game_Data.UnitInfo[0].UnitSkillList[k];
			research.ResearchCompleteCheck = true;
			XmlSaveLoad.Game_Data.UnitInfo[0].UnitSkillList[k] = research;
		}
		XmlSaveLoad.XmlScript.GameData_Save();
		Game.Open("11001101", true);
		Talk();
		Assert.Single(Mng.PU);
		Select(3);
		Assert.Equal(0, Mng.SelectUnitNum);
		Vector3 start = Mng.PU[0].transform.position;
		Game.Send("UI Root", "Move");
		Click(start + new Vector3(0, 0, 6));
		EndTurn();
		Assert.Equal(2, Mng.TurnCount);
		Assert.True(Vector3.Distance(start, Mng.PU[0].transform.position) > 3);
		Game.NoErrors();
	}

	[Fact]
	public void RunningOutOfTurnsFailsTheMission()
	{
		Battle("11002101");
		Talk();
		foreach (Player_Unit unit in Mng.PU) unit.CurrentHealth = unit.MaxHealth = 100000;	// the enemies fire, but the turns run out first
		for (int i = 0; i < 12 && Mng.MissionEndCheck == ""; i++) EndTurn();
		Game.Wait(3);
		Assert.Equal("Fail", Mng.MissionEndCheck);
		Assert.Equal(Mng.MissionFailTimer + 1, Mng.TurnCount);	// every turn the label counted down was played
		Assert.True(Game.Find("UI Root/05_Result/LoseFrame").activeInHierarchy);
		Game.NoErrors();
	}

	[Fact]
	public void ClearingTheFirstBossStageCarriesTheScoreIntoTheNext()
	{
		Battle("19201101");
		Talk();
		for (int turn = 0; turn < 6 && Mng.MissionEndCheck == ""; turn++)
		{
			for (int k = 0; k < 3; k++)
			{
				// Once the first enemy is dead, every unit turns to the second.
				Enemy_Unit target = Mng.EU[Mng.EU[0].Dead ? 1 : 0];
				Select(k + 1);
				// An empty magazine takes the unit's turn for a reload instead of an attack.
				if (Mng.PU[k].MainWeapon.Magazine == 0)
				{
					Game.Send("UI Root", "Reload");
					continue;
				}
				// Units farther than 8 from the target close in first. Others shoot from where
				// they stand.
				if (Vector3.Distance(Mng.PU[k].transform.position, target.transform.position) > 8)
				{
					Game.Send("UI Root", "Move");
					// 2k - 2 gives offsets -2, 0 and 2, so the three units stop side by side
					// instead of on one point.
					Click(target.transform.position + new Vector3(2 * k - 2, 0, -5));
				}
				Shoot(target.transform.position + new Vector3(1, 0, 0));
			}
			EndTurn();
		}
		Assert.Equal("Success", Mng.MissionEndCheck);
		int score = Mng.Score;
		// The next stage loads by itself within 8 s, and its score must equal the one just
		// reached.
		Assert.True(Game.WaitScene("19201103", 8));
		Game.Wait(1);
		Assert.Equal(score, Mng.Score);
		Assert.Equal(2, Mng.SaveDeadenemy);
		Game.NoErrors();
	}

	[Fact]
	public void AFounderKilledEndsTheGameAndLeadsToTheMenu()
	{
		Battle("19201103");
		Talk();
		foreach (Player_Unit unit in Mng.PU) unit.CurrentHealth = 5;
		XmlSaveLoad.Game_Data.Score = 777;
		for (int i = 0; i < 4 && Mng.MissionEndCheck == ""; i++) EndTurn();
		Assert.Equal("GameOver", Mng.MissionEndCheck);
		Game.Wait(3);
		Assert.True(Game.Find("UI Root/05_Result/GameOverFrame").activeInHierarchy);
		Assert.Null(XmlSaveLoad.Game_Data.InShipMissionNumber);
		Assert.True(XmlSaveLoad.Status_Data.GameHighScore >= 777);	// the lost run still counts for the record
		Game.Send("UI Root", "BridgeBack");
		Assert.True(Game.WaitScene("01_Main"));
		Game.NoErrors();
	}

	[Fact]
	public void CameraTiltSlowMotionOptionsAndTheQuitPopup()
	{
		Battle("11001101");
		Talk();
		Select(3);
		Game.Wait(1);
		// Selecting a unit moves the camera's parent to within 1 of it.
		Assert.InRange(Vector3.Distance(Mng.PU[2].transform.position, Camera.main.transform.parent.position), 0, 1);
		Game.Send("UI Root", "CamChange", "UI Root/00_BasicFrame/CamButton");
		Game.Wait(3);
		// The tilt is checked against 344 degrees, with no decimal places of tolerance.
		Assert.Equal(344f, GameObject.Find("CameraContainer").transform.rotation.eulerAngles.x, 0);
		Game.Send("UI Root", "SlowButton", "UI Root/00_BasicFrame/SlowButton");
		Assert.Equal(0.4f, Time.timeScale);
		Game.Send("UI Root", "Option");
		// The option window pauses time fully. Escape restores the slow-motion 0.4, not 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Game.Find("UI Root/Option").activeSelf);
		Program.Command("key Escape");
		Assert.Equal(0.4f, Time.timeScale);
		Assert.False(Game.Find("UI Root/Option").activeSelf);
		Game.Send("UI Root", "SlowButton", "UI Root/00_BasicFrame/SlowButton");
		Assert.Equal(1f, Time.timeScale);
		Game.Find("UI Root/EXITGamePanel").SetActive(true);	// the quit popup, as the scene shows it
		Game.Send("UI Root", "GameExit", "UI Root/EXITGamePanel/Frame/Cancel");
		Assert.False(UnityHost.QuitRequested);
		Game.Find("UI Root/EXITGamePanel").SetActive(true);
		Game.Send("UI Root", "GameExit", "UI Root/EXITGamePanel/Frame/Confirm");
		Assert.True(UnityHost.QuitRequested);
		Game.NoErrors();
	}

	static TutorialScript Lesson { get { return Game.Find("UI Root/TutorialScript").GetComponent<TutorialScript>(); } }

	// The tooltip clicked on (the lesson's text-only steps).
	static void Tip(int times = 1)
	{
		for (int i = 0; i < times; i++)
		{
			Game.Send("UI Root/TutorialScript", "Click");
			Game.Wait(0.2f);
		}
	}

	// Fires the selected weapon (aimed for the pistol lesson, area for the rifle's) at a dummy until the lesson
	// counts the dead, reloading when the magazine is empty.
	static void Train(Player_Weapon weapon, Enemy_Unit dummy, int dead, bool aimed)
	{
		// This plays at most 4 turns, stopping once the lesson's dead count reaches the target.
		for (int r = 0; r < 4 && Mng.DeadEnemy < dead; r++)
		{
			Select(1);
			// An empty magazine gives a reload turn, and the next round fires again.
			if (weapon.Magazine == 0) Game.Send("UI Root", "Reload");
			else if (aimed)
			{
				Game.Send("UI Root", "Aiming", Order + "Order/AimedButton");
				Click(dummy.transform.position + new Vector3(0, 3, 0));
				Game.Send("UI Root", "AttackConfirm");
			}
			else Shoot(dummy.transform.position + new Vector3(1, 0, 0));
			EndTurn();
			Game.Wait(1);
		}
	}

	[Fact]
	public void TheGroundTutorialIsPlayedThroughToTheSpaceTutorial()
	{
		Party("10005101N", "2000101");
		Assert.Equal(1, Mng.PU.Count);
		Assert.False(Game.Find(Order + "Order/ShootButton").activeSelf);
		Talk();
		Assert.Equal(1, Lesson.TutorialSequence);
		Player_Unit unit = Mng.PU[0];
		Select(1);
		Game.Send("UI Root", "Move");
		Tip(2);
		Assert.Equal(5, Lesson.TutorialSequence);
		// A two-leg move past the first marker, then past the second.
		Click(unit.transform.position + new Vector3(0, 0, 24));
		Assert.Equal(6, Lesson.TutorialSequence);
		Tip(4);
		Game.Send("UI Root", "OrderCancel", Order + "Order/UnitIcon/Order_0");
		Game.Send("UI Root", "Move");
		Click(unit.transform.position + new Vector3(0, 0, 25));
		Tip(2);
		Game.Send("UI Root", "OrderCancel", Order + "Order/UnitIcon/Order_0");
		Game.Wait(5);
		Assert.Equal(15, Lesson.TutorialSequence);
		// After the lesson's moves the unit must stand exactly here, with no tolerance.
		Assert.Equal(new Vector3(-95, 0, 410), unit.transform.position);
		// To the weapon box; the pistol lesson on the first dummy, the rifle's on the second.
		Select(1);
		Game.Send("UI Root", "Move");
		Click(Lesson.MoveTargetObj[2].position);
		EndTurn();
		Tip(6);
		Assert.Equal(23, Lesson.TutorialSequence);
		Train(unit.SubWeapon, Lesson.DummyObj[0].GetComponent<Enemy_Unit>(), 1, true);
		// This clicks at most 5 tips, stopping as soon as step 30 is reached.
		for (int r = 0; r < 5 && Lesson.TutorialSequence < 30; r++) Tip();
		Assert.Equal(30, Lesson.TutorialSequence);
		Game.Send("UI Root", "WeaponSwap", Order + "MainWeaponButton");
		Train(unit.MainWeapon, Lesson.DummyObj[1].GetComponent<Enemy_Unit>(), 2, false);
		Assert.Equal(2, Mng.DeadEnemy);
		// This clicks at most 12 tips toward step 44, which leads to the closing dialogue.
		for (int r = 0; r < 12 && Lesson.TutorialSequence < 44; r++) Tip();
		Game.Wait(5);
		Talk();
		Assert.True(Game.WaitScene("03_ClearLoadScene", 8));
		Assert.Equal("1111111111", XmlSaveLoad.Game_Data.InShipMissionNumber);
		Assert.True(Game.WaitScene("02_InShip Tutorial", 5));
		Game.NoErrors();
	}
}
