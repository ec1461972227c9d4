// A level placed as the editor would for the tractor beam and the goal: the Level-Controler, the ship "Ship"
// with its lift, the on-screen beam button, the ground, the goal and cows.
using UnityEngine;

public abstract class BeamLevel : Play
{
	protected LevelControler lc;
	protected CurrentLevelVars vars;
	protected TractorLift lift;
	protected GameObject goal;

	protected void Level(int cheats = 0, int cowsNeeded = 10)
	{
		PlayerPrefs.SetString("CurrentPlayer", "Player1");
		PlayerPrefs.SetInt("Player1Cheats", cheats);
		lc = PlaceLevelControler(l =>
		{
			l.GetComponent<CurrentLevelVars>().GenericPrefNames = new[] { "Score", "Cows", "CowsF", "GameComplete" };
			l.CowsNeeded = cowsNeeded;
			l.LevelCompleteObject = Engine.Prefab("LevelComplete");
			l.OnScreenDoD = new GameObject("DoDButton"); l.OnScreenFire = new GameObject("FireButton");
			l.OnScreenJoyStick = new GameObject("Stick"); l.OnScreenTractorBeam = new GameObject("BeamButtonShown");
		});
		vars = lc.GetComponent<CurrentLevelVars>();

		var ship = new GameObject("Ship");
		ship.transform.position = new Vector3(0, 10, 0);
		ship.AddComponent<CharacterController>();
		var start = Engine.Child(ship, "TransporterStart");
		start.transform.localPosition = new Vector3(0, -8, 0);
		var end = Engine.Child(ship, "TransporterEnd");
		end.transform.localPosition = new Vector3(0, -1, 0);

		var buttonGo = new GameObject("TractorBeamButton");
		buttonGo.active = false;
		buttonGo.AddComponent<GUITexture>().pixelInset = new Rect(10, 10, 64, 64);
		var button = buttonGo.AddComponent<AndroidButtons>();
		button.RightSideOfScreen = false; button.TopOfScreen = false; button.xpos = 10; button.ypos = 10;
		buttonGo.active = true;

		var liftGo = Engine.Child(ship, "TractorLift");
		liftGo.active = false;
		liftGo.AddComponent<AudioSource>();
		lift = liftGo.AddComponent<TractorLift>();
		lift.LiftSpeed = 0.5f; lift.ThrowForce = 500; lift.VerticalForce = 300;
		lift.TransporterStartPos = start.transform; lift.TransporterEndPos = end.transform;
		lift.TractorBeamCone = Engine.Child(ship, "Cone");
		lift.ActivateButton = button;
		lift.ArchObject = Engine.Prefab("Arch"); lift.ArchObject.AddComponent<Rigidbody>();
		lift.EffectObject = Engine.Prefab("BeamSparkle");
		lift.BeamableTags = new[] { "cow" };
		liftGo.active = true;

		var ground = new GameObject("Ground") { tag = "ground" };
		ground.AddComponent<BoxCollider>().size = new Vector3(200, 0.2f, 200);

		// The goal, a box ahead of the ship, with its goal effect: the vortex sign is a child of that effect.
		goal = new GameObject("Goal") { tag = "goal" };
		goal.transform.position = new Vector3(0, 0, 14);
		goal.AddComponent<BoxCollider>().size = new Vector3(8, 2, 12);
		goal.AddComponent<GoalVars>();
		new GameObject("VortexBase").transform.position = new Vector3(0, 5, 14);
	}

	protected GameObject GoalHit()
	{
		var hit = Engine.Prefab("GoalHit");
		var sign = Engine.Child(hit, "VortexGateText");
		sign.AddComponent<TextMesh>();
		sign.AddComponent<VortexSignPoints>();
		sign.AddComponent<VortexSignPosition>();
		return hit;
	}

	// A cow on the ground under the ship, with its fields set as in the cow prefab.
	protected ThrowableObject Cow(Vector3 at, System.Action<ThrowableObject> set = null)
	{
		var g = new GameObject("Cow") { tag = "cow" };
		g.active = false;
		g.transform.position = at;
		g.AddComponent<SphereCollider>();
		// Resting on the ground, which the stand-in's physics does not hold up.
		g.AddComponent<Rigidbody>().isKinematic = true;
		g.AddComponent<Damage>();
		var t = g.AddComponent<ThrowableObject>();
		t.DistanceDown = 1; t.HitableLayers = -1;
		t.BaseScore = 100; t.CreditToAddOnGoal = 5; t.CowsPutInBy = 1;
		t.StatsOnOff = true; t.GoalStatToAdd = "Cows";
		t.GoalHitPrefab = GoalHit(); t.DeathPrefab = Engine.Prefab("CowSplat");
		if (set != null) set(t);
		g.active = true;
		return t;
	}

	// The player's finger on the beam button, or off it.
	protected static void HoldBeam(bool held)
	{
		Input.touches.Clear();
		if (held) Input.touches.Add(new Touch { fingerId = 1, position = new Vector2(40, 40), phase = TouchPhase.Stationary });
	}

	// Runs frames until the cow comes down to the ground, where the engine's physics would bring it to rest.
	protected static void FallToGround(ThrowableObject cow)
	{
		for (int i = 0; i < 500 && cow && cow.transform.position.y > 0.5f; i++) Engine.Frame();
		if (cow) cow.rigidbody.velocity = Vector3.zero;
		Engine.Frame();
	}

	protected int Stored(string key) { return vars.GetIntVal("Player1" + key); }
}
