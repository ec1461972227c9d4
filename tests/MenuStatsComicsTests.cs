/*
 * Checks the stats screen, the comic and help page, and the credits roll. The stats test reads
 * lifetime keys under the current player and shows them beside their labels. Page places a
 * ComicHelpPage whose forward button depends on the player's Level2 key or a Player1Barbecue key.
 * The credits test advances time in seconds and follows the scroll, the music fade and the return
 * to MainMenu.
 */
using UnityEngine;
using Xunit;

public class MenuStatsComicsTests : Play
{
	[Fact]
	public void StatsShowThePlayersLifetimeStatsUnderTheirName()
	{
		PlayerPrefs.SetString("CurrentPlayer", "Player2");
		PlayerPrefs.SetString("Player2", "AMY");
		PlayerPrefs.SetInt("Player2ltScore", 1234);
		// tScore is set to 99 so that showing 1234 proves the screen reads ltScore rather than
		// tScore.
		PlayerPrefs.SetInt("Player2tScore", 99);
		PlayerPrefs.SetInt("Player2ltShields", 7);
		// Each StatList entry is read as lt plus the name after the player key, and the StatLabel
		// at the same index gives its text.
		Place<StatsLevelControler>("Stats", s => { s.MainMenu = "MainMenu"; s.StatList = new[] { "Score", "Shields" }; s.StatLabel = new[] { "Score", "Shields used" }; });
		Engine.Frame();
		Assert.True(Shows("AMY's Stats"));
		// Labels and values each form one text block, with a newline after every line.
		Assert.True(Shows("Score\nShields used\n"));
		Assert.True(Shows("1234\n7\n"));
		Assert.True(Click("Main Menu"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	static void Page()
	{
		Place<ComicHelpPage>("Page", p =>
		{
			p.MainMenu = "MainMenu"; p.PrevPage = "Comic1"; p.NextPage = "Comic3";
			p.ForwardButtonTexture = new Texture { name = "Forward" };
			p.BackButtonTexture = new Texture { name = "Back" };
			p.showForward = false; p.ComicPage = true; p.OpenOnLevelComplete = true; p.LevelCompletePref = "Level2";
		});
		Engine.Frame();
	}

	[Fact]
	public void ComicPagesGoForwardOnlyAsFarAsThePlayerHasUnlocked()
	{
		PlayerPrefs.SetString("CurrentPlayer", "Player1");
		Page();
		// Player1Level2 is not set yet, so there is no Forward button.
		Assert.False(Shows("Forward"));
		Assert.True(Click("Back"));
		Assert.Equal("Comic1", Application.loadedLevelName);
		PlayerPrefs.SetInt("Player1Level2", 1);
		Page();
		Assert.True(Click("Forward"));
		Assert.Equal("Comic3", Application.loadedLevelName);
		PlayerPrefs.SetInt("Player1Level2", 0);
		PlayerPrefs.SetInt("Player1Barbecue", 1);
		var music = new GameObject("MenuMusic(Clone)").AddComponent<MenuMusic>();
		music.tag = "MusicPlayer";
		Page();
		// With Level2 cleared again, Player1Barbecue alone still brings Forward back.
		Assert.True(Shows("Forward"));
		Assert.True(Click("MAIN MENU"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// MAIN MENU also removes the tagged menu music clone.
		Assert.False(music);
	}

	[Fact]
	public void CreditsRollThenFadeTheMusicAndReturnToTheMainMenu()
	{
		var comicMusic = new GameObject("ComicMusic(Clone)");
		var camera = new GameObject("Camera");
		var sound = camera.AddComponent<AudioSource>();
		var music = new GameObject("CreditMusic");
		var roll = Place<creditroll>("Credits", c =>
		{
			c.amounttomove = 10; c.TimeToStartFade = 1; c.FadeAmount = 0.05f;
			c.CurrentAudioListener = camera.AddComponent<AudioListener>(); c.MainMenu = "MainMenu"; c.MusicObject = music;
		});
		Engine.Seconds(1);
		// A leftover ComicMusic clone is gone within the first second.
		Assert.False(comicMusic);
		Assert.Equal(10f, roll.transform.position.y, 1);
		// After one second the roll has risen to y 10 and the camera's source is still at full
		// volume, with TimeToStartFade just reached.
		Assert.Equal(1f, sound.volume);
		Engine.Seconds(0.3f);
		// 0.3 seconds into the fade the volume sits between 0.2 and 0.8, and no scene has been
		// requested yet.
		Assert.InRange(sound.volume, 0.2f, 0.8f);
		Assert.Null(Application.requestedLevel);
		Engine.Seconds(0.3f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// A further 0.3 seconds loads MainMenu and destroys the CreditMusic object.
		Assert.False(music);
	}
}
