/*
 * Exercises the main menu, the new-or-continue screen and level select. Music builds the tagged
 * MenuMusic prefab that MainMenu and Login receive. MainMenu and ContinueNew place their
 * controllers with every scene name set. LevelSelect, also used by MenuOptionsTests, places two
 * level buttons with their scenes, textures, page links and layout numbers. Each test seeds
 * PlayerPrefs for a current player, places a screen, clicks by label, and checks the scene loaded
 * and the keys written.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuScreensTests : Play
{
	/// <summary>
	/// Built with Engine.Prefab and given the MusicPlayer tag, which is the tag the music-count
	/// asserts search for.
	/// </summary>
	internal static GameObject Music()
	{
		var music = Engine.Prefab("MenuMusic");
		music.tag = "MusicPlayer";
		music.AddComponent<AudioSource>();
		music.AddComponent<MenuMusic>();
		return music;
	}

	static void MainMenu(GameObject music)
	{
		Place<MainMenuLevelControler>("MainMenu", m =>
		{
			m.LevelToPlayAgain = "ContinueNewGame"; m.PlayerSelectMenu = "PlayerLogin"; m.HighScoreLevel = "HighScores";
			m.AchievementsLevel = "Achievements"; m.StatsLevel = "Stats"; m.StoryLevel = "Story"; m.HelpLevel = "Help";
			m.LevelSelect = "LevelSelect"; m.OptionLevel = "Options"; m.MusicObject = music;
		});
		Engine.Frame();
	}

	static void ContinueNew()
	{
		Place<ContinueNewLevelControler>("ContinueNew", c => { c.FirstLevel = "Level1"; c.PreviousScene = "MainMenu"; c.MusicPlayerTag = "MusicPlayer"; });
		Engine.Frame();
	}

	[Fact]
	public void MainMenuShowsThePlayerAndEachButtonLoadsItsScreen()
	{
		PlayerPrefs.SetString("CurrentPlayer", "Player2");
		PlayerPrefs.SetString("Player2", "AMY");
		var music = Music();
		// Pairs of a button label and the scene it should load, walked two at a time.
		string[] buttons = { "PLAY", "ContinueNewGame", "SWITCH PLAYER", "PlayerLogin", "SCORES", "HighScores", "ACHIEVEMENTS", "Achievements",
			"LEVELS", "LevelSelect", "OPTIONS", "Options", "STATS", "Stats", "STORY", "Story", "HELP", "Help" };
		for (int i = 0; i < buttons.Length; i += 2)
		{
			// The menu is placed again on each pass because every click moves to another scene.
			MainMenu(music);
			Assert.True(Shows("Current Player: AMY"));
			Assert.True(Click(buttons[i]));
			Assert.Equal(buttons[i + 1], Application.loadedLevelName);
			// The music lives on through the menus, once; STORY and HELP stop it.
			Assert.Equal(i < 14 ? 1 : 0, GameObject.FindGameObjectsWithTag("MusicPlayer").Length);
		}
		MainMenu(music);
		Assert.True(Click("QUIT"));
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void NewGameEntersTheScoreZeroesTheGameAndStartsTheFirstLevel()
	{
		PlayerPrefs.SetString("CurrentPlayer", "Player1");
		PlayerPrefs.SetString("Player1LastLevel", "Level3");
		PlayerPrefs.SetInt("Player1tScore", 500);
		PlayerPrefs.SetInt("Player1cCowsK", 4);
		PlayerPrefs.SetInt("Player1tCowsK", 4);
		PlayerPrefs.SetInt("Player1cGunLevel", 3);
		// Slots 1 to 10 hold Player101 to Player1010, with scores from 900 down to 0 in steps of
		// 100.
		for (int i = 1; i < 11; i++) { PlayerPrefs.SetString("HighScorePlayer" + i, "Player10" + i); PlayerPrefs.SetInt("HighScore" + i, 1000 - 100 * i); }
		ContinueNew();
		Assert.True(Shows("CONTINUE"));
		Assert.True(Click("NEW GAME"));
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Equal("Level1", PlayerPrefs.GetString("Player1LastLevel"));
		Assert.Equal("Player1", PlayerPrefs.GetString("HighScorePlayer5"));
		// The 500 enters at slot 5, ahead of the equal 500, which moves to slot 6. The 0 in slot
		// 10 drops out, so slot 10 now holds 100.
		Assert.Equal(new[] { 600, 500, 500, 100 }, new[] { 4, 5, 6, 10 }.Select(i => PlayerPrefs.GetInt("HighScore" + i)));
		// tScore, cCowsK and tCowsK are zeroed, and cGunLevel goes back to 1.
		Assert.Equal(new[] { 0, 0, 0, 1 }, new[] { "tScore", "cCowsK", "tCowsK", "cGunLevel" }.Select(k => PlayerPrefs.GetInt("Player1" + k)));
	}

	[Fact]
	public void ContinueGoesToTheLastLevelOrBackToTheStartAfterAWin()
	{
		PlayerPrefs.SetString("CurrentPlayer", "Player1");
		ContinueNew();
		// With no Player1LastLevel set, CONTINUE is not offered, while MAIN MENU still goes to
		// PreviousScene.
		Assert.False(Shows("CONTINUE"));
		Assert.True(Click("MAIN MENU"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		PlayerPrefs.SetString("Player1LastLevel", "Level3");
		ContinueNew();
		Assert.True(Click("CONTINUE"));
		Assert.Equal("Level3", Application.loadedLevelName);
		PlayerPrefs.SetInt("Player1ResetToStart", 1);
		ContinueNew();
		Assert.True(Click("CONTINUE"));
		Assert.Equal("Level1", Application.loadedLevelName);
		// A Player1ResetToStart of 1 sends CONTINUE to FirstLevel instead of Level3 and clears the
		// key to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("Player1ResetToStart"));
		// The level started is saved, so the old level is not offered again.
		ContinueNew();
		Assert.False(Shows("CONTINUE"));
		// A new game after a win drops the pending return to the start.
		PlayerPrefs.SetInt("Player1ResetToStart", 1);
		Assert.True(Click("NEW GAME"));
		PlayerPrefs.SetString("Player1LastLevel", "Level2");
		ContinueNew();
		// CONTINUE follows the later Level2, so the flag set before NEW GAME did not carry over.
		Assert.True(Click("CONTINUE"));
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	/// <summary>
	/// Buttons match scenes by index, so L1 loads Level1 and L2 loads Level2. Texture names are
	/// what Click and Shows look for.
	/// </summary>
	internal static void LevelSelect()
	{
		Place<LevelSelectLevelControler>("LevelSelect", l =>
		{
			l.LevelButtons = new[] { new Texture { name = "L1" }, new Texture { name = "L2" } };
			l.LevelToLoad = new[] { "Level1", "Level2" };
			l.LockedButton = new Texture { name = "Locked" };
			l.BackGroundImage = new Texture { name = "Sky" };
			l.ForwardButtonTexture = new Texture { name = "Next" };
			l.BackButtonTexture = new Texture { name = "Back" };
			l.MainMenu = "MainMenu"; l.PrevPage = "LevelSelect0"; l.NextPage = "LevelSelect2";
			l.StartColumnPosition = 100; l.StartRowPosition = 50; l.DistanceBetweenColumns = 80; l.IconWidth = 64;
		});
		Engine.Frame();
	}

	[Fact]
	public void LevelSelectLoadsReachedLevelsOnly()
	{
		PlayerPrefs.SetString("CurrentPlayer", "Player1");
		PlayerPrefs.SetInt("Player1Level1", 1);
		PlayerPrefs.SetInt("Player1tCowsK", 4);
		// Only Level1 is reached. tCowsK is 4 and ResetToStart is 1, so the final sum of 0 shows
		// that both were cleared.
		PlayerPrefs.SetInt("Player1ResetToStart", 1);
		// Pairs of a texture or label and the scene it loads: NextPage, PrevPage and MainMenu.
		string[] arrows = { "Next", "LevelSelect2", "Back", "LevelSelect0", "MAIN MENU", "MainMenu" };
		for (int i = 0; i < arrows.Length; i += 2)
		{
			LevelSelect();
			Assert.True(Click(arrows[i]));
			Assert.Equal(arrows[i + 1], Application.loadedLevelName);
		}
		// Cleared here so that the later Assert.Null shows the Locked click requested no scene.
		Application.requestedLevel = null;
		// An untagged MenuMusic object named like a prefab clone. It must be gone once a level is
		// picked.
		var music = new GameObject("MenuMusic(Clone)").AddComponent<MenuMusic>();
		LevelSelect();
		Assert.False(Shows("L2"));
		// Each frame lays the buttons out from the start position, a column apart.
		Engine.Frame();
		// 68 is the start column of 100 less half the 64 icon width, and 148 is one column of 80
		// further on, both on row 50.
		Assert.Equal(new[] { "68,50", "148,50" }, GUI.screen.Where(c => c.text == "L1" || c.text == "Locked").Select(c => c.rect.x + "," + c.rect.y));
		Assert.True(Click("Locked"));
		Assert.Null(Application.requestedLevel);
		Assert.True(Click("L1"));
		Assert.Equal("Level1", Application.loadedLevelName);
		// Picking L1 stores 1 under Player1LevelSelected.
		Assert.Equal(1, PlayerPrefs.GetInt("Player1LevelSelected"));
		Assert.Equal(0, PlayerPrefs.GetInt("Player1tCowsK") + PlayerPrefs.GetInt("Player1ResetToStart"));
		Assert.False(music);
	}
}
