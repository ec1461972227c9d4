// Stand-in for the Unity engine (not the engine itself): plain physics. Each collider is a sphere or a box around
// its transform; queries test against them, overlapping pairs get contact messages, and bodies move by velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) if (t.rigidbody) return t.rigidbody; return null; }
		}
		internal Vector3 Center { get { return transform.TransformPoint(center); } }
		internal virtual Vector3 Extents { get { return Vector3.zero; } }
		// The closest point of this collider to p.
		internal Vector3 Closest(Vector3 p)
		{
			Vector3 c = Center, e = Extents;
			if (this is BoxCollider)
				return new Vector3(Mathf.Clamp(p.x, c.x - e.x, c.x + e.x), Mathf.Clamp(p.y, c.y - e.y, c.y + e.y), Mathf.Clamp(p.z, c.z - e.z, c.z + e.z));
			Vector3 d = p - c;
			return d.magnitude <= e.x ? p : c + d.normalized * e.x;
		}
		internal bool Overlaps(Collider o)
		{
			if (this is BoxCollider && o is BoxCollider)
			{
				Vector3 d = Center - o.Center, a = Extents, b = o.Extents;
				return Math.Abs(d.x) <= a.x + b.x && Math.Abs(d.y) <= a.y + b.y && Math.Abs(d.z) <= a.z + b.z;
			}
			if (this is BoxCollider) return o.Overlaps(this);
			return (o.Closest(Center) - Center).magnitude <= Extents.x;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 Extents { get { Vector3 s = transform.lossyScale; float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); return new Vector3(r, r, r); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Extents { get { Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2;
		public bool isGrounded;
		/// <summary>
		/// The controller is shaped as a sphere of the given radius here, ignoring height and
		/// scale, unlike Unity, where it is a capsule.
		/// </summary>
		internal override Vector3 Extents { get { return new Vector3(radius, radius, radius); } }
		public CollisionFlags Move(Vector3 motion)
		{
			// Moves by the whole motion with no collision or sliding, and isGrounded is a field
			// the caller sets, whereas Unity's Move stops at colliders and works out isGrounded
			// itself.
			transform.position += motion;
			return isGrounded ? CollisionFlags.CollidedBelow : CollisionFlags.None;
		}
		public bool SimpleMove(Vector3 speed)
		{
			// No gravity is applied here, unlike Unity's SimpleMove, which adds gravity; the
			// vertical part of speed is dropped in both.
			transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
			return isGrounded;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1, drag;
		public bool isKinematic, useGravity = true, freezeRotation;
		public void AddForce(Vector3 force) { if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		/// <summary>
		/// The position is ignored, so no torque results, unlike Unity, which also turns the body
		/// when the force is off its centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }
		public void AddExplosionForce(float force, Vector3 position, float radius) { AddExplosionForce(force, position, radius, 0); }
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier)
		{
			Vector3 d = transform.position - position;
			float dist = d.magnitude;
			if (radius > 0 && dist > radius) return;
			Vector3 dir = (d + Vector3.up * upwardsModifier).normalized;
			AddForce(dir * force * (radius > 0 ? 1 - dist / radius : 1));
		}
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Transform transform { get { return collider ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider ? collider.attachedRigidbody : null; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { ignored.Clear(); touching.Clear(); }

		static IEnumerable<Collider> Colliders(int mask)
		{
			return Engine.Live().SelectMany(g => g.components.OfType<Collider>())
				.Where(c => c.enabled && !c.destroyed && (mask & (1 << c.gameObject.layer)) != 0).ToArray();
		}

		public static void IgnoreCollision(Collider a, Collider b) { ignored.Add((a, b)); ignored.Add((b, a)); }

		// Where the ray enters the collider, or null.
		static RaycastHit? Hit(Collider c, Vector3 origin, Vector3 dir, float radius, float max)
		{
			dir = dir.normalized;
			Vector3 ctr = c.Center, e = c.Extents + new Vector3(radius, radius, radius);
			float t;
			Vector3? face = null; // a box's hit normal is the normal of the face that the ray enters
			if (c is BoxCollider)
			{
				float tmin = 0, tmax = max;
				for (int i = 0; i < 3; i++)
				{
					float o = i == 0 ? origin.x - ctr.x : i == 1 ? origin.y - ctr.y : origin.z - ctr.z;
					float d = i == 0 ? dir.x : i == 1 ? dir.y : dir.z, ext = i == 0 ? e.x : i == 1 ? e.y : e.z;
					if (Math.Abs(d) < 1e-8f) { if (Math.Abs(o) > ext) return null; continue; }
					float t1 = (-ext - o) / d, t2 = (ext - o) / d;
					if (Math.Min(t1, t2) > tmin) face = (i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward) * (d > 0 ? -1f : 1f);
					tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
					if (tmin > tmax) return null;
				}
				// As in Unity, a ray that starts inside a collider does not hit it.
				if (tmin <= 0) return null;
				t = tmin;
			}
			else
			{
				Vector3 oc = origin - ctr;
				float b = Vector3.Dot(oc, dir), cc = oc.sqrMagnitude - e.x * e.x, disc = b * b - cc;
				if (disc < 0) return null;
				t = -b - (float)Math.Sqrt(disc);
				if (cc <= 0 || t < 0) return null;
			}
			if (t > max) return null;
			Vector3 p = origin + dir * t;
			return new RaycastHit { collider = c, point = p, distance = t, normal = face ?? (p - ctr).normalized };
		}

		static RaycastHit[] Cast(Vector3 origin, Vector3 dir, float radius, float max, int mask)
		{
			return Colliders(mask).Select(c => Hit(c, origin, dir, radius, max)).Where(h => h.HasValue).Select(h => h.Value).OrderBy(h => h.distance).ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			var hits = Cast(origin, direction, 0, distance, layerMask);
			hit = hits.FirstOrDefault();
			return hits.Length > 0;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { return Raycast(origin, direction, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(origin, direction, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { RaycastHit h; return Raycast(origin, direction, out h, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return Raycast(origin, direction, distance, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) { return Cast(origin, direction, 0, distance, DefaultRaycastLayers); }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			var hits = Cast(origin, direction, radius, distance, layerMask);
			hit = hits.FirstOrDefault();
			return hits.Length > 0;
		}
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float distance) { return Cast(origin, direction, radius, distance, DefaultRaycastLayers); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Colliders(layerMask).Where(c => (c.Closest(position) - position).magnitude <= radius).ToArray();
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, ~0); }

		// One physics step of the frame: bodies move, then overlapping pairs get their messages.
		internal static void Step()
		{
			float dt = Time.fixedDeltaTime;
			foreach (var body in Engine.Live().SelectMany(g => g.components.OfType<Rigidbody>()).ToArray())
			{
				// Bodies here never collide physically: overlaps only send messages, and nothing
				// pushes bodies apart or turns them, unlike Unity's physics solver.
				if (body.isKinematic || body.transform.parent != null && body.transform.parent.root.rigidbody) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				if (body.drag > 0) body.velocity *= Math.Max(0, 1 - body.drag * dt);
				body.transform.position += body.velocity * dt;
			}
			var all = Colliders(~0).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.attachedRigidbody && a.attachedRigidbody == b.attachedRigidbody || ignored.Contains((a, b))) continue;
					if (a.Overlaps(b)) now.Add((a, b));
				}
			foreach (var p in now) Contact(p.Item1, p.Item2, touching.Contains(p) ? "Stay" : "Enter");
			foreach (var p in touching.Where(p => !now.Contains(p)).ToArray()) Contact(p.Item1, p.Item2, "Exit");
			touching = now;
		}

		static void Contact(Collider a, Collider b, string phase)
		{
			if (!a || !b) return;
			// Trigger messages go out here even when neither collider has a body, unlike Unity,
			// which needs a Rigidbody on at least one side.
			if (a.isTrigger || b.isTrigger)
			{
				Tell(a, "OnTrigger" + phase, b);
				Tell(b, "OnTrigger" + phase, a);
			}
			else if (phase == "Enter" && (a.attachedRigidbody || b.attachedRigidbody))
			{
				Vector3 va = a.attachedRigidbody ? a.attachedRigidbody.velocity : Vector3.zero, vb = b.attachedRigidbody ? b.attachedRigidbody.velocity : Vector3.zero;
				Tell(a, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = vb - va });
				Tell(b, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = va - vb });
			}
		}

		// The collider's object hears it, and so does the object of its body when that is another.
		static void Tell(Collider c, string message, object arg)
		{
			Engine.SendToObject(c.gameObject, message, arg);
			var body = c.attachedRigidbody;
			if (body && body.gameObject != c.gameObject) Engine.SendToObject(body.gameObject, message, arg);
		}
	}
}
