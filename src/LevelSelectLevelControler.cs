/*
 * Builds a level-select screen with Unity's immediate-mode GUI. Each OnGUI call draws the
 * background, a grid of level buttons, and the back, forward and main-menu buttons. Which levels
 * are unlocked is read from PlayerPrefs keys prefixed with the current player's key, which is
 * loaded once in Start. Picking an unlocked level marks a selection, zeroes that player's per-game
 * stats, removes the menu music object and then loads the level.
 */
using UnityEngine;

[System.Serializable]
public class LevelSelectLevelControler : MonoBehaviour
{
	public GUISkin LevelSelectSkin;
	public Texture[] LevelButtons;
	/// <summary>
	/// Indexed in step with LevelButtons, so it must be at least as long: CreateButtons reads
	/// LevelToLoad[a] for each button.
	/// </summary>
	public string[] LevelToLoad;
	public int Columns = 6;
	public int Rows = 2;
	public float StartRowPosition;
	public float StartColumnPosition;
	public float DistanceBetweenRows;
	public float DistanceBetweenColumns;
	public float IconWidth;
	public float IconHeight;
	public string MainMenu;
	public string HeadingText;
	public Texture BackGroundImage;
	public Texture LockedButton;
	public string MusicItemName = "MenuMusic(Clone)";
	public GUISkin ArrowSkin;
	public Texture ForwardButtonTexture;
	public Texture BackButtonTexture;
	public string PrevPage;
	public string NextPage;
	public bool showForward = true;
	public bool showBack = true;
	public bool leftside = true;
	/// <summary>
	/// Prefix for every PlayerPrefs key this screen reads and writes; it defaults to Player1.
	/// </summary>
	private string CurrentPlayer;
	
	private int ccol;
	private int crow;
	private float ccoldist;
	private float crowdist;
	
	private int BackPos;
	private int ForwardPos;
	private int MainPos;
	
	public virtual void  Start (){
		CurrentPlayer = PlayerPrefs.GetString("CurrentPlayer", "Player1");
	}
	
	
	public virtual void  Update (){
		
	}
	
	public virtual void OnGUI(){
		GUI.skin = LevelSelectSkin;
		GUI.DrawTexture(new Rect(0,0,BackGroundImage.width,BackGroundImage.height),BackGroundImage,ScaleMode.ScaleAndCrop);
		CreateButtons();
		
		// The left layout puts Back at 10, Forward at 89 and Main at 178 pixels. The right layout
		// mirrors it from Screen.width - 260, so a 1024-wide screen gives Main 764, Forward 675
		// and Back 586.
		if(leftside){
			BackPos = 10;
			ForwardPos = 89;
			MainPos = 178;
		}else{
			MainPos = Screen.width - 260;
			ForwardPos = MainPos - 89;
			BackPos = ForwardPos - 89;
		}
		
		GUI.Box(new Rect(0,0,Screen.width,Screen.height),HeadingText);
		
		GUI.skin = ArrowSkin;
		if(showBack){
			if(GUI.Button(new Rect(BackPos,Screen.height - 80,64,64),BackButtonTexture)){
				Application.LoadLevel(PrevPage);
			}
		}
		
		
		if(showForward){
			if(GUI.Button(new Rect(ForwardPos,Screen.height - 80,64,64),ForwardButtonTexture)){
				Application.LoadLevel(NextPage);
			}
		}
		
		if(GUI.Button(new Rect(MainPos,Screen.height - 80,250,64),"MAIN MENU")){
				Application.LoadLevel(MainMenu);
			}
		
		
	}
	
	
	public virtual void  DoLevelLoad ( string clevel  ){
		ClearStatsForGame();
		// The menu music object survives scene loads, so it is destroyed here by name before the
		// level loads.
		if(GameObject.Find(MusicItemName)){Destroy(GameObject.Find(MusicItemName));}
		Application.LoadLevel(clevel);
	}
	
	
	public virtual void  CreateButtons (){
		
		ccol = 0; crow = 0; ccoldist = StartColumnPosition; crowdist = StartRowPosition;
		for(int a = 0; a < LevelButtons.Length; a++){
			// A level is unlocked when its player-prefixed key holds a positive value. Every level
			// is unlocked when the player's Burgerdog key equals 1.
			if(PlayerPrefs.GetInt(CurrentPlayer + LevelToLoad[a],0) > 0 || PlayerPrefs.GetInt(CurrentPlayer + "Burgerdog",0) == 1){
			
			
			// Icons are centred horizontally on ccoldist, because x is shifted left by half of
			// IconWidth.
			if (GUI.Button(new Rect(ccoldist-IconWidth/2,crowdist,IconWidth,IconHeight),LevelButtons[a])){
				PlayerPrefs.SetInt(CurrentPlayer + "LevelSelected",1);
				DoLevelLoad(LevelToLoad[a]);
			}
			}else{
				// A locked level still takes its grid cell, drawn with LockedButton, and clicking
				// it does nothing.
				if(GUI.Button(new Rect(ccoldist-IconWidth/2,crowdist,IconWidth,IconHeight),LockedButton)){
					
				}
			}
			// Each pass lays out from StartColumnPosition and StartRowPosition; the position
			// wraps back after a full Columns by Rows grid.
			ccoldist += DistanceBetweenColumns;
			ccol++;
			// With Columns 6 and Rows 2, buttons 0 to 5 fill the first row and 6 to 11 the second.
			// Button 12 is then drawn at button 0's position.
			if(ccol == Columns){
				ccol = 0;
				ccoldist = StartColumnPosition;
				crowdist += DistanceBetweenRows;
				crow++;
				if(crow == Rows){
				crowdist = StartRowPosition;
					crow = 0;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Each stat is stored twice per player, under a c and a t prefix, and both copies are set to
	/// 0.
	/// </summary>
	public virtual void  ClearStatsForGame (){
		string[] statNames = new string[] {"Score","FarmTruck","PoliceCar","ArmyJeep","ArmyTrucks","Tank","RadarTank","MIB","BoltTank","LaserArmyJeep","Huey","Cows","CowsV","CowsF","CowsT","CowsK","Shields","Health","ArmyMenKilled","EnemiesKilled","TimesKilled","HayBalesDestroyed","GameComplete"};
		for(int a = 0; a < statNames.Length; a++){
			PlayerPrefs.SetInt(CurrentPlayer + "c" + statNames[a],0);
			PlayerPrefs.SetInt(CurrentPlayer + "t" + statNames[a],0);
		}
		PlayerPrefs.SetInt(CurrentPlayer + "ResetToStart",0);
	
	
	}
	
	
	public virtual void  Main (){
		
	}
}
