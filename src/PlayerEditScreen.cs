/*
 * Lets the user rename or delete up to five player profiles kept in PlayerPrefs under Player1 to
 * Player5, with a confirm window for each change. Start loads the stored names into two parallel
 * arrays: playerList for the committed name and playerNew for the text field buffer. When no name
 * is stored, Start also seeds a default high-score table. OnGUI draws the rows and sets one of
 * three request flags plus a slot index. DoMyWindow then applies or cancels the request and clears
 * every flag. A delete sets the key prefix cpn first; the Clear methods remove keys built from it,
 * and DeleteFromHighScore drops table rows whose player value equals it.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class PlayerEditScreen : MonoBehaviour
{
	public GUISkin MenuGUISkin;
	/// <summary>
	/// Vertical step between rows; row i, counted from 0, is drawn at y = SpaceBetweenRows * (i +
	/// 1), so with 70 the rows sit at 70, 140, 210, 280 and 350.
	/// </summary>
	public int SpaceBetweenRows = 70;
	public Texture ApplyTexture;
	public Texture DeleteTexture;
	/// <summary>
	/// Scene name passed to Application.LoadLevel by the Continue button.
	/// </summary>
	public String MainMenu = null;
	/// <summary>
	/// Committed names per slot, index 0 to 4 for keys Player1 to Player5; SAVE copies the edited
	/// text here before the confirm window opens, so the window title can show the new name.
	/// </summary>
	private String[] playerList;
	/// <summary>
	/// Text field buffers; a slot whose buffer differs from playerList shows a SAVE button.
	/// </summary>
	private String[] playerNew;
	/// <summary>
	/// Confirm window area, set in Start to a 300 by 400 box 10 pixels from the top and right
	/// edges.
	/// </summary>
	private Rect windowRect;
	/// <summary>
	/// Request flags are set in OnGUI and cleared together by YES or NO in DoMyWindow; while one is
	/// set, its confirm window is drawn every frame.
	/// </summary>
	private bool doEdit = false;
	private bool doDelete = false;
	private bool doDeleteAll = false;
	private int PlayerToDelete = 0;
	private int PlayerToEdit = 0;
	/// <summary>
	/// Key of the slot being deleted, such as Player3 for index 2; every Clear method and
	/// DeleteFromHighScore read it, so it must be set before they run.
	/// </summary>
	private String cpn = null;
	/// <summary>
	/// Stays true only if every slot was empty at Start.
	/// </summary>
	private bool EmptyList = true;
	
	virtual public void Start()
	{
		playerList = new String[5];
		playerNew = new String[5];
		windowRect = new Rect(Screen.width - 310, 10, 300, 400);
		// Slots are keyed from 1, so index i - 1 holds key Player i; a missing key yields an empty
		// string.
		for (int i = 1;i < 6;i++)
		{
			playerList[i - 1] = PlayerPrefs.GetString("Player" + i, string.Empty);
			playerNew[i - 1] = playerList[i - 1];
			if (playerList[i - 1] != string.Empty)
			{
				EmptyList = false;
			}
		}
		if (EmptyList)
		{
			// With no player stored, the default ten-row high-score table is written.
			FixHighScores();
		}
	}
	
	virtual public void Update()
	{
	}
	
	virtual public void OnGUI()
	{
		GUI.skin = MenuGUISkin;
		for (int i = 0;i < 5;i++)
		{
			int h = SpaceBetweenRows + SpaceBetweenRows * i;
			GUI.SetNextControlName("Names" + i);
			// The text area keeps at most 200 characters.
			playerNew[i] = GUI.TextArea(new Rect(25, h, 250, 50), playerNew[i], 200);
			// The condition is checked before GUI.Button, so the SAVE button only exists while the
			// text differs from the committed name; after the click both match and it disappears.
			if (playerNew[i] != playerList[i] && GUI.Button(new Rect(300, h, 200, 50), "SAVE"))
			{
				// On NO, the name goes back to the stored one.
				playerList[i] = playerNew[i];
				PlayerToEdit = i;
				doEdit = true;
			}
			// DELETE appears only for a non-empty committed name, so a name typed but not yet
			// saved can't be deleted.
			if (playerList[i] != string.Empty && GUI.Button(new Rect(525, h, 200, 50), "DELETE"))
			{
				PlayerToDelete = i;
				doDelete = true;
			}
			// The loop stops at the first slot with no saved name and none saved after it, so one
			// empty row is drawn for a new name; the Delete All button is drawn only once at least
			// one saved name exists.
			if (PlayerPrefs.GetString("Player" + (i + 1)) == string.Empty && string.Join(string.Empty, playerList, i + 1, 4 - i) == string.Empty)
			{
				// At i = 4 the Join covers zero entries and returns empty, so the last row ends
				// the loop whenever its key is unset.
				break;
			}
			// Delete All is drawn once per row that passes the break test, always at the same
			// bottom-left spot.
			if (GUI.Button(new Rect(0, Screen.height - 75, 150, 50), "Delete All"))
			{
				doDeleteAll = true;
			}
		}
		// Switches to the MainMenu scene; a SAVE not confirmed with YES has not been written to
		// PlayerPrefs.
		if (GUI.Button(new Rect(Screen.width / 2 + 75, Screen.height - 75, 150, 50), "Continue"))
		{
			Application.LoadLevel(MainMenu);
		}
		if (doEdit)
		{
			// All three windows use ID 0 and the same rect; the title shows the pending new name
			// because SAVE already copied it into playerList.
			GUI.Window(0, windowRect, DoMyWindow, "Are you sure you want to " + "\n" + "change the players name to " + "\n" + playerList[PlayerToEdit] + "?");
		}
		if (doDelete)
		{
			GUI.Window(0, windowRect, DoMyWindow, "Are you sure you want to " + "\n" + "delete " + playerList[PlayerToDelete] + "?" + "\n" + "All of this player's " + "\n" + "stats & scores will be lost.");
		}
		if (doDeleteAll)
		{
			GUI.Window(0, windowRect, DoMyWindow, "Are you sure you want to " + "\n" + "delete everyone?" + "\n" + "Stats and scores for every player will be lost.");
		}
	}
	
	/// <summary>
	/// Body of the confirm window; YES applies whichever requests are flagged, NO cancels, and both
	/// clear all three flags so no window is drawn from the next frame.
	/// </summary>
	virtual public void DoMyWindow(int WindowID)
	{
		if (GUI.Button(new Rect(200, 150, 100, 50), "YES"))
		{
			if (doDelete)
			{
				// cpn is set before any Clear call because each builds its keys from it; slot
				// index 2 gives Player3.
				cpn = "Player" + (PlayerToDelete + 1);
				// The in-memory copies are emptied too so the row shows blank at once.
				playerList[PlayerToDelete] = string.Empty;
				playerNew[PlayerToDelete] = string.Empty;
				ClearAchivements();
				ClearCurrentLevelStats();
				ClearTotalGameStats();
				ClearTotalLifeTimeGameStats();
				ClearLevelComplete();
				DeleteFromHighScore();
			}
			if (doEdit)
			{
				// Only here is an edited name written to storage; index 0 goes to key Player1.
				PlayerPrefs.SetString("Player" + (PlayerToEdit + 1), playerList[PlayerToEdit]);
			}
			if (doDeleteAll)
			{
				// DeleteAll wipes every key, including the seeded high-score table, which
				// FixHighScores then writes back.
				PlayerPrefs.DeleteAll();
				FixHighScores();
				// Arrays are cleared so the screen matches the emptied storage.
				for (int i = 0;i < 5;i++)
				{
					playerNew[i] = string.Empty;
					playerList[i] = string.Empty;
				}
			}
			doDelete = false;
			doDeleteAll = false;
			doEdit = false;
		}
		if (GUI.Button(new Rect(200, 225, 100, 50), "NO"))
		{
			if (doEdit) playerList[PlayerToEdit] = playerNew[PlayerToEdit] = PlayerPrefs.GetString("Player" + (PlayerToEdit + 1), string.Empty);
			doDelete = false;
			doDeleteAll = false;
			doEdit = false;
		}
	}
	
	/// <summary>
	/// Deletes a fixed list of keys formed by appending a suffix to cpn, starting with the bare cpn
	/// key, which holds the slot's stored name, so a later Start reads that slot as empty.
	/// </summary>
	virtual public void ClearAchivements()
	{
		PlayerPrefs.DeleteKey(cpn);
		PlayerPrefs.DeleteKey(cpn + "MegaScore");
		PlayerPrefs.DeleteKey(cpn + "MegaKill");
		PlayerPrefs.DeleteKey(cpn + "CopKiller");
		PlayerPrefs.DeleteKey(cpn + "MenInUniform");
		PlayerPrefs.DeleteKey(cpn + "LightMyFire");
		PlayerPrefs.DeleteKey(cpn + "BurnBabyBurn");
		PlayerPrefs.DeleteKey(cpn + "JumpedOverTheMoon");
		PlayerPrefs.DeleteKey(cpn + "BovinianRhapsody");
		PlayerPrefs.DeleteKey(cpn + "HealthHog");
		PlayerPrefs.DeleteKey(cpn + "RaiseShields");
		PlayerPrefs.DeleteKey(cpn + "DestroyAllHuemons");
		PlayerPrefs.DeleteKey(cpn + "DaBigTime");
		PlayerPrefs.DeleteKey(cpn + "BeepBeepInAJeep");
		PlayerPrefs.DeleteKey(cpn + "TanksForTheMemories");
		PlayerPrefs.DeleteKey(cpn + "EightIsntEnough");
		PlayerPrefs.DeleteKey(cpn + "BoardWithANail");
		PlayerPrefs.DeleteKey(cpn + "BrokenShield");
		PlayerPrefs.DeleteKey(cpn + "RollInTheHay");
		PlayerPrefs.DeleteKey(cpn + "cCredit");
		PlayerPrefs.DeleteKey(cpn + "cGunLevel");
		PlayerPrefs.DeleteKey(cpn + "cArmorLevel");
		PlayerPrefs.DeleteKey(cpn + "cSpeedLevel");
		PlayerPrefs.DeleteKey(cpn + "cDeathRayLevel");
		PlayerPrefs.DeleteKey(cpn + "ShieldOn");
		PlayerPrefs.DeleteKey(cpn + "Zappers");
		PlayerPrefs.DeleteKey(cpn + "MusicOnOff");
		PlayerPrefs.DeleteKey(cpn + "Barbecue");
		PlayerPrefs.DeleteKey(cpn + "Burgerdog");
		PlayerPrefs.DeleteKey(cpn + "Wantfries");
		PlayerPrefs.DeleteKey(cpn + "Wheresthebeef");
		PlayerPrefs.DeleteKey(cpn + "Angusburgers");
		PlayerPrefs.DeleteKey(cpn + "Cheats");
		PlayerPrefs.DeleteKey(cpn + "LevelSelected");
		PlayerPrefs.DeleteKey(cpn + "CurrentVol");
		PlayerPrefs.DeleteKey(cpn + "LastLevel");
		PlayerPrefs.DeleteKey(cpn + "ResetToStart");
	}
	
	/// <summary>
	/// Deletes the per-level keys for cpn: Level1 to Level40, BonusLevel1 to BonusLevel4 and
	/// BossLevel1 to BossLevel4.
	/// </summary>
	virtual public void ClearLevelComplete()
	{
		PlayerPrefs.DeleteKey(cpn + "Level1");
		PlayerPrefs.DeleteKey(cpn + "Level2");
		PlayerPrefs.DeleteKey(cpn + "Level3");
		PlayerPrefs.DeleteKey(cpn + "Level4");
		PlayerPrefs.DeleteKey(cpn + "Level5");
		PlayerPrefs.DeleteKey(cpn + "Level6");
		PlayerPrefs.DeleteKey(cpn + "Level7");
		PlayerPrefs.DeleteKey(cpn + "Level8");
		PlayerPrefs.DeleteKey(cpn + "Level9");
		PlayerPrefs.DeleteKey(cpn + "Level10");
		PlayerPrefs.DeleteKey(cpn + "Level11");
		PlayerPrefs.DeleteKey(cpn + "Level12");
		PlayerPrefs.DeleteKey(cpn + "Level13");
		PlayerPrefs.DeleteKey(cpn + "Level14");
		PlayerPrefs.DeleteKey(cpn + "Level15");
		PlayerPrefs.DeleteKey(cpn + "Level16");
		PlayerPrefs.DeleteKey(cpn + "Level17");
		PlayerPrefs.DeleteKey(cpn + "Level18");
		PlayerPrefs.DeleteKey(cpn + "Level19");
		PlayerPrefs.DeleteKey(cpn + "Level20");
		PlayerPrefs.DeleteKey(cpn + "Level21");
		PlayerPrefs.DeleteKey(cpn + "Level22");
		PlayerPrefs.DeleteKey(cpn + "Level23");
		PlayerPrefs.DeleteKey(cpn + "Level24");
		PlayerPrefs.DeleteKey(cpn + "Level25");
		PlayerPrefs.DeleteKey(cpn + "Level26");
		PlayerPrefs.DeleteKey(cpn + "Level27");
		PlayerPrefs.DeleteKey(cpn + "Level28");
		PlayerPrefs.DeleteKey(cpn + "Level29");
		PlayerPrefs.DeleteKey(cpn + "Level30");
		PlayerPrefs.DeleteKey(cpn + "Level31");
		PlayerPrefs.DeleteKey(cpn + "Level32");
		PlayerPrefs.DeleteKey(cpn + "Level33");
		PlayerPrefs.DeleteKey(cpn + "Level34");
		PlayerPrefs.DeleteKey(cpn + "Level35");
		PlayerPrefs.DeleteKey(cpn + "Level36");
		PlayerPrefs.DeleteKey(cpn + "Level37");
		PlayerPrefs.DeleteKey(cpn + "Level38");
		PlayerPrefs.DeleteKey(cpn + "Level39");
		PlayerPrefs.DeleteKey(cpn + "Level40");
		PlayerPrefs.DeleteKey(cpn + "BonusLevel1");
		PlayerPrefs.DeleteKey(cpn + "BonusLevel2");
		PlayerPrefs.DeleteKey(cpn + "BonusLevel3");
		PlayerPrefs.DeleteKey(cpn + "BonusLevel4");
		PlayerPrefs.DeleteKey(cpn + "BossLevel1");
		PlayerPrefs.DeleteKey(cpn + "BossLevel2");
		PlayerPrefs.DeleteKey(cpn + "BossLevel3");
		PlayerPrefs.DeleteKey(cpn + "BossLevel4");
	}
	
	/// <summary>
	/// Deletes the cpn stat keys whose suffix starts with c; the next two methods remove the same
	/// stat names with t and lt prefixes, the latter plus ltGameComplete.
	/// </summary>
	virtual public void ClearCurrentLevelStats()
	{
		PlayerPrefs.DeleteKey(cpn + "cScore");
		PlayerPrefs.DeleteKey(cpn + "cFarmTruck");
		PlayerPrefs.DeleteKey(cpn + "cPoliceCar");
		PlayerPrefs.DeleteKey(cpn + "cArmyJeep");
		PlayerPrefs.DeleteKey(cpn + "cArmyTrucks");
		PlayerPrefs.DeleteKey(cpn + "cTank");
		PlayerPrefs.DeleteKey(cpn + "cRadarTank");
		PlayerPrefs.DeleteKey(cpn + "cMIB");
		PlayerPrefs.DeleteKey(cpn + "cBoltTank");
		PlayerPrefs.DeleteKey(cpn + "cLaserArmyJeep");
		PlayerPrefs.DeleteKey(cpn + "cHuey");
		PlayerPrefs.DeleteKey(cpn + "cCows");
		PlayerPrefs.DeleteKey(cpn + "cCowsV");
		PlayerPrefs.DeleteKey(cpn + "cCowsF");
		PlayerPrefs.DeleteKey(cpn + "cCowsT");
		PlayerPrefs.DeleteKey(cpn + "cCowsK");
		PlayerPrefs.DeleteKey(cpn + "cShields");
		PlayerPrefs.DeleteKey(cpn + "cHealth");
		PlayerPrefs.DeleteKey(cpn + "cArmyMenKilled");
		PlayerPrefs.DeleteKey(cpn + "cEnemiesKilled");
		PlayerPrefs.DeleteKey(cpn + "cTimesKilled");
		PlayerPrefs.DeleteKey(cpn + "cHayBalesDestroyed");
		PlayerPrefs.DeleteKey(cpn + "cArmyJeepT");
	}
	
	virtual public void ClearTotalGameStats()
	{
		PlayerPrefs.DeleteKey(cpn + "tScore");
		PlayerPrefs.DeleteKey(cpn + "tFarmTruck");
		PlayerPrefs.DeleteKey(cpn + "tPoliceCar");
		PlayerPrefs.DeleteKey(cpn + "tArmyJeep");
		PlayerPrefs.DeleteKey(cpn + "tArmyJeepT");
		PlayerPrefs.DeleteKey(cpn + "tArmyTrucks");
		PlayerPrefs.DeleteKey(cpn + "tTank");
		PlayerPrefs.DeleteKey(cpn + "tRadarTank");
		PlayerPrefs.DeleteKey(cpn + "tMIB");
		PlayerPrefs.DeleteKey(cpn + "tBoltTank");
		PlayerPrefs.DeleteKey(cpn + "tLaserArmyJeep");
		PlayerPrefs.DeleteKey(cpn + "tHuey");
		PlayerPrefs.DeleteKey(cpn + "tCows");
		PlayerPrefs.DeleteKey(cpn + "tCowsV");
		PlayerPrefs.DeleteKey(cpn + "tCowsF");
		PlayerPrefs.DeleteKey(cpn + "tCowsT");
		PlayerPrefs.DeleteKey(cpn + "tCowsK");
		PlayerPrefs.DeleteKey(cpn + "tShields");
		PlayerPrefs.DeleteKey(cpn + "tHealth");
		PlayerPrefs.DeleteKey(cpn + "tArmyMenKilled");
		PlayerPrefs.DeleteKey(cpn + "tEnemiesKilled");
		PlayerPrefs.DeleteKey(cpn + "tTimesKilled");
		PlayerPrefs.DeleteKey(cpn + "tHayBalesDestroyed");
		PlayerPrefs.DeleteKey(cpn + "tArmyJeepT");
	}
	
	virtual public void ClearTotalLifeTimeGameStats()
	{
		PlayerPrefs.DeleteKey(cpn + "ltScore");
		PlayerPrefs.DeleteKey(cpn + "ltFarmTruck");
		PlayerPrefs.DeleteKey(cpn + "ltPoliceCar");
		PlayerPrefs.DeleteKey(cpn + "ltArmyJeep");
		PlayerPrefs.DeleteKey(cpn + "ltArmyJeepT");
		PlayerPrefs.DeleteKey(cpn + "ltArmyTrucks");
		PlayerPrefs.DeleteKey(cpn + "ltTank");
		PlayerPrefs.DeleteKey(cpn + "ltRadarTank");
		PlayerPrefs.DeleteKey(cpn + "ltMIB");
		PlayerPrefs.DeleteKey(cpn + "ltBoltTank");
		PlayerPrefs.DeleteKey(cpn + "ltLaserArmyJeep");
		PlayerPrefs.DeleteKey(cpn + "ltHuey");
		PlayerPrefs.DeleteKey(cpn + "ltCows");
		PlayerPrefs.DeleteKey(cpn + "ltCowsV");
		PlayerPrefs.DeleteKey(cpn + "ltCowsF");
		PlayerPrefs.DeleteKey(cpn + "ltCowsT");
		PlayerPrefs.DeleteKey(cpn + "ltCowsK");
		PlayerPrefs.DeleteKey(cpn + "ltShields");
		PlayerPrefs.DeleteKey(cpn + "ltHealth");
		PlayerPrefs.DeleteKey(cpn + "ltArmyMenKilled");
		PlayerPrefs.DeleteKey(cpn + "ltEnemiesKilled");
		PlayerPrefs.DeleteKey(cpn + "ltTimesKilled");
		PlayerPrefs.DeleteKey(cpn + "ltHayBalesDestroyed");
		PlayerPrefs.DeleteKey(cpn + "ltArmyJeepT");
		PlayerPrefs.DeleteKey(cpn + "ltGameComplete");
	}
	
	/// <summary>
	/// Writes a ten-row default table: HighScorePlayerN holds a key, that key holds the display
	/// name, and HighScoreN holds the score, falling from 56450 at row 1 to 30975 at row 10.
	/// HighScore is set to the row 1 score. The keys Player101 to Player110 lie outside the Player1
	/// to Player5 range the slots use.
	/// </summary>
	virtual public void FixHighScores()
	{
		PlayerPrefs.SetString("HighScorePlayer1", "Player101");
		PlayerPrefs.SetString("Player101", "QUASAR");
		PlayerPrefs.SetInt("HighScore1", 56450);
		PlayerPrefs.SetString("HighScorePlayer2", "Player102");
		PlayerPrefs.SetString("Player102", "ZORBO-X");
		PlayerPrefs.SetInt("HighScore2", 55325);
		PlayerPrefs.SetString("HighScorePlayer3", "Player103");
		PlayerPrefs.SetString("Player103", "PULSAR");
		PlayerPrefs.SetInt("HighScore3", 50175);
		PlayerPrefs.SetString("HighScorePlayer4", "Player104");
		PlayerPrefs.SetString("Player104", "COMET");
		PlayerPrefs.SetInt("HighScore4", 48950);
		PlayerPrefs.SetString("HighScorePlayer5", "Player105");
		PlayerPrefs.SetString("Player105", "THRAVIX");
		PlayerPrefs.SetInt("HighScore5", 48900);
		PlayerPrefs.SetString("HighScorePlayer6", "Player106");
		PlayerPrefs.SetString("Player106", "VERIDUX");
		PlayerPrefs.SetInt("HighScore6", 48890);
		PlayerPrefs.SetString("HighScorePlayer7", "Player107");
		PlayerPrefs.SetString("Player107", "NEBULA");
		PlayerPrefs.SetInt("HighScore7", 35470);
		PlayerPrefs.SetString("HighScorePlayer8", "Player108");
		PlayerPrefs.SetString("Player108", "ORBITER");
		PlayerPrefs.SetInt("HighScore8", 32015);
		PlayerPrefs.SetString("HighScorePlayer9", "Player109");
		PlayerPrefs.SetString("Player109", "METEOR");
		PlayerPrefs.SetInt("HighScore9", 31055);
		PlayerPrefs.SetString("HighScorePlayer10", "Player110");
		PlayerPrefs.SetString("Player110", "ROCKET");
		PlayerPrefs.SetInt("HighScore10", 30975);
		PlayerPrefs.SetInt("HighScore", 56450);
	}
	
	/// <summary>
	/// Removes cpn's rows from the ten-row table and closes the gap they leave.
	/// </summary>
	virtual public void DeleteFromHighScore()
	{
		String[] PlayerID;
		int[] PlayerScore;
		String[] PlayerID2;
		int[] PlayerScore2;
		int j = 1;
		// Arrays have 11 entries so rows 1 to 10 index directly; index 0 is unused.
		PlayerID = new String[11];
		PlayerScore = new int[11];
		PlayerID2 = new String[11];
		PlayerScore2 = new int[11];
		for (int i = 1; i < 11; i++)
		{
			// Matching rows lose both keys, so the reads below return the defaults, and their
			// score of 0 keeps them out of the compaction.
			if (PlayerPrefs.GetString("HighScorePlayer" + i) == cpn)
			{
				PlayerPrefs.DeleteKey("HighScorePlayer" + i);
				PlayerPrefs.DeleteKey("HighScore" + i);
			}
		}
		for (int i = 1; i < 11; i++)
		{
			PlayerID[i] = PlayerPrefs.GetString("HighScorePlayer" + i, string.Empty);
			PlayerScore[i] = PlayerPrefs.GetInt("HighScore" + i, 0);
			PlayerID2[i] = string.Empty;
			PlayerScore2[i] = 0;
		}
		// Rows with a nonzero score are copied in order to positions starting at j = 1, so any row
		// scoring 0 is dropped as well. Example: deleting row 3 moves rows 4 to 10 up to 3 to 9.
		for (int i = 1; i < 11; i++)
		{
			if (PlayerScore[i] != 0)
			{
				PlayerScore2[j] = PlayerScore[i];
				PlayerID2[j] = PlayerID[i];
				j++;
			}
		}
		// All ten rows are rewritten, and positions past the last kept row get an empty player and
		// score 0, so in the example row 10 ends up empty.
		for (int i = 1; i < 11; i++)
		{
			PlayerPrefs.SetString("HighScorePlayer" + i, PlayerID2[i]);
			PlayerPrefs.SetInt("HighScore" + i, PlayerScore2[i]);
		}
	}
}
