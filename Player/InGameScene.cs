// The ground battle (InGame): one setup for every scene named by a mission index starting with '1' ("11001101",
// "19201101", the bosses' "19101103" and "19201103", the tutorial "10005101N"). It builds what the scene file would
// hold: the camera with GameMng, the floor, the starting points and order markers, the enemies, the bullet pool, the UI
// root with InGame_Button_Manager, and the prefab templates the scripts load by path (the units, the wave enemies).
using System;
using UnityEngine;

public static partial class Scenes
{
	// The ground missions of the data (XML/Unit/Ingame_Mission); any other name starting with '1' is built the same way.
	static readonly string[] GroundMissions = { "11001101", "11002101", "19201101", "19201103", "19101103", "10005101N" };
	// Every unit the data knows (XML/Unit/Ingame_User_Status): each has its prefab "Prefab/InGame/Player/<Index>".
	static readonly string[] GroundUnits = { "2000101", "2000102", "2000103", "2000104", "2000105", "2000106", "2000107",
		"2000108", "2000109", "2000110", "2000111", "2000112" };
	// The main-weapon models under the spine, their muzzle (the ParticleSystem the bullet weapons read) below them.
	static readonly string[] WeaponModels = { "Pistol_01", "Shotgun_01", "Rifle_01", "Minigun_02", "Railgun", "Sniper_01", "EMPgun_01",
		"MovingBreaker", "HommingLaser_01", "GrenadeLauncher_01", "LaserRifle_01", "FlameThrower_01", "Shield_01" };
	const string Spine = "Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/";

	static partial void RegisterInGame()
	{
		foreach (string mission in GroundMissions) UnityHost.RegisterScene(mission, InGame);
		Func<string, Action> before = UnityHost.SceneFallback;
		UnityHost.SceneFallback = name => name.StartsWith("1") ? InGame : before?.Invoke(name);
		// The animator controller of the units, in its plainest form: the states the weapon scripts wait on.
		Animator.Transitions["TurnEndTrigger"] = "Base Layer.Hide";
		Animator.Transitions["OtherTrigger"] = "Base Layer.Other_Aim";
		Animator.Transitions["PistolTrigger"] = "Base Layer.Pistol_Aim";
		Animator.Transitions["MinigunTrigger"] = "Base Layer.Minigun_Aim";
	}

	static void InGame()
	{
		bool tutorial = Application.loadedLevelName == "10005101N";
		bool boss = Application.loadedLevelName == "19101103";
		bool colossus = Application.loadedLevelName == "19201103";
		GroundPrefabs();

		// The world: the floor the pointer rays hit, the places the scripts find by name.
		GameObject floor = Root("floor");
		BoxCollider ground = floor.AddComponent<BoxCollider>();
		ground.center = new Vector3(0, -0.5f, 0);
		ground.size = new Vector3(1000, 1, 1000);
		for (int i = 0; i < 3; i++) Root("StartingPoint_" + (i + 1)).transform.position = new Vector3(-10 + 10 * i, 0, -5);
		foreach (string marker in new[] { "SelectUnit", "Detect_1", "Detect_2", "Supply_Detect" })
			Root(marker).transform.position = new Vector3(0, -1000, 0);
		foreach (string area in new[] { "AimingArea", "MoveArea_1", "MoveArea_2", "Supply_Area" }) Root(area);
		GameObject attack = Root("Attack_Object");
		for (int i = 0; i < 3; i++)
			for (int k = 0; k < 2; k++)
			{
				string ik = i.ToString() + k;
				Root("UnitMove_" + ik).AddComponent<LineRenderer>();
				Root("UnitSupply_" + ik);
				Child(attack, "UnitAttack_" + ik).AddComponent<FOV2DVisionCone>();
				Child(attack, "AttackObject_" + ik);
				Child(attack, "AimingTarget_" + ik).AddComponent<LineRenderer>();
				Child(attack, "SupplyTarget_" + ik).AddComponent<LineRenderer>();
			}
		Root("BossSceneDataSave").AddComponent<BossSceneSaveData>();
		GameObject sound = Root("Ingame_Sound_Manager");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<Ingame_Sound_Manager>();

		// The enemies' move spots and the enemies of the mission, placed in front of the company.
		GameObject spots = Root("EnemyMng");
		for (int i = 0; i < 4; i++) Child(spots, "Spot_" + i).transform.position = new Vector3(-15 + 10 * i, 0, 35);
		spots.AddComponent<EnemyMng>();
		string[] enemies = tutorial ? new[] { "5000011", "5000011", "5000011" } : boss ? new string[0] : colossus ? new[] { "5000811" } : new[] { "5000111", "5000112" };
		GameObject[] placed = new GameObject[enemies.Length];
		for (int i = 0; i < enemies.Length; i++)
		{
			placed[i] = UnityEngine.Object.Instantiate(EnemyPrefab, new Vector3(-5 + 10 * i, 0, 12), Quaternion.Euler(0, 180, 0)) as GameObject;
			placed[i].GetComponent<Enemy_Unit>().Index = enemies[i];
		}

		// The Kappa boss and its generators.
		KappaGenerator[] generators = new KappaGenerator[0];
		if (boss)
		{
			GameObject kappa = Root("Kappa", "Kappa");
			kappa.layer = 10;
			kappa.transform.position = new Vector3(0, 0, 12);
			kappa.transform.rotation = Quaternion.Euler(0, 180, 0);
			Body(kappa);
			kappa.AddComponent<CapsuleCollider>().radius = 3;
			GameObject laser = Child(kappa, "Bip002/Laser");
			laser.AddComponent<LineRenderer>();
			laser.AddComponent<Ingame_LaserScript>().laserSpeed = 5f;
			foreach (string part in new[] { "Droid_Kappa_Wreck", "Kappa_Explosion" }) Child(kappa, part).SetActive(false);
			Enemy_Kappa script = kappa.AddComponent<Enemy_Kappa>();
			script.Index = "5001011";
			script.LaserTarget = null;	// picked by Kappa from the company each turn; the inspector leaves it empty
			generators = new KappaGenerator[2];
			for (int i = 0; i < generators.Length; i++)
			{
				GameObject generator = Root("KappaGenerator_" + (i + 1), "KappaGenerator");
				generator.layer = 10;
				generator.transform.position = new Vector3(-12 + 24 * i, 0, 12);
				BoxCollider box = generator.AddComponent<BoxCollider>();
				box.center = new Vector3(0, 2, 0);
				box.size = new Vector3(3, 4, 3);
				foreach (string part in new[] { "Generator/Generator_Wreck", "Generator/Kappa_G_Normal", "Generator/Kappa_G_PowerTop", "Generator/Turret_Damaged", "Generator/Turret_Explosion", "Generator/Generator_Fine/RED_Color" })
					Child(generator, part).SetActive(false);
				// What its rise out of the floor and its fall play: the body's slide, the gates and the legs.
				Child(generator, "Generator").AddComponent<TweenPosition>();
				foreach (string part in new[] { "Generator/Generator_Fine/Gate_01", "Generator/Generator_Fine/Gate_02", "Leg_01", "Leg_02", "Leg_03", "Leg_04" })
					Child(generator, part).AddComponent<TweenRotation>();
				generators[i] = generator.AddComponent<KappaGenerator>();
				generators[i].EK = script;
				generators[i].SlotNum = i;
				generators[i].MaxHealth = generators[i].CurrentHealth = 100;
			}
		}

		// The generators to restart (mission 11002101: restart three of them).
		if (Application.loadedLevelName == "11002101")
			for (int i = 0; i < 3; i++)
			{
				GameObject generator = Root("Generator_" + (i + 1));
				generator.transform.position = new Vector3(-15 + 15 * i, 0, 8);
				foreach (string part in new[] { "Iteract_Generator/FanSmoke", "Iteract_Generator/Iteract_Generator_Light" })
					Child(generator, part).SetActive(false);
				generator.AddComponent<IngameMissionObject>().Index = "80101";
			}

		// The bullet pool: pooled bullets start as its children.
		GameObject poolObj = Root("IngameBulletPool");
		IngameBulletPool pool = poolObj.AddComponent<IngameBulletPool>();
		pool.PlayerBulletPrefab = BulletPrefab;
		pool.PlayerHommingPrefab = HommingPrefab;
		pool.EnemyBulletPrefab = EnemyBulletPrefab;
		for (int i = 0; i < 8; i++)
			foreach (GameObject prefab in new[] { BulletPrefab, HommingPrefab, EnemyBulletPrefab })
				(UnityEngine.Object.Instantiate(prefab, poolObj.transform) as GameObject).SetActive(true);

		// The camera: its parent is the pivot GameMng moves; "CameraContainer" is what CamChange tilts.
		GameObject container = Root("CameraContainer");
		container.transform.rotation = Quaternion.Euler(0, 45, 0);
		GameObject cam = Child(container, "Main Camera");
		cam.tag = "MainCamera";
		cam.transform.localRotation = Quaternion.Euler(60, 0, 0);
		cam.transform.localPosition = cam.transform.localRotation * new Vector3(0, 0, -78);
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		GameMng gm = cam.AddComponent<GameMng>();
		gm.PlayerBulletPool = pool;
		gm.KappaGenerator = generators;
		gm.CameraMinX = gm.CameraMinZ = -100;
		gm.CameraMaxX = gm.CameraMaxZ = 100;
		gm.WavePrefab.Add(EnemyWavePrefab);

		// The final battle: the Iota Colossus, its chest guns' shot points and the lens laser on its chest (made once the
		// camera is there: ColossusLaser reads GameMng as it wakes).
		if (colossus)
		{
			foreach (string shot in new[] { "BulletShoot_1", "BulletShoot_2" }) Child(placed[0], Spine + shot);
			GameObject lens = Child(placed[0], "Lens");
			lens.transform.localPosition = new Vector3(0, 5.5f, 1.5f);
			lens.AddComponent<Animator>();
			lens.AddComponent<AudioSource>();
			GameObject beam = Child(lens, "Laser Particle");
			beam.AddComponent<LineRenderer>();
			beam.AddComponent<Ingame_LaserScript>().laserSpeed = 5f;
			lens.AddComponent<ColossusLaser>();
		}
		for (int i = 0; i < 2; i++)
		{
			GameObject point = Root("WavePoint_" + i);
			point.transform.position = new Vector3(-20 + 40 * i, 0, 40);
			gm.WavePoint.Add(point.transform);
		}

		// The UI root: its camera looks away from the world (a ray from it meets no collider: the pointer is not over UI).
		GameObject ui = Root("UI Root");
		ui.transform.position = new Vector3(0, -5000, 0);
		GameObject uiCam = Child(ui, "Camera");
		uiCam.transform.localPosition = new Vector3(0, -100, 0);
		uiCam.transform.localRotation = Quaternion.Euler(90, 0, 0);
		uiCam.AddComponent<Camera>();
		Child(ui, "BGM").AddComponent<AudioSource>();
		Child(ui, "Panel").SetActive(false);
		QuitPopup(ui);
		Child(ui, "00_BasicFrame/CamButton");
		Child(ui, "00_BasicFrame/SlowButton");
		Child(ui, "DialogueUI/DialogueLabel").AddComponent<UILabel>();
		Child(ui, "DialogueUI/DialogueLabel").AddComponent<TypewriterEffect>();
		Child(ui, "02_ActionBar/MoveFrame/CancelButton").AddComponent<BoxCollider>();
		Child(ui, "01_OrderFrame/Order/SupplyButton").AddComponent<BoxCollider>();
		// The order buttons a player clicks (hidden with their frame until a unit is chosen).
		foreach (string order in new[] { "Order/ShootButton", "Order/AimedButton", "Order/MoveButton", "Order/ReloadButton", "SubWeaponButton", "MainWeaponButton" })
			Child(ui, "01_OrderFrame/" + order);
		GameObject tray = Child(ui, "UnitTray");
		tray.AddComponent<UIWidget>();
		InGame_Button_Manager buttons = ui.AddComponent<InGame_Button_Manager>();
		for (int i = 0; i < 3; i++)
		{
			GameObject slot = Child(tray, "UnitTray_" + (i + 1));
			buttons.UnitTray[i] = slot.AddComponent<UISprite>();
			Child(slot, "Check").SetActive(false);
		}
		buttons.ResultFrame = Child(ui, "05_Result");
		Child(buttons.ResultFrame, "BridgeButton");
		UISlider bar = Child(ui, "02_ActionBar/AttackFrame/BulletBar").AddComponent<UISlider>();
		bar.onChange.Add(new EventDelegate(buttons, "Slider_Change"));
		Option(ui);

		if (tutorial)
		{
			// The ground tutorial: the two move targets, the weapon box far off, the three dummies beside it.
			GameObject script = Child(ui, "TutorialScript");
			Child(script, "TooltipFrame").AddComponent<BoxCollider>();
			Child(script, "TooltipFrame").SetActive(false);
			Child(ui, "ClickPanel/ClickObj").AddComponent<BoxCollider>().enabled = false;
			Child(ui, "ClickPanel/ClickObj").SetActive(false);
			TutorialScript lesson = script.AddComponent<TutorialScript>();
			lesson.MoveTargetObj = new Transform[3];
			Vector3[] targets = { new Vector3(-10, 0, 10), new Vector3(-10, 0, 25), new Vector3(-95, 0, 415) };
			for (int i = 0; i < 3; i++)
			{
				lesson.MoveTargetObj[i] = Root("MoveTarget_" + (i + 1)).transform;
				lesson.MoveTargetObj[i].position = targets[i];
				lesson.MoveTargetObj[i].gameObject.SetActive(false);
			}
			Child(lesson.MoveTargetObj[2].gameObject, "Rifle_01");
			Child(lesson.MoveTargetObj[2].gameObject, "Pistol_01");
			lesson.DummyObj = placed;
			// The dummies rise from below the floor when the tutorial calls them (their TweenPosition).
			for (int i = 0; i < placed.Length; i++)
			{
				TweenPosition rise = placed[i].AddComponent<TweenPosition>();
				rise.to = new Vector3(-100 + 5 * i, 0, 425);
				rise.from = placed[i].transform.position = rise.to - new Vector3(0, 6, 0);
				rise.enabled = false;
			}
		}
	}

	// ---- prefab templates (made once; Resources.Load of their paths gives them) ----
	static GameObject EnemyPrefab, EnemyWavePrefab, BulletPrefab, HommingPrefab, EnemyBulletPrefab;

	static void GroundPrefabs()
	{
		if (EnemyPrefab != null) return;
		foreach (string index in GroundUnits) UnityHost.RegisterResource("Prefab/InGame/Player/" + index, UnitPrefab(index));
		EnemyPrefab = UnityHost.MakePrefab(Enemy("Enemy", true));
		EnemyWavePrefab = UnityHost.MakePrefab(Enemy("EnemyWave", false));
		BulletPrefab = UnityHost.MakePrefab(Bullet("Bullet").AddComponent<Bullet_Script>().gameObject);
		HommingPrefab = UnityHost.MakePrefab(Bullet("HommingBullet").AddComponent<HommingLaserBullet_Script>().gameObject);
		EnemyBulletPrefab = UnityHost.MakePrefab(Bullet("EnemyBullet").AddComponent<EnemyBullet_Script>().gameObject);
		// A mission object's button: its collider is off until a unit stands within reach (its children are made on look-up).
		GameObject button = new GameObject("MissionActiveButton");
		button.AddComponent<BoxCollider>().enabled = false;
		button.AddComponent<UIFollowTarget>();
		button.AddComponent<UIButtonMessage>();
		UnityHost.RegisterResource("Prefab/InGame/UI/MissionActiveButton", UnityHost.MakePrefab(button));
	}

	// A unit: its body collider, animator, agent, the weapon models under the spine (each with its muzzle), the scripts.
	static GameObject UnitPrefab(string index)
	{
		GameObject unit = new GameObject(index);
		unit.tag = "Player";
		unit.layer = 8;
		Body(unit);
		for (int i = 0; i < WeaponModels.Length; i++)
		{
			GameObject model = Child(unit, Spine + WeaponModels[i]);
			model.transform.localPosition = new Vector3(0, 0, 0.5f);
			model.AddComponent<MeshCollider>().enabled = false;
			model.AddComponent<Rigidbody>().isKinematic = true;
			GameObject muzzle = Child(model, WeaponModels[i] == "Rifle_01" || WeaponModels[i] == "MovingBreaker" ? "BulletShoot/MB_Wave" : "Muzzle");
			muzzle.transform.localPosition = new Vector3(0, 0, 1);
			muzzle.AddComponent<ParticleSystem>();
			model.SetActive(false);
		}
		GameObject laser = Child(unit, Spine + "LaserRifle_01/Laser Particle");
		laser.AddComponent<LineRenderer>();
		laser.AddComponent<Ingame_LaserScript>().laserSpeed = 5f;
		Child(unit, "Skan_Circle_Body/Muzzle").AddComponent<ParticleSystem>();
		foreach (string mark in new[] { "Target", "KappaTarget" }) Child(unit, mark).SetActive(false);
		unit.AddComponent<Player_Unit>();
		unit.AddComponent<WeaponAIM>();
		unit.AddComponent<PlayerUnitSkill>();
		return UnityHost.MakePrefab(unit);
	}

	// What units and enemies share: the body collider, the animator, the navigation and the sound source; the
	// skeleton's root at chest height (the weapons and their muzzles hang below it).
	static void Body(GameObject go)
	{
		BoxCollider body = go.AddComponent<BoxCollider>();
		body.center = new Vector3(0, 3, 0);
		body.size = new Vector3(2, 6, 2);
		go.AddComponent<Animator>();
		go.AddComponent<NavMeshAgent>().enabled = false;
		go.AddComponent<NavMeshObstacle>();
		go.AddComponent<AudioSource>();
		Child(go, "Bip002").transform.localPosition = new Vector3(0, 3, 0);
		Child(go, "Bip002/Bip002 Pelvis").AddComponent<Rigidbody>().isKinematic = true;
	}

	// An enemy (the Techne of the data and the tutorial dummies): pistol or rifle with muzzles, the aim mark, the
	// attack object at chest height. Those placed in the scene have arrived (InsCheck); wave enemies walk in first.
	static GameObject Enemy(string name, bool placed)
	{
		GameObject enemy = new GameObject(name);
		enemy.tag = "Enemy";
		enemy.layer = 10;
		Body(enemy);
		foreach (string model in new[] { "Pistol_01", "Rifle_01", "Shotgun_01", "Sniper_01" })
		{
			GameObject m = Child(enemy, Spine + model);
			m.transform.localPosition = new Vector3(0, 0, 0.5f);
			Child(m, "Muzzle").AddComponent<ParticleSystem>();
		}
		Child(enemy, "Attack_Object").transform.localPosition = new Vector3(0, 3, 0);
		Child(enemy, "TargetObj").SetActive(false);
		Enemy_Unit script = enemy.AddComponent<Enemy_Unit>();
		script.InsCheck = placed;
		enemy.AddComponent<WeaponAIM>();
		return enemy;
	}

	// A pooled bullet: a thin trigger box as long as its flight in one frame, so it meets what it passes, on a
	// kinematic Rigidbody as a moving trigger's prefab has. The template is inactive: a bullet the pool adds wakes
	// once it is the pool's child.
	static GameObject Bullet(string name)
	{
		GameObject bullet = new GameObject(name);
		bullet.SetActive(false);
		bullet.tag = "Bullet";
		BoxCollider box = bullet.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(0.3f, 0.3f, 6f);
		bullet.AddComponent<MeshRenderer>();
		bullet.AddComponent<Rigidbody>().isKinematic = true;
		return bullet;
	}
}
