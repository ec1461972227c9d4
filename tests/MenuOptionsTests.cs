/*
 * Drives the options screen through Play's helpers. Options places an OptionsGUI with its music
 * tag and named button textures, then runs a frame. Sound builds an object that carries an
 * AudioSource and one more component before it is switched on. The first test sets volume and
 * music for the current player, checks PlayerPrefs, and checks that both settings are applied
 * after Engine.Reset. The second shows that the player named AMY gets no cheat prompt, while for
 * Test1 only the exact code sets the cheat keys.
 */
using UnityEngine;
using Xunit;

public class MenuOptionsTests : Play
{
	static void Options()
	{
		// Each texture is named so that Click can match it, since Play's Click finds a control by
		// its label or texture name.
		Place<OptionsGUI>("Options", o =>
		{
			o.MusicPlayerTag = "MusicPlayer";
			o.VolDownTexture = new Texture { name = "VolDown" };
			o.VolUpTexture = new Texture { name = "VolUp" };
			o.VolBarTexture = new Texture { name = "VolBar" };
			o.ApplyTexture = new Texture { name = "Apply" };
		});
		Engine.Frame();
	}

	/// <summary>
	/// Works like Play.Place but adds an AudioSource ahead of T and returns the source, so both
	/// components are on the object before it is switched on.
	/// </summary>
	static AudioSource Sound<T>(string name) where T : Component
	{
		var g = new GameObject(name);
		g.active = false;
		var a = g.AddComponent<AudioSource>();
		g.AddComponent<T>();
		g.active = true;
		return a;
	}

	[Fact]
	public void VolumeAndMusicAreSetInOptionsAndAppliedByTheNextRun()
	{
		PlayerPrefs.SetString("CurrentPlayer", "Player1");
		var music = Sound<MenuMusic>("MenuMusic(Clone)");
		// The source carries the same tag that Options hands to OptionsGUI, and it starts at 0.8,
		// so the later check for 0 shows that the music toggle was applied.
		music.tag = "MusicPlayer";
		music.volume = 0.8f;
		Options();
		Assert.True(Click("VolUp"));
		Assert.Equal(1f, AudioListener.volume);
		Click("VolDown");
		Click("VolDown");
		// Volume is compared to three places because it is reached through float steps: one VolUp
		// gives 1, then two VolDown give 0.9.
		Assert.Equal(0.9f, AudioListener.volume, 3);
		// The same value is kept under the current player's key followed by CurrentVol.
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("Player1CurrentVol"), 3);
		// The music toggle has an empty label, so Click matches it by the empty string.
		Assert.True(Click(""));
		Engine.Frame();
		Assert.Equal(0f, music.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("Player1MusicOnOff"));

		// The stored settings outlive Engine.Reset, which is why the new scene's volume controls
		// read back 0.9 and silence the song.
		Engine.Reset();
		var song = Sound<AudioSourceVolControl>("Music");
		Place<AudioListenerVolControl>("Camera");
		Engine.Frame();
		Assert.Equal(0.9f, AudioListener.volume, 3);
		Assert.Equal(0f, song.volume);

		// A paused game stops its sounds.
		var engineSound = Sound<SoundStopOnPause>("Engine");
		engineSound.isPlaying = true;
		Engine.Frame();
		Assert.True(engineSound.isPlaying);
		// The source kept playing through a frame at normal time, so stopping it after timeScale
		// becomes 0 is down to the pause.
		Time.timeScale = 0;
		Engine.Frame();
		Assert.False(engineSound.isPlaying);
	}

	[Fact]
	public void ATestPlayerTypesACheatThatUnlocksEveryLevel()
	{
		PlayerPrefs.SetString("CurrentPlayer", "Player1");
		PlayerPrefs.SetString("Player1", "AMY");
		Options();
		Assert.False(Shows("CHEAT CODE:"));
		// The scene is reloaded before the rename, so the second Options starts fresh for Test1.
		Application.LoadLevel("Options");
		Engine.Frame();
		PlayerPrefs.SetString("Player1", "Test1");
		Options();
		GUI.Type("Burgerdg");
		Assert.True(Click("Apply"));
		// A near miss of the code is applied without setting either Player1Burgerdog or
		// Player1Cheats.
		Assert.Equal(0, PlayerPrefs.GetInt("Player1Burgerdog"));
		Assert.Equal(0, PlayerPrefs.GetInt("Player1Cheats"));
		GUI.Type("Burgerdog");
		Assert.True(Click("Apply"));
		Assert.True(Shows("Burgerdog Cheat: ON\n"));
		Assert.Equal(1, PlayerPrefs.GetInt("Player1Cheats"));
		Application.LoadLevel("LevelSelect");
		Engine.Frame();
		MenuScreensTests.LevelSelect();
		// No Player1LevelN key is set, yet both level buttons are shown once Player1Cheats is 1.
		Assert.True(Shows("L1") && Shows("L2"));
	}
}
