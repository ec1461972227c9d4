/*
 * Covers the profile screens. Login places a PlayerLoginScreen wired to the edit screen, the main
 * menu and a fresh menu music prefab. Edit places a PlayerEditScreen, and Rename types into a
 * numbered Names field and confirms the save. Players are PlayerN keys holding the shown name, and
 * their data sits under that key as a prefix. The tests check that adding, picking, renaming,
 * deleting and deleting all read and write only those keys and the shared high-score slots.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuProfilesTests : Play
{
	static void Login()
	{
		Place<PlayerLoginScreen>("Login", l => { l.EditScreen = "PlayerEdit"; l.MainMenu = "MainMenu"; l.MusicObject = MenuScreensTests.Music(); });
		Engine.Frame();
	}

	static void Edit()
	{
		Place<PlayerEditScreen>("Edit", e => e.MainMenu = "MainMenu");
		Engine.Frame();
	}

	/// <summary>
	/// Row 0 edits Player1 and row 1 edits Player2, as the asserts after each call show. SAVE must
	/// be confirmed with YES before the name is stored.
	/// </summary>
	static void Rename(string name, int row)
	{
		GUI.Type(name, "Names" + row);
		Engine.Frame();
		Assert.True(Click("SAVE"));
		Assert.True(Click("YES"));
	}

	[Fact]
	public void ANewPlayerIsAddedThenPickedOnTheLoginScreen()
	{
		Login();
		Assert.True(Click("ADD NEW PLAYERS"));
		Assert.Equal("PlayerEdit", Application.loadedLevelName);
		Edit();
		Rename("ZED", 0);
		Assert.Equal("ZED", PlayerPrefs.GetString("Player1"));
		Assert.True(Click("Continue"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Login();
		Assert.True(Shows("ADD/EDIT PLAYERS"));
		Assert.True(Click("ZED"));
		Assert.Equal("Player1", PlayerPrefs.GetString("CurrentPlayer"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Exactly one MusicPlayer-tagged object is found after the pick.
		Assert.Single(GameObject.FindGameObjectsWithTag("MusicPlayer"));
	}

	[Fact]
	public void RenameDeleteAndDeleteAllTouchOnlyTheirOwnKeys()
	{
		// Each entry is a suffix after a player's key. The empty one stands for the name key
		// itself, so it is skipped when seeding but still checked after the delete.
		string[] keys = { "", "DestroyAllHuemons", "tShields", "ltShields", "tCowsK", "Level3", "Cheats" };
		PlayerPrefs.SetString("Player1", "ZED");
		PlayerPrefs.SetString("Player2", "AMY");
		foreach (var k in keys) if (k != "") { PlayerPrefs.SetInt("Player1" + k, 1); PlayerPrefs.SetInt("Player2" + k, 1); }
		string[] table = { "Player2", "Player1", "Player101" };
		// Slots 1 to 3 hold Player2, Player1 and Player101, with scores 900, 800 and 700.
		for (int i = 0; i < 3; i++) { PlayerPrefs.SetString("HighScorePlayer" + (i + 1), table[i]); PlayerPrefs.SetInt("HighScore" + (i + 1), 900 - 100 * i); }
		Edit();
		Rename("BEA", 1);
		Assert.Equal("BEA", PlayerPrefs.GetString("Player2"));
		// A rename leaves the table alone, so slot 2 still holds 800.
		Assert.Equal(800, PlayerPrefs.GetInt("HighScore2"));
		Assert.True(Click("DELETE"));
		Assert.True(Click("NO"));
		// Answering NO keeps Player1 and its name.
		Assert.Equal("ZED", PlayerPrefs.GetString("Player1"));
		Assert.True(Click("DELETE"));
		Assert.True(Click("YES"));
		// Every Player1 key, its name included, is removed, while every Player2 key stays.
		foreach (var k in keys) { Assert.False(PlayerPrefs.HasKey("Player1" + k), k); Assert.True(PlayerPrefs.HasKey("Player2" + k), k); }
		// The deleted player leaves the high-score table and the rest move up.
		Assert.Equal(new[] { "Player2", "Player101", "" }, new[] { 1, 2, 3 }.Select(i => PlayerPrefs.GetString("HighScorePlayer" + i)));
		// Player101 moves from slot 3 to slot 2, taking its 700 with it.
		Assert.Equal(700, PlayerPrefs.GetInt("HighScore2"));
		// The player after the emptied slot is still shown, edited and picked.
		Engine.Frame();
		Assert.True(Shows("BEA") && Shows("DELETE"));
		Login();
		Assert.True(Click("BEA"));
		// Picking BEA makes Player2 current even though the Player1 slot is now empty.
		Assert.Equal("Player2", PlayerPrefs.GetString("CurrentPlayer"));
		Edit();
		Rename("CAT", 0);
		Assert.True(Click("Delete All"));
		Assert.True(Click("YES"));
		Assert.False(PlayerPrefs.HasKey("Player1") || PlayerPrefs.HasKey("Player2") || PlayerPrefs.HasKey("Player2Level3"));
		// After Delete All, slot 1 of the table names a key whose stored name is QUASAR.
		Assert.Equal("QUASAR", PlayerPrefs.GetString(PlayerPrefs.GetString("HighScorePlayer1")));
	}
}
