// Damage and destruction, on a level placed as the editor would.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a fresh instance for each test, so the constructor below sets up the current
/// player, a bare Ship and a level controller before every test.
/// </summary>
public class DamageTests : Play
{
	protected readonly LevelControler lcs;
	protected readonly CurrentLevelVars vars;

	public DamageTests()
	{
		PlayerPrefs.SetString("CurrentPlayer", "Player1");
		new GameObject("Ship");
		// The names listed here are the ones the tests read: Stat reads them under Player1c plus
		// the name, and the score is read under Player1tScore.
		lcs = PlaceLevelControler(l => l.GetComponent<CurrentLevelVars>().GenericPrefNames = new[] { "Score", "Tank", "EnemiesKilled", "HayBalesDestroyed", "GameComplete" });
		vars = lcs.GetComponent<CurrentLevelVars>();
	}

	// An object with a trigger sphere at p.
	protected static GameObject Hitter(string tag, Vector3 p)
	{
		var g = new GameObject(tag) { tag = tag };
		g.transform.position = p;
		g.AddComponent<SphereCollider>().isTrigger = true;
		return g;
	}

	/// <summary>
	/// The asserts tell materials apart by name alone.
	/// </summary>
	protected static Material Mat(string name) { return new Material { name = name }; }

	// A tank as the editor sets it up: 100 HP, a shell takes 40, it ignites at 70 HP or less and burns 10 HP a second.
	protected static Damage Tank(Vector3 p)
	{
		// The three DamageTrigger arrays go by index: a Shell takes 40 and does not ignite at
		// once; a Molotov takes 5 and ignites at once.
		return Place<Damage>("Tank", d =>
		{
			d.transform.position = p;
			d.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
			d.MainMeshObject = Engine.Child(d.gameObject, "TankMesh");
			d.MainMeshObject.AddComponent<Renderer>();
			d.CanBeDestroyed = true;
			d.TotalHitPoints = 100; d.HPToIgnightAt = 70; d.BurnPointsPerSec = 10;
			d.BurnMaterials = new[] { Mat("Burnt1"), Mat("Burnt2") };
			d.DamageTriggerTags = new[] { "Shell", "Molotov" };
			d.DamageTriggerPointsPerTag = new float[] { 40, 5 };
			d.DamageTriggerInstantIgnight = new[] { false, true };
			d.BurnEffectAttachment = Engine.Prefab("TankFire");
			d.BurntDestroyedObject = Engine.Prefab("BurntTank");
			// The explosion pays 100 points and 50 credits, lives 2 s, then leaves a Crater, and
			// it brings a points sign that times out after 3 s.
			d.ExplodeDestroyedObject = Prefab<ObjectDeath>("TankExplosion", o =>
			{
				o.PointsToAddOnDeath = 100; o.CreditToAddOnDeath = 50; o.TimeToLive = 2;
				o.StatToAdd = "EnemiesKilled"; o.StatAmountToAdd = 1;
				o.SpawnObjectOnDeath = Engine.Prefab("Crater");
				o.PointsGObject = Prefab<GoalDisplay>("TankPoints", g =>
				{
					g.gameObject.AddComponent<TextMesh>();
					g.gameObject.AddComponent<TimeOutDestruction>().timeOut = 3;
				});
			});
			d.StatsOnOff = true;
			// FireStatToAdd is counted on ignition, as the first test's HayBalesDestroyed of 1
			// shows.
			d.KillStatToAdd = "Tank"; d.FireStatToAdd = "HayBalesDestroyed";
		});
	}

	/// <summary>
	/// For example, Stat("Tank") reads Player1cTank.
	/// </summary>
	protected int Stat(string name) { return vars.GetIntVal("Player1c" + name); }

	[Fact]
	public void ShellsSetATankOnFireAndBlowItUpForPointsCreditsAndStats()
	{
		var tank = Tank(new Vector3(10, 0, 0));
		// A frame runs first so the tank has started before the shell's trigger appears.
		Engine.Frame();
		var shell = Hitter("Shell", new Vector3(10, 1, 0));
		Engine.Frame();
		// 100 - 40 = 60, which is at or below HPToIgnightAt 70, so the tank catches fire and
		// carries the TankFire copy as a child.
		Assert.Equal(60, tank.chitpoints);
		Assert.True(tank.onfire);
		Assert.NotNull(tank.transform.FindChild("TankFire(Clone)"));
		Assert.Equal(1, Stat("HayBalesDestroyed"));
		// The shell is removed so it cannot hit again while the tank burns.
		UnityEngine.Object.Destroy(shell.gameObject);
		Engine.Seconds(2.5f);
		// Only 20 of the 25 HP that 2.5 s at 10 a second would take are gone: 60 - 20 = 40.
		Assert.Equal(40, tank.chitpoints);

		Hitter("Shell", new Vector3(10, 1, 0));
		// 40 - 40 = 0: the shell destroys the tank, which explodes where it stood and leaves no
		// burnt wreck.
		Engine.Frame();
		Assert.Null(GameObject.Find("Tank"));
		var boom = GameObject.Find("TankExplosion(Clone)");
		Assert.Equal(new Vector3(10, 0, 0), boom.transform.position);
		Assert.Null(GameObject.Find("BurntTank(Clone)"));
		Assert.Equal(1, Stat("Tank"));
		// Score and credits land one frame after the explosion appears, and the points sign one
		// frame after that.
		Engine.Frame();
		Assert.Equal(100, vars.GetIntVal("Player1tScore"));
		Assert.Equal(50, lcs.CurrentCredits);
		Engine.Frame();
		Assert.Equal("+100", GameObject.Find("TankPoints(Clone)").GetComponent<TextMesh>().text);
		// TimeToLive 2 ends the explosion and spawns its Crater; the points sign follows a second
		// later, at its timeOut of 3.
		Engine.Seconds(2);
		Assert.Null(GameObject.Find("TankExplosion(Clone)"));
		Assert.NotNull(GameObject.Find("Crater(Clone)"));
		Assert.Equal(1, Stat("EnemiesKilled"));
		Engine.Seconds(1);
		Assert.Null(GameObject.Find("TankPoints(Clone)"));
	}

	[Fact]
	public void FireBurnsATankOutToItsWreckAndCheatsAddNothing()
	{
		// Cheats are on for the whole test, so fire and kills add no stats, score or credits.
		PlayerPrefs.SetInt("Player1Cheats", 1);
		var tank = Tank(Vector3.zero);
		var other = Tank(new Vector3(20, 0, 0));
		// Set before the first frame, so the Jeep starts with 40 HP and a single shell destroys
		// it.
		other.TotalHitPoints = 40; other.name = "Jeep";
		Engine.Frame();
		var molotov = Hitter("Molotov", Vector3.zero);
		Engine.Frame();
		// A Molotov takes 5 and ignites at once, even though 95 is above HPToIgnightAt 70.
		Assert.Equal(95, tank.chitpoints);
		Assert.True(tank.onfire);
		Assert.Equal(0, Stat("HayBalesDestroyed"));
		molotov.transform.position = new Vector3(0, 50, 0);
		Engine.Frame();
		// The Molotov re-enters the trigger together with a Cow-tagged hitter, whose tag is not in
		// DamageTriggerTags; neither one takes any HP.
		molotov.transform.position = Vector3.zero;
		Hitter("Cow", Vector3.zero);
		Engine.Frame();
		Assert.Equal(95, tank.chitpoints);
		Hitter("Shell", Vector3.zero);
		Engine.Frame();
		// 95 - 40 = 55.
		Assert.Equal(55, tank.chitpoints);
		Engine.Seconds(1);
		// A second later the mesh wears the first burn material.
		Assert.Equal("Burnt1", tank.MainMeshObject.renderer.material.name);
		// Burning down from 55 at 10 a second, the tank ends as a BurntTank wreck rather than an
		// explosion.
		Engine.Seconds(6);
		Assert.Null(GameObject.Find("Tank"));
		Assert.NotNull(GameObject.Find("BurntTank(Clone)"));
		Assert.Null(GameObject.Find("TankExplosion(Clone)"));

		Hitter("Shell", new Vector3(20, 0, 0));
		// The Jeep drops from 40 to 0 with this shell and explodes, but under cheats it adds no
		// Tank stat, score or credits.
		Engine.Frame(2);
		Assert.NotNull(GameObject.Find("TankExplosion(Clone)"));
		Assert.Equal(0, Stat("Tank"));
		Assert.Equal(0, vars.GetIntVal("Player1tScore"));
		Assert.Equal(0, lcs.CurrentCredits);
	}

	// A hay bale burns 10 s in five stages; taken into the beam, its in-beam copy burns on for what is left.
	[Fact]
	public void ABurnHandedOnEndsWhenTheFirstBurnerSTimeIsUp()
	{
		// The bale burns for BurnTime 10 through these five materials, with StageToIgnight 1.
		Material[] mats = { Mat("Burn0"), Mat("Burn1"), Mat("Burn2"), Mat("Burn3"), Mat("Burn4") };
		var bale = Place<BurningObject>("HayBale", b =>
		{
			b.BurnTransform = Engine.Child(b.gameObject, "BaleMesh").AddComponent<Renderer>().transform;
			b.BurnMaterials = mats; b.BurnTime = 10; b.StageToIgnight = 1;
			b.DestroyedObject = Engine.Prefab("BurntBale"); b.Ignighter = Engine.Prefab("BaleFire");
		});
		var inBeam = Prefab<BurningObjectInBeam>("BaleInBeam", b =>
		{
			b.BurnTransform = Engine.Child(b.gameObject, "BaleMesh").AddComponent<Renderer>().transform;
			b.BurnMaterials = mats; b.DestroyedObject = Engine.Prefab("BurntBale");
		});
		Engine.Seconds(4.1f);
		Assert.Equal("Burn1", bale.BurnTransform.renderer.material.name);
		Assert.NotNull(bale.transform.FindChild("BaleFire(Clone)"));
		// pubInt is 1, like the stage material, and pubFloat is about 10 - 4.1 = 5.9.
		Assert.Equal(1, lcs.pubInt);
		Assert.InRange(lcs.pubFloat, 5.8f, 6.1f);

		UnityEngine.Object.Destroy(bale.gameObject);
		// The copy taken into the beam is created as the bale goes and picks up its stage on its
		// first frame.
		var held = (GameObject)UnityEngine.Object.Instantiate(inBeam, Vector3.zero, Quaternion.identity);
		Engine.Frame();
		Assert.Equal("Burn1", held.GetComponent<BurningObjectInBeam>().BurnTransform.renderer.material.name);
		Engine.Seconds(4.1f);
		Assert.Equal("Burn2", held.GetComponent<BurningObjectInBeam>().BurnTransform.renderer.material.name);
		// 5.9 - 4.1 = 1.8 left.
		Assert.InRange(lcs.pubFloat, 1.7f, 2.1f);
		Engine.Seconds(1.6f);
		// At about 9.8 s into the burn the copy still stands; by 10.2 s it has become the
		// BurntBale.
		Assert.Null(GameObject.Find("BurntBale(Clone)"));
		Engine.Seconds(0.4f);
		Assert.NotNull(GameObject.Find("BurntBale(Clone)"));
		Assert.Null(GameObject.Find("BaleInBeam(Clone)"));
	}

	// A tank's wreck: its parts with the explosive among them, the scorch and the smoke of the blast.
	[Fact]
	public void AWreckSPartsFlyApartWithTheSetPowerAndLeaveAScorch()
	{
		// ExplosviePower 500 is handed to the ExplosionAdvanced on the Explosive child, as the
		// assert on explosionPower shows.
		var parts = Prefab<ThrownPartsExploderSettings>("TankParts", t => t.ExplosviePower = 500);
		foreach (var n in new[] { "Turret", "Track" })
		{
			var part = Engine.Child(parts, n);
			part.AddComponent<Rigidbody>(); part.AddComponent<BoxCollider>();
			part.transform.localPosition = n == "Turret" ? new Vector3(0, 2, 0) : new Vector3(2, 0.5f, 0);
		}
		var bomb = Engine.Child(parts, "Explosive");
		bomb.AddComponent<ExplosionAdvanced>();
		parts.GetComponent<ThrownPartsExploderSettings>().Explosvie = bomb;
		var blast = parts.AddComponent<AlienExplosion>();
		blast.GroundBurnEffect = Engine.Prefab("Scorch"); blast.DamageEffect = Engine.Prefab("Smoke");
		// With 60 HP, the Molotov's 5 leaves 55 to burn off at 10 a second, which finishes within
		// the 7.5 s run below.
		var tank = Tank(new Vector3(5, 12, 3));
		tank.BurntDestroyedObject = parts;
		tank.TotalHitPoints = 60;
		Engine.Frame();
		Hitter("Molotov", new Vector3(5, 12, 3));
		Engine.Seconds(7.5f);
		var wreck = GameObject.Find("TankParts(Clone)");
		Assert.Equal(500, wreck.GetComponentInChildren<ExplosionAdvanced>().explosionPower);
		// From the tank's (5, 12, 3) plus their local offsets, the turret would start at y 14 and
		// the track at x 7; both have moved further out.
		Assert.True(wreck.transform.FindChild("Turret").position.y > 14.2f);
		Assert.True(wreck.transform.FindChild("Track").position.x > 7.2f);
		// The scorch lies at y 4, 8 below the blast, while the smoke stays at the blast point.
		Assert.Equal(new Vector3(5, 4, 3), GameObject.Find("Scorch(Clone)").transform.position);
		Assert.Equal(new Vector3(5, 12, 3), GameObject.Find("Smoke(Clone)").transform.position);
	}

	// A blast in a scene with no level controller adds nothing anywhere, and still spawns its crater and ends.
	[Fact]
	public void ABlastWithNoLevelControllerStillEndsOnTime()
	{
		UnityEngine.Object.Destroy(lcs.gameObject);
		// The frame lets the controller's destruction take effect before the blast is made.
		Engine.Frame();
		// TimeToLive is left at its default, and Boom is still gone within 2.1 s.
		UnityEngine.Object.Instantiate(Prefab<ObjectDeath>("Boom", o =>
		{
			o.PointsToAddOnDeath = 100; o.StatToAdd = "EnemiesKilled"; o.StatAmountToAdd = 1;
			o.PointsGObject = Prefab<GoalDisplay>("Points"); o.SpawnObjectOnDeath = Engine.Prefab("Crater");
		}));
		Engine.Seconds(2.1f);
		Assert.Null(GameObject.Find("Boom(Clone)"));
		Assert.NotNull(GameObject.Find("Crater(Clone)"));
	}

	/// <summary>
	/// Built inactive so the caller can add components before any of them start; gravity is off so
	/// the body stays where it is put.
	/// </summary>
	static GameObject Body(string name, string tag, Vector3 p, bool trigger = false)
	{
		var g = new GameObject(name) { tag = tag };
		g.active = false;
		g.transform.position = p;
		g.AddComponent<SphereCollider>().isTrigger = trigger;
		g.AddComponent<Rigidbody>().useGravity = false;
		return g;
	}

	/// <summary>
	/// Counts every live object with the name, where Find returns just one.
	/// </summary>
	static int Count(string name) { return Engine.Live().Count(g => g.name == name); }

	[Fact]
	public void DeathByTouchHonoursTheIgnoredCollisions()
	{
		// The constructor's Ship sits at the origin; once tagged and given a trigger, it is what
		// KillTag SpaceShip meets.
		GameObject.Find("Ship").tag = "SpaceShip";
		GameObject.Find("Ship").AddComponent<SphereCollider>().isTrigger = true;
		var far = new Vector3(0, 0, 30);
		var plain = Body("Bale", "Untagged", far); plain.AddComponent<DeathOnTriggerByTag>().KillTag = "SpaceShip";
		// IgnorPlayer and IgnorShip each keep their body alive through the same touch that kills
		// plain.
		var p = Body("PlayerProof", "Untagged", far); p.AddComponent<DeathOnTriggerByTag>().KillTag = "SpaceShip"; p.AddComponent<IgnorPlayer>();
		var s = Body("ShipProof", "Untagged", far); s.AddComponent<DeathOnTriggerByTag>().KillTag = "SpaceShip"; s.AddComponent<IgnorShip>();
		var fence = new GameObject("FenceFrontRightCollision") { tag = "death" };
		fence.transform.position = new Vector3(50, 0, 0);
		fence.AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
		// The fence, tagged death, ignores Tank-tagged bodies; Lava, also tagged death, ignores
		// none.
		fence.AddComponent<IgnorCollisionByTag>().IgnorTags = new[] { "Tank" };
		new GameObject("Lava") { tag = "death" }.AddComponent<BoxCollider>().transform.position = new Vector3(50, 0.5f, 0);
		var splat = Engine.Prefab("CowSplat");
		var cow = Body("Cow", "Cow", new Vector3(50, 1, 0)); cow.AddComponent<CollisionDeath>().DeathObject = splat;
		var safeCow = Body("SafeCow", "Cow", new Vector3(50, -1, 2)); safeCow.AddComponent<CollisionDeath>().DeathObject = splat; safeCow.AddComponent<IgnorDeath>();
		var tank = Body("Tank", "Tank", new Vector3(50, -1, -2)); tank.AddComponent<CollisionDeath>().DeathObject = splat;
		// All six start at once, after their components are set.
		foreach (var g in new[] { plain, p, s, cow, safeCow, tank }) g.active = true;
		Engine.Frame();
		// After a frame far off at z 30, the three are moved onto the ship at the origin.
		foreach (var g in new[] { plain, p, s }) g.transform.position = Vector3.zero;
		Engine.Frame(2);
		Assert.Equal(new[] { false, true, true }, new[] { plain, p, s }.Select(g => (bool)g));
		// safeCow carries IgnorDeath, the tank is on the fence's ignore list, and only the cow
		// dies, leaving one splat.
		Assert.Equal(new[] { false, true, true }, new[] { cow, safeCow, tank }.Select(g => (bool)g));
		Assert.Equal(1, Count("CowSplat(Clone)"));

		var smoke = Engine.Prefab("Smoke");
		var t = smoke.AddComponent<TimeOutDestruction>();
		// timeOut 1 with detachChildren set: the Ember child is let go before the smoke is
		// destroyed.
		t.timeOut = 1; t.detachChildren = true;
		Engine.Child(smoke, "Ember");
		UnityEngine.Object.Instantiate(smoke, Vector3.zero, Quaternion.identity);
		Engine.Seconds(0.9f);
		Assert.Equal(1, Count("Smoke(Clone)"));
		Engine.Seconds(0.2f);
		// The smoke is gone between 0.9 and 1.1 s, and Ember survives with no parent.
		Assert.Equal(0, Count("Smoke(Clone)"));
		Assert.Null(GameObject.Find("Ember").transform.parent);
	}
}
