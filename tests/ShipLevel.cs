// A level placed as the editor would for flying and pickups: "Level-Controler" (LevelControler, CurrentLevelVars),
// the camera, the four on-screen buttons, and "Ship" with spaceship/spaceshipbody and WeaponPos. Player1 plays.
using System;
using UnityEngine;

public abstract class ShipLevel : Play
{
	protected LevelControler lcs;
	protected GameObject ship, spaceship, body, weaponPos;
	protected AndroidButtons dodButton;

	protected ShipLevel()
	{
		PlayerPrefs.SetString("CurrentPlayer", "Player1");
		lcs = PlaceLevelControler(l =>
		{
			l.AmmoCount = new int[2];
			l.StoredVariablesGameObject = Prefab<StoredVariables>("StoredVariables");
			l.DeadShip = Engine.Prefab("DeadShip");
			l.DropTrigger = Engine.Prefab("DropTrigger");
			l.PlayerShipRespawnEffect = Engine.Prefab("Respawn");
			l.OnScreenJoyStick = Button("Stick", 10, false).gameObject;
			l.OnScreenTractorBeam = Button("Beam", 100, true).gameObject;
			l.OnScreenFire = Button("Fire", 10, true).gameObject;
			dodButton = Button("DoD", 190, true);
			l.OnScreenDoD = dodButton.gameObject;
			new GameObject("Main Camera").AddComponent<Camera>();
			ship = new GameObject("Ship");
			ship.AddComponent<CharacterController>().isGrounded = true;
			ship.AddComponent<AudioSource>();
			spaceship = Engine.Child(ship, "spaceship");
			l.ShipBody = body = Engine.Child(spaceship, "spaceshipbody");
			weaponPos = Engine.Child(spaceship, "WeaponPos");
		});
	}

	// A 64x64 touch button xpos from the right (or left) screen edge, 10 up from the bottom.
	protected static AndroidButtons Button(string name, float xpos, bool right)
	{
		return Place<AndroidButtons>(name, b =>
		{
			b.gameObject.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 64, 64);
			b.xpos = xpos; b.ypos = 10; b.RightSideOfScreen = right; b.TopOfScreen = false;
			b.ButtonOnTexture = new Texture2D { name = name + "On" }; b.ButtonOffTexture = new Texture2D { name = name + "Off" };
		});
	}

	// Puts one finger on the screen in this phase (or lifts every finger).
	protected static void Touch(float x, float y, TouchPhase phase = TouchPhase.Stationary, int finger = 1)
	{
		Input.touches.Clear();
		Input.touches.Add(new Touch { fingerId = finger, position = new Vector2(x, y), phase = phase, tapCount = 1 });
	}

	// The middle of a button on the screen, after it has placed itself.
	protected static Vector2 Middle(AndroidButtons b)
	{
		Rect r = b.GetComponent<GUITexture>().pixelInset;
		return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
	}
}
