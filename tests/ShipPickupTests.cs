/*
 * Checks what pickups do in a ShipLevel scene: stats raised on lcs and PlayerPrefs, shields added
 * or refilled, death-ray ammo capped, and missiles absorbed by a shield. It also covers spawners
 * placing items and the animation of pickup visuals. Pickup builds a PickupInBeam with a
 * ThrowableObject and a Collected effect, then applies the test's own settings. Lift does by hand
 * what the beam would do: it marks the pickup as in the beam, sets its height and steps one frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShipPickupTests : ShipLevel
{
	PickupInBeam Pickup(string name, System.Action<PickupInBeam> set)
	{
		return Place<PickupInBeam>(name, p =>
		{
			// Each pickup gets a ThrowableObject, whose InBeam flag the tests set to decide
			// whether the pickup counts as held.
			p.gameObject.AddComponent<ThrowableObject>();
			// set runs after these defaults, so a test can override them.
			p.CollectedGameObject = Engine.Prefab("Collected");
			set(p);
		});
	}

	// What the tractor beam does to a pickup it holds: marks it in the beam and lifts it.
	static void Lift(PickupInBeam p, float y)
	{
		p.GetComponent<ThrowableObject>().InBeam = true;
		p.transform.position = new Vector3(0, y, 0);
		// Collection is judged during this frame, so every Lift is followed by a check.
		Engine.Frame();
	}

	[Fact]
	public void ALiftedZapperPickupArmsTheDeathRayButton()
	{
		var dod = weaponPos.AddComponent<WeaponAttachment>();
		// A limited-ammo death-ray weapon that the DoD button fires.
		dod.isDOD = dod.LimitedAmmo = true;
		dod.WeaponToAttach1 = Engine.Prefab("DeathRay");
		dod.FireSound1 = new AudioClip();
		dod.FireButton = dodButton;
		var zap = Pickup("Zapper", p => p.ZapValue = 1);
		Engine.Frame(2);
		// At height 3.5 the zapper is collected: it is destroyed, the Collected effect spawns and
		// lcs counts one zapper.
		Lift(zap, 3.5f);
		Assert.False(zap);
		Assert.NotNull(GameObject.Find("Collected(Clone)"));
		Assert.Equal(1, lcs.CurrentZappers);

		// Pressing DoD spends the zapper: a ray spawns and both the first ammo slot and the zapper
		// count go back to 0.
		Touch(Middle(dodButton).x, Middle(dodButton).y, TouchPhase.Began);
		Engine.Frame(3);
		Assert.NotNull(GameObject.Find("DeathRay(Clone)"));
		Assert.Equal(0, lcs.AmmoCount[0]);
		Assert.Equal(0, lcs.CurrentZappers);
	}

	[Fact]
	public void APickupGivesItsKindOnceAndOnlyWhenLiftedHighEnough()
	{
		var p = Pickup("Health", h =>
		{
			h.HealthValue = 30; h.LifeValue = 1; h.TimeValue = 10; h.CreditValue = 2.7f;
			h.StatToAdd = new[] { "Health" }; h.StatAmount = new[] { 1 };
		});
		Engine.Frame();
		lcs.CurrentHealth = 90;
		float timeLeft = lcs.CTimeLeft;
		// At 3.4 the pickup is not collected, nor once it is out of the beam at 5, so life stays
		// at 1.
		Lift(p, 3.4f);
		p.GetComponent<ThrowableObject>().InBeam = false;
		p.transform.position = new Vector3(0, 5, 0);
		Engine.Frame();
		Assert.True(p);
		Assert.Equal(1, lcs.CurrentLife);

		// At 3.5 in the beam it is collected once: 90 + 30 health caps at 100, life rises 1 to 2,
		// a CreditValue of 2.7 yields 2 credits, and time grows by about 10.
		Lift(p, 3.5f);
		Engine.Frame(2);
		Assert.False(p);
		Assert.Equal(100f, lcs.CurrentHealth);
		Assert.Equal(2, lcs.CurrentLife);
		Assert.Equal(2, lcs.CurrentCredits);
		Assert.InRange(lcs.CTimeLeft, timeLeft + 9.8f, timeLeft + 10);
		// StatToAdd sets the Player1 keys c, t and lt for Health to 1 each.
		Assert.Equal(new[] { 1, 1, 1 }, new[] { "c", "t", "lt" }.Select(s => PlayerPrefs.GetInt("Player1" + s + "Health")));
	}

	[Fact]
	public void AShieldPickupPutsAShieldOnTheShipOrRefillsTheOneThere()
	{
		// The first lift parents a shield clone under the body; the second refills it from 10 to
		// 50 instead of adding another.
		lcs.ShieldObject = Prefab<Shield>("Shield", s => { s.tag = "Shield"; s.ShieldHealth = 50; });
		var first = Pickup("ShieldPickup", p => p.IsShield = true);
		var second = Pickup("ShieldPickup2", p => p.IsShield = true);
		Engine.Frame();
		Lift(first, 4);
		var shield = GameObject.FindGameObjectWithTag("Shield");
		Assert.Same(body.transform, shield.transform.parent);
		shield.GetComponent<Shield>().ShieldHealth = 10;
		Lift(second, 4);
		Assert.Single(GameObject.FindGameObjectsWithTag("Shield"));
		Assert.Equal(50, shield.GetComponent<Shield>().ShieldHealth);
	}

	Missle Missile(float z)
	{
		// A missile on the ship's axis that deals 30 damage to objects tagged Player.
		return Place<Missle>("Missile", m =>
		{
			m.transform.position = new Vector3(0, 0, z);
			m.RocketPower = 20; m.CheckDistance = 1; m.HealthToRemove = 30;
			m.TargetTag = "Player"; m.RadarObjectTag = "Radar";
			m.ObjectExplode = Engine.Prefab("Boom");
		});
	}

	[Fact]
	public void TheShieldBoughtInTheShopTakesTheHitsUntilItBreaks()
	{
		// ShieldOnStartup spends this flag on the first frame, setting it to 0, and adds the
		// bought shield.
		PlayerPrefs.SetInt("Player1ShieldOn", 1);
		ship.tag = "Player";
		var bought = Prefab<Shield>("Shield", s =>
		{
			s.tag = "Shield"; s.ShieldHealth = 50; s.StatToAdd = "Shields";
			s.HitEffectObject = Engine.Prefab("Spark"); s.ShieldDownEffectObject = Engine.Prefab("ShieldDown");
			s.gameObject.AddComponent<SphereCollider>().radius = 3;
		});
		body.AddComponent<ShieldOnStartup>().ShieldObject = bought;
		Engine.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("Player1ShieldOn"));
		var shield = GameObject.FindGameObjectWithTag("Shield").GetComponent<Shield>();
		// Each missile from z -8 hits within a second; the first takes 30 of the shield's 50,
		// leaving 20, and health is untouched.
		Missile(-8);
		Engine.Seconds(1);
		Assert.Equal(20, shield.ShieldHealth);
		Assert.NotNull(GameObject.Find("Spark(Clone)"));
		Assert.Equal(lcs.MaxHealth, lcs.CurrentHealth);
		// The second missile breaks the shield, with 20 left against 30 damage; it spawns
		// ShieldDown, records 1 in Player1ltShields and does not reach health.
		Missile(-8);
		Engine.Seconds(1);
		Assert.False(shield);
		Assert.NotNull(GameObject.Find("ShieldDown(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("Player1ltShields"));
		Missile(-8);
		Engine.Seconds(1);
		// Only the third missile takes 30 health.
		Assert.Equal(lcs.MaxHealth - 30, lcs.CurrentHealth);
	}

	[Fact]
	public void DeathRayAmmoStopsAtItsCapAndLeftPickupsTimeOut()
	{
		new GameObject("Vortex");
		// MaxDeathRayAmmo 2 caps the count: three instances raise zappers and ammo only to 2, yet
		// each one spawns its lightning and then removes itself.
		var ray = Prefab<DeathRayPickup>("DeathRayAmmo", d => { d.MaxDeathRayAmmo = 2; d.DeathRayLighting = Engine.Prefab("Lightning"); });
		// With TimeToLive 1, the coin outlasts two frames and is gone one second later.
		var spin = Place<PickupSpin>("Coin", s => s.TimeToLive = 1);
		Engine.Frame();
		for (int i = 0; i < 3; i++) Object.Instantiate(ray, Vector3.zero, Quaternion.identity);
		Engine.Frame(2);
		Assert.Equal(2, lcs.CurrentZappers);
		Assert.Equal(2, lcs.AmmoCount[0]);
		Assert.Equal(3, Engine.Live().Count(g => g.name == "Lightning(Clone)"));
		Assert.Null(GameObject.Find("DeathRayAmmo(Clone)"));
		Assert.True(spin);
		Engine.Seconds(1);
		Assert.False(spin);
	}

	[Fact]
	public void SpawnersPlacePickupsByTheirChanceAndThrowThemOut()
	{
		var health = Engine.Prefab("HealthPickup");
		health.AddComponent<Rigidbody>().useGravity = false;
		// Portal has a frequency of 0 and Portal2 100, and exactly one thrown health pickup is
		// expected; gravity is off, so its thrown z velocity stays positive.
		Place<PickupSpawnChance>("Portal", s => { s.PickUps = new[] { health }; s.PickUpsFreq = new[] { 0 }; s.ThrownOutofPortal = new[] { true }; });
		Place<PickupSpawnChance>("Portal2", s => { s.transform.position = new Vector3(0, 0, -10); s.PickUps = new[] { health }; s.PickUpsFreq = new[] { 100 }; s.ThrownOutofPortal = new[] { true }; });
		var coin = Engine.Prefab("Coin");
		coin.AddComponent<Rigidbody>().useGravity = false;
		var corner = new GameObject("TL").transform;
		var other = new GameObject("BR").transform;
		other.position = new Vector3(10, 2, 10);
		// The spawn count lies between 4 and 5 and the test expects 4, each inside the TL/BR box
		// on x (0 to 10, with 0.5 slack) and launched faster than 1.
		Place<MoneySpawner>("Money", m => { m.SpawnItem = coin; m.MinSpawnNumber = 4; m.MaxSpawnNumber = 5; m.TopLeft = corner; m.BottomRight = other; });
		Engine.Frame();
		var thrown = Engine.Live().Where(g => g.name == "HealthPickup(Clone)").ToArray();
		Assert.Single(thrown);
		Assert.True(thrown[0].rigidbody.velocity.z > 0);
		var coins = Engine.Live().Where(g => g.name == "Coin(Clone)").ToArray();
		Assert.Equal(4, coins.Length);
		Assert.All(coins, c => Assert.InRange(c.transform.position.x, 0, 10.5f));
		Assert.All(coins, c => Assert.True(c.rigidbody.velocity.magnitude > 1));
	}

	[Fact]
	public void PickupLightsHoverAboveAndShieldsShimmerAndTurn()
	{
		var pickup = new GameObject("Pickup");
		var light = Engine.Child(pickup, "Light").AddComponent<PickupLight>();
		var shimmer = pickup.AddComponent<PickupShieldSpin>();
		pickup.AddComponent<Renderer>();
		var turn = Place<ShieldRandomRotate>("ShieldBall", r => r.RotateEvery = 0.6f);
		Engine.Frame();
		pickup.transform.position = new Vector3(3, 0, 0);
		Engine.Seconds(0.5f);
		// After 0.5 s the light sits 1.5 above the moved pickup and points down, the shimmer alpha
		// is 0.5 to 0.55, and the shield ball has not turned yet.
		Assert.Equal(new Vector3(3, 1.5f, 0), light.transform.position);
		Assert.Equal(-Vector3.up, light.transform.forward);
		Assert.InRange(pickup.GetComponent<Renderer>().material.color.a, 0.5f, 0.55f);
		Assert.Equal(Quaternion.identity, turn.transform.rotation);
		Engine.Seconds(0.5f);
		Assert.InRange(pickup.GetComponent<Renderer>().material.color.a, 0.5f, 0.8f);
		// By 1 s, past RotateEvery 0.6, the ball has turned.
		Assert.NotEqual(Quaternion.identity, turn.transform.rotation);
	}
}
