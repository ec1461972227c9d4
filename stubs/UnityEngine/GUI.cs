// Stand-in for the Unity engine (not the engine itself): immediate-mode GUI that records every control drawn in a
// frame (that is what the screen shows) and answers the clicks and text that a caller queued for a control.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width = 64, height = 64;
	}
	public class Texture2D : Texture { }

	public class GUIStyleState { public Texture2D background; }
	public class GUIStyle { public GUIStyleState normal = new GUIStyleState(); }
	public class GUISkin : Object { public GUIStyle box = new GUIStyle(); }

	// One control on the screen: its kind, where it is, and its text (or the name of its texture).
	public class GUIControl
	{
		public string kind, text, controlName;
		public Rect rect;
		public override string ToString() { return kind + " \"" + text + "\""; }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static GUISkin skin;

		static List<GUIControl> drawing = new List<GUIControl>();
		// What the last frame showed.
		public static List<GUIControl> screen = new List<GUIControl>();
		static readonly List<string> clicks = new List<string>();
		static readonly Dictionary<string, string> typed = new Dictionary<string, string>();
		static string nextName;

		internal static void Reset() { drawing.Clear(); screen.Clear(); clicks.Clear(); typed.Clear(); skin = null; }
		internal static void BeginFrame() { drawing = new List<GUIControl>(); nextName = null; }
		// A click or a text not taken by a control this frame is dropped.
		internal static void EndFrame() { screen = drawing; clicks.Clear(); typed.Clear(); }

		// The caller's side: click the control that shows this label or texture name in the next frame.
		public static void Click(string labelOrTexture) { clicks.Add(labelOrTexture); }
		// Type a text into the text field with this control name (or, with none, the first unnamed one).
		public static void Type(string text, string controlName = "") { typed[controlName ?? ""] = text; }
		public static IEnumerable<string> Texts { get { return screen.Select(c => c.text); } }

		static GUIControl Draw(string kind, Rect r, string text)
		{
			var c = new GUIControl { kind = kind, rect = r, text = text ?? "", controlName = nextName };
			nextName = null;
			drawing.Add(c);
			return c;
		}
		static bool Clicked(GUIControl c)
		{
			int i = clicks.IndexOf(c.text);
			if (i < 0) return false;
			clicks.RemoveAt(i);
			c.kind += " (clicked)";
			return true;
		}
		static string TextureName(Texture t) { return t ? t.name : ""; }

		public static void Label(Rect r, string text) { Draw("Label", r, text); }
		public static void Label(Rect r, string text, GUIStyle style) { Draw("Label", r, text); }
		public static void Box(Rect r, string text) { Draw("Box", r, text); }
		public static bool Button(Rect r, string text) { return Clicked(Draw("Button", r, text)); }
		public static bool Button(Rect r, Texture image) { return Clicked(Draw("Button", r, TextureName(image))); }
		public static void DrawTexture(Rect r, Texture image) { Draw("Texture", r, TextureName(image)); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { Draw("Texture", r, TextureName(image)); }
		public static bool Toggle(Rect r, bool value, string text)
		{
			var c = Draw("Toggle " + (value ? "on" : "off"), r, text);
			return Clicked(c) ? !value : value;
		}
		public static string TextArea(Rect r, string text, int maxLength)
		{
			var c = Draw("TextArea", r, text);
			string t;
			if (typed.TryGetValue(c.controlName ?? "", out t))
			{
				typed.Remove(c.controlName ?? "");
				c.text = t.Length > maxLength ? t.Substring(0, maxLength) : t;
				return c.text;
			}
			return text;
		}
		public static void SetNextControlName(string name) { nextName = name; }
		public static Rect Window(int id, Rect r, WindowFunction func, string text)
		{
			Draw("Window", r, text);
			func(id);
			return r;
		}
	}
}
