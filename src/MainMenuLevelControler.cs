/*
 * Runs the main menu. On start it frees the cursor, reads the current player key and display name,
 * removes a leftover StoredVariables object, and spawns the music object unless one tagged
 * MusicPlayer already exists. OnGUI draws the player label and two columns of buttons; each button
 * loads a scene named by a public field, and QUIT closes the application. The STORY and HELP
 * buttons destroy the music object first. ClearStatsForGame resets the player's saved stats and
 * upgrades for a new game.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuLevelControler : MonoBehaviour
{

	public string LevelToPlayAgain;
	
	public string PlayerSelectMenu;
	
	public string HighScoreLevel;
	public string AchievementsLevel;
	public string StatsLevel;
	public string StoryLevel;
	public string HelpLevel;
	public string LevelSelect;
	public string OptionLevel;
	
	public string PlayerName;
	public string CurrentPlayer;
	public string CurrentPlayerName;
	
	public GUISkin MainMenuGUISkin;
	
	public GameObject MusicObject;
	
	
	private string strHighScoreLabels;
	private string strHighScore;
	
	private string[] GameStats;
	
	public virtual void  Start (){
		Screen.lockCursor = false;
		Screen.showCursor = true;
		CurrentPlayer = PlayerPrefs.GetString("CurrentPlayer", "Player1");
		// The player key, such as Player1, is itself a PlayerPrefs key whose string value is the
		// display name; it is empty if never set.
		CurrentPlayerName = PlayerPrefs.GetString(CurrentPlayer.ToString(), "");
		if(GameObject.Find("StoredVariables(Clone)")){Destroy(GameObject.Find("StoredVariables(Clone)"));}
		
		// The tag check keeps returning to this menu from adding a second music object.
		if(!GameObject.FindGameObjectWithTag("MusicPlayer")){
		Instantiate(MusicObject, transform.position, transform.rotation);
		}
	}
	
	
	public virtual void  Update (){
		
	}
	
	public virtual void  OnGUI (){
		GUI.skin = MainMenuGUISkin;
		
		GUI.Label(new Rect((Screen.width/2)-150,5,300,75),"Current Player: " + CurrentPlayerName);
		
		if(GUI.Button(new Rect(10,10,250,75),"PLAY")){
			Application.LoadLevel(LevelToPlayAgain);
		}
		
		// Right-column buttons sit at Screen.width - 260, so a 250-wide button leaves a 10-pixel
		// margin, matching the left column's x of 10.
		if(GUI.Button(new Rect(Screen.width - 260,10,250,75),"SWITCH PLAYER")){
			Application.LoadLevel(PlayerSelectMenu);
		}
		
		if(GUI.Button(new Rect(10,90,250,75),"SCORES")){
			Application.LoadLevel(HighScoreLevel);
		}
		
		if(GUI.Button(new Rect(Screen.width - 260,90,250,75),"STORY")){
			if(GameObject.FindGameObjectWithTag("MusicPlayer")){Destroy(GameObject.FindGameObjectWithTag("MusicPlayer"));}
			Application.LoadLevel(StoryLevel);
		}
		
		if(GUI.Button(new Rect(10,170,250,75),"ACHIEVEMENTS")){
			Application.LoadLevel(AchievementsLevel);
		}
		
		if(GUI.Button(new Rect(Screen.width - 260,170,250,75),"HELP")){
			if(GameObject.FindGameObjectWithTag("MusicPlayer")){Destroy(GameObject.FindGameObjectWithTag("MusicPlayer"));}
			Application.LoadLevel(HelpLevel);
		}
		
		if(GUI.Button(new Rect(Screen.width - 260,250,250,75),"LEVELS")){
			Application.LoadLevel(LevelSelect);
		}
		
		if(GUI.Button(new Rect(Screen.width - 260,330,250,75),"OPTIONS")){
			Application.LoadLevel(OptionLevel);
		}
		
		if(GUI.Button(new Rect(10,250,250,75),"STATS")){
			Application.LoadLevel(StatsLevel);
		}
		
		if(GUI.Button(new Rect(10,330,250,75),"QUIT")){
			Application.Quit();
		}

	}
	
	public virtual void  ClearStatsForGame (){
		GameStats = new string[] {"Score","FarmTruck","PoliceCar","ArmyJeep","ArmyTrucks","Tank","RadarTank","MIB","BoltTank","LaserArmyJeep","Huey","Cows","CowsV","CowsF","CowsT","cCowsK","Shields","Health","ArmyMenKilled","EnemiesKilled","TimesKilled","HayBalesDestroyed","GameComplete"};
		// Stores the level to play again as the player's LastLevel before the stats are reset.
		PlayerPrefs.SetString(CurrentPlayer + "LastLevel",LevelToPlayAgain);
		// Destroys whichever object carries MusicObject's tag.
		Destroy(GameObject.FindGameObjectWithTag(MusicObject.tag));
		for(int a = 0; a < GameStats.Length; a++){
			PlayerPrefs.SetInt(CurrentPlayer + "c" + GameStats[a],0);
			PlayerPrefs.SetInt(CurrentPlayer + "t" + GameStats[a],0);
		}
		// Credit restarts at 0 and each upgrade level at 1. When the player's Wheresthebeef key
		// equals 1, credit is then raised to 1000000.
		PlayerPrefs.SetInt(CurrentPlayer + "cCredit",0);
		PlayerPrefs.SetInt(CurrentPlayer + "cGunLevel",1);
		PlayerPrefs.SetInt(CurrentPlayer + "cArmorLevel",1);
		PlayerPrefs.SetInt(CurrentPlayer + "cSpeedLevel",1);
		PlayerPrefs.SetInt(CurrentPlayer + "cDeathRayLevel",1);
		
		
		if(PlayerPrefs.GetInt(CurrentPlayer + "Wheresthebeef",0) == 1){
			PlayerPrefs.SetInt(CurrentPlayer + "cCredit",1000000);
		}
	}
	
	
	public virtual void  Main (){
		
	}
}
