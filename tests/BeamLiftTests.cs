/*
 * Drives the ship's beam devices on the BeamLevel level and checks where objects end up and which
 * flags they carry. Holding the beam button lifts a cow toward the transporter end, hangs it under
 * the lift and shows the throw arc; letting go throws it. The older TractorLift1 does the same on
 * Fire2 with hay bales and tracks the numbers of the bales beamed. Further tests cover which tags
 * the beam takes, its wait after a throw, a pull field that acts on one layer within a radius, and
 * the DoDRay placing its object on the ground.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BeamLiftTests : BeamLevel
{
	[Fact]
	public void HoldingTheBeamLiftsTheCowUnderTheShipAndLettingGoThrowsItAlongTheArc()
	{
		Level();
		// The goal is moved out of the throw's path, so the cow lands on the ground instead.
		goal.transform.position = new Vector3(50, 0, 0);
		// A radar that has passed through the lift leaves it at full speed.
		lift.SlowLiftSpeed = 0.01f; lift.RadarObjectTag = "radar"; lift.mask = ~4;
		// mask ~4 clears only bit 2, which is the lift's own layer, set here.
		lift.gameObject.layer = 2;
		lift.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		var radar = new GameObject("Radar") { tag = "radar" };
		radar.transform.position = new Vector3(0, 2, 0);
		radar.AddComponent<SphereCollider>();
		Engine.Frame(2);
		radar.transform.position = new Vector3(0, 50, 0);
		var cow = Cow(new Vector3(0, 0.5f, 0));
		lc.IsCurrentlyCloked = true;
		HoldBeam(true);
		Engine.Seconds(1.5f);
		Assert.True(cow.InBeam);
		Assert.Same(lift.transform, cow.transform.parent);
		// Level's TransporterEnd sits 1 below the ship at y 10, so a height above 8.5 means the
		// cow is nearly there.
		Assert.True(cow.transform.position.y > 8.5f);
		Assert.False(lc.IsCurrentlyCloked);
		// The arch preview moves in +z, the direction of the throw checked after the release.
		Assert.Contains(Engine.Live(), g => g.name == "Arch(Clone)" && g.rigidbody.velocity.z > 0);

		HoldBeam(false);
		Engine.Frame(2);
		Assert.Null(cow.transform.parent);
		Assert.False(cow.InBeam);
		Assert.True(cow.HasBeenThrown);
		// Compared to one decimal place: the throw leaves a speed of 10 along z.
		Assert.Equal(10, cow.rigidbody.velocity.z, 1);
		FallToGround(cow);
		Assert.True(cow.OnGround);
		// Landing clears HasBeenThrown and sets OnGround.
		Assert.False(cow.HasBeenThrown);
		Assert.InRange(cow.transform.position.z, 5, 20);
	}

	// The older transporter on Fire2 (TractorLift1), with a numbered hay bale (beamable) that it holds and throws (InBeam).
	[Fact]
	public void TheOlderTransporterHoldsABaleOnFire2ThrowsItAndBalesBeamedInOrderRevealTheHiddenPickup()
	{
		// The pickup appears once bales come in numbered order, as the end of the test checks.
		Level();
		lc.HiddenPickup = Engine.Prefab("HiddenPickup");
		var t = new GameObject("Transporter") { tag = "transporter" };
		t.active = false;
		t.transform.position = new Vector3(30, 2, 0);
		t.AddComponent<BoxCollider>().isTrigger = true;
		Engine.Child(t, "BeamGlow");
		var lift1 = t.AddComponent<TractorLift1>();
		lift1.LiftSpeed = 0.5f;
		lift1.TractorBeamLight = t.AddComponent<Light>(); lift1.TractorBeamEffectLight = new GameObject("FxLight").AddComponent<Light>();
		lift1.TransporterStartPos = new GameObject("Start1").transform; lift1.TransporterStartPos.position = new Vector3(30, 2, 0);
		lift1.TransporterEndPos = new GameObject("End1").transform; lift1.TransporterEndPos.position = new Vector3(30, 8, 0);
		t.active = true;
		var holder = Engine.Prefab("BaleHolder");
		holder.AddComponent<InBeam>().ThrownObject = Engine.Prefab("ThrownBale");
		holder.GetComponent<InBeam>().ThrownObject.AddComponent<Rigidbody>().useGravity = false;
		holder.GetComponent<InBeam>().ThrownObject.AddComponent<ThrownObject>();
		// Each bale starts at the transporter's start point (30, 2, 0), inside its trigger, and is
		// built inactive so that its components start with every field set.
		System.Func<int, beamable> bale = n =>
		{
			var b = new GameObject("HayBale");
			b.active = false;
			b.transform.position = new Vector3(30, 2, 0);
			b.AddComponent<BoxCollider>();
			b.AddComponent<HayBaleNumbers>().HayBaleNumber = n;
			var be = b.AddComponent<beamable>();
			be.TransporterObject = t; be.ParticleBeamEffect = Engine.Prefab("BeamFx"); be.InBeamAttachmentObject = holder;
			b.active = true;
			return be;
		};

		var first = bale(2);
		Input.SetButton("Fire2", true);
		Engine.Seconds(1);
		Assert.True(first.InBeam);
		Assert.Same(t.transform, first.transform.parent);
		// 8 is the y of TransporterEndPos, compared to the nearest whole unit.
		Assert.Equal(8, first.transform.position.y, 0);
		Assert.Equal(2, lc.BaleNumberCurrent);
		Assert.DoesNotContain(Engine.Live(), g => g.name == "HiddenPickup(Clone)");

		Input.SetAxis("Mouse Y", 0.5f);
		Input.SetButton("Fire2", false);
		Engine.Seconds(1);
		// The released bale now hangs under a copy of the holder's ThrownObject and has moved past
		// z 4.
		Assert.Equal("ThrownBale(Clone)", first.transform.parent.name);
		Assert.True(first.transform.position.z > 4);
		// The transporter itself stays at y 2.
		Assert.Equal(2, t.transform.position.y, 3);

		bale(3);
		Input.SetButton("Fire2", true);
		Engine.Frame(3);
		// Bale 3 following bale 2 brings the count to 3 and spawns the single HiddenPickup.
		Assert.Equal(3, lc.BaleNumberCurrent);
		Assert.Single(Engine.Live(), g => g.name == "HiddenPickup(Clone)");
	}

	[Fact]
	public void TheBeamPicksOnlyBeamableObjectsAndWaitsItsDelayAfterAThrowAndThePullFieldDrawsBodiesOnItsLayer()
	{
		Level();
		goal.transform.position = new Vector3(50, 0, 0);
		// Tagged bale, the cow is not among BeamableTags, so the beam ignores it until it is
		// tagged cow again.
		var bale = Cow(new Vector3(0, 0.5f, 0));
		bale.tag = "bale";
		HoldBeam(true);
		Engine.Seconds(1.5f);
		Assert.False(bale.InBeam);
		bale.tag = "cow";
		Engine.Frame(2);
		Assert.True(bale.InBeam);
		HoldBeam(false);
		Engine.Frame(2);
		var cow = Cow(new Vector3(0, 0.5f, 0));
		HoldBeam(true);
		// After a throw the beam waits: the new cow is not taken at 0.9 s but is taken by 1.1 s.
		Engine.Seconds(0.9f);
		Assert.False(cow.InBeam);
		Engine.Seconds(0.2f);
		Assert.True(cow.InBeam);
		HoldBeam(false);
		Engine.Frame(2);
		// The cow thrown two frames earlier is set kinematic back under the ship, and 1.1 s of
		// beam, past the usual wait, still does not take it.
		cow.rigidbody.isKinematic = true;
		cow.transform.position = new Vector3(0, 0.5f, 0);
		HoldBeam(true);
		Engine.Seconds(1.1f);
		Assert.False(cow.InBeam);

		// MagnetLayer 1 << 9 is 512, which is layer 9 alone.
		var pull = Place<TractorBeam>("PullBeam", b => { b.MagnetLayer = 1 << 9; b.FieldPosition = new Vector3(0, -3, 0); b.FieldRadius = 5; b.FieldForce = 100; });
		pull.transform.position = new Vector3(-40, 5, 0);
		System.Func<int, float, Rigidbody> body = (layer, x) =>
		{
			var g = new GameObject("Crate") { layer = layer };
			g.transform.position = new Vector3(x, 2, 0);
			g.AddComponent<SphereCollider>();
			var r = g.AddComponent<Rigidbody>(); r.useGravity = false;
			return r;
		};
		// near and far are on layer 9 at x -37 and -30, that is 3 and 10 from the beam's x of -40,
		// against FieldRadius 5; other shares near's spot but is on layer 0.
		Rigidbody near = body(9, -37), other = body(0, -37), far = body(9, -30);
		Engine.Frame();
		// Only near gains velocity, toward the beam in -x.
		Assert.True(near.velocity.x < 0);
		Assert.Equal(Vector3.zero, other.velocity);
		Assert.Equal(Vector3.zero, far.velocity);
	}

	[Fact]
	public void TheDoomRayPutsItsObjectOnTheGroundBelowAndGoes()
	{
		Level();
		// BlockViewLayers -1 sets every layer bit.
		var ray = Place<DoDRay>("DoDRay", d => { d.DODObject = Engine.Prefab("DoD"); d.BlockViewLayers = -1; d.transform.position = new Vector3(5, 10, 5); });
		Engine.Frame();
		Assert.False(ray);
		// 0.1 is the top of Level's ground box, 0.2 thick at y 0, straight below the ray at (5,
		// 10, 5).
		Assert.Equal(new Vector3(5, 0.1f, 5), GameObject.Find("DoD(Clone)").transform.position);
	}
}
