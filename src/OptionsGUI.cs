/*
 * Draws the options screen for the current player: a volume bar with step buttons, a music toggle
 * and, for certain player names, a cheat-code box. Settings and cheat flags are kept in
 * PlayerPrefs under keys prefixed with the player key read in Start. OnGUI records changes. Update
 * applies the music setting to the tagged music source every frame. FixCheatText rebuilds the
 * on-screen cheat list and the saved Cheats flag.
 */
using System;
using UnityEngine;

[Serializable]
public class OptionsGUI : MonoBehaviour {
	public GUISkin OptionSkin;
	public GUISkin HeaderSkin;
	public string cheatEntered;
	public string[] CheatList;
	public string[] CheatPref;
	public Texture ApplyTexture;
	public Texture VolDownTexture;
	public Texture VolUpTexture;
	public Texture VolBarTexture;
	public int volbarlen = 200;
	public int cheathight = 300;
	public int volhight = 150;
	public int MusicHeight = 225;
	public string MusicPlayerTag;
	public AudioListener SoundLister;
	public AudioClip CheatOn;
	public AudioClip CheatOff;
	public float CheatTxtTime = 10f;
	public bool ShowCheat;
	private bool cheattxton;
	private string cheattxt;
	private float ctime;
	private float stime;
	private AudioSource MusicPlayer;
	private string CurrentPlayer;
	private float CurrentVol;
	private int MusicOnOff;
	private float curvolmod = 1f;
	private bool musicon = true;
	private bool lm = true;
	private GameObject musicobject;
	private int BarbecueCheat;
	private int BurgerdogCheat;
	private int WantfriesCheat;
	private int WheresthebeefCheat;
	private int AngusburgersCheat;
	private int CheatsOn;
	private float musicvolume;
	
	public virtual void Start () {
		CurrentPlayer = PlayerPrefs.GetString("CurrentPlayer", String.Empty);
		// Start reads the saved volume but does not apply it to the listener; only the buttons
		// below do.
		CurrentVol = PlayerPrefs.GetFloat(CurrentPlayer + "CurrentVol", AudioListener.volume);
		// MusicOnOff uses 1 for muted and 0 for playing, the reverse of musicon.
		MusicOnOff = PlayerPrefs.GetInt(CurrentPlayer + "MusicOnOff", 0);
		BarbecueCheat = PlayerPrefs.GetInt(CurrentPlayer + "Barbecue");
		BurgerdogCheat = PlayerPrefs.GetInt(CurrentPlayer + "Burgerdog");
		WantfriesCheat = PlayerPrefs.GetInt(CurrentPlayer + "Wantfries");
		WheresthebeefCheat = PlayerPrefs.GetInt(CurrentPlayer + "Wheresthebeef");
		AngusburgersCheat = PlayerPrefs.GetInt(CurrentPlayer + "Angusburgers");
		CheatsOn = PlayerPrefs.GetInt(CurrentPlayer + "Cheats");
		FixCheatText();
		if (GameObject.FindGameObjectWithTag(MusicPlayerTag)) {
			MusicPlayer = (AudioSource)GameObject.FindGameObjectWithTag(MusicPlayerTag).GetComponent(typeof(AudioSource));
			// The source's volume at start is kept as the level to restore when music is turned
			// back on.
			musicvolume = MusicPlayer.volume;
		}
		// The player's name is stored under the player key itself.
		string CurrentPlayerName = PlayerPrefs.GetString(CurrentPlayer, String.Empty);
		if (CurrentPlayerName == "Test1" || CurrentPlayerName == "Test2" || CurrentPlayerName == "Test3" || CurrentPlayerName == "Test4" || CurrentPlayerName == "Test5" || CurrentPlayerName == "Tester-Q") ShowCheat = true;
	}
	
	public virtual void Update () {
		if (MusicPlayer) {
			// Muting sets the source volume to zero rather than stopping it. Setting musicon here
			// makes the toggle show the saved state.
			if (MusicOnOff == 1) {
				MusicPlayer.volume = 0f;
				musicon = false;
			} else {
				MusicPlayer.volume = musicvolume;
				musicon = true;
			}
		}
	}
	
	public virtual void FixCheatText () {
		cheattxt = String.Empty;
		// anyCheatOn becomes 1 if any of the five flags is 1, and is saved as the player's Cheats
		// flag each time the text is rebuilt.
		int anyCheatOn = 0;
		if (BarbecueCheat == 1) {
			cheattxt = "Barbecue Cheat:  ON\n";
			anyCheatOn = 1;
		}
		if (BurgerdogCheat == 1) {
			cheattxt = cheattxt + "Burgerdog Cheat: ON\n";
			anyCheatOn = 1;
		}
		if (WantfriesCheat == 1) {
			cheattxt = cheattxt + "Wantfries Cheat: ON\n";
			anyCheatOn = 1;
		}
		if (WheresthebeefCheat == 1) {
			cheattxt = cheattxt + "Wheresthebeef Cheat: ON\n";
			anyCheatOn = 1;
		}
		if (AngusburgersCheat == 1) {
			cheattxt = cheattxt + "Angusburgers Cheat : ON\n";
			anyCheatOn = 1;
		}
		PlayerPrefs.SetInt(CurrentPlayer + "Cheats", anyCheatOn);
	}
	
	public virtual void OnGUI () {
		ctime = Time.time;
		GUI.skin = OptionSkin;
		GUI.Label(new Rect(10f, volhight, 100f, 50f), "VOLUME:");
		if (GUI.Button(new Rect(125f, volhight, 50f, 50f), VolDownTexture)) {
			// Each press moves the volume by 0.05, clamped to 0 to 1, then saves it, applies it to
			// the listener at once and plays a sound; from full volume, 20 presses reach zero.
			CurrentVol -= 0.05f;
			if (CurrentVol < 0) CurrentVol = 0;
			PlayerPrefs.SetFloat(CurrentPlayer + "CurrentVol", CurrentVol);
			AudioListener.volume = CurrentVol;
			AudioSource.PlayClipAtPoint(CheatOn, transform.position);
		}
		if (GUI.Button(new Rect(385f, volhight, 50f, 50f), VolUpTexture)) {
			CurrentVol += 0.05f;
			if (CurrentVol > 1) CurrentVol = 1;
			PlayerPrefs.SetFloat(CurrentPlayer + "CurrentVol", CurrentVol);
			AudioListener.volume = CurrentVol;
			AudioSource.PlayClipAtPoint(CheatOff, transform.position);
		}
		// The bar width is volbarlen times the volume: 200 at 0.5 gives 100 pixels.
		GUI.DrawTexture(new Rect(180f, volhight, volbarlen * CurrentVol, 45f), VolBarTexture);
		GUI.Label(new Rect(10f, MusicHeight, 100f, 50f), "MUSIC:");
		musicon = GUI.Toggle(new Rect(125f, MusicHeight, 33f, 35f), musicon, String.Empty);
		// lm holds the last handled toggle value, so PlayerPrefs is written only when the toggle
		// actually changes.
		if (lm != musicon) {
			if (musicon) {
				MusicOnOff = 0;
				lm = true;
				PlayerPrefs.SetInt(CurrentPlayer + "MusicOnOff", 0);
			} else {
				MusicOnOff = 1;
				lm = false;
				PlayerPrefs.SetInt(CurrentPlayer + "MusicOnOff", 1);
			}
		}
		if (ShowCheat) {
			GUI.Label(new Rect(10f, cheathight, 100f, 50f), "CHEAT CODE:");
			// Input is limited to 200 characters.
			cheatEntered = GUI.TextArea(new Rect(125f, cheathight, 250f, 45f), cheatEntered, 200);
			if (GUI.Button(new Rect(385f, cheathight, 50f, 50f), ApplyTexture)) {
				string code = cheatEntered;
				// Each recognised code flips its flag between 0 and 1 and saves it; an unknown
				// code changes nothing but still clears the box.
				if (code == "Barbecue") {
					AudioSource.PlayClipAtPoint(CheatOn, transform.position);
					if (BarbecueCheat == 0) BarbecueCheat = 1; else BarbecueCheat = 0;
					PlayerPrefs.SetInt(CurrentPlayer + "Barbecue", BarbecueCheat);
					cheattxton = true;
				} else if (code == "Burgerdog") {
					if (BurgerdogCheat == 0) BurgerdogCheat = 1; else BurgerdogCheat = 0;
					AudioSource.PlayClipAtPoint(CheatOn, transform.position);
					PlayerPrefs.SetInt(CurrentPlayer + "Burgerdog", BurgerdogCheat);
					cheattxton = true;
				} else if (code == "Wantfries") {
					if (WantfriesCheat == 0) WantfriesCheat = 1; else WantfriesCheat = 0;
					AudioSource.PlayClipAtPoint(CheatOn, transform.position);
					PlayerPrefs.SetInt(CurrentPlayer + "Wantfries", WantfriesCheat);
					cheattxton = true;
				} else if (code == "Wheresthebeef") {
					if (WheresthebeefCheat == 0) WheresthebeefCheat = 1; else WheresthebeefCheat = 0;
					AudioSource.PlayClipAtPoint(CheatOn, transform.position);
					PlayerPrefs.SetInt(CurrentPlayer + "Wheresthebeef", WheresthebeefCheat);
					cheattxton = true;
				} else if (code == "Angusburgers") {
					if (AngusburgersCheat == 0) AngusburgersCheat = 1; else AngusburgersCheat = 0;
					AudioSource.PlayClipAtPoint(CheatOn, transform.position);
					PlayerPrefs.SetInt(CurrentPlayer + "Angusburgers", AngusburgersCheat);
					cheattxton = true;
				}
				cheatEntered = String.Empty;
				FixCheatText();
			}
			// The list shown here is rebuilt by FixCheatText after every Apply press.
			GUI.Label(new Rect(Screen.width - 275, 70f, 250f, 300f), cheattxt);
		}
		// OnGUI sets OptionSkin again at its start, so this header skin does not carry over to the
		// controls.
		GUI.skin = HeaderSkin;
		GUI.Label(new Rect(0f, 0f, Screen.width, 100f), "OPTIONS");
	}
}
