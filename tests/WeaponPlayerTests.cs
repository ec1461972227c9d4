/*
 * These xUnit cases build small scenes on the WeaponLevel ship, run the engine for set frames or
 * seconds, and assert what the weapon, laser, plate and zapper components did. Inputs are a
 * simulated touch on an on-screen fire button, PlayerPrefs keys under the Player1 prefix, and
 * objects placed by position, tag and box size. Results are read from the level controller's
 * fields, from component fields, and from counting "(Clone)" objects in the live scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponPlayerTests : WeaponLevel
{
	AndroidButtons FireButton()
	{
		// The button's pixel inset spans 10 to 74 on both axes at the lower left, so the touch at
		// (40, 40) falls inside it.
		return Place<AndroidButtons>("OnScreenFire", b =>
		{
			b.gameObject.AddComponent<GUITexture>().pixelInset = new Rect(10, 10, 64, 64);
			b.RightSideOfScreen = false; b.TopOfScreen = false; b.xpos = 10; b.ypos = 10;
		});
	}

	static void Touch(bool down)
	{
		// The touch list is cleared first, so passing false stands for a released finger.
		Input.touches.Clear();
		if (down) Input.touches.Add(new Touch { fingerId = 1, position = new Vector2(40, 40), phase = TouchPhase.Began });
	}

	[Fact]
	public void FireButtonShootsTheBoughtZapperWhileAmmoLastsAndBreaksTheCloak()
	{
		// These keys carry the Player1 prefix because the base constructor sets CurrentPlayer to
		// Player1.
		PlayerPrefs.SetInt("Player1cDeathRayLevel", 2);
		PlayerPrefs.SetInt("Player1Zappers", 1);
		var shield = AddShield();
		var tank = Thing("Tank", "tank", new Vector3(0, 0, 20), 4);
		var reticule = new GameObject("Reticule");
		var zapper = Engine.Prefab("Zapper");
		var zt = zapper.AddComponent<ZapperTarget>();
		zt.target = reticule; zt.HitEffect = Engine.Prefab("ZapHit");
		zt.hitableobjecttags = new[] { "tank", "Shield" }; zt.ShieldTag = "Shield"; zt.ShieldHitPoints = 20;
		// Bitwise NOT of 4 gives a layer mask with every bit set except bit 2, so only layer 2 is
		// left out of the view check.
		zt.BlockViewLayers = ~4;
		var button = FireButton();
		var gun = Engine.Child(ship, "Weapon");
		gun.transform.localPosition = new Vector3(0, 0, 1.5f);
		// The gun stays inactive while its WeaponAttachment is filled in and is switched on only
		// afterwards.
		gun.active = false;
		var w = gun.AddComponent<WeaponAttachment>();
		w.WeaponToAttach1 = Engine.Prefab("Zapper1"); w.WeaponToAttach2 = zapper;
		w.FireEndDelay = 0.1f; w.FireButton = button;
		w.isDOD = true; w.LimitedAmmo = true; w.AmmoCountNum = 0;
		gun.active = true;
		Engine.Frame(2);
		lcs.IsCurrentlyCloked = true;

		Touch(true);
		Engine.Seconds(0.3f);
		// One Zapper and no Zapper1 shows the press fired WeaponToAttach2.
		Assert.Single(Clones("Zapper"));
		Assert.Empty(Clones("Zapper1"));
		Assert.Equal(0, lcs.AmmoCount[0]);
		Assert.Equal(0, lcs.CurrentZappers);
		Assert.False(lcs.IsCurrentlyCloked);
		// The tank is a 4-wide box centred at z = 20, so its near face, where the reticule lands,
		// is at z = 18.
		Assert.Equal(new Vector3(0, 0, 18), reticule.transform.position);
		Assert.Single(Clones("ZapHit"));
		Assert.Equal(50, shield.ShieldHealth);

		Touch(false);
		Engine.Frame(2);
		// This second press comes after a release and two frames, and it adds no second Zapper.
		Touch(true);
		Engine.Seconds(0.3f);
		Assert.Single(Clones("Zapper"));
	}

	[Fact]
	public void AGunOutOfAmmoEndsItsShotUnfiredAndStaysQuietWhenAmmoComes()
	{
		var gun = Engine.Child(ship, "Gun");
		gun.active = false;
		var w = gun.AddComponent<WeaponAttachment>();
		w.WeaponToAttach1 = Engine.Prefab("Bolt"); w.WeaponLight = gun.AddComponent<Light>();
		w.FireEndDelay = 0.1f; w.FireButton = FireButton(); w.LimitedAmmo = true;
		gun.active = true;
		Touch(true);
		Engine.Seconds(0.3f);
		Touch(false);
		Engine.Frame(2);
		// The press came with no ammo, and after release the gun's light is back at zero.
		Assert.Equal(0, w.WeaponLight.intensity);
		lcs.AmmoCount[0] = 1;
		// Ammo arrives while no finger is down, and no Bolt appears.
		Engine.Seconds(0.3f);
		Assert.Empty(Clones("Bolt"));
	}

	[Fact]
	public void LargeLaserNearbyWrecksTheObjectOnlyOnItsCheckedSides()
	{
		var tank = Thing("Tank", "tank", new Vector3(20, 0, 0));
		var hit = tank.AddComponent<LargeLaserHit>();
		hit.HitTags = new[] { "LargeLaser" }; hit.ShootableLayers = ~4;
		hit.DeathPrefab = Engine.Prefab("TankWreck"); hit.ObjectToDestroy = tank;
		// The tank box spans x 19 to 21 and z -1 to 1. The 1-wide laser at z = -2.5 covers z -3 to
		// -2, so it sits near the tank's -z side without touching it.
		var laser = Thing("Laser", "LargeLaser", new Vector3(20, 0, -2.5f), 1);
		Engine.Frame(3);
		Assert.True(tank);
		// At x = 21.8 the laser covers x 21.3 to 22.3. It still does not touch the box, but it is
		// now near the +x side, and one frame later the tank is gone.
		laser.transform.position = new Vector3(21.8f, 0, 0);
		Engine.Frame();
		Assert.False(tank);
		Assert.Equal(new Vector3(20, 0, 0), Clones("TankWreck").Single().transform.position);
	}

	[Fact]
	public void WeaponPlateRaisesATurretThatShootsTanksUntilItExpiresThenTheNextPlateComes()
	{
		var turret = Engine.Prefab("AlienTurret");
		turret.AddComponent<AudioSource>();
		var range = turret.AddComponent<SphereCollider>();
		range.radius = 10; range.isTrigger = true;
		turret.AddComponent<TurrentInfo>();
		var head = Engine.Child(turret, "Head");
		head.AddComponent<Renderer>();
		var missile = Engine.Prefab("Missile");
		missile.AddComponent<SphereCollider>().radius = 0.2f;
		missile.AddComponent<Rigidbody>().useGravity = false;
		var tm = missile.AddComponent<TurrentMissle>();
		tm.RocketPower = 10; tm.NormalTurnSpeed = 5; tm.ObjectExplode = Engine.Prefab("MissileBoom");
		missile.AddComponent<TurrentTargetHandOff>();
		var at = turret.AddComponent<AlienTurrent>();
		at.TargetTags = new[] { "tank" }; at.Turrent = head; at.WeaponTransform = head.transform;
		at.WeaponFirePosition = Engine.Child(head, "Muzzle").transform; at.WeaponToFire = missile; at.TargetHandOff = true;
		at.TimeBetweenShots = 1; at.TimeToLive = 5; at.DestroyedGameObject = Engine.Prefab("TurretWreck");
		at.FireMaterials = new[] { new Material() }; at.IdleMaterials = new[] { new Material() };

		var plate = Engine.Prefab("WeaponPlate");
		plate.AddComponent<Rigidbody>().isKinematic = true;
		plate.AddComponent<GroundPlateActivation>();
		var sot = plate.AddComponent<SpawnOnTimer>();
		sot.SpawnObject = turret; sot.TimeToSpawn = 1;
		sot.SpawnLocationTop = Engine.Child(plate, "Top").transform; sot.SpawnLocationBottom = Engine.Child(plate, "Bottom").transform;
		var corner = new GameObject("ThrowTo").transform;
		corner.position = new Vector3(50, 0, 10);
		var spawner = Place<PlateSpawner>("PlateSpawner", p =>
		{
			p.transform.position = new Vector3(50, 0, 0);
			p.Plate = new[] { plate }; p.RandomSpawnTime = false; p.TimeBetweenSpawn = 1;
			p.SpawnLocation = p.transform; p.ThrowToTL = p.ThrowToBR = corner;
		});
		// The tank is 6 units from the spawner, inside the raised turret's 10-unit trigger sphere.
		var tank = Thing("Tank", "tank", new Vector3(50, 0, 6));
		lcs.WeaponPlateIsDead = false;

		// With TimeBetweenSpawn at 1 second and random timing off, 2.1 seconds yields exactly one
		// plate.
		Engine.Seconds(2.1f);
		Assert.Single(Clones("WeaponPlate"));
		Assert.False(spawner.IsDead);
		// The plate's SpawnOnTimer waits TimeToSpawn, 1 second, before raising the turret.
		Engine.Seconds(1.1f);
		var raised = Clones("AlienTurret").Single();
		Assert.Equal(spawner.gameObject, raised.GetComponent<TurrentInfo>().PlateSpawner);
		Engine.Seconds(1.1f);
		Assert.Equal(tank, Clones("Missile").Single().GetComponent<TurrentMissle>().TargetObject);
		Engine.Seconds(0.7f);
		Assert.NotEmpty(Clones("MissileBoom"));
		// The turret has a TimeToLive of 5 seconds. After it expires, the test expects its wreck
		// and WeaponPlateIsDead set on the level controller.
		Engine.Seconds(3);
		Assert.False(raised);
		Assert.Single(Clones("TurretWreck"));
		Assert.True(lcs.WeaponPlateIsDead);
		Engine.Seconds(1.1f);
		// About a second after the plate is reported dead, a second plate has been thrown.
		Assert.Equal(2, Clones("WeaponPlate").Length);
	}

	[Fact]
	public void ThrowerPlateShowsItsArcAndLaunchesThrowablesAlongIt()
	{
		var arch = Engine.Prefab("ArchParticle");
		arch.AddComponent<Rigidbody>();
		var plate = Place<ThrowerPlate>("ThrowerPlate", t =>
		{
			t.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			t.ArchLauncherTop = Engine.Child(t.gameObject, "Top").transform;
			t.ArchLauncherBottom = Engine.Child(t.gameObject, "Bottom").transform;
			t.ArchParticle = arch; t.ThrowingForce = 500;
		});
		Engine.Frame(2);
		// The expected launch velocity points 45 degrees up toward +z at speed 10, about (0, 7.07,
		// 7.07), checked within 0.5.
		var up = new Vector3(0, 1, 1).normalized * 10;
		Assert.True((Clones("ArchParticle").Single().rigidbody.velocity - up).magnitude < 0.5f);
		var cow = Thing("Cow", "cow", new Vector3(0, 0, 5), 1);
		var body = cow.AddComponent<Rigidbody>();
		body.isKinematic = true;
		var tho = cow.AddComponent<ThrowableObject>();
		tho.enabled = false;
		// The cow is made at z = 5, away from the plate, and is then moved into the plate's
		// trigger at the origin. Its ThrowableObject is disabled, yet the plate still releases the
		// body and sets both flags.
		cow.transform.position = Vector3.zero;
		Engine.Frame();
		Assert.False(body.isKinematic);
		Assert.True(tho.InBeam && tho.ThrowCounter);
		Assert.True((body.velocity - up).magnitude < 0.5f);
	}

	[Fact]
	public void ZapperOnAShieldTakesItsHitPointsAndEndsOnATriggerAsThePointerShowsTheReach()
	{
		var guard = Thing("EnemyShield", "Shield", new Vector3(0, 0, 12), 4).AddComponent<Shield>();
		guard.HitEffectObject = Engine.Prefab("ShieldHit");
		var pointer = Place<LaserPointer>("LaserPointer", l =>
		{
			l.gameObject.AddComponent<LineRenderer>();
			l.hitableobjecttags = new[] { "Shield" };
		});
		var zapper = Place<ZapperTarget>("Zapper", z =>
		{
			z.gameObject.AddComponent<ZapperDestroy>();
			z.gameObject.AddComponent<SphereCollider>();
			z.target = new GameObject("Reticule"); z.hitableobjecttags = new[] { "Shield" };
			z.ShieldTag = "Shield"; z.ShieldHitPoints = 20; z.BlockViewLayers = ~4;
		});
		Engine.Frame(2);
		Assert.Equal(30, guard.ShieldHealth);
		Assert.Single(Clones("ShieldHit"));
		// The guard is a 4-wide box centred at z = 12, so the pointer's end point stops at its
		// near face, z = 10.
		Assert.Equal(new Vector3(0, 0, 10), pointer.GetComponent<LineRenderer>().positions[1]);
		Assert.True(zapper);
		// The zapper survives until an untagged trigger box overlaps it at the origin.
		Thing("Blast", "Untagged", Vector3.zero).collider.isTrigger = true;
		Engine.Frame();
		Assert.False(zapper);
	}
}
