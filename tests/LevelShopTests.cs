/*
 * Checks the end-of-level screen's stat table and shop, and the game-over choices, through a level
 * placed by LevelScene. Saved writes the starting credits and upgrade levels to PlayerPrefs before
 * the level is placed. Tests reach the end screen, click buttons by texture or label name, and
 * read back the credits, levels and counts stored for Player1.
 */
using UnityEngine;
using Xunit;

public class LevelShopTests : LevelScene
{
	void Saved(int credits, int gun, int armor, int speed, int ray)
	{
		PlayerPrefs.SetInt("Player1cCredit", credits);
		PlayerPrefs.SetInt("Player1cGunLevel", gun);
		PlayerPrefs.SetInt("Player1cArmorLevel", armor);
		PlayerPrefs.SetInt("Player1cSpeedLevel", speed);
		PlayerPrefs.SetInt("Player1cDeathRayLevel", ray);
	}

	[Fact]
	public void AfterALevelTheScreenListsTheStatsAndTheShopSellsWhatTheCreditsCover()
	{
		Saved(2600, 3, 1, 4, 1);
		PlaceLevel("Level1", l => { l.MaxTime = 1; l.NextStageOnComplete = "Level2"; });
		Engine.Frame();
		vars.SetIntVal("Player1cScore", 300);
		RunToEndScreen();
		Engine.Frame(70);
		// The table shows the level's 300 score and the saved 2600 credits. Speed level 4 already
		// shows its Off texture.
		Assert.True(Shows("\nScore") && Shows("Level\n300") && Shows("CREDITS=$2600"));
		Assert.True(Shows("SpeedTextureOff"));
		// Gun level 3 → 4 turns its button to the Off texture.
		Assert.True(Click("WepTexture"));
		Assert.Equal(4, PlayerPrefs.GetInt("Player1cGunLevel"));
		Assert.True(Click("WepTextureOff"));
		Assert.True(Click("ShieldBuyTexture"));
		Assert.Equal(1, PlayerPrefs.GetInt("Player1ShieldOn"));
		Assert.True(Click("ArmorTextureOff"));
		Assert.True(Click("DeathRayBuyTextureOff"));
		// 2600 − 100 = 2500 spent on the gun level and the shield. Clicking the Off buttons bought
		// nothing, as the unchanged armor level shows.
		Assert.True(Shows("CREDITS=$100"));
		Assert.Equal(100, PlayerPrefs.GetInt("Player1cCredit"));
		Assert.Equal(1, PlayerPrefs.GetInt("Player1cArmorLevel"));
		Assert.True(Click("CONTINUE"));
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void TheLastLevelOffersFinishAndZappersAreBoughtUpToThree()
	{
		Saved(5000, 1, 1, 1, 1);
		PlayerPrefs.SetInt("Player1Zappers", 1);
		PlaceLevel("Level1", l => { l.MaxTime = 1; l.LevelCompleteObject.GetComponent<EndLevelMenu>().Winner = true; });
		RunToEndScreen();
		Assert.True(Shows("FINISH") && !Shows("MAIN MENU"));
		Assert.True(Click("FINISH"));
		Assert.Equal("Credits", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Player1DaBigTime"));

		Engine.Reset();
		PlaceLevel("Level1", l => l.MaxTime = 1);
		RunToEndScreen();
		// Two zapper buys take the count from 1 to 3 and the credits from 5000 to 3000, 1000 each.
		// At 3 the button is Off.
		Assert.True(Click("DeathRayBuyTexture") && Click("DeathRayBuyTexture"));
		Assert.True(Click("DeathRayBuyTextureOff"));
		Assert.True(Shows("Ammo:3") && Shows("CREDITS=$3000"));
		Click("CONTINUE");
		Assert.Equal(3, PlayerPrefs.GetInt("Player1Zappers"));
	}

	[Fact]
	public void AfterTheLastLifeRetryRollsTheLevelBackAndQuitLeavesTheSavedDeathsRight()
	{
		PlayerPrefs.SetInt("Player1tTimesKilled", 2);
		PlayerPrefs.SetInt("Player1ltTimesKilled", 5);
		PlayerPrefs.SetInt("Player1cCredit", 100);
		// One life left: zero health ends the game. Retry must bring back the saved credit of 100,
		// not the 150 set during play.
		PlaceLevel("Level1", l => l.GameOverTimer = 2);
		Engine.Frame();
		lcs.CurrentCredits = 150;
		lcs.CurrentHealth = 0;
		RunToEndScreen();
		Assert.True(Shows("RETRY") && Shows("QUIT") && !Shows("CONTINUE"));
		Assert.Equal(1, lcs.CurrentLife);
		Application.LevelLoaded += n => PlaceLevel(n, l => l.GameOverTimer = 2);
		Assert.True(Click("RETRY"));
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		// Retry clears the current death count and rolls the credits back.
		Assert.Equal(0, PlayerPrefs.GetInt("Player1cTimesKilled"));
		Assert.Equal(100, PlayerPrefs.GetInt("Player1cCredit"));
		Engine.Frame();
		lcs.CurrentHealth = 0;
		RunToEndScreen();
		Assert.True(Click("QUIT"));
		Assert.Equal("HighScore", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("Player1cTimesKilled"));
		// Quitting leaves the saved total and lifetime deaths at 2 and 5.
		Assert.Equal(2, PlayerPrefs.GetInt("Player1tTimesKilled"));
		Assert.Equal(5, PlayerPrefs.GetInt("Player1ltTimesKilled"));
	}
}
