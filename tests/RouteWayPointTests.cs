// Vehicles drive their waypoint routes, stop at stop signs, take switches and pull-offs; followers and spawners.
using System.Linq;
using UnityEngine;
using Xunit;

public class RouteWayPointTests : Play
{
	// A WayPointSystem object with a WayPoint child at each point, as the editor lays out a route.
	static WayPointSystem Route(string name, params Vector3[] points)
	{
		var g = new GameObject(name);
		var s = g.AddComponent<WayPointSystem>();
		s.WayPoints = points.Select((p, i) =>
		{
			var w = Engine.Child(g, "WayPoint" + i);
			w.transform.position = p;
			w.AddComponent<WayPoint>();
			return w;
		}).ToArray();
		return s;
	}

	static WayPoint Point(WayPointSystem s, int i) { return s.WayPoints[i].GetComponent<WayPoint>(); }

	// The tractor is within 0.5 of the point and, three seconds on, has not moved and has no speed.
	static void StaysStoppedAt(WayPointFollow t, Vector3 point)
	{
		var at = t.transform.position;
		Assert.True((at - point).magnitude < 0.5f);
		Engine.Seconds(3);
		Assert.Equal(at, t.transform.position);
		Assert.Equal(0f, t.cspeed);
	}

	// A tractor with two wheels, dust, its body box and a front ray that sees 4 m ahead of its bumper.
	static WayPointFollow Tractor(WayPointSystem route)
	{
		var g = new GameObject("Tractor") { active = false };
		g.AddComponent<AudioSource>();
		g.AddComponent<BoxCollider>().size = new Vector3(2, 2, 3);
		var f = g.AddComponent<WayPointFollow>();
		f.WayPointSystemCurrent = route.gameObject;
		f.Wheels = new[] { Engine.Child(g, "WheelL"), Engine.Child(g, "WheelR") };
		f.WheelsDiameter = new[] { 1f, 1f };
		f.WheelsRotaionAxis = new[] { 1, 1 };
		var dust = Engine.Child(g, "Dust");
		dust.AddComponent<ParticleEmitter>();
		f.Dust = new[] { dust };
		f.StopTags = new[] { "enemy" };
		f.FrontRayPosition = new Vector3(0, 0, 2);
		f.FrontRayDirection = Vector3.forward;
		f.FrontRayDistance = 4;
		g.active = true;
		return f;
	}

	[Fact]
	public void TractorDrivesItsRouteStopsAtTheSignAndSlowsForWhatIsAhead()
	{
		var route = Route("Route", new Vector3(0, 0, 10), new Vector3(10, 0, 10), new Vector3(10, 0, 0), new Vector3(0, 0, 0));
		Point(route, 1).StopSign = true;
		Point(route, 1).StopTime = 2;
		var t = Tractor(route);
		t.NormalSpeedSound = new AudioClip { name = "engine" };
		t.SlowSpeedSound = new AudioClip { name = "idle" };
		Engine.Seconds(10.6f);
		// At the stop sign it waits its time with the engine idling, the wheels still and no dust.
		var at = t.transform.position;
		var wheel = t.Wheels[0].transform.localRotation;
		Assert.True((at - new Vector3(10, 0, 10)).magnitude < 0.25f);
		Engine.Seconds(1.3f);
		Assert.Equal(at, t.transform.position);
		Assert.Equal(wheel, t.Wheels[0].transform.localRotation);
		Assert.False(t.Dust[0].GetComponent<ParticleEmitter>().emit);
		Assert.Equal("idle", t.audio.clip.name);
		// Then it drives on to the next point at its speed, wheels rolling.
		Engine.Seconds(1.5f);
		Assert.True(t.transform.position.z < 9 && t.transform.position.x > 10);
		Assert.NotEqual(wheel, t.Wheels[0].transform.localRotation);
		Assert.Equal("engine", t.audio.clip.name);
		Assert.Equal(2f, t.cspeed);
		// Something in its front ray slows it; a stop-tagged thing halts it.
		var bale = new GameObject("Bale") { tag = "hay" };
		bale.transform.position = t.transform.position + t.transform.forward * 5;
		bale.AddComponent<BoxCollider>();
		Engine.Frame();
		Assert.Equal(0.25f, t.cspeed);
		bale.tag = "enemy";
		Engine.Frame();
		Assert.Equal(0f, t.cspeed);
	}

	[Fact]
	public void TractorTakesSwitchesAndPullOffsAndLeavesAtTheChainEnd()
	{
		var a = Route("A", new Vector3(0, 0, 10), new Vector3(-10, 0, 10));
		var b = Route("B", new Vector3(10, 0, 10), new Vector3(20, 0, 10));
		var c = Route("C", new Vector3(10, 0, 20), new Vector3(10, 0, 28));
		Point(a, 0).IsASwitch = true;
		Point(a, 0).SwitchWayPointSystems = new[] { b.gameObject };
		Point(b, 0).IsAPullOffSwitch = true;
		Point(b, 0).PullOffWayPointSystem = c.gameObject;
		Point(b, 1).IsChainEnd = true;
		// The pull-off starts at a plain point, one without a WayPoint.
		Object.Destroy(Point(c, 0));
		var first = Tractor(a);
		first.UsePullOffPoints = true;
		Engine.Seconds(5.1f);
		Assert.Equal(b.gameObject, first.WayPointSystemCurrent);
		Engine.Seconds(5.5f);
		Assert.Equal(c.gameObject, first.WayPointSystemCurrent);
		Assert.Equal(first.gameObject, Point(b, 0).ObjectAtPullOff);
		// At the end of the pull-off it stops for good.
		Engine.Seconds(10);
		StaysStoppedAt(first, new Vector3(10, 0, 28));
		// The next tractor finds the pull-off taken, drives on to the chain end and is removed there.
		var second = Tractor(b);
		second.transform.position = new Vector3(10, 0, 0);
		second.UsePullOffPoints = true;
		Engine.Seconds(5.2f);
		Assert.True(second && second.WayPointSystemCurrent == b.gameObject);
		Engine.Seconds(8);
		Assert.False(second);
	}

	[Fact]
	public void TractorWithoutLoopAtEndStopsAtItsLastPointWithTheStopSound()
	{
		var route = Route("Route", new Vector3(0, 0, 10), new Vector3(10, 0, 10), new Vector3(10, 0, 0));
		var t = Tractor(route);
		t.LoopAtEnd = false;
		t.Percision = 0.5f;
		t.StopSound = new AudioClip { name = "stop" };
		Engine.Seconds(16);
		StaysStoppedAt(t, new Vector3(10, 0, 0));
		Assert.Equal("stop", t.audio.clip.name);
	}

	static GameObject Truck(WayPointSystem route, bool loop)
	{
		var g = new GameObject("Truck") { active = false };
		g.AddComponent<AudioSource>();
		var f = g.AddComponent<NewWayPointFollow>();
		f.WayPointSystems = route.gameObject;
		f.LoopAtEnd = loop;
		f.DustFR = Engine.Child(g, "DustFR"); f.DustFL = Engine.Child(g, "DustFL"); f.DustRR = Engine.Child(g, "DustRR"); f.DustRL = Engine.Child(g, "DustRL");
		foreach (var d in new[] { f.DustFR, f.DustFL, f.DustRR, f.DustRL }) d.AddComponent<ParticleEmitter>();
		g.active = true;
		return g;
	}

	[Fact]
	public void TruckLoopsItsRouteSkippingPointsNotInTheLoopOrStopsAtTheEndOfARouteThatDoesNotLoop()
	{
		var route = Route("Loop", new Vector3(0, 0, 5), new Vector3(0, 0, 15), new Vector3(10, 0, 15), new Vector3(10, 0, 5));
		Point(route, 0).PartOfLoop = false;
		var g = Truck(route, true);
		var end = Truck(Route("Road", new Vector3(-20, 0, 5), new Vector3(-20, 0, 15)), false);
		end.transform.position = new Vector3(-20, 0, 0);
		// After the last point it heads back round to the first point of the loop, not to the entry point.
		Engine.Seconds(18);
		float toEntry = 99, toLoop = 99;
		for (int i = 0; i < 500; i++)
		{
			Engine.Frame();
			toEntry = System.Math.Min(toEntry, (g.transform.position - route.WayPoints[0].transform.position).magnitude);
			toLoop = System.Math.Min(toLoop, (g.transform.position - route.WayPoints[1].transform.position).magnitude);
		}
		Assert.True(toLoop < 0.25f && toEntry > 3);
		// The other slows to rest within its stopping distance of the end of its road, and stays there.
		Assert.InRange(end.transform.position.z, 9f, 15f);
		var rest = end.transform.position;
		Engine.Seconds(2);
		Assert.Equal(rest, end.transform.position);
	}

	[Fact]
	public void TruckSteersAheadRightAroundWhatItAvoids()
	{
		var g = Truck(Route("Road", new Vector3(50, 0, 10), new Vector3(50, 0, 40)), true);
		g.transform.position = new Vector3(50, 0, 0);
		var f = g.GetComponent<NewWayPointFollow>();
		f.AvoidTags = new[] { "cow" };
		f.FrontRayPosition = new Vector3(0, 0, 2);
		f.FrontRayDirection = Vector3.forward;
		f.FrontRayDistance = 4;
		Engine.Seconds(1);
		var cow = new GameObject("Cow") { tag = "cow" };
		cow.transform.position = g.transform.position + new Vector3(0, 0, 5);
		cow.AddComponent<SphereCollider>();
		Engine.Frame(5);
		Assert.True(g.transform.forward.x > 0.05f);
	}

	static GameObject Part(GameObject parent, string name, Vector3 at)
	{
		var g = Engine.Child(parent, name);
		g.transform.localPosition = at;
		return g;
	}

	// A jeep's mover with its bumpers, turn targets and front wheels, set as in its prefab.
	static MoveViaWayPoints Jeep(GameObject g)
	{
		g.AddComponent<Rigidbody>().isKinematic = true;
		var m = g.AddComponent<MoveViaWayPoints>();
		m.WayPointSystemTag = "waypoint";
		m.NormalRotSpeed = 3;
		m.ObjectTagsToAvoid = new[] { "cow" };
		m.FrontBumper = Part(g, "FrontBumper", new Vector3(0, 0, 2));
		m.LeftBumper = Part(g, "LeftBumper", new Vector3(-1.5f, 0, 0));
		m.RightBumper = Part(g, "RightBumper", new Vector3(1.5f, 0, 0));
		foreach (var b in new[] { m.FrontBumper, m.LeftBumper, m.RightBumper })
		{
			b.AddComponent<BumperScript>();
			var c = b.AddComponent<BoxCollider>();
			c.isTrigger = true;
			c.size = Vector3.one * 0.5f;
		}
		m.LeftTurnTarget = Part(g, "LeftTurn", new Vector3(-3, 0, 3));
		m.RightTurnTarget = Part(g, "RightTurn", new Vector3(3, 0, 3));
		m.LeftFrontWheel = Part(g, "WheelFL", new Vector3(-1, 0, 1.5f));
		m.RightFrontWheel = Part(g, "WheelFR", new Vector3(1, 0, 1.5f));
		return m;
	}

	[Fact]
	public void JeepLoopsItsTriggersAndSteersAwayFromWhatItsBumpersTouch()
	{
		var points = new[] { new Vector3(0, 0, 20), new Vector3(15, 0, 20), new Vector3(15, 0, 0) }.Select((p, i) =>
		{
			var w = new GameObject("JeepPoint" + i) { tag = "waypoint" };
			w.transform.position = p;
			var c = w.AddComponent<SphereCollider>();
			c.isTrigger = true;
			c.radius = 1;
			return w;
		}).ToArray();
		var g = new GameObject("Jeep") { active = false };
		var m = Jeep(g);
		m.WayPoints = points;
		m.Looping = true;
		g.active = true;
		// Each trigger reached hands it the next point; after the last it comes round to the first again.
		Engine.Seconds(20);
		float back = 99;
		for (int i = 0; i < 350; i++)
		{
			Engine.Frame();
			back = System.Math.Min(back, (g.transform.position - points[0].transform.position).magnitude);
		}
		Assert.True(back < 3);
		// A cow touching the front bumper turns it towards its right turn target.
		var before = g.transform.forward;
		var cow = new GameObject("Cow") { tag = "cow" };
		cow.transform.position = m.FrontBumper.transform.position + before;
		cow.AddComponent<SphereCollider>().radius = 1;
		Engine.Frame(10);
		Assert.True(Vector3.Cross(before, g.transform.forward).y > 0.15f);
		// and slows it to its slow speed while it avoids.
		var from = g.transform.position;
		Engine.Frame();
		Assert.Equal(m.SlowSpeed * Time.smoothDeltaTime, (g.transform.position - from).magnitude, 3);
	}

	[Fact]
	public void JeepWithoutAnEndPointDrivesOnPastItsLastPointAndOneWithoutPointsWaits()
	{
		var point = new GameObject("JeepPoint") { tag = "waypoint" };
		point.transform.position = new Vector3(0, 0, 10);
		var c = point.AddComponent<SphereCollider>();
		c.isTrigger = true;
		var g = new GameObject("Jeep") { active = false };
		Jeep(g).WayPoints = new[] { point };
		var idle = new GameObject("Idle") { active = false };
		Jeep(idle).Looping = true;
		idle.transform.position = new Vector3(20, 0, 0);
		g.active = idle.active = true;
		Engine.Seconds(8);
		var at = g.transform.position;
		Engine.Seconds(1);
		Assert.True(at.z > 11 && g.transform.position.z > at.z + 0.2f);
		Assert.Equal(new Vector3(20, 0, 0), idle.transform.position);
	}

	static int Count(string name) { return Engine.Live().Count(g => g.name == name + "(Clone)"); }

	[Fact]
	public void SpawnersPlaceFollowersRespawnsTanksAndScatteredItems()
	{
		var follower = Engine.Prefab("Marker");
		follower.AddComponent<FollowObject>();
		var truck = Place<SpawnFollowObject>("Truck", s => s.FollowPrefab = follower).gameObject;
		var spawner = Place<ObjectSpawner>("BarnSpawner", s => { s.ObjectToSpawn = Engine.Prefab("Crate"); s.SpawnDelay = 1; s.AttachToSpawner = true; });
		Place<ObjectSpawner>("ShedSpawner", s => { s.ObjectToSpawn = Engine.Prefab("Cart"); s.SpawnDelay = 1; s.SpawnAtStartup = false; s.OneTimeSpawn = true; });
		var scatter = Place<RandomObjectPlacementSpawns>("Scatter", s =>
		{
			s.SpawnItem = new[] { Engine.Prefab("Hay"), Engine.Prefab("Barrel") };
			s.TopLeft = new GameObject("TopLeft").transform; s.TopLeft.position = new Vector3(-20, 0, -20);
			s.BottomRight = new GameObject("BottomRight").transform; s.BottomRight.position = new Vector3(20, 0, 20);
			s.NumberTotal = 8;
		});
		var tankStart = Place<TankStartSpawn>("TankStart", s =>
		{
			Jeep(s.TankSpawn = Engine.Prefab("Tank"));
			s.TankWayPoints = new[] { new GameObject("TankPoint") };
			s.TankWayPoints[0].transform.position = new Vector3(30, 0, 20);
			s.TankEndPoint = new GameObject("TankEnd");
		});
		tankStart.transform.position = new Vector3(30, 0, 0);
		Engine.Frame();
		// The marker spawned for the truck stays on it as it moves.
		truck.transform.position = new Vector3(5, 0, 7);
		Engine.Frame();
		Assert.Equal(truck.transform.position, GameObject.Find("Marker(Clone)").transform.position);
		// Both kinds of item are scattered, all that were asked for, each more than DistanceAppart from the others.
		Assert.True(Count("Hay") > 0 && Count("Barrel") > 0 && Count("Hay") + Count("Barrel") == 8);
		var items = Engine.Live().Where(g => g.name == "Hay(Clone)" || g.name == "Barrel(Clone)").Select(g => g.transform.position).ToArray();
		Assert.All(items, p => Assert.Equal(1, items.Count(q => (p - q).magnitude <= scatter.DistanceAppart)));
		// The spawner's object sits under it; a new one comes a delay after the old one goes.
		var crate = GameObject.Find("Crate(Clone)");
		Assert.Equal(spawner.transform, crate.transform.parent);
		Object.Destroy(crate);
		Engine.Seconds(0.9f);
		Assert.Equal(0, Count("Crate"));
		Engine.Seconds(0.2f);
		Assert.Equal(1, Count("Crate"));
		// The one-time spawner's object comes after its delay, once.
		Assert.Equal(1, Count("Cart"));
		Object.Destroy(GameObject.Find("Cart(Clone)"));
		Engine.Seconds(1.5f);
		Assert.Equal(0, Count("Cart"));
		// One tank came out at its start and drives the route it was handed.
		var tank = GameObject.Find("Tank(Clone)");
		Assert.Equal(1, Count("Tank"));
		Assert.True(System.Math.Abs(tank.transform.position.x - 30) < 0.01f && tank.transform.position.z > 1);
	}
}
