/*
 * OnGUI draws up to three IMGUI buttons, forward, back and main menu, in one row at the top or
 * bottom of the screen. They are anchored to the left or right side and each loads its named scene
 * when clicked. The layout is recomputed every call from the current screen size. For comic pages,
 * Start can force the forward button on.
 */
using UnityEngine;

[System.Serializable]
public class ComicHelpPage : MonoBehaviour {
	
	public string MainMenu;
	public string PrevPage;
	public string NextPage;
	public Texture BackGround;
	public Texture ForwardButtonTexture;
	public Texture BackButtonTexture;
	public bool showForward = true;
	public bool showBack = true;
	public bool showMainMenu = true;
	public bool leftside = true;
	public bool top;
	public GUISkin cSkin;
	public Camera MainCam;
	public bool OpenOnLevelComplete =false;
	public string LevelCompletePref;
	public bool KillMainMenuMusicOnForward=false;
	public string MusicPlayerTag;
	public bool ComicPage =false;
	
	private int comiccheaton;
	private int BackPos;
	private int ForwardPos;
	private int MainPos;
	private int UpDownPos;
	private string CurrentPlayer;
	private int LevelCompleteCheck;
	private string MusicPlayerName;
		
	public virtual void  Start (){
		MusicPlayerName="ComicMusic(Clone)";
		CurrentPlayer = PlayerPrefs.GetString("CurrentPlayer");
		// GetInt returns 0 when the key is missing, so only a stored 1 enables this flag.
		comiccheaton = PlayerPrefs.GetInt(CurrentPlayer + "Barbecue");
		
		
		
		if (ComicPage==true ) {
			if ( OpenOnLevelComplete==true || comiccheaton==1 ){
				// LevelCompletePref must be non-empty even when comiccheaton is 1. Then either
				// flag turns showForward on. Start only ever sets it to true, never to false.
				if (LevelCompletePref !="" && LevelCompletePref !=null){
					LevelCompleteCheck = PlayerPrefs.GetInt(CurrentPlayer + LevelCompletePref);
					if (LevelCompleteCheck == 1 || comiccheaton==1){
						showForward = true;
					}
				}
			}
		}
		
	}
	
	public virtual void  OnGUI (){
		
		if (top == true){
			UpDownPos = 10;
		}else {
			// Placing the row 80 pixels above the bottom edge leaves room for the 64-pixel-high
			// buttons.
			UpDownPos = Screen.height - 80;
		}
		
		if (leftside == true) {
			BackPos = 10;
			ForwardPos = 89;
			MainPos = 178;
		}else {
			// On the right side, slots are laid out leftward from the 150-wide main button. For a
			// screen 1024 wide this gives Main at 839, Forward at 750 and Back at 661.
			MainPos = Screen.width - 89 - 96;
			ForwardPos = MainPos - 89;
			BackPos = ForwardPos - 89;
		}
		var EndPos= Screen.width-89;
		
		// When forward is hidden, its neighbour moves into its slot: the main button on the left
		// side, the back button on the right.
		if (showForward == false) {
			if (leftside == true) {
				MainPos = ForwardPos;
			}else {
				BackPos = ForwardPos;
			}
		}
		
		// On the right side with no main button, the remaining buttons move against the edge.
		// EndPos is 935 on a screen 1024 wide.
		if (showMainMenu == false && leftside != true) {
			
			if (showForward == false) {
				BackPos = EndPos;
			}else {
				BackPos = EndPos - 89;
				ForwardPos = EndPos;
			}
		}
		
		GUI.skin=cSkin;
		
		if (showForward ==true && GUI.Button(new Rect (ForwardPos, UpDownPos, 64, 64),ForwardButtonTexture)){
			if (KillMainMenuMusicOnForward==true){
				// Before loading the next page, this destroys the first object found with
				// MusicPlayerTag.
				Destroy(GameObject.FindGameObjectWithTag(MusicPlayerTag));
			}
			Application.LoadLevel(NextPage);	
		}
		if (showBack ==true && GUI.Button(new Rect (BackPos, UpDownPos, 64, 64),BackButtonTexture)){
			Application.LoadLevel(PrevPage);	
		}
		if (showMainMenu ==true && GUI.Button(new Rect (MainPos, UpDownPos, 150, 64),"MAIN MENU")){
			// The main menu button searches for the fixed tag "MusicPlayer", not for
			// MusicPlayerTag.
			if (GameObject.FindGameObjectWithTag("MusicPlayer")){
				Destroy(GameObject.FindGameObjectWithTag("MusicPlayer"));
			}
			Application.LoadLevel(MainMenu);	
		}
		
	}
	
	public virtual void  Main (){}
}
