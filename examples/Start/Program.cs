// The start: plays the engine's part for the first two screens. It places the splash screen, runs frames until
// the splash screen asks for the main menu, places the main menu, prints what the screen shows, clicks the
// button named on the command line (PLAY by default) and prints the level that the click asks for.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string button = args.Length > 0 ? string.Join(" ", args) : "PLAY";
		var splash = new GameObject("SplashScreen").AddComponent<SplashScreenMainLoad>();
		splash.LevelToLoad = "MainMenu";

		bool menuAsked = false;
		Application.LevelLoaded += name => menuAsked = name == "MainMenu";
		for (int frame = 0; !menuAsked && frame < 100000; frame++) Engine.Frame();
		if (!menuAsked) { Console.WriteLine("The splash screen never asked for the main menu."); return 1; }
		Console.WriteLine("After " + Time.time.ToString("0.00") + " s the splash screen asks for: " + Application.loadedLevelName);

		var music = Engine.Prefab("MenuMusic");
		music.tag = "MusicPlayer";
		music.AddComponent<AudioSource>();
		music.AddComponent<MenuMusic>();
		var menu = new GameObject("MainMenu").AddComponent<MainMenuLevelControler>();
		menu.LevelToPlayAgain = "ContinueNewGame";
		menu.PlayerSelectMenu = "PlayerLogin";
		menu.HighScoreLevel = "HighScores";
		menu.AchievementsLevel = "Achievements";
		menu.StatsLevel = "Stats";
		menu.StoryLevel = "Story";
		menu.HelpLevel = "Help";
		menu.LevelSelect = "LevelSelect";
		menu.OptionLevel = "Options";
		menu.MusicObject = music;
		Engine.Frame();

		Console.WriteLine("The main menu shows:");
		foreach (var control in GUI.screen) Console.WriteLine("  " + control);
		Application.requestedLevel = null;
		GUI.Click(button);
		Engine.Frame();
		if (Application.quitRequested) Console.WriteLine(button + " quits the game.");
		else if (Application.requestedLevel != null) Console.WriteLine(button + " asks for the level: " + Application.requestedLevel);
		else { Console.WriteLine("Nothing on the main menu answers to " + button + "."); return 1; }
		return 0;
	}
}
