// The scenes, built in code as the editor would have laid them out. Art and sound are blank
// placeholders; an inactive object serves as a prefab, out of the scene.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene from plain objects: Make creates and parents them, small helpers add engine
/// components, and script fields and button listeners are wired directly. Both MainMenu and Level
/// start with MakeGame, so every scene gets a fresh Game with its own tower, ammo and platform
/// prefabs.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Each constant serves both as an object's layer and as a bit index in a unit's target_mask;
	/// Unit always adds the brick and rock bits to the chosen target bit.
	/// </summary>
	public const int towerLayer = 8, enemyLayer = 9, brickLayer = 10, rockLayer = 11;

	public static void MainMenu()
	{
		MakeGame();
		Make("AD").AddComponent<AD>();

		var music = Make("Music");
		music.AddComponent<Image>();
		music.AddComponent<AudioSource>();
		var box = music.AddComponent<MusicBox>();
		box.track_1 = Track(1); box.track_2 = Track(2); box.track_3 = Track(3); box.track_4 = Track(4);
		box.track_5 = Track(5); box.track_6 = Track(6); box.track_7 = Track(7);
		box.spriteMusOn = new Sprite { name = "music on" };
		box.spriteMusOff = new Sprite { name = "music off" };
		// The Music object itself becomes the button, so clicking Music calls MusicButtonClick.
		Press(music, box.MusicButtonClick);

		var canvas = Make("Canvas");
		var ui = canvas.AddComponent<MainMenuUI>();
		ui.version = Label("version", canvas);

		ui.panelMain = Make("MainPanel", canvas);
		var buttons = Make("MainButtons", ui.panelMain);
		// mainButtonsPanel is a non-public field of MainMenuUI, so it is set through reflection
		// instead of being assigned like the other panels.
		Set(ui, "mainButtonsPanel", buttons);
		Button("Play", buttons, ui.ClickGame).gameObject.AddComponent<RandomColor>();
		Button("Research", buttons, ui.ClickReserch);
		Button("Exit", buttons, ui.ClickExit);

		ui.panelMissions = Make("MissionsPanel", canvas);
		// Mission ids 1 and 2 match the two levels Host registers as scenes 1 and 2.
		for (int id = 1; id <= 2; id++)
		{
			var button = Button("Mission" + id, ui.panelMissions);
			var mission = button.gameObject.AddComponent<MissionButton>();
			mission.id_button = id;
			mission.id_level = id;
			mission.lock_image = Make("Lock" + id, button.gameObject).AddComponent<Image>();
			// Listeners run in the order they were added, so on each press the mission's Click
			// runs before ClickLoading.
			button.onClick.AddListener(mission.Click);
			button.onClick.AddListener(ui.ClickLoading);
		}
		Button("MissionsBack", ui.panelMissions, ui.ClickMain);

		ui.panelReserch = Make("ResearchPanel", canvas);
		var reserch = ui.panelReserch.AddComponent<Reserch>();
		reserch.armor = Label("armor", ui.panelReserch);
		reserch.health = Label("health", ui.panelReserch);
		reserch.radius = Label("radius", ui.panelReserch);
		reserch.rate = Label("rate", ui.panelReserch);
		reserch.damage = Label("damage", ui.panelReserch);
		reserch.lav25 = Make("LAV picture", ui.panelReserch).AddComponent<Image>();
		reserch.t90 = Make("T90 picture", ui.panelReserch).AddComponent<Image>();
		reserch.mamont = Make("MAMONT picture", ui.panelReserch).AddComponent<Image>();
		reserch.mamont_d = Make("MAMONT_D picture", ui.panelReserch).AddComponent<Image>();
		reserch.buratino = Make("BURATINO picture", ui.panelReserch).AddComponent<Image>();
		reserch.stars = Label("stars", ui.panelReserch);
		reserch.reserch_cost = Label("cost", ui.panelReserch);
		// One button per TypeTower value, named by the enum name, so a tower is picked with that
		// name, e.g. "click LAV".
		foreach (TypeTower type in Enum.GetValues(typeof(TypeTower)))
		{
			var button = Button(type.ToString(), ui.panelReserch);
			var tower = button.gameObject.AddComponent<TowerButton>();
			tower.type_tower = type;
			tower.aura = Make(type + " aura", button.gameObject);
			button.onClick.AddListener(tower.Click);
		}
		// The five single research types get levels 1 to 3 each, 15 buttons named type plus level;
		// cost is 5 per level, so ARMOR1 costs 5 and DAMAGE3 costs 15.
		foreach (Game.TypeReserch type in new[] { Game.TypeReserch.ARMOR, Game.TypeReserch.HEALTH, Game.TypeReserch.RADIUS, Game.TypeReserch.RATE, Game.TypeReserch.DAMAGE })
		{
			for (int level = 1; level <= 3; level++)
			{
				var button = Button(type.ToString() + level, ui.panelReserch);
				var item = button.gameObject.AddComponent<ReserchButton>();
				item.type_reserch = type;
				item.level = level;
				item.cost = 5 * level;
				item.aura = Make(button.name + " aura", button.gameObject).AddComponent<Image>();
				item.lockImage = Make(button.name + " lock", button.gameObject).AddComponent<Image>();
				button.onClick.AddListener(item.ButtonClick);
			}
		}
		// ALL5 has an aura but no lock image, and its cost of 25 equals the five level-1 buttons
		// together.
		var all5 = Button("ALL5", ui.panelReserch);
		var all5Item = all5.gameObject.AddComponent<ReserchAll5Button>();
		all5Item.type_reserch = Game.TypeReserch.ALL5;
		all5Item.cost = 25;
		all5Item.aura = Make("ALL5 aura", all5.gameObject).AddComponent<Image>();
		all5.onClick.AddListener(all5Item.ButtonClick);
		Button("Upgrade", ui.panelReserch, reserch.Upgrade);
		reserch.panelResetReserch = Make("ResetPanel", ui.panelReserch);
		Button("Reset", ui.panelReserch, () => reserch.panelResetReserch.SetActive(true));
		Button("Yes", reserch.panelResetReserch, reserch.ResetClick);
		Button("No", reserch.panelResetReserch, () => reserch.panelResetReserch.SetActive(false));
		Button("ResearchBack", ui.panelReserch, ui.ClickMain);

		ui.panelLoading = Make("LoadingPanel", canvas);
		ui.panelLoading.AddComponent<Loading>().loading = Label("loading", ui.panelLoading);

		ui.panelNoStars = Make("NoStarsPanel", canvas);
		var noStars = ui.panelNoStars.AddComponent<PanelNoStarsManager>();
		Button("WatchAd", ui.panelNoStars, noStars.ShowADS);
		Button("Close", ui.panelNoStars, () => ui.ClickNoStars(false));

		// Unlike the other panels, this one is made inactive and kept in no field of ui; only its
		// ExitApp button is wired.
		var noConnection = Make("NoConnectionPanel", canvas, false);
		Button("ExitApp", noConnection, noConnection.AddComponent<PanelNotConnectionManager>().ExitApp);
	}

	/// <summary>
	/// A level: the road from the spawn point to the headquarters, platforms beside it, a brick and
	/// a rock where shots pass, the waves (level 2 has more) and the HUD.
	/// </summary>
	public static void Level(int scene)
	{
		// MakeGame must run first: the enemy prefabs below borrow their ammo from this Game's
		// tower prefabs.
		var game = MakeGame();
		var canvas = Make("Canvas");
		var ui = canvas.AddComponent<GameUI>();
		ui.time_scale_text = Label("speed", canvas);
		ui.current_wave = Label("wave", canvas);
		ui.gold = Label("gold", canvas);
		ui.base_health = Label("hq", canvas);
		Button("Speed", canvas, ui.ClickTimeScale);
		var pause = Button("Pause", canvas, ui.ClickPause).gameObject;
		ui.imagePause = Make("pause icon", pause).AddComponent<Image>();
		// The pause button holds both icons; the play icon starts inactive, so only the pause icon
		// shows at first.
		ui.imagePlay = Make("play icon", pause, false).AddComponent<Image>();
		Button("Menu", canvas, ui.ClickMenu);
		ui.panelBackToMainMenu = Make("MenuPanel", canvas);
		Button("Continue", ui.panelBackToMainMenu, ui.ClickContinue);
		Button("Restart", ui.panelBackToMainMenu, ui.ClickRestart);
		Button("MainMenu", ui.panelBackToMainMenu, ui.ClickBackToMainMenu);
		ui.panelWinLose = Make("EndPanel", canvas);
		ui.win_lose_text = Label("result", ui.panelWinLose);
		ui.reward_stars = Label("reward", ui.panelWinLose);
		Button("EndRestart", ui.panelWinLose, ui.ClickRestart);
		Button("EndMainMenu", ui.panelWinLose, ui.ClickBackToMainMenu);
		ui.panelLoadScreen = Make("LoadScreen", canvas);
		Label("loading", ui.panelLoadScreen).text = "LOADING";
		foreach (TypeTower type in Enum.GetValues(typeof(TypeTower)))
		{
			var button = Button(type.ToString(), canvas);
			var build = button.gameObject.AddComponent<TowerButtonGUI>();
			build.type_tower = type;
			// 11025 samples at 44100 Hz make each click sound last 0.25 s.
			build.clipClick = AudioClip.Create("click", 11025, 1, 44100, false);
			build.clipErrorClick = AudioClip.Create("error", 11025, 1, 44100, false);
			button.onClick.AddListener(build.Click);
		}

		var road = Make("Road").AddComponent<Waypoints>();
		// Route order: from (-7, 0) right to (-1, 0), up to (-1, 4), then right to (5, 4), three
		// straight legs.
		var points = new[] { new Vector3(-7f, 0f, 0f), new Vector3(-1f, 0f, 0f), new Vector3(-1f, 4f, 0f), new Vector3(5f, 4f, 0f) };
		road.waypoints = new Transform[points.Length];
		for (int i = 0; i < points.Length; i++)
		{
			// Each waypoint is a child of Road; Make first puts it at Road's position, then the
			// next line moves it to its own point.
			road.waypoints[i] = Make("waypoint " + i, road.gameObject).transform;
			road.waypoints[i].position = points[i];
		}

		var hq = Make("HQ").AddComponent<HeadquatersAI>();
		hq.gameObject.tag = "headquaters";
		// The headquarters sits at the road's last point, (5, 4), where the route ends.
		hq.transform.position = points[points.Length - 1];
		hq.health = 2000f;
		hq.smallSmoke = Make("small smoke", hq.gameObject).AddComponent<ParticleSystem>();
		hq.nuclearSmoke = Make("nuclear smoke", hq.gameObject).AddComponent<ParticleSystem>();
		hq.detonation = Make("detonation", hq.gameObject).AddComponent<ParticleSystem>();
		hq.detonation.main.duration = 1f;

		// Platforms sit beside the road: P1 and P3 on either side of the first leg at x = -4, P2
		// to the right of the rise, P4 above the last leg.
		Platform("P1", new Vector3(-4f, 1.2f, 0f));
		Platform("P2", new Vector3(1f, 2f, 0f));
		Platform("P3", new Vector3(-4f, -2.2f, 0f));
		Platform("P4", new Vector3(2f, 6f, 0f));
		// The brick at (-4, -1.1) stands between P3 at (-4, -2.2) and the road at (-4, 0); the
		// rock at (2, 5) stands between P4 at (2, 6) and the road at (2, 4).
		Obstacle("Brick", "brick", brickLayer, new Vector3(-4f, -1.1f, 0f));
		Obstacle("Rock", "rock", rockLayer, new Vector3(2f, 5f, 0f));

		// Enemies share the ammo prefabs of three towers: LAV's bullet, T90's shell and MAMONT_D's
		// rocket.
		var bullet = game.prefabLAV.GetComponent<TowerAI>().ammo;
		var shell = game.prefabT90.GetComponent<TowerAI>().ammo;
		var rocket = game.prefabMamontD.GetComponent<TowerAI>().ammo;
		var spawner = Make("Spawner").AddComponent<SpawnManager>();
		spawner.waypoints = road.gameObject;
		// Arguments run health, armor, damage, range, shots per minute, speed, gold and HQ damage:
		// a JEEP_MG has 200 health, 5 armor, 20 damage, range 2, fires 60 shots a minute, moves at
		// 1, pays 100 gold and does 500 to the HQ.
		spawner.prefJeepMG = Enemy("JEEP_MG", 200f, 5f, 20f, 2f, 60f, 1f, 100, 500f, bullet);
		spawner.prefTankKrestovik = Enemy("TANK_KRESTOVIK", 250f, 20f, 60f, 2.5f, 12f, 0.7f, 300, 1000f, shell);
		spawner.prefJeepRocket = Enemy("JEEP_ROCKET", 250f, 5f, 100f, 3f, 10f, 1f, 150, 500f, rocket);
		var spawnPoint = Make("SpawnPoint");
		spawnPoint.transform.position = points[0];
		// Portal is an inactive child of SpawnPoint, handed to its SpawnPointManager.
		var portal = Make("Portal", spawnPoint, false);
		portal.AddComponent<SpriteRenderer>();
		spawnPoint.AddComponent<SpawnPointManager>().portal = portal;
		spawner.spawnPoint = spawnPoint.transform;
		// Wave arguments are number, time, jeeps, tanks and rocket jeeps; level 1 sends 2 + 2 = 4
		// enemies over two waves, and any other scene sends 2 + 4 + 6 = 12 over three.
		spawner.waves = scene == 1
			? new[] { Wave(spawner, 1, 6f, 2, 0, 0), Wave(spawner, 2, 8f, 1, 1, 0) }
			: new[] { Wave(spawner, 1, 6f, 2, 0, 0), Wave(spawner, 2, 8f, 3, 0, 1), Wave(spawner, 3, 10f, 2, 2, 2) };
	}

	/// <summary>
	/// Each wave is a SpawnWave on a child of Spawner, and its GameObject is what goes into
	/// SpawnManager.waves.
	/// </summary>
	static GameObject Wave(SpawnManager spawner, int number, float time, int jeeps, int tanks, int rocketJeeps)
	{
		var wave = Make("Wave" + number, spawner.gameObject).AddComponent<SpawnWave>();
		wave.timeSpawn = time;
		wave.amountJeepMG = jeeps;
		wave.amountTankKrestovik = tanks;
		wave.amountJeepRocket = rocketJeeps;
		return wave.gameObject;
	}

	static GameObject Enemy(string name, float health, float armor, float damage, float distance, float rate, float speed, int gold, float toHq, GameObject ammo)
	{
		// Enemies sit on enemyLayer and aim at towerLayer, plus bricks and rocks through Unit.
		var enemy = Unit<EnemiesAI>(name, "enemy", enemyLayer, towerLayer, ammo, health, armor, damage, distance, rate);
		enemy.speed_move = speed;
		enemy.cost_destroy = gold;
		enemy.damage_to_hq = toHq;
		return enemy.gameObject;
	}

	static void Obstacle(string name, string tag, int layer, Vector3 position)
	{
		var obstacle = Make(name);
		obstacle.tag = tag;
		obstacle.layer = layer;
		obstacle.transform.position = position;
		obstacle.AddComponent<SpriteRenderer>();
		obstacle.AddComponent<CircleCollider2D>().radius = 0.4f;
	}

	/// <summary>Game with the five tower prefabs and the platform prefab.</summary>
	static Game MakeGame()
	{
		// Three ammo prefabs are made once and shared: T90 and MAMONT fire the same shell,
		// MAMONT_D and BURATINO the same rocket.
		var game = Make("Game").AddComponent<Game>();
		var bullet = Ammo<BulletAI>("bullet", 8f);
		var shell = Ammo<WhizbangAI>("whizbang", 6f);
		var rocket = Ammo<RocketAI>("rocket", 5f);
		// Arguments run cost, health, armor, damage, range and shots per minute: LAV costs 2000
		// and has 1000 health, 10 armor, 100 damage and range 3, firing 120 shots a minute.
		game.prefabLAV = Tower(TypeTower.LAV, 2000, 1000f, 10f, 100f, 3f, 120f, bullet);
		game.prefabT90 = Tower(TypeTower.T90, 4000, 2000f, 40f, 150f, 3f, 20f, shell);
		game.prefabMamont = Tower(TypeTower.MAMONT, 5000, 3000f, 50f, 200f, 3f, 15f, shell);
		game.prefabMamontD = Tower(TypeTower.MAMONT_D, 6000, 2500f, 45f, 120f, 3.5f, 30f, rocket);
		game.prefabBuratino = Tower(TypeTower.BURATINO, 8000, 1500f, 20f, 400f, 4f, 10f, rocket);
		// The platform prefab is an inactive Platform at the origin; Level places its active
		// platforms with the same helper.
		game.prefabPlatform = Platform("Platform", Vector3.zero, false);
		return game;
	}

	static GameObject Tower(TypeTower type, int cost, float health, float armor, float damage, float distance, float rate, GameObject ammo)
	{
		// Towers sit on towerLayer and aim at enemyLayer; the range circle is an inactive child
		// with a sprite.
		var tower = Unit<TowerAI>(type.ToString(), "tower", towerLayer, enemyLayer, ammo, health, armor, damage, distance, rate);
		tower.type_tower = type;
		tower.cost = cost;
		tower.radius_range = Make("range circle", tower.gameObject, false);
		tower.radius_range.AddComponent<SpriteRenderer>();
		return tower.gameObject;
	}

	/// <summary>
	/// A unit prefab: a body with its collider, the turret with the gun end, and the wreck; it
	/// shoots at the target layer, and at bricks and rocks.
	/// </summary>
	static T Unit<T>(string name, string tag, int layer, int target, GameObject ammo, float health, float armor, float damage, float distance, float rate) where T : AI
	{
		var body = Make(name, null, false);
		body.tag = tag;
		body.layer = layer;
		body.AddComponent<SpriteRenderer>();
		body.AddComponent<CircleCollider2D>().radius = 0.3f;
		var ai = body.AddComponent<T>();
		ai.turret = Make("turret", body);
		ai.gun_berel_end = Make("gun end", ai.turret);
		// The body is at the origin, so this world position is a local offset of 0.35 up from the
		// turret, and a copy keeps that local offset.
		ai.gun_berel_end.transform.position = new Vector3(0f, 0.35f, 0f);
		ai.destroy_sprite = Make(name + " wreck", body);
		ai.destroy_sprite.AddComponent<SpriteRenderer>();
		ai.ammo = ammo;
		// Shifts bind before |, so this is (1 << target) | 1024 | 2048: a tower (target 9) gets
		// 3584 and an enemy (target 8) gets 3328.
		ai.target_mask.value = 1 << target | 1 << brickLayer | 1 << rockLayer;
		ai.health = health;
		ai.armor = armor;
		ai.damage = damage;
		ai.max_attack_distance = distance;
		ai.shots_per_minute = rate;
		return ai;
	}

	static GameObject Ammo<T>(string name, float speed) where T : AmmoAI
	{
		var ammo = Make(name, null, false).AddComponent<T>();
		ammo.speed_move = speed;
		ammo.smallExplosion = Make("explosion", ammo.gameObject);
		// GetField with only a name finds public fields alone, so brick dust is added only to ammo
		// types with a public brickDestroy field; the others get none.
		FieldInfo dust = typeof(T).GetField("brickDestroy");
		if (dust != null)
		{
			dust.SetValue(ammo, Make("brick dust", ammo.gameObject).AddComponent<ParticleSystem>());
		}
		return ammo.gameObject;
	}

	static GameObject Platform(string name, Vector3 position, bool active = true)
	{
		var platform = Make(name, null, active);
		platform.transform.position = position;
		platform.AddComponent<SpriteRenderer>();
		platform.AddComponent<CircleCollider2D>().radius = 0.4f;
		platform.AddComponent<PlatformAI>();
		return platform;
	}

	static AudioClip Track(int number)
	{
		// 441000 samples at 44100 Hz give a silent track of 10 s.
		return AudioClip.Create("track_" + number, 44100 * 10, 1, 44100, false);
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		// Setting transform.parent keeps the world pose, so without the next line a child would
		// stay at the origin; here each child starts on its parent's position.
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.position = parent.transform.position;
		}
		// The active state is set before any component exists, since callers add components to the
		// returned object.
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, GameObject parent)
	{
		return Make(name, parent).AddComponent<Text>();
	}

	static Button Button(string name, GameObject parent, Action onClick = null)
	{
		return Press(Make(name, parent), onClick);
	}

	static Button Press(GameObject go, Action onClick)
	{
		// With no onClick the button gets no listener, for callers such as the mission and
		// research buttons that add their own.
		var button = go.AddComponent<Button>();
		if (onClick != null)
		{
			button.onClick.AddListener(onClick);
		}
		return button;
	}

	/// <summary>A serialized private field, set the way the engine's loader sets it.</summary>
	static void Set(object target, string field, object value)
	{
		// Only non-public instance fields are searched, so a private field of a base class is not
		// found, and a wrong name leaves GetField null and makes this line throw.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
