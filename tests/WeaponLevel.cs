// The level that the weapon and enemy jobs need, placed as the editor would: the level controller and the
// ship "Ship" with its body "spaceship" (tag ShipBody) at the origin, facing +z.
using System.Linq;
using UnityEngine;

public abstract class WeaponLevel : Play
{
	protected readonly LevelControler lcs;
	protected readonly GameObject ship, body;

	protected WeaponLevel()
	{
		PlayerPrefs.SetString("CurrentPlayer", "Player1");
		ship = new GameObject("Ship");
		ship.AddComponent<CharacterController>();
		body = Engine.Child(ship, "spaceship");
		body.tag = "ShipBody";
		body.AddComponent<SphereCollider>().radius = 1.5f;
		lcs = PlaceLevelControler(l => l.ShipBody = body);
	}

	// The ship's shield: a trigger sphere around it.
	protected Shield AddShield(float radius = 3)
	{
		var g = Engine.Child(ship, "Shield");
		g.tag = "Shield";
		var c = g.AddComponent<SphereCollider>();
		c.radius = radius; c.isTrigger = true;
		var s = g.AddComponent<Shield>();
		s.HitEffectObject = Engine.Prefab("ShieldHit");
		s.ShieldDownEffectObject = Engine.Prefab("ShieldDown");
		return s;
	}

	// An object in the level with a box collider.
	protected static GameObject Thing(string name, string tag, Vector3 at, float size = 2)
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.position = at;
		g.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
		return g;
	}

	protected static GameObject[] Clones(string name) { return Engine.Live().Where(g => g.name == name + "(Clone)").ToArray(); }
}
