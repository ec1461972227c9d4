// Stand-in for the Unity engine (not the engine itself): the level's objects and the frame loop, driven by a
// caller that plays the engine's part: it places objects, runs frames, sets input and clicks the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public const float FrameTime = 0.02f;

		// Every game object of the level that is active, the ones that the finds and the messages see.
		public static IEnumerable<GameObject> Live() { return objects.Where(g => g.active && !g.destroyed && !g.IsPrefab).ToArray(); }

		// Clears everything: a new run, as when the program starts.
		public static void Reset()
		{
			foreach (var g in objects) g.destroyed = true;
			objects.Clear(); toDestroy.Clear(); routines.Clear(); timers.Clear();
			Time.time = 0; Time.timeScale = 1; Time.frameCount = 0;
			Input.Reset(); GUI.Reset(); Physics.Reset();
			Application.Reset(); AudioListener.volume = 1; AudioSource.playedAtPoint.Clear(); Debug.log.Clear();
		}

		// An object that is not in the level: a prefab, which only Instantiate copies into it.
		public static GameObject Prefab(string name)
		{
			var g = new GameObject(name);
			g.prefab = true;
			return g;
		}

		// A child object, placed under its parent before it gets any component.
		public static GameObject Child(GameObject parent, string name)
		{
			var g = new GameObject(name);
			g.transform.parentTransform = parent.transform;
			parent.transform.children.Add(g.transform);
			return g;
		}

		// Runs frames in Unity's order.
		public static void Frame(int count = 1)
		{
			for (int i = 0; i < count; i++) OneFrame();
		}

		// Runs frames until the given game time has passed.
		public static void Seconds(float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end - 1e-4f) OneFrame();
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && !b.destroyed).ToArray();
		}

		static void OneFrame()
		{
			// Unity measures deltaTime from the real frame, but here every frame lasts exactly
			// FrameTime times timeScale, so 50 frames make one second at timeScale 1.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			Input.NextFrame();
			foreach (var b in Behaviours())
				if (!b.started && b.awoken && b.enabled && !b.destroyed)
				{
					b.started = true;
					var r = Send(b, "Start", null);
					if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r);
				}
			// Unity runs FixedUpdate zero or more times per frame on its own clock, but here it
			// runs exactly once per frame, just before one physics step.
			foreach (var b in Behaviours()) if (b.started) Send(b, "FixedUpdate", null);
			Physics.Step();
			// This loop sends no LateUpdate, which Unity sends after Update.
			foreach (var b in Behaviours()) if (b.started) Send(b, "Update", null);
			foreach (var r in routines.ToArray()) if (r.Ready()) Advance(r);
			foreach (var t in timers.ToArray())
				if (Time.time >= t.at)
				{
					timers.Remove(t);
					if (t.target && t.target.gameObject.active && !t.target.gameObject.destroyed) Send(t.target, t.method, null);
				}
			GUI.BeginFrame();
			// Unity calls OnGUI once per GUI event, at least twice a frame, but here it is called
			// once, and that one call both draws the screen and answers the queued clicks.
			foreach (var b in Behaviours()) if (b.started) Send(b, "OnGUI", null);
			GUI.EndFrame();
			foreach (var o in toDestroy.ToArray()) DestroyNow(o);
			toDestroy.Clear();
			Application.EndFrame();
		}

		// Calls a message on a behaviour as Unity does: by name, with its argument or with none.
		public static object Send(MonoBehaviour b, string message, object arg)
		{
			string key = b.GetType().FullName + "." + message;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = b.GetType(); t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == message && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
				methods[key] = m;
			}
			if (m == null) return null;
			try { return m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); return null; }
		}

		// Sends a message to every enabled behaviour of an active object.
		public static void SendToObject(GameObject g, string message, object arg)
		{
			if (!g || !g.active) return;
			foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
				if (b.enabled && !b.destroyed && b.awoken) Send(b, message, arg);
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Send(b, "Awake", null);
		}

		class Timer { public MonoBehaviour target; public string method; public float at; }
		internal static void AddInvoke(MonoBehaviour b, string method, float delay) { timers.Add(new Timer { target = b, method = method, at = Time.time + delay }); }

		class Routine
		{
			public MonoBehaviour owner; public IEnumerator body; public Coroutine handle; public object waitingOn; public float resumeAt; public int frame;
			public bool Ready()
			{
				if (waitingOn is Coroutine) return ((Coroutine)waitingOn).done;
				if (waitingOn is WaitForSeconds) return Time.time >= resumeAt - 1e-5f;
				return Time.frameCount > frame;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator body)
		{
			var r = new Routine { owner = b, body = body, handle = new Coroutine() };
			routines.Add(r);
			Advance(r);
			return r.handle;
		}

		static void Advance(Routine r)
		{
			if (!r.owner || !r.owner.gameObject.active || !r.body.MoveNext()) { Finish(r); return; }
			object y = r.body.Current;
			r.waitingOn = y;
			r.frame = Time.frameCount;
			if (y is WaitForSeconds) r.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
		}
		static void Finish(Routine r) { routines.Remove(r); r.handle.done = true; }

		internal static void Destroy(Object o) { if (o != null && !toDestroy.Contains(o)) toDestroy.Add(o); }
		static void DestroyNow(Object o)
		{
			if (o is GameObject)
			{
				var g = (GameObject)o;
				foreach (var child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
				if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
				foreach (var b in g.components.OfType<MonoBehaviour>().ToArray()) if (b.awoken) Send(b, "OnDestroy", null);
				foreach (var c in g.components) c.destroyed = true;
				g.destroyed = true;
				objects.Remove(g);
			}
			else if (o is Component && !(o is Transform))
			{
				var c = (Component)o;
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Send((MonoBehaviour)c, "OnDestroy", null);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		// Application.LoadLevel: every object not kept through the load goes.
		internal static void ClearLevel()
		{
			foreach (var g in objects.Where(g => !g.IsPrefab && !g.transform.root.gameObject.keepOnLoad).ToArray())
				if (objects.Contains(g)) DestroyNow(g.transform.root.gameObject);
			routines.RemoveAll(r => !r.owner);
			timers.RemoveAll(t => !t.target);
		}

		// Object.Instantiate: copies the object with its children and components; references that point
		// inside the copied hierarchy point at the copies.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, null, map);
			copy.name = src.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (var pair in map.ToArray())
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			// Only Awake is sent to the copies, whereas Unity follows it with OnEnable, which is
			// not sent here.
			foreach (var g in map.Values.OfType<GameObject>().ToArray())
				if (g.active) foreach (var b in g.components.OfType<MonoBehaviour>().ToArray()) Awake(b);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			g.SetFlag(false);
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			if (parent != null) { g.transform.parentTransform = parent; parent.children.Add(g.transform); }
			foreach (var c in src.components.Skip(1)) map[c] = g.Add(c.GetType());
			foreach (var child in src.transform.children) CopyTree(child.gameObject, g.transform, map);
			g.SetFlag(src.active);
			return g;
		}

		static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(MonoBehaviour), typeof(Transform) };
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Transform) return;
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type t = from.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || f.Name == "enabled" && t == typeof(Behaviour)) continue;
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object) { Object o; return map.TryGetValue((Object)v, out o) ? o : v; }
			if (v is System.Array && !(v is string))
			{
				var a = (System.Array)((System.Array)v).Clone();
				if (a.GetType().GetElementType().IsSubclassOf(typeof(Object)) || a.GetType().GetElementType() == typeof(Object))
					for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			// Unity copies serialized lists and nested serializable objects, but here any such
			// value other than an array stays shared between the original and its copy.
			return v;
		}
	}
}
