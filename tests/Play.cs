// Shared ground for the tests: each test starts a new run of the stand-in engine with an empty PlayerPrefs file,
// and plays the editor's part by placing objects with their fields set.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	readonly string prefs = Path.GetTempFileName();

	protected Play()
	{
		Engine.Reset();
		PlayerPrefs.UseFile(prefs);
		UnityEngine.Random.seed = 1;
	}

	public void Dispose() { File.Delete(prefs); }

	// An object in the level with one component, its fields set before the first frame.
	protected static T Place<T>(string name, Action<T> set = null) where T : Component
	{
		var g = new GameObject(name);
		g.active = false;
		var c = g.AddComponent<T>();
		if (set != null) set(c);
		g.active = true;
		return c;
	}

	// A prefab with one component, its fields set.
	protected static GameObject Prefab<T>(string name, Action<T> set = null) where T : Component
	{
		var g = Engine.Prefab(name);
		var c = g.AddComponent<T>();
		if (set != null) set(c);
		return g;
	}

	// The level's "Level-Controler" with its LevelControler and CurrentLevelVars, fields set before the first frame.
	protected static LevelControler PlaceLevelControler(Action<LevelControler> set = null)
	{
		return Place<LevelControler>("Level-Controler", l =>
		{
			l.gameObject.AddComponent<CurrentLevelVars>();
			l.AmmoCount = new int[1];
			if (set != null) set(l);
		});
	}

	// Clicks the control that shows this label or texture in the next frame; true when it was there to click.
	protected static bool Click(string label)
	{
		GUI.Click(label);
		Engine.Frame();
		return GUI.screen.Any(c => c.text == label && c.kind.EndsWith("(clicked)"));
	}

	protected static bool Shows(string text) { return GUI.screen.Any(c => c.text == text); }
}
