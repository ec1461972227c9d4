using System.Linq;
using UnityEngine;
using Xunit;

public class BeamGoalTests : BeamLevel
{
	// A cow dropped over the goal by a plate's throw (ThrowCounter), as the weapon plates throw them.
	ThrowableObject Dropped(Vector3 at, System.Action<ThrowableObject> set = null)
	{
		var cow = Cow(at, set);
		cow.rigidbody.isKinematic = false;
		cow.ThrowCounter = true;
		return cow;
	}

	[Fact]
	public void ACowThrownIntoTheGoalScoresCountsAndShowsItsPointsOnTheVortexSign()
	{
		Level();
		var cow = Cow(new Vector3(0, 0.5f, 0));
		HoldBeam(true);
		// Level puts the ship at (0, 10, 0), so 1.5 s of beam lifts the cow toward the transporter
		// end at y 9 before the release throws it.
		Engine.Seconds(1.5f);
		HoldBeam(false);
		Engine.Seconds(2);
		// A destroyed object converts to false, so this asserts that the goal removed the cow.
		Assert.False(cow);
		// 100 and 5 are the cow's BaseScore and CreditToAddOnGoal from Cow; Stored reads keys such
		// as Player1tScore.
		Assert.Equal(100, Stored("tScore"));
		Assert.Equal(1, Stored("cCows"));
		Assert.Equal(5, lc.CurrentCredits);
		Assert.Equal(1, lc.CowsIn);
		Assert.Equal(1, PlayerPrefs.GetInt("CowsInForPlateSpawn"));
		var sign = GameObject.Find("VortexGateText");
		Assert.Equal("+100", sign.GetComponent<TextMesh>().text);
		// The sign ends at the position of the VortexBase object that Level places.
		Assert.Equal(new Vector3(0, 5, 14), sign.transform.position);
	}

	[Fact]
	public void SickCowsCostBurningCowsAndBonusRingsPayTheirBonusAndEnoughCowsCompleteTheStage()
	{
		// With two cows needed, the burning cow below does not finish the stage, and the ring cow
		// does.
		Level(cowsNeeded: 2);
		var cloud = new GameObject("SickCloud") { tag = "sickcloud" };
		cloud.transform.position = new Vector3(0, 6, 14);
		cloud.AddComponent<SphereCollider>().isTrigger = true;
		// The cow starts inside the sick cloud's trigger and falls into the goal box below it.
		var sick = Dropped(new Vector3(0, 6, 14), t => { t.SickCowScore = 40; t.CreditToSubOnSick = 2; var s = t.gameObject.AddComponent<SickCow>(); s.SickTriggerTags = new[] { "sickcloud" }; s.SickGameObject = Engine.Prefab("CowSick"); });
		Engine.Seconds(2);
		Assert.False(sick);
		// A sick cow costs its SickCowScore and CreditToSubOnSick and counts for no cows, while
		// the sign still shows an unsigned 40.
		Assert.Equal(-40, Stored("tScore"));
		Assert.Equal(-2, lc.CurrentCredits);
		Assert.Equal("+40", GameObject.Find("VortexGateText").GetComponent<TextMesh>().text);
		Assert.Equal(0, lc.CowsIn);
		Assert.Equal(0, Stored("cCows"));

		// The cloud is switched off so that the next cow stays healthy.
		cloud.active = false;
		var burning = Dropped(new Vector3(0, 3, 14), t => { t.OnFireBonus = 50; t.OnFireCreditBonus = 3; t.GetComponent<Damage>().onfire = true; });
		Engine.Seconds(2);
		Assert.False(burning);
		// 110 = -40 + 100 + OnFireBonus 50, and 6 credits = -2 + 5 + OnFireCreditBonus 3.
		Assert.Equal(110, Stored("tScore"));
		Assert.Equal(6, lc.CurrentCredits);
		// These cows come from Dropped with ThrowCounter set and leave CowsInForPlateSpawn at 0,
		// where the beam-thrown cow of the first test raised it to 1.
		Assert.Equal(0, PlayerPrefs.GetInt("CowsInForPlateSpawn"));
		Assert.Equal(1, lc.CowsIn);
		Assert.DoesNotContain(Engine.Live(), g => g.name == "LevelComplete(Clone)");

		// The earlier goal effects have played out, as in the game.
		foreach (var hit in Engine.Live().Where(g => g.name == "GoalHit(Clone)")) Object.Destroy(hit);
		var ring = new GameObject("Ring") { tag = "bonusring" };
		ring.transform.position = new Vector3(0, 4, 14);
		ring.AddComponent<SphereCollider>().isTrigger = true;
		// Dropped from y 6, the cow falls through the ring trigger at y 4 before it reaches the
		// goal.
		Dropped(new Vector3(0, 6, 14), t => t.BonusRingScore = 200);
		Engine.Seconds(2);
		// 410 = 110 + BaseScore 100 + BonusRingScore 200.
		Assert.Equal(410, Stored("tScore"));
		// Find reaches this cow's sign because the earlier GoalHit copies were destroyed above; it
		// shows 100 + 200.
		Assert.Equal("+300", GameObject.Find("VortexGateText").GetComponent<TextMesh>().text);
		Assert.Equal(2, lc.CowsIn);
		// The second cow in meets cowsNeeded 2.
		Assert.True(lc.StageClear);
		Assert.Contains(Engine.Live(), g => g.name == "LevelComplete(Clone)");
	}

	[Fact]
	public void WithCheatsOnAGoalScoresNothing()
	{
		// Level stores 1 under Player1Cheats for the current player Player1.
		Level(cheats: 1);
		var cow = Dropped(new Vector3(0, 3, 14));
		Engine.Seconds(2);
		// The goal still takes the cow; only the score and credits stay at 0.
		Assert.False(cow);
		Assert.Equal(0, Stored("tScore"));
		Assert.Equal(0, lc.CurrentCredits);
	}

	[Fact]
	public void AFastFallOntoADeathTagKillsTheCowAndASlowOneLetsItLand()
	{
		Level();
		// Both cows get the same deadly settings and differ only in drop height, 12 against 2.
		System.Action<ThrowableObject> deadly = t => { t.DeathTags = new[] { "ground" }; t.DeathVelocities = new Vector3(20, 8, 20); };
		var high = Dropped(new Vector3(-20, 12, 0), deadly);
		var low = Dropped(new Vector3(20, 2, 0), deadly);
		// FallToGround stops once low is at or below y 0.5 and zeroes its velocity, so low lands
		// after a fall of about 1.5; high keeps falling during those frames.
		FallToGround(low);
		Assert.True(low.OnGround);
		Engine.Seconds(2);
		Assert.False(high);
		// The splat appears where the high cow fell, at x -20.
		Assert.Contains(Engine.Live(), g => g.name == "CowSplat(Clone)" && g.transform.position.x == -20);
		Assert.True(low);
		Assert.Equal(0, Stored("tScore"));
	}

	[Fact]
	public void TheTrapBooksTheAnimalsItCatchesAndShowsTheirPointsOnARisingSign()
	{
		Level();
		var points = Engine.Prefab("TrapPoints");
		points.AddComponent<TextMesh>(); points.AddComponent<Renderer>();
		points.AddComponent<PointsObject>().DisplayTime = 1;
		var trap = Place<am>("Trap", a => { a.TrapableTags = new[] { "cow" }; a.TrapEffect = Engine.Prefab("TrapFlash"); a.TrapDestroyPoints = points; a.CowStatToAdd = "Cows"; a.CowCaptureSound = new AudioClip(); });
		trap.transform.position = new Vector3(10, 0.5f, 0);
		trap.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		var cow = Cow(new Vector3(5, 0.5f, 0));
		var sick = Cow(new Vector3(-5, 0.5f, 0), t => { t.SickCowScore = 40; t.CreditToSubOnSick = 2; var s = t.gameObject.AddComponent<SickCow>(); s.IsSick = true; });
		// A first frame lets the placed objects start before the cow is moved into the trap's
		// trigger.
		Engine.Frame();
		cow.transform.position = trap.transform.position;
		Engine.Frame(2);
		Assert.False(cow);
		// Score and credits are the cow's BaseScore 100 and CreditToAddOnGoal 5; the sign shows
		// the credits first, then the points.
		Assert.Equal(100, Stored("tScore"));
		Assert.Equal(5, lc.CurrentCredits);
		Assert.Equal(1, Stored("cCows"));
		var sign = GameObject.Find("TrapPoints(Clone)");
		Assert.Equal("$5 / Points 100", sign.GetComponent<TextMesh>().text);
		float y = sign.transform.position.y;
		Engine.Frame();
		// After one frame the sign has risen and its alpha has dropped below 1; with DisplayTime 1
		// it is gone a second later.
		Assert.True(sign.transform.position.y > y && sign.renderer.material.color.a < 1);
		Engine.Seconds(1);
		Assert.False(sign);

		sick.transform.position = trap.transform.position;
		Engine.Frame(2);
		Assert.False(sick);
		// The sick cow takes 40 and 2 back off: 100 - 40 = 60 and 5 - 2 = 3, shown signed on the
		// new sign.
		Assert.Equal(60, Stored("tScore"));
		Assert.Equal(3, lc.CurrentCredits);
		Assert.Equal("$-2 / Points -40", GameObject.Find("TrapPoints(Clone)").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void BonusRingsComeOneAtATimeAndACowThroughOneGivesItsBonus()
	{
		Level();
		// The only 25 in this setup is RingHit's PointsToAddOnDeath, which matches the score
		// asserted after the cow's pass.
		var hit = Engine.Prefab("RingHit");
		hit.AddComponent<ObjectDeath>().PointsToAddOnDeath = 25;
		var ring = Engine.Prefab("Ring");
		ring.tag = "bonusring";
		ring.AddComponent<SphereCollider>().isTrigger = true;
		var br = ring.AddComponent<BonusRing>();
		br.BonusRingHitObject = hit; br.Tags = new[] { "cow" };
		var spawner = Place<BonusRingSpawn>("RingSpawn", b => { b.BonusRingObject = ring; b.MinTimeForSpawn = 1; b.MaxTimeForSpawn = 2; });
		spawner.transform.position = new Vector3(-10, 4, 0);
		var label = Engine.Prefab("BonusLabel");
		label.AddComponent<TextMesh>(); label.AddComponent<PointsDisplayScript>().PointsToDisplay = 25;
		Place<BonusObjectPoints>("RingPoints", b => { b.PointsObject = label; b.TimeBetweenPoints = 1; b.SpawnLocation = b.transform; });
		// 2.1 s is past MaxTimeForSpawn 2, yet only one ring stands, at the spawner's position.
		Engine.Seconds(2.1f);
		var first = GameObject.Find("Ring(Clone)");
		Assert.Single(Engine.Live(), g => g.name == "Ring(Clone)");
		Assert.Equal(new Vector3(-10, 4, 0), first.transform.position);
		Assert.Equal("Score + 25", GameObject.Find("BonusLabel(Clone)").GetComponent<TextMesh>().text);

		// Dropped from y 6, above the ring at y 4.
		var cow = Dropped(new Vector3(-10, 6, 0));
		Engine.Seconds(0.5f);
		Assert.Equal(25, Stored("tScore"));
		Assert.Single(Engine.Live(), g => g.name == "RingHit(Clone)");
		Engine.Seconds(1.1f);
		// By 1.6 s after the pass the first ring is gone; 2.1 s later, within MaxTimeForSpawn, a
		// new one is up.
		Assert.False(first);
		Engine.Seconds(2.1f);
		Assert.True(GameObject.Find("Ring(Clone)"));
	}
}
