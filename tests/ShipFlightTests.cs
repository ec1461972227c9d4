/*
 * Exercises the ship's movement components in a ShipLevel scene. Each test attaches and wires one
 * or more movers, then steers them through Input axes, buttons, touches or acceleration. It
 * advances the engine by frames or seconds and asserts positions, angles, materials or on-screen
 * state. Mover builds the NewShipMove that several tests share, Area places trigger walls for the
 * ship to cross, and Warning reads the out-of-area text. The ship, spaceship, body and lcs fields
 * come from ShipLevel, and every assertion depends on the simulated time that has passed since the
 * test began.
 */
using UnityEngine;
using Xunit;

public class ShipFlightTests : ShipLevel
{
	/// <summary>
	/// Adds a NewShipMove to the ship and sets every field these tests need. One AudioClip serves
	/// all four rotate sounds, and the mover gets the warning prefab, the warp effect, a 3-second
	/// limit outside the area and a jump speed of 5.
	/// </summary>
	NewShipMove Mover()
	{
		var m = ship.AddComponent<NewShipMove>();
		m.Saucer = body;
		m.MovingRotateSound = m.IdleRotateSound = m.SpeedUpRotateSound = m.SlowRotateSound = new AudioClip();
		m.OutSideWorkArea = Prefab<TextMesh>("WorkArea");
		m.OutOfWorkAreaWarpEffect = Engine.Prefab("Warp");
		m.OutOfWorkAreaTimeLimit = 3;
		m.jumpSpeed = 5;
		return m;
	}

	// A wall of the play area across the ship's path at this z.
	static void Area(string tag, float z)
	{
		// The tag (shipoutofbounds or shipinbounds) marks which kind of wall this is.
		var g = new GameObject(tag) { tag = tag };
		g.transform.position = new Vector3(0, 0, z);
		var b = g.AddComponent<BoxCollider>();
		// The 40 by 40 box is a trigger one unit thick, so the ship flies through it instead of
		// being stopped.
		b.isTrigger = true;
		b.size = new Vector3(40, 40, 1);
	}

	/// <summary>
	/// Returns null when no warning clone exists, so Assert.Null checks that the warning has been
	/// removed.
	/// </summary>
	static string Warning() { var w = GameObject.Find("WorkArea(Clone)"); return w ? w.GetComponent<TextMesh>().text : null; }

	[Fact]
	public void FliesByTheAxesAndJumpAndIsWarpedHomeAfterLeavingTheArea()
	{
		var m = Mover();
		Area("shipoutofbounds", 5);
		Input.SetAxis("Vertical", 1);
		Engine.Seconds(0.5f);
		// Full forward for 0.5 s puts z between 2.8 and 3, roughly 6 units per second.
		Assert.InRange(ship.transform.position.z, 2.8f, 3f);
		Assert.True(m.IsMoving());
		Input.SetButton("Jump", true);
		Engine.Seconds(0.5f);
		// Holding Jump for 0.5 s lifts y into 2 to 2.5, about 4 to 5 per second against the
		// jumpSpeed of 5.
		Assert.InRange(ship.transform.position.y, 2, 2.5f);
		Input.SetButton("Jump", false);
		Input.SetAxis("Vertical", 0);
		Engine.Frame();
		// The ship passed the z 5 wall during the jump, and a frame later the warning is
		// OutOfWorkAreaText with 2 appended.
		Assert.Equal(m.OutOfWorkAreaText + "2", Warning());
		Engine.Seconds(1.5f);
		// 1.5 s later the warp effect has spawned while the ship is still beyond the wall.
		Assert.NotNull(GameObject.Find("Warp(Clone)"));
		Assert.True(ship.transform.position.z > 5);
		Engine.Seconds(1.3f);
		// After 1.3 s more the ship is back at z 0 to three decimals, the warning is gone and the
		// ship no longer counts as moving.
		Assert.Equal(0, ship.transform.position.z, 3);
		Assert.Null(Warning());
		Assert.False(m.IsMoving());
	}

	[Fact]
	public void ComingBackInCancelsTheWarpAndADeadShipDoesNotFly()
	{
		Mover();
		Area("shipoutofbounds", 5);
		// A shipinbounds wall at z 9 lies behind the out-of-bounds wall, so flying on crosses back
		// into the area.
		Area("shipinbounds", 9);
		Input.SetAxis("Vertical", 1);
		Engine.Seconds(1);
		Assert.NotNull(Warning());
		Engine.Seconds(0.4f);
		Input.SetAxis("Vertical", 0);
		// Three more seconds exceed the 3-second limit, yet the warning is gone and z stays past
		// 8, so re-entering cancelled the warp.
		Engine.Seconds(3);
		Assert.Null(Warning());
		Assert.True(ship.transform.position.z > 8);

		// Zero health needs one frame to take effect; after that, a second of forward input leaves
		// the ship at the origin and lcs reports it dead.
		lcs.CurrentHealth = 0;
		Engine.Frame();
		Input.SetAxis("Vertical", 1);
		Engine.Seconds(1);
		Assert.True(lcs.isDead);
		Assert.Equal(Vector3.zero, ship.transform.position);
	}

	[Fact]
	public void TheTouchStickDrivesAndTiltSlidesAndRollsFasterWithTheBoughtSpeed()
	{
		// Speed level 3 under Player1 (the CurrentPlayer set by ShipLevel) is the bought speed
		// this test depends on.
		PlayerPrefs.SetInt("Player1cSpeedLevel", 3);
		// The stick spans 20 to 120 on both axes, so its centre is at (70,70).
		var stick = Place<Joystick>("Joystick", j => j.gameObject.AddComponent<GUITexture>().pixelInset = new Rect(20, 20, 100, 100));
		var tilt = ship.AddComponent<AndroidTiltControls>();
		tilt.JoystickToUse = stick; tilt.ObjectToMove = ship; tilt.Saucer = body;
		tilt.IdleRotateSound = tilt.MoveRotateSound = new AudioClip();
		var flip = ship.AddComponent<AndroidShipFlip>();
		flip.ObjectToRotate = spaceship; flip.minimumX = -30; flip.maximumX = 30; flip.RotateSpeed = 5;
		// (70,95) is straight up from the centre; one second drives z to about 4.4 and leaves x
		// unchanged.
		Touch(70, 95);
		Engine.Seconds(1);
		Assert.InRange(ship.transform.position.z, 4.3f, 4.5f);
		Assert.Equal(0, ship.transform.position.x, 3);
		// (95,70) is straight right of the centre, and 11 frames of it turn the yaw to 30 degrees.
		Touch(95, 70);
		Engine.Frame(11);
		Assert.Equal(30, ship.transform.eulerAngles.y, 0);
		Input.touches.Clear();
		// With no touch, acceleration (1,1,0) should slide the ship 2 to 6 units to its own left
		// (minus transform.right) within one second.
		Input.acceleration = new Vector3(1, 1, 0);
		Vector3 from = ship.transform.position;
		Engine.Seconds(1);
		Assert.InRange(Vector3.Dot(ship.transform.position - from, -ship.transform.right), 2, 6);
		// 330 to 340 is a pitch of -20 to -30 degrees, inside the flip's -30..30 range.
		Assert.InRange(spaceship.transform.eulerAngles.x, 330, 340);
		Input.acceleration = Vector3.zero;
		Engine.Seconds(1);
		// One second after the tilt is released, the pitch lies between 330 and 335.
		Assert.InRange(spaceship.transform.eulerAngles.x, 330, 335);
	}

	[Fact]
	public void TiltAimsTheViewInDegreesGoesHomeOnRequestAndStopsWhilePaused()
	{
		Mover();
		var look = Engine.Child(ship, "Aim").AddComponent<MouseLook>();
		// axes = 1 limits this look to one axis; the second MouseLook keeps its default and turns
		// on both axes.
		look.axes = 1;
		var both = Engine.Child(ship, "Aim2").AddComponent<MouseLook>();
		Input.acceleration = new Vector3(0.2f, 0.1f, 0);
		Engine.Frame(10);
		// Acceleration (0.2,0.1) for 10 frames gives 15 degrees of yaw, 1.5 per frame; the
		// two-axis look also pitches to 330.
		Assert.Equal(15, look.transform.localEulerAngles.y, 2);
		Assert.Equal(new Vector3(330, 15, 0).ToString(), both.transform.localEulerAngles.ToString());
		look.ResetToHome = true;
		Engine.Frame();
		// After ResetToHome and one more frame, 1.5 degrees remain, which is a single frame's
		// turn.
		Assert.Equal(1.5f, look.transform.localEulerAngles.y, 2);
		lcs.IsPaused(true);
		Engine.Frame(5);
		// While paused, five frames leave the yaw at 1.5.
		Assert.Equal(1.5f, look.transform.localEulerAngles.y, 2);
		lcs.IsPaused(false);
		Engine.Frame();
		// Once unpaused, a single frame adds another 1.5, bringing the yaw to 3.
		Assert.Equal(3, look.transform.localEulerAngles.y, 2);
	}

	[Fact]
	public void TheShipsLookFollowsItsSpeedLevelMovementAndCloak()
	{
		PlayerPrefs.SetInt("Player1cSpeedLevel", 3);
		lcs.ClokeTimeTotal = 4;
		var trails = ship.AddComponent<ShipTrails>();
		// Speed level 3 against the thresholds 1, 2, 3 selects the third trail, which a frame
		// later is parented to the ship.
		trails.TrailsSwitchAt = new float[] { 1, 2, 3 };
		trails.TrailsObject = new[] { Engine.Prefab("Trail1"), Engine.Prefab("Trail2"), Engine.Prefab("Trail3") };
		Mover();
		var flames = Engine.Child(spaceship, "Flames");
		flames.AddComponent<ParticleEmitter>();
		var light = flames.AddComponent<Light>();
		flames.AddComponent<ShipFlames>().EngineLight = light;
		// The light reaches MaxIntensity 0.8 while the ship moves, and 0.5 s after input stops it
		// is back at 0 with the emitter off.
		flames.GetComponent<ShipFlames>().MaxIntensity = 0.8f;
		// mats[0] is the body's normal look and must be on its renderer at the start; mats[1]
		// shows while the ship is cloaked.
		var mats = new[] { new Material(), new Material(), new Material(), new Material() };
		body.AddComponent<Renderer>().material = mats[0];
		var cloak = ship.AddComponent<ShipCloke>();
		cloak.ShipObjects = new[] { body };
		cloak.ShipMaterials = mats;
		Engine.Frame();
		Assert.Same(ship.transform, GameObject.Find("Trail3(Clone)").transform.parent);

		Input.SetAxis("Horizontal", 1);
		Engine.Seconds(0.5f);
		Assert.Equal(0.8f, light.intensity, 3);
		Assert.True(flames.GetComponent<ParticleEmitter>().emit);
		Input.SetAxis("Horizontal", 0);
		Engine.Seconds(0.5f);
		Assert.Equal(0, light.intensity, 3);
		Assert.False(flames.GetComponent<ParticleEmitter>().emit);

		// A cloak pickup already in the beam at height 4 is collected within two frames.
		var pickup = Place<PickupInBeam>("Cloak", p => { p.gameObject.AddComponent<ThrowableObject>().InBeam = true; p.IsCloke = true; p.CollectedGameObject = Engine.Prefab("Poof"); p.transform.position = new Vector3(0, 4, 0); });
		Engine.Frame(2);
		Assert.Same(mats[1], body.GetComponent<Renderer>().material);
		// 4.2 s outlasts the ClokeTimeTotal of 4, so the cloak ends and mats[0] returns.
		Engine.Seconds(4.2f);
		Assert.False(lcs.isCloked);
		Assert.Same(mats[0], body.GetComponent<Renderer>().material);

		// A strike placed at (9,9,9) is moved under the body and onto its position within one
		// frame.
		var strike = Place<ShipLightingStrike>("Strike", s => s.transform.position = new Vector3(9, 9, 9));
		Engine.Frame();
		Assert.Same(body.transform, strike.transform.parent);
		Assert.Equal(body.transform.position, strike.transform.position);
	}

	[Fact]
	public void ACloakWithTwoLooksFlickersWithTheLastOneAndEnds()
	{
		// With only two materials the cloak flickers: mats[1] shows at 2.2 s and mats[0] at 2.3 s;
		// by 4.3 s the cloak has ended on mats[0].
		lcs.ClokeTimeTotal = 4;
		var mats = new[] { new Material(), new Material() };
		var look = body.AddComponent<Renderer>();
		look.material = mats[0];
		var cloak = ship.AddComponent<ShipCloke>();
		cloak.ShipObjects = new[] { body };
		cloak.ShipMaterials = mats;
		lcs.isCloked = true;
		Engine.Seconds(2.2f);
		Assert.Same(mats[1], look.material);
		Engine.Seconds(0.1f);
		Assert.Same(mats[0], look.material);
		Engine.Seconds(2);
		Assert.False(lcs.isCloked);
		Assert.Same(mats[0], look.material);
	}

	[Fact]
	public void TheOlderMoverSlidesByTheAxesAndPlaysTheAlienTurn()
	{
		var alien = new GameObject("Alien").AddComponent<Animation>();
		// The alien's Animation needs clips named goleft and idle for ShipMove to play.
		alien.clips = new[] { new AnimationClip { name = "goleft" }, new AnimationClip { name = "idle" } };
		var mover = ship.AddComponent<ShipMove>();
		mover.AlienObject = alien.gameObject;
		Input.SetAxis("Horizontal", -1);
		Engine.Seconds(1);
		// Full left for a second puts x between -5.8 and -6, about 6 per second, and plays goleft.
		Assert.InRange(ship.transform.position.x, -6, -5.8f);
		Assert.Equal("goleft", alien.playing);
		Assert.True(mover.IsMoving());
		Input.SetAxis("Horizontal", 0);
		Engine.Frame(2);
		// Two frames after release, the alien is idle and the mover reports no movement.
		Assert.Equal("idle", alien.playing);
		Assert.False(mover.IsMoving());
	}

	[Fact]
	public void ATouchButtonKeepsItsFingerUntilItLiftsAndHidesWhilePaused()
	{
		var fire = GameObject.Find("Fire").GetComponent<AndroidButtons>();
		Engine.Frame();
		Vector2 at = Middle(fire);
		// After one frame the button has placed itself; y 42 is the 10 offset plus half of its 64
		// height.
		Assert.Equal(new Vector2(982, 42), at);
		Touch(at.x, at.y, TouchPhase.Began);
		Engine.Frame();
		Assert.True(fire.ButtonOnOff);
		Assert.Equal("FireOn", fire.GetComponent<GUITexture>().texture.name);
		// Moving the same finger 300 left, off the button, keeps it on.
		Touch(at.x - 300, at.y, TouchPhase.Moved);
		Engine.Frame();
		Assert.True(fire.ButtonOnOff);
		Touch(at.x - 300, at.y, TouchPhase.Ended);
		Engine.Frame();
		// Only the Ended phase turns the button off and swaps in its Off texture.
		Assert.False(fire.ButtonOnOff);
		Assert.Equal("FireOff", fire.GetComponent<GUITexture>().texture.name);
		// A timeScale of 0 hides the button's texture on the next frame.
		Time.timeScale = 0;
		Engine.Frame();
		Assert.False(fire.GetComponent<GUITexture>().enabled);
	}
}
