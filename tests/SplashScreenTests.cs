/*
 * Checks that the splash screen requests no level at 2.9 s and has loaded MainMenu by 3.1 s, just
 * past its 3-second TimeTillLoad.
 */
using UnityEngine;
using Xunit;

public class SplashScreenTests : Play
{
	[Fact]
	public void HandsOverToTheMainMenuOnlyOnceItsTimeHasPassed()
	{
		Place<SplashScreenMainLoad>("Splash", s => { s.LevelToLoad = "MainMenu"; s.TimeTillLoad = 3; });
		Engine.Seconds(2.9f);
		Assert.Null(Application.requestedLevel);
		Engine.Seconds(0.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
