// A level placed as the editor places it: the Level-Controler with its components, the ship with its children,
// and the prefabs that the level controller copies (stored variables, wreck, respawn effect, end screens).
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the level for the tests and keeps the controller, its CurrentLevelVars and the ship in
/// fields for them to drive. The constructor makes Player1 the current player, so every PlayerPrefs
/// key the tests read starts with Player1.
/// </summary>
public abstract class LevelScene : Play
{
	// The game's stat list (the menus' lists), the level's GenericPrefNames.
	protected static readonly string[] Stats = { "Score", "FarmTruck", "PoliceCar", "ArmyJeep", "ArmyTrucks", "Tank", "RadarTank", "MIB", "BoltTank", "LaserArmyJeep", "Huey", "Cows", "CowsV", "CowsF", "CowsT", "CowsK", "Shields", "Health", "ArmyMenKilled", "EnemiesKilled", "TimesKilled", "HayBalesDestroyed", "GameComplete" };
	/// <summary>
	/// Lifetime achievement names. Each gets an icon prefab named name + "Icon", and tests sum the
	/// Player1 flags over these and SpecialNames.
	/// </summary>
	protected static readonly string[] LTNames = { "MegaKill", "CopKiller", "MenInUniform", "LightMyFire", "BurnBabyBurn", "JumpedOverTheMoon", "BovinianRhapsody", "HealthHog", "RaiseShields", "DestroyAllHuemons", "BeepBeepInAJeep", "TanksForTheMemories", "RollInTheHay" };
	protected static readonly string[] SpecialNames = { "EightIsntEnough", "BrokenShield", "MegaScore", "DaBigTime", "BoardWithANail" };
	/// <summary>
	/// Set by each PlaceLevel call; a later call replaces them.
	/// </summary>
	protected LevelControler lcs;
	protected CurrentLevelVars vars;
	protected GameObject ship;

	protected LevelScene()
	{
		PlayerPrefs.SetString("CurrentPlayer", "Player1");
		// The name is what the achievements screen puts in its title.
		PlayerPrefs.SetString("Player1", "Zed");
	}

	/// <summary>
	/// Named textures let Shows and Click find a drawn texture by its name.
	/// </summary>
	protected static Texture Tex(string name) { return new Texture2D { name = name }; }

	static GameObject Icon(string name)
	{
		// The icon prefab carries the achievement name as its text and a texture of the same name.
		// Clones of it are what the achievement tests count.
		return Prefab<SetAchivementIconSize>(name + "Icon", s => { s.AchievementText = name; s.IconTexture = Tex(name); s.gameObject.AddComponent<GUITexture>(); s.gameObject.AddComponent<GUIText>(); });
	}

	static GameObject EndScreen(string name, bool gameOver)
	{
		return Prefab<EndLevelMenu>(name, m =>
		{
			m.GameOver = gameOver;
			m.MenuGUISkin = new GUISkin(); m.MenuGUISkin.box.normal.background = new Texture2D();
			m.StatsToDisplay = new[] { "Score", "TimesKilled" }; m.StatsDisplayLabel = new[] { "Score", "Deaths" };
			// Every Texture field of EndLevelMenu gets a texture named after the field, so tests
			// click buttons such as WepTexture or DeathRayBuyTextureOff by field name.
			foreach (var f in typeof(EndLevelMenu).GetFields().Where(f => f.FieldType == typeof(Texture))) f.SetValue(m, Tex(f.Name));
		});
	}

	// Places the level; the caller's set runs on the level controller before the first frame.
	protected void PlaceLevel(string level = "Level1", Action<LevelControler> set = null)
	{
		// Each level is registered once, and loadedLevel is its index in that list.
		if (!Application.levels.Contains(level)) Application.levels.Add(level);
		Application.loadedLevelName = level;
		Application.loadedLevel = Application.levels.IndexOf(level);
		ship = new GameObject("Ship");
		// Assembled while inactive and switched on last, so the ship's scripts first run with its
		// children and NewShipMove fields already set.
		ship.active = false;
		ship.AddComponent<CharacterController>().isGrounded = true;
		ship.AddComponent<AudioSource>();
		var spaceship = Engine.Child(ship, "spaceship");
		var body = Engine.Child(spaceship, "spaceshipbody");
		body.AddComponent<Renderer>();
		Engine.Child(Engine.Child(spaceship, "TractorBeam"), "Beam");
		Engine.Child(ship, "Aim").AddComponent<MouseLook>();
		var move = ship.AddComponent<NewShipMove>();
		move.Saucer = body;
		move.IdleRotateSound = new AudioClip();
		ship.active = true;

		lcs = PlaceLevelControler(l =>
		{
			vars = l.GetComponent<CurrentLevelVars>();
			var ach = l.gameObject.AddComponent<Achievements>();
			l.gameObject.AddComponent<CheckStuff>();
			vars.GenericPrefNames = Stats;
			// One special variable, so each of the five parallel arrays gets one slot.
			vars.RBSpecialVars = new[] { "Player1cCredit" }; vars.RBSpecialType = new int[1]; vars.RBSpecialString = new string[1]; vars.RBSpecialInt = new int[1]; vars.RBSpecialFloat = new float[1];
			ach.LTAchievementDisplayIcons = LTNames.Select(Icon).ToArray();
			ach.SpecialAchievemntDisplayIcons = SpecialNames.Select(Icon).ToArray();
			l.GameOverLevel = "HighScore";
			l.nightname = "Spring 1";
			l.StatToAdd = "TimesKilled";
			l.ShipBody = body;
			l.AudioListenerObject = new GameObject("Listener");
			l.AudioListenerObject.AddComponent<AudioSource>();
			// The four OnScreen fields are found by reflection from their name suffixes, and each
			// gets an empty object.
			foreach (var n in new[] { "JoyStick", "Fire", "TractorBeam", "DoD" }) typeof(LevelControler).GetField("OnScreen" + n).SetValue(l, new GameObject("OnScreen" + n));
			l.StoredVariablesGameObject = Prefab<StoredVariables>("StoredVariables");
			l.DeadShip = Engine.Prefab("ShipWreck");
			l.DropTrigger = Engine.Prefab("DropTrigger");
			// The respawn effect fades over 1 s, starting fully faded.
			l.PlayerShipRespawnEffect = Prefab<ObjectFadeIn>("RespawnEffect", f => { f.TimeToFade = 1; f.StartFadeAmount = 1; f.gameObject.AddComponent<Renderer>(); });
			l.LevelCompleteObject = EndScreen("LevelComplete", false);
			l.GameOverObject = EndScreen("GameOver", true);
			// The caller's settings run last, so they override any default above.
			if (set != null) set(l);
		});
	}

	/// <summary>
	/// Returns null when no object has that name, which tests use to check that something was
	/// removed.
	/// </summary>
	protected static GameObject Live(string name) { return GameObject.Find(name); }

	// Runs frames until the end screen has paused the game (at most 300 s), and one more to draw it.
	protected static void RunToEndScreen() { while (Time.timeScale > 0 && Time.time < 300) Engine.Frame(); Engine.Frame(); }
}
