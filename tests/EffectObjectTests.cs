/*
 * Builds small scenes around single effect scripts, runs them through Engine frames and checks
 * where their objects end up. Each test creates plain GameObjects and sets the scripts' public
 * fields. It then advances a fixed number of frames or seconds and asserts positions, rotations,
 * scales, colours, emit flags and spawned clones. Add places a new object at a point and returns
 * the component added to it, and Near compares vectors within a thousandth. Scripts that look up
 * the level controller need an object named "Level-Controler", so two tests create one under that
 * exact name first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectObjectTests : Play
{
	static T Add<T>(string name, Vector3 at = default(Vector3)) where T : Component
	{
		var g = new GameObject(name);
		g.transform.position = at;
		return g.AddComponent<T>();
	}

	/// <summary>
	/// Tolerance is 1e-3 in length, so a vector off by 0.001 along one axis already fails.
	/// </summary>
	static bool Near(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-3f; }

	[Fact]
	public void MovingTurningAndScalingScriptsShowOnTheirObjects()
	{
		// Found by its name. Its 30° yaw is what the barn's ObjectUpRight is expected to copy as
		// its forward.
		var lc = new GameObject("Level-Controler");
		lc.transform.rotation = Quaternion.Euler(0, 30, 0);
		var fwd = Add<ObjectMoveFoward>("Plane");
		var ai = Add<ObjectMovementAI>("Bird");
		// The hawk starts 4 units short of the wall's centre on z, facing +z. The wall is 1 deep,
		// so its near face is at z 3.5.
		var hawk = Add<ObjectMovementAI>("Hawk", new Vector3(20, 0, 0));
		hawk.TurnSpeed = 90; hawk.IgnorLayers = 1;
		Add<BoxCollider>("Wall", new Vector3(20, 0, 4)).size = new Vector3(4, 4, 1);
		var rot = Add<ObjectRotate>("Windmill");
		// A y speed of π/2 should have turned the windmill a quarter turn by the end of the 50
		// frames, its forward going from +z to +x. ParticalSystem points at the windmill itself,
		// whose child Sparks emitter is the one checked.
		rot.xSpeedMod = 0; rot.ySpeedMod = Mathf.PI / 2; rot.ParticalSystem = rot.gameObject;
		var sparks = Engine.Child(rot.gameObject, "Sparks").AddComponent<ParticleEmitter>();
		var spin = Add<ObjectSpin>("Sign");
		spin.zRotation = true; spin.SteadySpinSpeed = 45;
		var scale = Add<ObjectScale>("Balloon");
		scale.ObjectToScale = scale.gameObject; scale.ScaleXTo = 2; scale.ApproxTimeForScaleToComplete = 1;
		var steps = Add<RotateByDegrees>("Clock");
		steps.RotateAngle = 30; steps.TimeBetweenRotation = 0.25f; steps.RotationAngle = 1;
		var start = Add<ObjectRotateAtStartup>("Crate");
		// With RandomY and minY = maxY = 0.7071 the drawn y is 0.7071. That makes the rotation (0,
		// 0.7071, 0, 0.7071), a 90° yaw whose forward is +x.
		start.StartRotation = new Quaternion(0, 0, 0, 0.7071f); start.RandomY = true; start.minY = start.maxY = 0.7071f;
		var box = Add<ObjectRotateAtStartup>("Box");
		// minY keeps its default, so y comes from a range. The forward read at frame 5 must still
		// hold at frame 50, which shows the draw happens once.
		box.StartRotation = start.StartRotation; box.RandomY = true; box.maxY = 1;
		// Starts at height 9 and should settle 2 units up, at (3, 2, 3).
		Add<OnGroundObject>("Rock", new Vector3(3, 9, 3)).DistanceFromGround = 2;
		var down = Add<RightWayUp>("Lamp");
		var upright = Add<ObjectUpRight>("Barn");
		var ship = new GameObject("Saucer");
		// A 90° yaw gives the shadow a forward along +x. The shadow should sit at height 1.5 under
		// the saucer, not at the saucer's height of 10.
		ship.transform.position = new Vector3(5, 10, 5); ship.transform.rotation = Quaternion.Euler(0, 90, 0);
		var shadow = Engine.Child(ship, "Shadow").AddComponent<BlobShadow>();
		// Five frames: after startup, but before the windmill's emitter is switched on.
		Engine.Frame(5);
		Assert.False(sparks.emit);
		// A wall within half its check distance turns the hawk; the box keeps the turn drawn at its start.
		Assert.True(hawk.transform.eulerAngles.y > 1);
		Vector3 boxForward = box.transform.forward;
		// 45 more frames make 50 in all. By then the Plane is expected at z 10 and the Bird at z
		// 20.
		Engine.Frame(45);
		Assert.True(sparks.emit);
		Assert.True(Near(new Vector3(0, 0, 10), fwd.transform.position));
		Assert.True(Near(new Vector3(0, 0, 20), ai.transform.position));
		Assert.True(Near(Vector3.right, rot.transform.forward));
		Assert.Equal(45, spin.transform.eulerAngles.z, 2);
		Assert.Equal(2, scale.transform.localScale.x, 3);
		Assert.Equal(90, steps.transform.localEulerAngles.y, 2);
		Assert.True(Near(Vector3.right, start.transform.forward));
		Assert.True(Near(boxForward, box.transform.forward));
		Assert.True(Near(new Vector3(3, 2, 3), GameObject.Find("Rock").transform.position));
		Assert.True(Near(-Vector3.up, down.transform.forward));
		Assert.True(Near(lc.transform.forward, upright.transform.forward));
		Assert.True(Near(new Vector3(5, 1.5f, 5), shadow.transform.position));
		Assert.True(Near(Vector3.right, shadow.transform.forward));
		// A further second past the scale's 1 s target must leave x at 2, so the scaling stops at
		// its target instead of running on.
		Engine.Seconds(1);
		Assert.Equal(2, scale.transform.localScale.x, 3);
	}

	[Fact]
	public void PlacingScriptsMoveActivateAndSpawnTheirObjects()
	{
		new GameObject("Level-Controler");
		var bolt = Engine.Prefab("Bolt");
		// Opposite corners of the box that LightingToTargets picks a point inside: (0, 0, 0) to
		// (10, 10, 10).
		var lo = Add<Transform>("Min"); var hi = Add<Transform>("Max", new Vector3(10, 10, 10));
		var strike = Add<LightingToTargets>("Strike");
		strike.ObjectToMove = strike.gameObject; strike.ObjectToSpawn = bolt; strike.MinTarget = lo; strike.MaxTarget = hi;
		var rnd = Add<ObjectMoveToRandomLocation>("Cloud");
		rnd.ObjectToMove = rnd.gameObject; rnd.ObjectToSpawn = Engine.Prefab("Crop");
		// x and z range over 20 to 30, and y is pinned at 8 by equal bounds. The crop it spawns is
		// expected at the same x and z but at height 5.
		rnd.RandomXMin = rnd.RandomZMin = 20; rnd.RandomXMax = rnd.RandomZMax = 30; rnd.RandomYMin = rnd.RandomYMax = 8;
		var cow = Add<MiniMapAttachment>("Cow", new Vector3(7, 0, 7));
		cow.MiniMapIcon = Engine.Prefab("CowIcon");
		var hidden = new GameObject("Bonus") { active = false };
		// The null entry checks that a gap in the list does not stop the inactive Bonus object
		// being switched on.
		Add<ObjectActivateAtStartup>("Activator").GameObjectsToActivate = new[] { hidden, null };
		Engine.Frame();
		Vector3 p = strike.transform.position;
		Assert.True(p.x >= 0 && p.x <= 10 && p.y >= 0 && p.y <= 10 && p.z >= 0 && p.z <= 10);
		// The bolt clone sits exactly at the strike's new position, so the spawn uses the position
		// after the move.
		Assert.Equal(p, GameObject.Find("Bolt(Clone)").transform.position);
		p = rnd.transform.position;
		Assert.True(p.x >= 20 && p.x <= 30 && p.y == 8 && p.z >= 20 && p.z <= 30);
		Assert.Equal(new Vector3(p.x, 5, p.z), GameObject.Find("Crop(Clone)").transform.position);
		Assert.Equal(cow.transform, GameObject.Find("CowIcon(Clone)").transform.parent);
		Assert.True(hidden.active);
	}

	[Fact]
	public void FadesLightsMaterialsAndTexturesChangeOverTime()
	{
		var ghost = Add<ChildObjectFadeOut>("Ghost");
		ghost.gameObject.AddComponent<Renderer>();
		var part = Engine.Child(ghost.gameObject, "Sheet").AddComponent<Renderer>();
		var flicker = Add<Light>("Lamp");
		var lf = flicker.gameObject.AddComponent<LightFlicker>();
		// One cycle with DestroyAfterCycles means the Light component itself is gone by the end.
		// The last check tests this through Unity's null comparison on objects.
		lf.SteadyFadeTime = 2; lf.NumberOfCycles = 1; lf.DestroyAfterCycles = true;
		var sign = Add<Renderer>("Sign");
		var anim = sign.gameObject.AddComponent<AnimateMaterials>();
		// Three materials M0 to M2, each paired with the light of the same index in LightList.
		// FullCycleTime 0.33 spreads the one cycle over them.
		anim.MaterialsList = Enumerable.Range(0, 3).Select(i => new Material { name = "M" + i }).ToArray();
		anim.LightList = Enumerable.Range(0, 3).Select(i => Engine.Child(sign.gameObject, "L" + i).AddComponent<Light>()).ToArray();
		anim.TransformToChange = sign.transform; anim.FullCycleTime = 0.33f; anim.NumberOfCycles = 1;
		anim.EndCycleMaterial = new Material { name = "End" };
		var water = Add<Renderer>("Water");
		var scroll = water.gameObject.AddComponent<AnimateTexture>();
		scroll.Mat = water.material; scroll.TextureNameToAnimate = "_MainTex"; scroll.uvAnimationRate = new Vector2(1, 0.5f);
		var seen = new List<string>();
		for (int f = 0; f < 60; f++)
		{
			Engine.Frame();
			// Each state is the sign's material name followed by one digit per light; for example
			// M1 with only the middle light on gives "M1010". Once EndCycleMaterial is showing,
			// the lights are ignored and the state is just "End".
			string lit = string.Concat(anim.LightList.Select(l => l.gameObject.active ? "1" : "0"));
			string now = sign.material.name == "End" ? "End" : sign.material.name + lit;
			// Only changes are recorded, so the list holds the order of distinct states over the
			// 60 frames.
			if (seen.LastOrDefault() != now) seen.Add(now);
		}
		// Each lamp stays lit while its material shows.
		Assert.Equal(new[] { "M0000", "M0100", "M1010", "M2001", "M2000", "End" }, seen);
		// After 60 frames the ghost's own renderer is at alpha 195/255, and its child sheet is
		// further along at 170/255. Four seconds later the child has reached 0.
		Assert.Equal(195 / 255f, ghost.renderer.material.color.a, 4);
		Assert.Equal(170 / 255f, part.material.color.a, 4);
		// A steady fade rises from Min to Max in its SteadyFadeTime.
		Assert.InRange(flicker.intensity, 0.3f, 0.45f);
		// A rate of (1, 0.5) over 60 frames gives an offset of (1.2, 0.6), which is 0.02 of the
		// rate added per frame.
		Assert.True(Near(new Vector3(1.2f, 0.6f, 0), water.material.textureOffsets["_MainTex"]));
		// With the renderer disabled, the offset must stay where it was for the next four seconds.
		water.enabled = false;
		Engine.Seconds(4);
		Assert.True(Near(new Vector3(1.2f, 0.6f, 0), water.material.textureOffsets["_MainTex"]));
		Assert.Equal(0f, part.material.color.a);
		Assert.True(!flicker, "the light goes after its cycle");
	}

	[Fact]
	public void PausedObjectsComeBackBurstsRestartPushesTakeTheirForceAndOnlyHardBouncesSound()
	{
		// Its child is expected to be off for a frame run at timeScale 0 and back on once
		// timeScale returns to 1.
		var holder = Add<ObjectOnOffIfPaused>("PauseHidden");
		var inside = Engine.Child(holder.gameObject, "Sign");
		var smoke = Add<ParticleEmitter>("Chimney");
		var puff = smoke.gameObject.AddComponent<ObjectParticalEmitterOffOn>();
		// Emits for 0.5 s and restarts after 1 s: on at 0.3 s, off at 0.7 s, on again at 1.2 s.
		puff.ObjectWithParticals = smoke.gameObject; puff.TimeToEmitParticals = 0.5f; puff.TimeTillParticalRestart = 1;
		var push = Add<AddForceAtTransform>("Debris");
		push.ForceToAdd = new Vector3(0, 100, 0); push.PointOfForce = push.transform;
		var toss = Add<AddForceAtTransform>("Splinter");
		// Equal random X bounds of 50 give a fixed X force. The expected (10, 0, 0) shows it
		// replaces ForceToAdd's Y instead of adding to it, and both bodies gain a fifth of their
		// force (100 → 20, 50 → 10).
		toss.ForceToAdd = push.ForceToAdd; toss.RandomXMin = toss.RandomXMax = 50; toss.PointOfForce = toss.transform;
		// Gravity is off, so the velocities checked come from the forces alone.
		foreach (var f in new[] { push, toss }) f.gameObject.AddComponent<Rigidbody>().useGravity = false;
		Add<BoxCollider>("Floor", new Vector3(0, 0, 20)).size = new Vector3(10, 0.2f, 10);
		var balls = new[] { 0.5f, 0.2f }.Select((v, i) =>
		{
			// Each ball starts 0.65 + v above the floor's centre and moves down at speed v, with
			// no gravity: 0.5 for the first ball and 0.2 for the second.
			var b = Add<SphereCollider>("Ball" + i, new Vector3(i * 3, 0.65f + v, 20)).gameObject;
			var body = b.AddComponent<Rigidbody>();
			body.useGravity = false; body.velocity = new Vector3(0, -v, 0);
			b.AddComponent<AudioSource>().clip = new AudioClip();
			b.AddComponent<BounceSound>();
			return b.audio;
		}).ToArray();
		Engine.Seconds(0.3f);
		Assert.True(smoke.emit);
		Assert.Equal(new Vector3(0, 20, 0), push.rigidbody.velocity);
		Assert.Equal(new Vector3(10, 0, 0), toss.rigidbody.velocity);
		Engine.Seconds(0.4f);
		Assert.False(smoke.emit);
		Engine.Seconds(0.5f);
		Assert.True(smoke.emit);
		// Only the 0.5 impact plays, and at volume 0.5, the same as its speed. The 0.2 impact
		// stays silent.
		Assert.True(balls[0].isPlaying);
		Assert.Equal(0.5f, balls[0].volume, 3);
		Assert.False(balls[1].isPlaying);
		Time.timeScale = 0;
		Engine.Frame();
		Assert.False(inside.active);
		Time.timeScale = 1;
		Engine.Frame();
		Assert.True(inside.active);
	}

	[Fact]
	public void EmptyScriptsLoadAndThePlayerNameObjectOutlivesALevelLoad()
	{
		// The ship body is looked up by name from the Ship object that the helper creates.
		EffectWeatherTests.LevelControler(10).ShipBody = GameObject.Find("Ship");
		var props = new GameObject("Props");
		// Each script is added to one Props object only to check that it loads and runs three
		// frames without failing.
		foreach (var t in new[] { typeof(BobUpDown), typeof(PlayerIconCameraLocation), typeof(DamageEffect), typeof(LaserBeam), typeof(DrawGizmos),
			typeof(bitverseGUINormal), typeof(ar), typeof(at), typeof(ShipDead), typeof(PointObjectsUp), typeof(SpaceShipParticalEmiters) })
			props.AddComponent(t);
		Add<PlayerInstancePrefs>("PlayerName").cplayername = "Zed";
		Engine.Frame(3);
		// Loading a level removes Props, but the PlayerName object and its cplayername are
		// expected to survive.
		Application.LoadLevel("Farm2");
		Engine.Frame();
		Assert.True(!props);
		Assert.Equal("Zed", GameObject.Find("PlayerName").GetComponent<PlayerInstancePrefs>().cplayername);
	}
}
