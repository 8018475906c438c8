// The space battle's scenes: "02_InShip" (every InShip mission: Game_Data.InShipMissionNumber says which),
// "02_InShip Tutorial" and "998_InshipEnding", built as their scene files would hold them: the roots with the game's
// scripts under the names and child paths the scripts look up, the inspector links, and the prefab templates the
// scripts instantiate (kept under the inactive root "Prefabs", as prefab assets are kept out of the scene).
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterInShip()
	{
		UnityHost.RegisterScene("02_InShip", () => InShip(false));
		UnityHost.RegisterScene("02_InShip Tutorial", () => InShip(true));
		UnityHost.RegisterScene("998_InshipEnding", InShipEnding);
	}

	// Ship indexes the battle spawns: player ships 1xxxx, enemy ships 2xxxx.
	static readonly string[] AllyShipIndexes = { "10101", "10102", "10103", "10104" };
	static readonly string[] EnemyShipIndexes = { "20101", "20102", "20103" };

	static void InShip(bool tutorial)
	{
		// "Load DB" is the root of the battle: InShip_LoadDB there, the level manager (the main camera) below it.
		GameObject db = Root("Load DB");
		InShip_LoadDB ldb = db.AddComponent<InShip_LoadDB>();
		GameObject prefabs = Root("Prefabs");
		prefabs.SetActive(false);

		GameObject cam = Node(db, "Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<Skybox>();
		cam.AddComponent<MouseOrbitV2>();
		Node(cam, "BGMAudio").AddComponent<AudioSource>();

		// The skill range rings, one per SkillUseAngle of the ships' skills.
		GameObject skillUI = Node(db, "SkillUI");
		Node(skillUI, "360").AddComponent<MeshRenderer>();
		Node(skillUI, "90").AddComponent<MeshRenderer>();
		ldb.UIRoot = skillUI;

		InShip_SoundManager sound = Node(db, "SoundManager").AddComponent<InShip_SoundManager>();
		Node(sound.gameObject, "SoundPF").AddComponent<AudioSource>().maxDistance = 2000f;
		sound.CamOBJ = cam.transform;
		sound.MusicVolume = sound.EffecVolume = 1f;

		// The pools and their projectile templates.
		GameObject pools = Node(db, "Pools_OBJ");
		Missile_ObjectPool_User missileUser = Node(pools, "Missile_Pool_User").AddComponent<Missile_ObjectPool_User>();
		missileUser.Missile_PF = Projectile<User_Missile>(prefabs, "User_Missile");
		missileUser.Pool_Length = 10;
		Missile_ObjectPool_Enemy missileEnemy = Node(pools, "Missile_Pool_Enemy").AddComponent<Missile_ObjectPool_Enemy>();
		missileEnemy.Missile_PF = Projectile<Enemy_Missile>(prefabs, "Enemy_Missile");
		missileEnemy.Pool_Length = 10;
		Bullet_ObjectPool_User bulletUser = Node(pools, "Bullet_Pool_User").AddComponent<Bullet_ObjectPool_User>();
		bulletUser.Bullet_PF = Projectile<User_Bullet>(prefabs, "User_Bullet");
		bulletUser.Pool_Length = 20;
		Bullet_ObjectPool_Enemy bulletEnemy = Node(pools, "Bullet_Pool_Enemy").AddComponent<Bullet_ObjectPool_Enemy>();
		bulletEnemy.Bullet_PF = Projectile<Enemy_Bullet>(prefabs, "Enemy_Bullet");
		bulletEnemy.Pool_Length = 20;

		// The plane the touches hit, and the order pointer / selection marker (re-parented onto ships by the code).
		GameObject plane = Node(db, "TouchPlane");
		plane.tag = "TouchCheck";
		plane.AddComponent<BoxCollider>().size = new Vector3(4000f, 0.1f, 4000f);
		GameObject pointer = Node(db, "SelectPointer");
		GameObject target = Node(db, "SelectTarget");
		Node(target, "SkillRange");

		// The UI.
		GameObject ui = Node(db, "UI Root");
		Camera uiCamera = Node(ui, "Camera").AddComponent<Camera>();
		uiCamera.orthographic = true;
		GameObject loading = Node(ui, "Loading");
		loading.AddComponent<UIPanel>();
		Node(loading, "Line").AddComponent<UISprite>().spriteName = "99_Line_Pixel";
		Node(loading, "Logo").AddComponent<UISprite>().spriteName = "Loading";

		GameObject dialogue = Node(ui, "Dialogue");
		Node(dialogue, "DialogueLabel").AddComponent<UILabel>();
		Node(dialogue, "DialogueLabel").AddComponent<TypewriterEffect>();
		Node(dialogue, "DialoguePerson_Left").AddComponent<UITexture>();
		Node(dialogue, "DialoguePerson_Right").AddComponent<UITexture>();
		Node(dialogue, "DialogueArrow");
		dialogue.SetActive(false);

		GameObject camMode = Node(ui, "CamMode");
		GameObject basic = Node(ui, "Basic");
		GameObject info = Node(basic, "SelectShipInfo");
		foreach (string button in new[] { "AutoMoveButton", "AutoSkillButton" })
			Node(info, button).AddComponent<UISprite>();
		foreach (string part in new[] { "HullValue", "HullSlider", "HullSliderBG", "BreakType01", "BreakType02", "BreakType03", "BreakTypeResist01", "BreakTypeResist02", "BreakTypeResist03" })
			if (part == "HullValue") Node(info, "HullInfoFrame/" + part).AddComponent<UILabel>(); else Node(info, "HullInfoFrame/" + part).AddComponent<UISprite>();
		for (int i = 1; i <= 6; i++)
		{
			Node(info, "Lock0" + i).AddComponent<UISprite>();
			GameObject skill = Node(info, "ShipSkill0" + i);
			skill.AddComponent<UISprite>();
			Node(skill, "ShipSkillIcon").AddComponent<UISprite>();
			Node(skill, "ShipSkillCoolTime").AddComponent<UILabel>();
			Node(skill, "ShipSkillName").AddComponent<UILabel>();
		}
		UI_AllyShipInteractive[] tray = new UI_AllyShipInteractive[3];
		for (int i = 0; i < 3; i++) tray[i] = Node(basic, "Tray/Unit0" + (i + 1)).AddComponent<UI_AllyShipInteractive>();
		GameObject slow = Node(basic, "SlowMotion");
		InShip_SlowMotion slowMotion = slow.AddComponent<InShip_SlowMotion>();
		slowMotion.ui_SlowMotion = slow.AddComponent<UISprite>();
		UISprite camRot = Node(basic, "CamRotMode").AddComponent<UISprite>();
		UISprite camSlide = Node(basic, "CamSlideMode").AddComponent<UISprite>();
		UILabel[] mission = new UILabel[6];
		string[] missionLabels = { "Title", "Subtitle", "WinCondition", "LoseCondition", "CautionWinCondition", "CautionLoseCondition" };
		for (int i = 0; i < 6; i++)
		{
			mission[i] = Node(basic, "Mission/" + missionLabels[i]).AddComponent<UILabel>();
			if (i >= 4) mission[i].gameObject.AddComponent<TweenAlpha>();
		}
		UIWidget breakSlow = Node(basic, "BreakSlow").AddComponent<UIWidget>();
		GameObject circlePivot = Node(basic, "SelectCirclePivot");
		GameObject circle = Node(circlePivot, "SelectCircle");
		GameObject skillRange = Node(basic, "SelectSkillRange");
		skillRange.AddComponent<UISprite>();

		Option(ui);	// its Start hides it
		GameObject quit = Node(ui, "Quit");
		Node(quit, "Frame/Buttons").AddComponent<GameQuitPopup>();	// the menu's quit popup: QuitGame, QuitCancel
		foreach (string button in new[] { "Confirm", "Cancel" }) Node(quit, "Frame/Buttons/" + button);
		quit.SetActive(false);

		GameObject result = Node(ui, "Result");
		foreach (string line in new[] { "RLine01", "LLine01" }) Node(result, "Line/" + line).AddComponent<TweenScale>();
		GameObject win = Node(result, "WinFrame");
		foreach (string label in new[] { "ScoreLabel", "DeadEnemyIcon", "RewardParticleIcon", "RewardGoldIcon", "PlayTimeLabel" })
			Node(win, label + "/Label").AddComponent<UILabel>();
		for (int i = 0; i < 3; i++) Node(win, "Unit_0" + i + "/Icon").AddComponent<UISprite>();
		Node(win, "Scroll View").AddComponent<UIScrollView>();
		GameObject slot = Node(win, "Scroll View/ResultItemSlot");
		slot.AddComponent<UISprite>();
		Node(slot, "ShipIcon").AddComponent<UISprite>();
		GameObject itemIcon = Node(slot, "ItemIcon");
		itemIcon.AddComponent<UISprite>();
		for (int i = 0; i < 5; i++) Node(itemIcon, "Star_0" + i).SetActive(false);
		Node(win, "ScrollBar").AddComponent<UIScrollBar>();
		Node(win, "LeftScrollArrow").AddComponent<UISprite>();
		Node(win, "RightScrollArrow").AddComponent<UISprite>();
		GameObject lose = Node(result, "LoseFrame");
		for (int i = 0; i < 3; i++)
		{
			Node(lose, "Unit_0" + i).AddComponent<UISprite>();
			Node(lose, "Unit_0" + i + "/Icon").AddComponent<UISprite>();
			Node(lose, "Unit_0" + i + "/Status").AddComponent<UISprite>();
		}
		GameObject over = Node(result, "GameOverFrame");
		Node(over, "Unit").AddComponent<UISprite>();
		Node(over, "Icon").AddComponent<UISprite>();
		Node(over, "ScoreLabel").AddComponent<UILabel>();
		Node(over, "StatLabel").AddComponent<UILabel>().text = "$%DI$%TT";
		Node(result, "DialogueFrame/Label").AddComponent<UILabel>();
		Node(result, "BridgeButton").AddComponent<UISprite>();

		// The level manager and its inspector links.
		InShip_LevelManager lm = cam.AddComponent<InShip_LevelManager>();
		lm._SoundOBJ = sound;
		lm.slowMotion = slowMotion;
		lm._PoolsOBJ = pools;
		lm.selectTarget = target.transform;
		lm.InstWaveNearRange = 200f;
		lm.InstWaveFarRange = 400f;
		lm.WarpTimeMinInterval = 1f;
		lm.WarpTimeMaxInterval = 2f;
		lm.skyBoxArray = new Material[6];
		for (int i = 0; i < 6; i++) lm.skyBoxArray[i] = new Material { name = "Skybox0" + i };
		lm.liteRot = new Vector3[6];
		lm.liteColor = new[] { Color.white, Color.white, Color.white, Color.white, Color.white, Color.white };
		lm.liteIntensity = new[] { 1f, 1f, 1f, 1f, 1f, 1f };
		lm.liteOBJ = Node(db, "Directional Light").AddComponent<Light>();
		lm.StarsOBJ = Node(db, "Stars").transform;
		Node(db, "Stars/Stars01");
		Node(db, "Stars/Stars02");
		lm.EnvironmentOBJs = new[] { Node(db, "Environment/Nebula"), Node(db, "Environment/Asteroids") };
		foreach (GameObject env in lm.EnvironmentOBJs) env.SetActive(false);
		GameObject warpEnd = Node(prefabs, "WarpEndEff");
		Node(warpEnd, "Particle").AddComponent<ParticleSystem>();
		lm.WarpEndEffOBJ = warpEnd;
		lm.WarpStartEffOBJ = Node(prefabs, "WarpStartEff");

		InShip_LevelManager.GUI_Setting gui = lm.gui_Setting;
		gui.uiCamera = uiCamera;
		gui.bb_Loading = loading;
		gui.bb_CamRotMode = camRot;
		gui.bb_CamSlideMode = camSlide;
		gui.ui_MissionTitle = mission[0];
		gui.ui_MissionSubtitle = mission[1];
		gui.ui_MissionWinCondition = mission[2];
		gui.ui_MissionLoseCondition = mission[3];
		gui.ui_MissionCautionWinCondition = mission[4];
		gui.ui_MissionCautionLoseCondition = mission[5];
		gui.ui_DialogueRoot = dialogue;
		gui.ui_CamModeRoot = camMode;
		gui.ui_BasicRoot = basic;
		gui.bb_BreakSlow = breakSlow;
		gui.FollowInfo = FollowInfoPrefab(prefabs);
		gui.bb_AllyUnitStatus = tray;
		gui._SelectShipInfoUIRoot = info.transform;
		gui._ResultUIRoot = result.transform;
		gui._OptionUIRoot = Child(ui, "Option").transform;
		gui._QuitUIRoot = quit.transform;
		gui.selectPointer = pointer;
		gui.selectTarget = target;
		gui.ui_SelectCirclePivot = circlePivot;
		gui.ui_SelectCircle = circle;
		gui.ui_SelectSkillRange = skillRange;

		// The ships the missions spawn.
		List<InShip_LevelManager.ShipOBJAttribute> allies = new List<InShip_LevelManager.ShipOBJAttribute>();
		foreach (string index in AllyShipIndexes) allies.Add(new InShip_LevelManager.ShipOBJAttribute(index, ShipPrefab(prefabs, index, "Player")));
		List<InShip_LevelManager.ShipOBJAttribute> enemies = new List<InShip_LevelManager.ShipOBJAttribute>();
		foreach (string index in EnemyShipIndexes) enemies.Add(new InShip_LevelManager.ShipOBJAttribute(index, ShipPrefab(prefabs, index, "Enemy_Ship")));
		// The NPCs' fixed points, named by their create points: start and exit of the escort (102xx) and the escape (105xx).
		List<InShip_LevelManager.ShipOBJAttribute> missionOBJs = new List<InShip_LevelManager.ShipOBJAttribute>();
		missionOBJs.Add(new InShip_LevelManager.ShipOBJAttribute("010110101", MissionZonePrefab(prefabs)));
		foreach (string index in new[] { "10201", "10202", "10501", "10502" }) missionOBJs.Add(new InShip_LevelManager.ShipOBJAttribute(index, Node(prefabs, "Point_" + index)));
		lm.shipOBJsData.missionOBJs = missionOBJs.ToArray();
		lm.shipOBJsData.allyShips = allies.ToArray();
		lm.shipOBJsData.enemyShips = enemies.ToArray();

		if (tutorial) Tutorial(db, ui, lm);

		// Kept across the stages of a combo mission (its Awake keeps the first one).
		Root("ComboMissionData").AddComponent<InShip_ComboMissionData>();
	}

	// The tutorial battle: Chindy against two blockade runners (the tutorial silences their guns; her cannon alone must
	// sink them), the waves held until the tutorial lets them warp in; the tutorial's tooltip frame with its Next
	// button, the curtains and check marks, the warp and way points.
	static void Tutorial(GameObject db, GameObject ui, InShip_LevelManager lm)
	{
		InShip_LevelManager.StageWave allies = new InShip_LevelManager.StageWave();
		allies.createShip.Add(new InShip_LevelManager.ShipCount(10101, 1));
		allies.waveProgressOption.waveRequirements = -1;
		InShip_LevelManager.StageWave enemies = new InShip_LevelManager.StageWave();
		enemies.createShip.Add(new InShip_LevelManager.ShipCount(20103, 2));
		enemies.waveProgressOption.waveRequirements = -1;
		lm.stageLevel.allyLevel.Add(allies);
		lm.stageLevel.enemyLevel.Add(enemies);

		GameObject root = Node(ui, "Tutorial");
		InShip_TutorialManager tutorial = root.AddComponent<InShip_TutorialManager>();
		tutorial.LM = lm;
		tutorial.ChindyWarpPoint = Node(db, "ChindyWarpPoint").transform;
		tutorial.EnemyWarpPoint = Node(db, "EnemyWarpPoint").transform;
		tutorial.EnemyWarpPoint.position = new Vector3(0, 0, 400);
		tutorial.WayPoint = Node(db, "WayPoint").transform;
		tutorial.ObstacleList = Node(db, "ObstacleList").transform;
		tutorial.NonOrderFrame = Node(root, "NonOrderFrame");
		tutorial.FirstCurtainFrame = Node(root, "FirstCurtainFrame");
		tutorial.SecondCurtainFrame = Node(root, "SecondCurtainFrame");
		foreach (GameObject frame in new[] { tutorial.NonOrderFrame, tutorial.FirstCurtainFrame, tutorial.SecondCurtainFrame }) frame.SetActive(false);
		tutorial.ToolTipBG = Node(root, "ToolTip/BG");
		tutorial.ToolTipText = Node(root, "ToolTip/BG/Text").AddComponent<UILabel>();
		// A tooltip text for each step the tutorial counts (ToolTipProgressNum 0..15), as the inspector sizes them.
		tutorial.IsUseToolTip = new bool[16];
		tutorial.T_ToolTipText = new string[16];
		tutorial.ToolTipNextButton = Node(root, "ToolTip/NextButton");
		tutorial.ShipCheckUI = Node(root, "ToolTip/ShipCheck").transform;
		tutorial.TargetCheckUI = Node(root, "ToolTip/TargetCheck").transform;
		tutorial.GeneratorCheckUI = Node(root, "ToolTip/GeneratorCheck").transform;
		tutorial.ToolTipBG.SetActive(false);
		tutorial.ToolTipNextButton.SetActive(false);
		foreach (Transform check in new[] { tutorial.ShipCheckUI, tutorial.TargetCheckUI, tutorial.GeneratorCheckUI }) check.gameObject.SetActive(false);
	}

	// The object at PATH below PARENT, made (as a real scene object, not a blank placeholder) where missing: the scripts
	// of the battle look for components up and down these trees, and a placeholder would answer with a blank one.
	static GameObject Node(GameObject parent, string path)
	{
		Transform t = parent.transform;
		foreach (string part in path.Split('/'))
		{
			Transform next = null;
			for (int i = 0; i < t.childCount; i++) if (t.GetChild(i).name == part) { next = t.GetChild(i); break; }
			if (next == null)
			{
				next = new GameObject(part).transform;
				next.SetParent(t, false);
			}
			t = next;
		}
		return t.gameObject;
	}

	// A projectile template (missile or bullet) with the looks its set-up chooses from.
	static GameObject Projectile<T>(GameObject prefabs, string name) where T : MonoBehaviour
	{
		GameObject go = Node(prefabs, name);
		SphereCollider collider = go.AddComponent<SphereCollider>();
		collider.isTrigger = true;
		collider.radius = 2f;
		go.AddComponent<Rigidbody>().isKinematic = true;
		T script = go.AddComponent<T>();
		// Its looks: the flare, the bodies and hits by shooter style, the trails.
		GameObject flare = Node(go, "Flare");
		GameObject[] bullets = { Node(go, "Bullet0"), Node(go, "Bullet1") };
		GameObject[] hits = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			hits[i] = Node(go, "Hit" + i);
			Node(hits[i], "Particle").AddComponent<ParticleSystem>();
		}
		TrailRenderer[] burners = new TrailRenderer[3];
		for (int i = 0; i < 3; i++) burners[i] = Node(go, "Burner" + i).AddComponent<TrailRenderer>();
		typeof(T).GetField("Flare").SetValue(script, flare);
		typeof(T).GetField("Bullet").SetValue(script, bullets);
		typeof(T).GetField("Hit").SetValue(script, hits);
		typeof(T).GetField("Burner").SetValue(script, burners);
		return go;
	}

	// The ship overlay (hull and energy bars, name, damage numbers) that the level manager adds for each ship.
	static GameObject FollowInfoPrefab(GameObject prefabs)
	{
		GameObject go = Node(prefabs, "FollowInfo");
		UI_FollowInfo info = go.AddComponent<UI_FollowInfo>();
		info.hullCount = Node(go, "Hull/HullCount").AddComponent<UILabel>();
		info.hullUI = Node(go, "Hull/HullBar").AddComponent<UISprite>();
		info.powerUI = Node(go, "Hull/PowerBar").AddComponent<UISprite>();
		// The mission object's gauge (what is left of it, shown while a ship draws on it).
		GameObject mission = Node(go, "MissionStatus");
		info.MissionStatusCaseTP = new[] { Node(mission, "CaseLeft").AddComponent<TweenPosition>(), Node(mission, "CaseRight").AddComponent<TweenPosition>() };
		info.MissionStatusIcon = Node(mission, "Icon").AddComponent<UISprite>();
		info.MissionStatusIconTP = info.MissionStatusIcon.gameObject.AddComponent<TweenPosition>();
		info.MissionStatusLabel = Node(mission, "Label").AddComponent<UILabel>();
		info.LastMissionStatusLabel = Node(mission, "LastLabel").AddComponent<UILabel>();
		mission.SetActive(false);
		return go;
	}

	// A ship: InShip_Status, ShipMoveControl, InShip_Skill and InShip_EFFControl on the root; the body (team tag,
	// User_Ship or Enemy_Ship) under the mobility pivot, with the weapon slots and the drone bays.
	static GameObject ShipPrefab(GameObject prefabs, string index, string team)
	{
		GameObject go = Node(prefabs, "Ship_" + index);
		go.AddComponent<BoxCollider>();
		go.AddComponent<Rigidbody>();
		InShip_Status status = go.AddComponent<InShip_Status>();
		ShipMoveControl move = go.AddComponent<ShipMoveControl>();
		go.AddComponent<InShip_Skill>();
		go.AddComponent<InShip_EFFControl>();
		GameObject body = Node(go, "Mobility/Body");
		body.tag = team;
		body.AddComponent<MeshFilter>().mesh = new Mesh { name = "Hull", vertices = new[] { new Vector3(-12f, -5f, -20f), new Vector3(12f, 5f, 20f) } };
		body.AddComponent<BoxCollider>().size = new Vector3(20f, 10f, 40f);
		if (team == "Player") body.AddComponent<User_Ship>(); else body.AddComponent<Enemy_Ship>();
		status.shipBody = body;
		move.shipScale = Node(go, "ShipScale");
		for (int i = 1; i <= 2; i++)
		{
			GameObject slot = Node(body, "WeaponSlot0" + i);
			slot.tag = team;
			slot.AddComponent<User_Weapon>();
			Node(slot, "Body/Barrel/Attack").AddComponent<ParticleSystem>();
			Node(slot, "Body/Barrel/Missile Launcher");
			Node(slot, "Body/Barrel/Laser").AddComponent<LaserScript>();
		}
		// Skill objects by skill slot, as the ships' DefaultSkill01..06 (Inship_*_Vessel_Status.xml) use them.
		GameObject[] skillOBJ = new GameObject[6];
		switch (index)
		{
			case "10101": case "20101":
				skillOBJ[2] = DronePrefab(prefabs, body, 2);
				skillOBJ[3] = MinePrefab(prefabs);
				skillOBJ[4] = WarpPrefab(prefabs);
				skillOBJ[5] = ExplosionPrefab(prefabs);
				break;
			case "10102":
				skillOBJ[2] = DronePrefab(prefabs, body, 2);
				break;
			case "20102":
				skillOBJ[1] = ContainerRoot(body);
				skillOBJ[2] = ExplosionPrefab(prefabs);
				break;
		}
		go.GetComponent<InShip_Skill>().skillOBJs.skillOBJ = skillOBJ;
		return go;
	}

	// A mission object, named by its mission type, object type and object index ("01"+"01"+"10101": the shield
	// healing zone): the status scripts on the root, Mission_OBJ on the body (tag "Mission") with its range "Quad",
	// and the zone's effect as the second status effect.
	static GameObject MissionZonePrefab(GameObject prefabs)
	{
		GameObject go = Node(prefabs, "Zone_010110101");
		go.AddComponent<BoxCollider>();
		go.AddComponent<Rigidbody>();
		InShip_Status status = go.AddComponent<InShip_Status>();
		go.AddComponent<ShipMoveControl>().shipScale = Node(go, "ShipScale");
		go.AddComponent<InShip_Skill>();
		InShip_EFFControl eff = go.AddComponent<InShip_EFFControl>();
		GameObject heal = Node(go, "HealEffect");
		heal.AddComponent<ParticleSystem>();
		eff.statusEff = new[] { Node(go, "Effect"), heal };
		GameObject body = Node(go, "Mobility/Body");
		body.tag = "Mission";
		body.AddComponent<MeshFilter>().mesh = new Mesh { name = "Zone", vertices = new[] { new Vector3(-20f, -5f, -20f), new Vector3(20f, 5f, 20f) } };
		body.AddComponent<Mission_OBJ>();
		Node(body, "Quad").AddComponent<MeshRenderer>();
		Node(body, "Quad").SetActive(false);
		status.shipBody = body;
		return go;
	}

	// The drone squadron: the root (isRoot) with the drone templates under its child 0, named by the skill-object
	// indexes; the ship's bay "Skill0N" (its ReadyPoint and take-off point, and a door).
	static GameObject DronePrefab(GameObject prefabs, GameObject body, int skillNum)
	{
		GameObject bay = Node(body, "Skill0" + (skillNum + 1));
		Node(bay, "ReadyPoint/TakeOff");
		Node(bay, "DroneDoor").AddComponent<TweenRotation>();
		GameObject go = Node(prefabs, "Drone");
		if (go.GetComponents<InShip_Drone>().Length > 0) return go;
		go.AddComponent<InShip_Drone>().isRoot = true;
		foreach (string index in new[] { "1001", "2001" })
		{
			GameObject drone = Node(go, "3D/" + index);
			drone.AddComponent<InShip_Drone>();
			Node(drone, "Attack/Turret").AddComponent<ParticleSystem>();
			Node(drone, "DeadEFF").AddComponent<ParticleSystem>();
			drone.SetActive(false);
		}
		return go;
	}

	// The mine field: the root (isRootOBJ) with its mine and explosion templates.
	static GameObject MinePrefab(GameObject prefabs)
	{
		GameObject go = Node(prefabs, "MineField");
		if (go.GetComponents<InShip_MineOBJ>().Length > 0) return go;
		InShip_MineOBJ root = go.AddComponent<InShip_MineOBJ>();
		root.isRootOBJ = true;
		GameObject mine = Node(go, "Mine");
		mine.AddComponent<SphereCollider>().isTrigger = true;
		mine.AddComponent<Rigidbody>().isKinematic = true;
		mine.AddComponent<InShip_MineOBJ>();
		root.mineOBJ = mine;
		root.mineExplosionEFF = Node(go, "MineExplosion");
		Node(root.mineExplosionEFF, "Particle").AddComponent<ParticleSystem>();
		return go;
	}

	// The warp: its three effects, each with two particle systems.
	static GameObject WarpPrefab(GameObject prefabs)
	{
		GameObject go = Node(prefabs, "Warp");
		if (go.GetComponents<InShip_WarpOBJ>().Length > 0) return go;
		foreach (string eff in new[] { "03_Skan_WarpCordinateInputWait", "03_Skan_WarpCordinateInput", "03_Skan_WarpArrive" })
		{
			Node(go, eff + "/Particle0").AddComponent<ParticleSystem>();
			Node(go, eff + "/Particle1").AddComponent<ParticleSystem>();
		}
		go.AddComponent<InShip_WarpOBJ>()._WarpEFFs = new InShip_WarpOBJ.WarpEFFs(go.transform);
		return go;
	}

	// The orbital strike: a growing trigger sphere with its effect (child 0).
	static GameObject ExplosionPrefab(GameObject prefabs)
	{
		GameObject go = Node(prefabs, "Explosion");
		if (go.GetComponents<InShip_ExplosionOBJ>().Length > 0) return go;
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.enabled = false;	// until the strike is armed
		go.AddComponent<InShip_ExplosionOBJ>();
		Node(go, "EFF/Particle").AddComponent<ParticleSystem>();
		return go;
	}

	// The supply containers: a live child "ContainerRoot" of the ship, each capsule with its inject and explosion parts.
	static GameObject ContainerRoot(GameObject body)
	{
		GameObject go = Node(body, "ContainerRoot");
		go.AddComponent<InShip_Container>();
		for (int i = 1; i <= 3; i++)
		{
			GameObject capsule = Node(go, "Capsule0" + i);
			capsule.AddComponent<SphereCollider>().isTrigger = true;
			capsule.AddComponent<Rigidbody>().isKinematic = true;
			capsule.AddComponent<InShip_Container>();
			Node(capsule, "Capsule_Inject").SetActive(false);
			Node(capsule, "Capsule_Explosion").AddComponent<ExplosionControl>();
		}
		return go;
	}

	// 998_InshipEnding: the cut-scene fades its curtain out, then leaves for the Bridge.
	static void InShipEnding()
	{
		GameObject root = Root("Cut Scene");
		InShip_CutSceneManager cut = root.AddComponent<InShip_CutSceneManager>();
		cut.Obj = root;
		Node(root, "Audio").AddComponent<AudioSource>();
		cut.SceneChangeTrigger = Node(root, "Curtain").AddComponent<MeshRenderer>();
		root.AddComponent<CurtainAnimation>().Curtain = cut.SceneChangeTrigger;
	}
}

// The ending cut-scene's animation clip, in its plainest form: it fades the curtain's material alpha to 0.
public class CurtainAnimation : MonoBehaviour
{
	public Renderer Curtain;
	public float Length = 5f;

	void Update()
	{
		Color c = Curtain.material.color;
		c.a = Mathf.Max(0f, c.a - Time.deltaTime / Length);
		Curtain.material.color = c;
	}
}
