/*
 * Tests enemy weapons against the ship in a WeaponLevel scene: turrets, tanks, a jeep gun, an army
 * gun, missiles, bolts, a jeep laser, a molotov thrower and an enemy spawner. ShellPrefab builds
 * the shell these guns share, while PlaceTurret and PlaceTank wire each gun's parts as nested
 * children. Each test positions the ship, advances time and checks lcs health, shield health and
 * which clones exist, so results depend on distances and timings set here.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponEnemyTests : WeaponLevel
{
	static GameObject ShellPrefab(bool turretShot = false)
	{
		var shell = Engine.Prefab("Shell");
		var ts = shell.AddComponent<TankShell>();
		// Each shell deals 25; turretShot sets IsTurrentShot, and the huey test uses that mode
		// against objects tagged huey.
		ts.ShellPower = 20; ts.HealthToRemove = 25; ts.IsTurrentShot = turretShot; ts.EnemyTags = new[] { "huey" };
		ts.ShellExplode = Engine.Prefab("ShellBoom");
		ts.BulletHitShipSoundObject = Engine.Prefab("HitShipSound"); ts.BulletHitGroundSoundObject = Engine.Prefab("HitGroundSound");
		return shell;
	}

	// A ground turret 10 units from the ship, facing it, its target set beforehand.
	Turrent PlaceTurret()
	{
		return Place<Turrent>("Turret", t =>
		{
			t.transform.position = new Vector3(0, 0, 10);
			// Yaw 180 turns the turret from z 10 toward the ship at the origin.
			t.transform.rotation = Quaternion.Euler(0, 180, 0);
			t.TurrentBase = Engine.Child(t.gameObject, "Base");
			t.TurrentMain = Engine.Child(t.TurrentBase, "Gun");
			t.ProjectileSpawn = new[] { Engine.Child(t.TurrentMain, "Spawn") };
			t.Projectile = ShellPrefab(); t.TimeBetweenFire = 1; t.TargetHeight = 0; t.CanReload = true; t.ReloadTime = 0.5f;
			// ~4 keeps every layer bit except the one with value 4; RotationMax is 80.
			t.BlockedViewTag = "blockview"; t.BlockViewLayers = ~4; t.RotationMax = 80;
			t.TargetObject = body;
		});
	}

	// A tank at a, turned by yaw, its turret and gun firing a shell a second.
	static TankGun PlaceTank(Vector3 at, float yaw)
	{
		return Place<TankGun>("Tank", t =>
		{
			t.transform.position = at;
			t.transform.rotation = Quaternion.Euler(0, yaw, 0);
			t.Turrent = t.GunBase = Engine.Child(t.gameObject, "Turret");
			t.Gun = Engine.Child(t.Turrent, "Gun");
			t.ShellSpawn = Engine.Child(t.Gun, "Spawn");
			t.Shell = ShellPrefab(); t.TimeBetweenFire = 1; t.TargetHeight = 0;
			t.BlockedViewTag = "blockview"; t.BlockViewLayers = ~4;
		});
	}

	[Fact]
	public void TurretShellsTakeTheShipsHealthOrTheShieldsButNotWhileCloaked()
	{
		// With the ship 10 up, one shell lands within 2 s, taking health from 100 to 75 and
		// leaving one explosion and one ship-hit sound.
		ship.transform.position = new Vector3(0, 10, 0);
		PlaceTurret();
		Engine.Seconds(2);
		Assert.Equal(75, lcs.CurrentHealth);
		Assert.Single(Clones("ShellBoom"));
		Assert.Single(Clones("HitShipSound"));

		lcs.IsCurrentlyCloked = true;
		Engine.Seconds(2);
		// While cloaked, no shells are in flight and health holds.
		Assert.Empty(Clones("Shell"));
		Assert.Equal(75, lcs.CurrentHealth);

		var shield = AddShield();
		lcs.IsCurrentlyCloked = false;
		// With a shield, the next shell hits it: health stays at 75, the shield drops to 25 and a
		// ground-hit sound plays.
		Engine.Seconds(1.6f);
		Assert.Equal(75, lcs.CurrentHealth);
		Assert.Equal(25, shield.ShieldHealth);
		Assert.Single(Clones("HitGroundSound"));
	}

	/// <summary>
	/// True when forward is within about 2.6 degrees of dir, since the cosine must exceed 0.999.
	/// </summary>
	static bool Faces(Component c, Vector3 dir) { return Vector3.Dot(c.transform.forward, dir.normalized) > 0.999f; }

	[Fact]
	public void GunsGivenAnotherTargetTurnToTheNearestShipBodyAndTheTankGunHitsIt()
	{
		ship.transform.position = new Vector3(0, 10, 0);
		var cow = Thing("Cow", "cow", new Vector3(50, 0, 0));
		var jeep = Place<JeepGun>("JeepGun", j => { j.transform.position = new Vector3(10, 0, 0); j.TargetObject = cow; });
		var huey = new GameObject("Huey");
		huey.transform.position = new Vector3(-10, 10, 0);
		huey.AddComponent<WayPointFollow>().enabled = false;
		var turn = Engine.Child(huey, "Body").AddComponent<HueyTurn>();
		turn.TargetObject = turn.ForwardObject = cow; turn.TurnSpeed = 5;
		var sign = Place<AlwaysFaceShip>("Sign", a => a.transform.position = new Vector3(5, 3, 5));
		// Every gun is given the cow as its target, yet after 7 s each is expected to face the
		// ship body, and the tank has hit it.
		PlaceTank(new Vector3(0, 0, 10), 180).TargetObject = cow;
		Engine.Seconds(7);
		Assert.True(Faces(jeep, body.transform.position - jeep.transform.position));
		Assert.True(Faces(turn, body.transform.position - turn.transform.position));
		// The sign faces horizontally along (5,0,5), which is the sign's offset from the ship in x
		// and z, not up toward the ship.
		Assert.True(Faces(sign, new Vector3(5, 0, 5)));
		Assert.True(lcs.CurrentHealth < 100);
	}

	// On a hill 20 up, 5 from the ship flying 10 higher: the barrels pitch up 63 degrees, straight at it.
	[Fact]
	public void GunsOnAHillPitchTheirBarrelsAtTheShipAboveThemAndHitIt()
	{
		ship.transform.position = new Vector3(0, 30, 0);
		var turret = PlaceTurret();
		// The turret is moved after placement, to 10 below the ship and 5 in front of it.
		turret.transform.position = new Vector3(0, 20, 5);
		var tank = PlaceTank(new Vector3(5, 20, 0), -90);
		Engine.Seconds(1.8f);
		Assert.True(Faces(turret.TurrentMain.transform, body.transform.position - turret.TurrentMain.transform.position));
		Assert.True(Faces(tank.Gun.transform, body.transform.position - tank.Gun.transform.position));
		// 50 means two 25-point shells landed within 1.8 s.
		Assert.Equal(50, lcs.CurrentHealth);
	}

	[Fact]
	public void EnemySpawnerPlacesEnemiesOnTheirRouteUpToNumToSpawn()
	{
		var route = new GameObject("Route");
		Engine.Child(route, "WayPoint1").transform.localPosition = new Vector3(30, 0, 0);
		var jeep = Engine.Prefab("Jeep");
		jeep.tag = "jeep";
		jeep.AddComponent<WayPointFollow>().enabled = false;
		Place<EnemySpawner>("EnemySpawner", e =>
		{
			// NumToSpawn 2 with a SpawnTime of 1: after 5 s only two jeeps exist, both at
			// WayPoint1 (30,0,0) and assigned the route.
			e.Enemys = new[] { jeep }; e.SpawnWPSystems = new[] { route }; e.NumToSpawn = new[] { 2 }; e.AtOneTime = new[] { 0 };
			e.RndSpawnTime = new[] { false }; e.SpawnTime = new[] { 1f }; e.MaxTimeOnRnd = new[] { 0f };
		});
		Engine.Seconds(5);
		var jeeps = Clones("Jeep");
		Assert.Equal(2, jeeps.Length);
		Assert.All(jeeps, j => Assert.Equal(new Vector3(30, 0, 0), j.transform.position));
		Assert.All(jeeps, j => Assert.Equal(route, j.GetComponent<WayPointFollow>().WayPointSystemCurrent));
	}

	[Fact]
	public void ArmyGunFiresVolleysOfBulletsAtTheirOwnSpeedUntilTheShipIsDead()
	{
		var bullet = Engine.Prefab("Bullet");
		var mf = bullet.AddComponent<MoveForward>();
		// Random speed between SpeedVarMin 20 and SpeedVar 25; each hit takes 5.
		mf.RandomPower = true; mf.SpeedVarMin = 20; mf.SpeedVar = 25; mf.HealthToRemove = 5;
		mf.ShellExplode = Engine.Prefab("Spark"); mf.BulletHitShipSoundObject = mf.BulletHitGroundSoundObject = Engine.Prefab("Ping");
		Place<ArmyBulletSpawn>("ArmyGun", a =>
		{
			a.transform.position = new Vector3(0, 0, 10);
			a.transform.rotation = Quaternion.Euler(0, 180, 0);
			a.BulletSpawn = a.gameObject; a.Bullet = bullet; a.BlockedViewTag = "blockview"; a.BlockViewLayers = ~4;
			// Three shots 0.1 s apart, then a 1 s reload: one volley costs 15, so health is 85 by
			// 0.9 s and 70 after the next volley.
			a.TimeBetweenFire = 0.1f; a.NumberOfShotTillReload = 3; a.ReloadTime = 1;
		});
		Engine.Frame(3);
		var first = Clones("Bullet")[0].transform;
		float z = first.position.z;
		Engine.Frame();
		// One frame of travel divided by 0.02 s gives the bullet's speed, which should be 20 to
		// just under 25.
		Assert.InRange((z - first.position.z) / 0.02f, 20, 24.99f);
		Engine.Seconds(0.9f);
		Assert.Equal(85, lcs.CurrentHealth);
		Engine.Seconds(1.5f);
		Assert.Equal(70, lcs.CurrentHealth);
		// Once the ship is dead, bullets stop and none remain, so health stays at 70.
		lcs.isDead = true;
		Engine.Seconds(2);
		Assert.Equal(70, lcs.CurrentHealth);
		Assert.Empty(Clones("Bullet"));
	}

	[Fact]
	public void TurretShotsTakeAHueysHitPointsUntilItIsWrecked()
	{
		var huey = Thing("Huey", "huey", new Vector3(0, 20, 20));
		var hit = huey.AddComponent<HueyHit>();
		hit.cHitPoints = 40; hit.DestroyedObject = Engine.Prefab("HueyWreck");
		var shell = ShellPrefab(true);
		// The shell starts 10 short of the huey; 40 hit points minus 25 leaves 15.
		Object.Instantiate(shell, new Vector3(0, 20, 10), Quaternion.identity);
		Engine.Seconds(1);
		Assert.Equal(15, hit.cHitPoints);
		Object.Instantiate(shell, new Vector3(0, 20, 10), Quaternion.identity);
		Engine.Seconds(1);
		// The second shell wrecks the huey, leaving one wreck, and the ship loses nothing.
		Assert.False(huey);
		Assert.Single(Clones("HueyWreck"));
		Assert.Equal(100, lcs.CurrentHealth);
	}

	[Fact]
	public void MissilesBoltsAndJeepLaserPulsesTakeHealthWhileTheShipIsInReach()
	{
		Place<Missle>("Missile", m =>
		{
			m.transform.position = new Vector3(0, 0, -20);
			m.RocketPower = 20; m.TargetTag = "ShipBody"; m.RadarObjectTag = "radar";
			m.ObjectExplode = Engine.Prefab("MissileBoom");
		});
		var bolt = Engine.Prefab("Bolt");
		bolt.AddComponent<BoltTankHit>().HealthToRemove = 10;
		// A bolt, a missile and the jeep laser (2 per 1 s pulse) together take 42 within 1.2 s,
		// from 100 down to 58.
		Object.Instantiate(bolt);
		var jeep = new GameObject("LaserJeep");
		jeep.transform.position = new Vector3(0, 0, 20);
		jeep.transform.rotation = Quaternion.Euler(0, 180, 0);
		var beam = Engine.Child(jeep, "Beam");
		beam.AddComponent<LineRenderer>();
		var laser = Engine.Child(jeep, "Laser").AddComponent<ArmyJeepLaser>();
		laser.LaserEffect = beam; laser.LaserJeepHitEffect = new GameObject("LaserSpot");
		laser.BlockedViewTag = "blockview"; laser.BlockViewLayers = ~4; laser.ShieldTag = "Shield";
		laser.HitPulseTime = 1; laser.HitPointsPerPulse = 2;
		Engine.Seconds(1.2f);
		Assert.Equal(58, lcs.CurrentHealth);
		Assert.Single(Clones("MissileBoom"));
		Assert.True(beam.active);
		// The beam's second point is at (0,0,1.5).
		Assert.Equal(new Vector3(0, 0, 1.5f), beam.GetComponent<LineRenderer>().positions[1]);
		// Moved to z -30, the ship is out of the laser's reach: the beam turns off and health
		// holds.
		ship.transform.position = new Vector3(0, 0, -30);
		Engine.Seconds(1.2f);
		Assert.False(beam.active);
		Assert.Equal(58, lcs.CurrentHealth);
	}

	[Fact]
	public void TruckPassengerWindsUpBeforeEachMolotovItThrowsAtTheShip()
	{
		var molotov = Engine.Prefab("Molotov");
		molotov.AddComponent<SphereCollider>().isTrigger = true;
		// A kinematic trigger, so the molotov's own motion and trigger contact decide the hit.
		molotov.AddComponent<Rigidbody>().isKinematic = true;
		var mt = molotov.AddComponent<MolotovTossed>();
		mt.TossPower = 15; mt.ObjectExplode = Engine.Prefab("Fireball");
		var truck = new GameObject("Truck");
		truck.transform.position = new Vector3(0, 0, 15);
		var farmer = Engine.Child(Engine.Child(truck, "FarmTruckPassanger"), "farmerriggedpassanger").AddComponent<Animation>();
		// Each of the three clips lasts 0.2 s.
		farmer.clips = new[] { "light", "throw", "return" }.Select(n => new AnimationClip { name = n, length = 0.2f }).ToArray();
		var hand = Engine.Child(truck, "Hand");
		hand.transform.localPosition = new Vector3(0, 2, 0);
		var throwing = truck.AddComponent<TruckMolotovThrow>();
		throwing.ObjectToSpawn = molotov; throwing.SpawnLocation = hand; throwing.FireDelay = 0.5f;
		throwing.BlockedViewTag = "blockview"; throwing.BlockViewLayers = ~4;
		Engine.Seconds(0.85f);
		// With FireDelay 0.5, at 0.85 s the farmer is playing throw and nothing has been tossed
		// yet.
		Assert.Equal("throw", farmer.playing);
		Assert.Empty(Clones("Molotov"));
		Engine.Seconds(0.2f);
		// 0.2 s later one molotov exists; within a second it hits for 5 and leaves a fireball.
		Assert.Single(Clones("Molotov"));
		Engine.Seconds(1);
		Assert.Equal(95, lcs.CurrentHealth);
		Assert.Single(Clones("Fireball"));
		Engine.Seconds(0.6f);
		// 0.6 s later the farmer is winding up again, and the next molotov follows 0.2 s after
		// that.
		Assert.Equal("throw", farmer.playing);
		Assert.Empty(Clones("Molotov"));
		Engine.Seconds(0.2f);
		Assert.Single(Clones("Molotov"));
	}
}
