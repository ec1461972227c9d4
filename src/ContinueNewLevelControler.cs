/*
 * Draws a menu with continue, new-game and main-menu buttons, and keeps each player's progress in
 * PlayerPrefs under keys that begin with the current player's key, such as "Player1LastLevel".
 * Start must run before OnGUI so that CurrentPlayer and LastLevel are set. Both continue and new
 * game end in LoadLevelNow, which saves LastLevel and then loads that scene. New game first
 * records the player's score in a ten-entry high score table and only then zeroes the stats, so
 * the score is read before it is cleared.
 */
using System;
using Boo.Lang.Runtime.DynamicDispatching;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ContinueNewLevelControler : MonoBehaviour
{
	public GUISkin MenuSkin;

	public string FirstLevel;

	public string PreviousScene;

	public string MusicPlayerTag;

	private string CurrentPlayer;

	private string CurrentPlayerName;

	private string LastLevel;

	public ContinueNewLevelControler()
	{
	}

	public virtual void Start()
	{
		// CurrentPlayer holds a key such as "Player1", not a display name; the display name is
		// stored under that key.
		CurrentPlayer = PlayerPrefs.GetString("CurrentPlayer", "Player1");
		CurrentPlayerName = PlayerPrefs.GetString(CurrentPlayer, string.Empty);
		// With no saved level the player starts at FirstLevel, and then the continue button is not
		// drawn.
		LastLevel = PlayerPrefs.GetString(CurrentPlayer + "LastLevel", FirstLevel);
	}

	public virtual void CheckForWin()
	{
		// A set ResetToStart flag sends the player back to "Level1" and is cleared, so it takes
		// effect once.
		if (PlayerPrefs.GetInt(CurrentPlayer + "ResetToStart", 0) == 1)
		{
			LastLevel = "Level1";
			PlayerPrefs.SetInt(CurrentPlayer + "ResetToStart", 0);
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = MenuSkin;
		// GUI.Button is only evaluated when the saved level differs from FirstLevel, so the
		// continue button is not drawn otherwise.
		if (LastLevel != FirstLevel && GUI.Button(new Rect(10f, 120f, 250f, 75f), "CONTINUE"))
		{
			CheckForWin();
			LoadLevelNow();
		}
		if (GUI.Button(new Rect(10f, 200f, 250f, 75f), "NEW GAME"))
		{
			// SetHighScore has to run before ClearStatsForGame, because clearing sets the player's
			// tScore key to zero.
			SetHighScore();
			LastLevel = FirstLevel;
			ClearStatsForGame();
			LoadLevelNow();
		}
		if (GUI.Button(new Rect(10f, 280f, 250f, 75f), "MAIN MENU"))
		{
			Application.LoadLevel(PreviousScene);
		}
	}

	public virtual void LoadLevelNow()
	{
		CheckForHighestScore();
		UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag(MusicPlayerTag));
		// The level is saved before the scene loads, so a later continue returns to it.
		PlayerPrefs.SetString(CurrentPlayer + "LastLevel", LastLevel);
		if (PlayerPrefs.GetInt(CurrentPlayer + "Wheresthebeef", 0) == 1)
		{
			PlayerPrefs.SetInt(CurrentPlayer + "cCredit", 1000000);
		}
		Application.LoadLevel(LastLevel);
	}

	public virtual void ClearStatsForGame()
	{
		string[] statNames = new[]
		{
			"Score",
			"FarmTruck",
			"PoliceCar",
			"ArmyJeep",
			"ArmyTrucks",
			"Tank",
			"RadarTank",
			"MIB",
			"BoltTank",
			"LaserArmyJeep",
			"Huey",
			"Cows",
			"CowsV",
			"CowsF",
			"CowsT",
			"CowsK",
			"Shields",
			"Health",
			"ArmyMenKilled",
			"EnemiesKilled",
			"TimesKilled",
			"HayBalesDestroyed",
			"GameComplete"
		};
		UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag(MusicPlayerTag));
		int i = 0;
		while (i < statNames.Length)
		{
			// Each stat has two keys, for example Player1cScore and Player1tScore, and both are
			// set to zero.
			PlayerPrefs.SetInt(CurrentPlayer + "c" + statNames[i], 0);
			PlayerPrefs.SetInt(CurrentPlayer + "t" + statNames[i], 0);
			i++;
		}
		PlayerPrefs.SetInt(CurrentPlayer + "LevelSelected", 0);
		PlayerPrefs.SetInt(CurrentPlayer + "cCredit", 0);
		// Upgrade levels restart at 1 rather than 0.
		PlayerPrefs.SetInt(CurrentPlayer + "cGunLevel", 1);
		PlayerPrefs.SetInt(CurrentPlayer + "cArmorLevel", 1);
		PlayerPrefs.SetInt(CurrentPlayer + "cSpeedLevel", 1);
		PlayerPrefs.SetInt(CurrentPlayer + "cDeathRayLevel", 1);
		PlayerPrefs.SetInt(CurrentPlayer + "ShieldOn", 0);
		PlayerPrefs.SetInt(CurrentPlayer + "Zappers", 0);
		PlayerPrefs.SetInt(CurrentPlayer + "ResetToStart", 0);
		if (PlayerPrefs.GetInt(CurrentPlayer + "Wheresthebeef", 0) == 1)
		{
			PlayerPrefs.SetInt(CurrentPlayer + "cCredit", 1000000);
		}
	}

	public virtual void CheckForHighestScore()
	{
		// Scans Player1 to Player5 and keeps the largest tScore in the single HighScore key, which
		// is separate from the HighScore1 to HighScore10 table.
		for (int i = 1; i < 6; i++)
		{
			if (PlayerPrefs.GetInt("Player" + i + "tScore") > PlayerPrefs.GetInt("HighScore"))
			{
				PlayerPrefs.SetInt("HighScore", PlayerPrefs.GetInt("Player" + i + "tScore"));
			}
		}
	}

	public virtual void SetHighScore()
	{
		string[] names = new string[10];
		int[] scores = new int[10];
		string[] newNames = new string[10];
		int[] newScores = new int[10];
		int from = 0;
		int to = 0;
		bool found = false;
		int score = PlayerPrefs.GetInt(CurrentPlayer + "tScore", 0);
		int insertAt = 0;
		// A score of zero never enters the table.
		if (score > 0)
		{
			for (int i = 1; i < 11; i++)
			{
				scores[from] = PlayerPrefs.GetInt("HighScore" + i);
				// insertAt becomes the first slot whose score is at most the new one, so on a tie
				// the new score is placed above the old one.
				if (!found && scores[from] <= score)
				{
					insertAt = from;
					found = true;
				}
				names[from] = PlayerPrefs.GetString("HighScorePlayer" + i);
				from++;
			}
			from = 0;
			// If the score is below all ten entries, nothing is written.
			if (found)
			{
				for (int j = 1; j < 11; j++)
				{
					// Copies the table and shifts entries from insertAt down one place; the old
					// tenth entry reaches to = 10 and is dropped. For example, scores
					// 500,300,200,0… with a new 250 give insertAt 2 and the table
					// 500,300,250,200,0…
					if (from == insertAt)
					{
						to++;
					}
					if (to < 10)
					{
						newScores[to] = scores[from];
						newNames[to] = names[from];
					}
					from++;
					to++;
				}
				newScores[insertAt] = score;
				// The player key is stored here, not the display name.
				newNames[insertAt] = CurrentPlayer;
				for (int k = 0; k < newScores.Length; k++)
				{
					PlayerPrefs.SetString("HighScorePlayer" + (k + 1), newNames[k]);
					PlayerPrefs.SetInt("HighScore" + (k + 1), newScores[k]);
				}
			}
		}
	}
}
