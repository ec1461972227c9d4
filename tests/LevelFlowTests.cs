/*
 * Plays whole levels built by LevelScene and checks the level controller's flow: the timer, lives
 * and respawn, the cow goal, the cloak and seasons, the pausing end screen and the stats it saves.
 * Each test places the level with its own settings, steps frames or seconds, and reads the
 * controller, the scene and PlayerPrefs. Before clicking through to another level, a test adds a
 * LevelLoaded handler that places that level again, so the new controller can pick up what was
 * carried over.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelFlowTests : LevelScene
{
	[Fact]
	public void TheTimerCompletesTheStageAndContinueCarriesTheLivesIntoTheNextLevel()
	{
		PlaceLevel("Level1", l => { l.MaxTime = 5; l.CurrentLife = 3; l.NextStageOnComplete = "Level2"; });
		var count = Place<EndTimer>("Countdown", e => { e.StartTimeAt = 3; e.gameObject.AddComponent<TextMesh>(); });
		Place<LevelIndicator>("Indicator");
		var sign = Place<NightDisplay>("NightSign", n => { n.nighttext = n.gameObject; n.gameObject.AddComponent<TextMesh>(); n.DestroyTime = 2; }).GetComponent<TextMesh>();
		Engine.Seconds(3);
		Assert.Equal("Spring 1", sign.text);
		Assert.Null(Live("NightSign"));
		// MaxTime 5 less the 3 s elapsed leaves about 2 s.
		Assert.InRange(lcs.CTimeLeft, 1.9f, 2.1f);
		Assert.Equal("2", count.GetComponent<TextMesh>().text);
		Assert.True(Shows("Spring 1"));
		// 2 + 4 − 5 leaves about 1 s, since the 250 frames span 5 s.
		lcs.TimeAddjustment = 4;
		Engine.Frame(250);
		Assert.InRange(lcs.CTimeLeft, 0.9f, 1.1f);
		RunToEndScreen();
		Assert.True(Shows("LEVEL COMPLETE"));
		Assert.True(Shows("Next Level\nSpring Level 2"));
		Application.LevelLoaded += n => PlaceLevel(n);
		Assert.True(Click("CONTINUE"));
		Assert.Equal("Level2", Application.loadedLevelName);
		Engine.Frame();
		Assert.Equal(3, lcs.CurrentLife);
		// No StoredVariables copy is left after the new level's first frame.
		Assert.Null(Live("StoredVariables(Clone)"));
	}

	[Fact]
	public void ALostLifeLeavesAWreckAndTheShipComesBackAtItsStartWithFullHealth()
	{
		PlaceLevel("Level1", l => { l.CurrentLife = 2; l.TimeToRespawn = 2; });
		Engine.Frame();
		// One second of right input moves the ship past x 1, so the wreck and the respawn can be
		// told apart by position.
		Input.SetAxis("Horizontal", 1);
		Engine.Seconds(1);
		Input.SetAxis("Horizontal", 0);
		var died = ship.transform.position;
		Assert.True(died.x > 1);
		// 150 is more than the 100 health restored on respawn, so this ends a life.
		lcs.CurrentHealth -= 150;
		Engine.Frame();
		Assert.Equal(1, lcs.CurrentLife);
		Assert.True(Live("ShipWreck(Clone)").transform.position.x > 1);
		Assert.Null(Live("spaceship"));
		// TimeToRespawn is 2, so the effect shows at the start point by 2.2 s. It fades over 1 s
		// before the ship returns.
		Engine.Seconds(2.2f);
		var effect = Live("RespawnEffect(Clone)");
		Assert.True(effect.transform.position.x < 0.1f);
		Engine.Seconds(1.2f);
		Assert.False(lcs.isDead);
		Assert.Equal(100f, lcs.CurrentHealth);
		Assert.NotNull(Live("spaceship"));
		Assert.True(ship.transform.position.x < 0.1f);
		Engine.Seconds(1);
		// Still 1 a second later, so the respawn did not cost another life.
		Assert.Equal(1, lcs.CurrentLife);
	}

	[Fact]
	public void ReachingTheCowsNeededCompletesTheStageThroughTheLevelsCompleteObject()
	{
		PlaceLevel("Bonus", l => { l.CowsNeeded = 3; l.CurrentLife = 2; l.LevelCompleteObject = Prefab<LoadALevelOnSpawn>("ToComic", c => c.LevelToLoad = "Comic2"); });
		Engine.Seconds(1);
		lcs.CowsIn = 2;
		Engine.Frame();
		// Two cows of the three needed must not request any level.
		Assert.Null(Application.requestedLevel);
		lcs.CowsIn = 3;
		Engine.Frame(2);
		Assert.Equal("Comic2", Application.loadedLevelName);
		Assert.Equal(2, Live("StoredVariables(Clone)").GetComponent<StoredVariables>().CLives);
	}

	[Fact]
	public void ACloakLastsItsTimeAndTheSeasonsTurn()
	{
		PlaceLevel("Level1", l => { l.MaxTime = 200; l.SeasonChangeTime = 10; });
		Engine.Seconds(30);
		Assert.Equal(2, lcs.Season);
		lcs.isCloked = true;
		Engine.Seconds(3);
		Assert.True(lcs.IsCurrentlyCloked);
		Engine.Seconds(21);
		Assert.True(lcs.isCloked);
		Engine.Seconds(2);
		// The cloak lasted more than 24 s and at most 26 s after it was switched on.
		Assert.False(lcs.isCloked || lcs.IsCurrentlyCloked);
		Engine.Seconds(30);
		Assert.Equal(0, lcs.Season);
	}

	[Fact]
	public void TheEndScreenPausesTheShipItsAimAndTheClockAndLeavingItResumesThem()
	{
		PlaceLevel("Level1", l => l.MaxTime = 1);
		var aim = ship.GetComponentInChildren<MouseLook>();
		var move = ship.GetComponent<NewShipMove>();
		RunToEndScreen();
		Assert.Equal(0f, Time.timeScale);
		Assert.False(aim.enabled || move.enabled);
		float now = Time.time;
		Engine.Frame(5);
		// With timeScale 0, Time.time does not move across frames.
		Assert.Equal(now, Time.time);
		Assert.True(Click("MAIN MENU"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(aim.enabled && move.enabled);
	}

	[Fact]
	public void TheStatTableSavesLevelAndGameCountsEvenLoweredButNeverLowersALifetimeCount()
	{
		PlayerPrefs.SetInt("Player1tScore", 500);
		PlayerPrefs.SetInt("Player1ltScore", 900);
		PlayerPrefs.SetInt("Player2tScore", 70);
		PlaceLevel("Level1", l => l.MaxTime = 1);
		Engine.Frame();
		// Lowers current, total and lifetime score by 50. Current 0 → −50 and total 500 → 450 are
		// saved. The lifetime 850 is below the stored 900, so 900 stays.
		foreach (var k in new[] { "Player1cScore", "Player1tScore", "Player1ltScore" }) vars.SetIntVal(k, vars.GetIntVal(k) - 50);
		vars.SetIntVal("Player1cGameComplete", 1);
		RunToEndScreen();
		Click("MAIN MENU");
		Assert.Equal(-50, PlayerPrefs.GetInt("Player1cScore"));
		Assert.Equal(450, PlayerPrefs.GetInt("Player1tScore"));
		Assert.Equal(900, PlayerPrefs.GetInt("Player1ltScore"));
		// Another player's keys are left untouched.
		Assert.Equal(70, PlayerPrefs.GetInt("Player2tScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("Player1cGameComplete"));
	}
}
