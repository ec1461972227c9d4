// Cows spawn up to their count (some sick), wander to clear points inside the fence, run, stop in the beam, die.
using System.Linq;
using UnityEngine;
using Xunit;

public class RouteCowTests : Play
{
	// The level's controller that the cow scripts look up, and the two "cowfence" corners of the field.
	static void Level()
	{
		new GameObject("Ship");
		PlaceLevelControler();
		foreach (var p in new[] { new Vector3(-20, 0, -20), new Vector3(20, 0, 40) })
			new GameObject("Fence") { tag = "cowfence" }.transform.position = p;
	}

	static Animation Model(GameObject cow, params string[] clips)
	{
		var a = Engine.Child(cow, "Model").AddComponent<Animation>();
		a.clips = clips.Select(n => new AnimationClip { name = n }).ToArray();
		return a;
	}

	static GameObject CowPrefab()
	{
		var cow = Engine.Prefab("Cow");
		cow.tag = "cow";
		var ai = cow.AddComponent<aiscript>();
		ai.avoidlayers = 1 << 8;
		ai.turnspeed = 5;
		ai.StopFreq = 2;
		ai.AnimationNames = new[] { "walk", "moo", "eat", "look", "sit", "run", "beam" };
		ai.AnimationSpeed = new float[7];
		ai.SoundEffect = new AudioClip[7];
		ai.TransformToAnimate = Model(cow, ai.AnimationNames).gameObject;
		cow.AddComponent<ThrowableObject>();
		cow.AddComponent<SickCow>();
		cow.AddComponent<SphereCollider>();
		return cow;
	}

	static GameObject[] Cows() { return GameObject.FindGameObjectsWithTag("cow"); }

	[Fact]
	public void CowsStockTheFieldWanderAndStopInTheBeam()
	{
		Level();
		Place<CowSpawn>("CowSpawn", s => { s.ObjectToSpawn = new[] { CowPrefab() }; s.SickGameObject = Engine.Prefab("CowSick"); s.SpawnDelay = 1; s.MaxNumberOfCows = 3; s.SpawnBlockTags = new[] { "cow" }; s.FenceMin = s.FenceMax = s.transform; });
		Engine.Seconds(20);
		var cows = Cows();
		Assert.Equal(3, cows.Length);
		Assert.Contains(cows, c => c.GetComponent<SickCow>().IsSick && c.transform.FindChild("CowSick(Clone)"));
		Assert.Contains(cows, c => !c.GetComponent<SickCow>().IsSick);
		// Each has left the barn and turned towards points of its own inside the fence.
		Assert.All(cows, c => Assert.True(Mathf.Abs(c.transform.forward.x) > 0.05f));
		Assert.All(cows, c => Assert.InRange(c.transform.position.x, -20, 20));

		// A cow in the beam stands still and plays its beam clip; a cow taken away is replaced after the delay.
		var held = cows[0];
		held.GetComponent<ThrowableObject>().InBeam = true;
		Engine.Frame(2);
		var at = held.transform.position;
		Engine.Seconds(1);
		Assert.Equal(at, held.transform.position);
		Assert.Equal("beam", held.GetComponentInChildren<Animation>().playing);
		Object.Destroy(cows[1]);
		Engine.Seconds(0.5f);
		Assert.Equal(2, Cows().Length);
		Engine.Seconds(1);
		Assert.Equal(3, Cows().Length);
	}

	[Fact]
	public void CowPicksClearPointsAndRunsWhenTold()
	{
		Level();
		var wall = new GameObject("Wall") { layer = 8 };
		wall.transform.position = new Vector3(1.5f, 0, 10);
		wall.AddComponent<BoxCollider>().size = new Vector3(1, 4, 100);
		var cow = (GameObject)Object.Instantiate(CowPrefab(), Vector3.zero, Quaternion.identity);
		var ai = cow.GetComponent<aiscript>();
		ai.checkdistance = 100;
		ai.StopChance = 0;
		Engine.Seconds(11);
		// Targets behind the wall are blocked and drawn again; every target lies inside the fence.
		for (int i = 0; i < 30; i++)
		{
			var p = ai.PickPoint();
			Assert.InRange(p.x, -20, 1);
			Assert.InRange(p.z, -20, 40);
		}
		// A runner placed on the cow (as the beam does) makes it run at its run speed with its run clip.
		var at = cow.transform.position;
		Engine.Seconds(1);
		Assert.Equal(0.5f, (cow.transform.position - at).magnitude, 2);
		var runner = Engine.Child(cow, "Runner");
		runner.AddComponent<AIRunObject>();
		Engine.Frame();
		at = cow.transform.position;
		Engine.Seconds(1);
		Assert.Equal(0.8f, (cow.transform.position - at).magnitude, 2);
		Assert.Equal("run", cow.GetComponentInChildren<Animation>().playing);
	}

	[Fact]
	public void CowLeavesTheBarnStraightAheadThenTurnsTowardsItsPoint()
	{
		new GameObject("Ship");
		PlaceLevelControler();
		var cow = (GameObject)Object.Instantiate(CowPrefab(), new Vector3(20, 0, 15), Quaternion.identity);
		var ai = cow.GetComponent<aiscript>();
		ai.TopLeft = new Vector3(20, 0, 20);
		ai.BottomRight = new Vector3(40, 0, 40);
		ai.StopChance = 0;
		ai.SoundEffect[0] = new AudioClip();
		Engine.Seconds(7.5f);
		Assert.Equal(Vector3.forward, cow.transform.forward);
		Engine.Seconds(3);
		Assert.True(cow.transform.forward.x > 0.2f && cow.transform.forward.z > 0);
		// Its walk sound played once, when it began to walk.
		Assert.Single(AudioSource.playedAtPoint);
	}

	[Fact]
	public void CowFacingAnyWayTurnsFromWhatIsAtItsSide()
	{
		new GameObject("Ship");
		PlaceLevelControler();
		var cow = (GameObject)Object.Instantiate(CowPrefab(), Vector3.zero, Quaternion.Euler(0, 90, 0));
		var ai = cow.GetComponent<aiscript>();
		ai.TopLeft = new Vector3(20, 0, 0);
		ai.BottomRight = new Vector3(40, 0, 0);
		ai.StopChance = 0;
		Engine.Seconds(9);
		Assert.Equal(Vector3.right, cow.transform.forward);
		var post = new GameObject("Post") { layer = 8 };
		post.transform.position = cow.transform.position + new Vector3(0.7f, 0, 0.7f);
		post.AddComponent<SphereCollider>().radius = 0.3f;
		Engine.Frame(3);
		Assert.True(cow.transform.forward.z < -0.05f);
	}

	[Fact]
	public void CowRunsFromWhatItSeesUntilTheWayAheadIsClear()
	{
		Level();
		var cow = (GameObject)Object.Instantiate(CowPrefab(), Vector3.zero, Quaternion.identity);
		var ai = cow.GetComponent<aiscript>();
		ai.runtags = new[] { "Player" };
		ai.StopChance = 0;
		Engine.Seconds(11);
		var ship = new GameObject("Saucer") { tag = "Player", layer = 8 };
		ship.transform.position = cow.transform.position + cow.transform.forward * 8;
		ship.AddComponent<SphereCollider>();
		Engine.Frame();
		Assert.True(ai.inrun);
		Object.Destroy(ship);
		Engine.Seconds(3);
		var at = cow.transform.position;
		Engine.Frame(10);
		Assert.False(ai.inrun);
		Assert.Equal(0.1f, (cow.transform.position - at).magnitude, 2);
	}

	// The older walker, walking inside a fence of 20 by 20 around the origin.
	static CowAI OldCow()
	{
		var cow = new GameObject("OldCow") { active = false };
		var ai = cow.AddComponent<CowAI>();
		ai.FenceXMin = ai.FenceZMin = -10; ai.FenceXMax = ai.FenceZMax = 10;
		ai.MinDistance = 5; ai.CowStatus = 1;
		var model = Model(cow, "WALKING", "MOO", "EAT", "FLYL", "FLYR");
		model.gameObject.AddComponent<CowAnimation>();
		ai.AnimatedObject = model.gameObject;
		cow.AddComponent<ThrowableObject>();
		cow.AddComponent<Damage>();
		cow.AddComponent<SickCow>();
		cow.active = true;
		return ai;
	}

	[Fact]
	public void OlderWalkerWalksInsideItsFenceRunsWhenSickAndDeadCowGoes()
	{
		Level();
		var ai = OldCow();
		var cow = ai.gameObject;
		var model = ai.AnimatedObject.animation;
		var sick = cow.GetComponent<SickCow>();
		Engine.Seconds(5);
		// It walks off towards points drawn inside the fence, not to the origin where it stands.
		Assert.True(cow.transform.position.magnitude > 0.5f);
		Assert.InRange(cow.transform.position.x, -10, 10);
		Assert.InRange(cow.transform.position.z, -10, 10);
		Assert.Equal("WALKING", model.playing);
		Assert.Equal(2f, model["WALKING"].speed);
		sick.IsSick = true;
		Engine.Frame(2);
		Assert.Equal(6, ai.CowStatus);
		Assert.Equal(5f, model["WALKING"].speed);

		// A dead cow is removed after its time; its children stay when they are to be detached.
		var dead = Place<CowDeathScript>("DeadCow", d => { d.timeOut = 2; d.detachChildren = true; });
		var part = Engine.Child(dead.gameObject, "Part");
		Engine.Seconds(1.9f);
		Assert.True(dead.gameObject);
		Engine.Seconds(0.2f);
		Assert.False(dead.gameObject);
		Assert.True(part && part.transform.parent == null);
	}

	[Fact]
	public void OlderWalkerFacingAnyWayPicksPointsOnItsSideOfAWall()
	{
		Level();
		var ai = OldCow();
		ai.AvoidTags = new[] { "wall" };
		ai.transform.rotation = Quaternion.Euler(0, 180, 0);
		var wall = new GameObject("Wall") { tag = "wall" };
		wall.transform.position = new Vector3(0.75f, 0, 0);
		wall.AddComponent<BoxCollider>().size = new Vector3(1, 4, 100);
		float east = 0;
		for (int i = 0; i < 300; i++)
		{
			Engine.Frame();
			east = System.Math.Max(east, ai.transform.position.x);
		}
		Assert.True(east < 0.5f);
	}

	[Fact]
	public void OlderWalkerStoppedByAStopTagWalksOnOnceTheWayIsClear()
	{
		Level();
		var ai = OldCow();
		ai.StopTags = new[] { "cow" };
		ai.CowStopChance = 0;
		Engine.Seconds(1);
		var other = new GameObject("OtherCow") { tag = "cow" };
		other.transform.position = ai.transform.position + ai.transform.forward * 1.5f;
		other.AddComponent<SphereCollider>().radius = 0.5f;
		Engine.Frame();
		Assert.InRange(ai.CowStatus, 2, 4);
		Object.Destroy(other);
		Engine.Seconds(1.5f);
		var at = ai.transform.position;
		Engine.Seconds(1);
		Assert.Equal(1, ai.CowStatus);
		Assert.True((ai.transform.position - at).magnitude > 0.5f);
	}
}
