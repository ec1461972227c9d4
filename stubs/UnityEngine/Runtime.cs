// Stand-in for the Unity engine (not the engine itself): time, input that a caller sets, the screen, level
// loading that a caller answers, the PlayerPrefs store kept in a file, and the small value types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime;
		/// <summary>
		/// Read-only here and worked out from the frame time times timeScale, unlike Unity, where
		/// fixedDeltaTime is an interval the game sets.
		/// </summary>
		public static float fixedDeltaTime { get { return Engine.FrameTime * timeScale; } }
		public static int frameCount;
		public static float timeScale = 1;
		/// <summary>
		/// No smoothing in this stub; Unity averages recent frame times.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId, tapCount;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>(), wasHeld = new HashSet<string>(), next = new HashSet<string>();
		public static readonly List<Touch> touches = new List<Touch>();
		public static Vector3 acceleration;

		internal static void Reset() { axes.Clear(); held.Clear(); wasHeld.Clear(); next.Clear(); touches.Clear(); acceleration = Vector3.zero; }
		internal static void NextFrame()
		{
			wasHeld.Clear(); wasHeld.UnionWith(held);
			held.Clear(); held.UnionWith(next);
		}

		// The caller's side: what the player holds from the next frame on.
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetButton(string name, bool down) { if (down) next.Add(name); else next.Remove(name); }

		/// <summary>
		/// Returns the set value at once, with no easing, and 0 for an unknown axis, unlike Unity,
		/// which eases axis values and throws for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return held.Contains(name) && !wasHeld.Contains(name); }
		public static bool GetButtonUp(string name) { return !held.Contains(name) && wasHeld.Contains(name); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool lockCursor, showCursor = true;
	}

	public static class Application
	{
		// The build's level list, set by the caller; a name not in it is added when asked for.
		public static readonly List<string> levels = new List<string>();
		public static string loadedLevelName = "";
		public static int loadedLevel;
		public static bool quitRequested;
		// The last level asked for, and the caller's hook that places its objects once the old ones are gone.
		public static string requestedLevel;
		public static event Action<string> LevelLoaded;
		static string pending;

		internal static void Reset() { pending = null; requestedLevel = null; quitRequested = false; LevelLoaded = null; levels.Clear(); loadedLevelName = ""; loadedLevel = 0; }
		public static void LoadLevel(string name)
		{
			if (!levels.Contains(name)) levels.Add(name);
			pending = requestedLevel = name;
		}
		public static void LoadLevel(int index) { LoadLevel(index >= 0 && index < levels.Count ? levels[index] : index.ToString()); }
		public static void Quit() { quitRequested = true; }

		internal static void EndFrame()
		{
			PlayerPrefs.Flush();
			if (pending == null) return;
			string name = pending;
			pending = null;
			Engine.ClearLevel();
			loadedLevelName = name;
			loadedLevel = levels.IndexOf(name);
			if (LevelLoaded != null) LevelLoaded(name);
		}
	}

	// A real key store, written to a file at the end of each frame so that a later run has it.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> store;
		static bool dirty;
		static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.prefs";

		public static void UseFile(string file) { path = file; store = null; }

		static Dictionary<string, object> Store
		{
			get
			{
				if (store != null) return store;
				store = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (var line in File.ReadAllLines(path))
					{
						var p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Unescape(p[1]), v = Unescape(p[2]);
						store[key] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? (object)float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : v;
					}
				return store;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
				if (s[i] == '\\' && i + 1 < s.Length) { i++; b.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
				else b.Append(s[i]);
			return b.ToString();
		}

		internal static void Flush() { if (dirty) Save(); }
		public static void Save()
		{
			dirty = false;
			File.WriteAllLines(path, Store.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Escape(kv.Key) + "\t" +
				Escape(kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString())));
		}

		static void Set(string key, object value) { Store[key] = value; dirty = true; }
		static T Get<T>(string key, T fallback) { object v; return Store.TryGetValue(key, out v) && v is T ? (T)v : fallback; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return Store.ContainsKey(key); }
		public static void DeleteKey(string key) { dirty |= Store.Remove(key); }
		public static void DeleteAll() { Store.Clear(); dirty = true; }
	}

	public static class Debug
	{
		public static readonly List<string> log = new List<string>();
		/// <summary>
		/// Messages only go into log here, not to Unity's console.
		/// </summary>
		public static void Log(object message) { log.Add(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Drawing calls here and in Gizmos draw nothing.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class RenderSettings
	{
		public static Color fogColor;
		public static float fogDensity, fogStartDistance, fogEndDistance;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction { internal bool done; }
	public class TrackedReference { }

	/// <summary>
	/// The type is ignored, so adding the script here adds no required component, unlike Unity's
	/// AddComponent.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }
	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }
}
