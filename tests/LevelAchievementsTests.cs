/*
 * Checks that achievements unlock from counts and show both during play and on the achievements
 * screen. Tests place the level from LevelScene, seed or change the player's counts and step time.
 * They then read the PlayerPrefs flags stored under "Player1" plus the achievement name. Icons
 * counts the icon clones that the Level-Controler holds as children for one achievement.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelAchievementsTests : LevelScene
{
	static int Icons(string name) { return GameObject.Find("Level-Controler").transform.Cast<Transform>().Count(c => c.name == name + "Icon(Clone)"); }

	[Fact]
	public void ACountReachedInPlayUnlocksItsAchievementOnceAndTheScreenShowsIt()
	{
		PlaceLevel("Level1", l => l.CurrentLife = 3);
		Engine.Seconds(1);
		Assert.Equal(0, PlayerPrefs.GetInt("Player1BoardWithANail"));
		// Zero health is the event that sets BoardWithANail within two seconds and adds its icon
		// once.
		lcs.CurrentHealth = 0;
		Engine.Seconds(2);
		Assert.Equal(1, PlayerPrefs.GetInt("Player1BoardWithANail"));
		Assert.Equal(1, Icons("BoardWithANail"));
		Assert.Equal("BoardWithANail", Live("BoardWithANailIcon(Clone)").guiText.text);
		// The sum over every achievement flag is exactly 1, so nothing else unlocked.
		Assert.Equal(0, LTNames.Concat(SpecialNames).Sum(n => PlayerPrefs.GetInt("Player1" + n)) - 1);

		Engine.Reset();
		Place<AchievementLevel>("Achievements", a =>
		{
			a.AchievementsList = new[] { "MegaKill", "BoardWithANail" };
			a.AchievementLabel = new[] { "Mega Kill", "Board With A Nail" };
			a.AchievementTexture = new[] { Tex("MegaKillIcon"), Tex("NailIcon") };
			a.AchievementLockTexture = Tex("Lock");
			a.MainMenu = "MainMenu";
		});
		Engine.Frame();
		Assert.True(Shows("Zed's Achievements") && Shows("Board With A Nail") && Shows("NailIcon"));
		// The locked entry shows the lock text in place of its label.
		Assert.True(Shows("Achievement Locked") && !Shows("Mega Kill"));
		Assert.True(Click("Main Menu"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void EachAchievementReadsTheLifetimeCountThatTheGameWrites()
	{
		PlayerPrefs.SetInt("Player1ltShields", 100);
		PlayerPrefs.SetInt("Player1ltArmyJeep", 200);
		PlayerPrefs.SetInt("Player1ltGameComplete", 1);
		// 199 tanks unlock nothing: the total below is 4, one for each of the four names checked.
		PlayerPrefs.SetInt("Player1ltTank", 199);
		PlayerPrefs.SetInt("Player1ltEnemiesKilled", 3000);
		PlaceLevel();
		Engine.Seconds(1);
		foreach (var n in new[] { "RaiseShields", "BeepBeepInAJeep", "DaBigTime", "MegaKill" })
			Assert.Equal(1, Icons(n) + PlayerPrefs.GetInt("Player1" + n) - 1);
		Assert.Equal(4, LTNames.Concat(SpecialNames).Sum(n => PlayerPrefs.GetInt("Player1" + n)));
	}
}
