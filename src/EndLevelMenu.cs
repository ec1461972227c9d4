/*
 * Runs the end-of-level screen. Start pauses the game, loads the player's credits and upgrade
 * levels from PlayerPrefs, picks the music, and builds the "next level" text. Update reveals one
 * stat row at a time. OnGUI draws the stat columns and the navigation buttons, and in the
 * level-complete case a store that spends credits and writes each purchase straight to
 * PlayerPrefs. Every exit button unpauses the level controller before loading a scene, which
 * undoes the pause set in Start.
 */
using UnityEngine;

[System.Serializable]

public class EndLevelMenu: MonoBehaviour {
public GUISkin MenuGUISkin;
public float UpdatesBetweenStatLines = 30;
public string LableText;
public string CurrentLevel;
public string GameTotal;
public string LifeTimeTotal;
public string[] StatsToDisplay;
public string[] StatsDisplayLabel;
public GameObject MusicObject;
public AudioClip GameOverMusic;
public AudioClip LevelCompleteMusic;
public AudioClip WinnerMusic;
public bool GameOver;
public bool Winner;
public string MainMenuScene = "MainMenu";
public string WinnerScene = "Credits";
public int WepUpCost = 1000;
public int ArmorUpCost = 750;
public int SpeedUpCost = 500;
public int DeathRayUpCost = 2000;
public int DeathRayBuyCost = 1000;
public int ShieldBuyCost = 1500;
/// <summary>
/// Top y offset of the store panel; each row below it advances by 65 pixels.
/// </summary>
int StoreHight = 30;
public Texture UpGradeBars;
public Texture UpGradeBarsBG;
public Texture WepTexture;
public Texture ArmorTexture;
public Texture SpeedTexture;
public Texture DeathRayTexture;
public Texture WepTextureOff;
public Texture ArmorTextureOff;
public Texture SpeedTextureOff;
public Texture DeathRayTextureOff;
public Texture WepBarTexture;
public Texture ArmorBarTexture;
public Texture SpeedBarTexture;
public Texture DeathRayBarTexture;
public Texture DeathRayBuyTexture;
public Texture DeathRayBuyTextureOff;
public Texture ShieldBuyTexture;
public Texture ShieldBuyTextureOff;
public Texture CheckMark;
public GUISkin UpGradeSkin;

/// <summary>
/// Found by name in Start; every other member depends on lc, lcs and PrefFix being set there first.
/// </summary>
GameObject lc;
LevelControler lcs;
string txtStats;
string txtScore;
string equalsigns;
string plussigns;
/// <summary>
/// Index of the next entry of StatsToDisplay that Update will reveal.
/// </summary>
int cstatid;
CurrentLevelVars PrefFix;
/// <summary>
/// Frames counted since the last stat row was revealed.
/// </summary>
int cfc;
bool showescmenu;
/// <summary>
/// Local copies of the credit balance and upgrade levels, used by the store. Each purchase changes
/// the copy and writes it back under the same PlayerPrefs key.
/// </summary>
int cCredit;
int cweplevel;
int carmorlevel;
int cspeedlevel;
int cdeathraylevel;
int cdeathraycount;
/// <summary>
/// Set to 1 only by a shield purchase in this menu, so the shield can be bought once per screen.
/// </summary>
int shieldbought;
string nextlevel;
public void Start() {
lc = GameObject.Find("Level-Controler");
lcs = (LevelControler)lc.GetComponent(typeof(LevelControler));
PrefFix = (CurrentLevelVars)lc.GetComponent(typeof(CurrentLevelVars));
// Writes the controller's credit count to PlayerPrefs and reads it back, so the store starts from
// the same stored value it later overwrites.
PlayerPrefs.SetInt(lcs.CurrentPlayer + "cCredit", lcs.CurrentCredits);
cCredit = PlayerPrefs.GetInt(lcs.CurrentPlayer + "cCredit");
cweplevel = PlayerPrefs.GetInt(lcs.CurrentPlayer + "cGunLevel");
carmorlevel = PlayerPrefs.GetInt(lcs.CurrentPlayer + "cArmorLevel");
cspeedlevel = PlayerPrefs.GetInt(lcs.CurrentPlayer + "cSpeedLevel");
cdeathraylevel = PlayerPrefs.GetInt(lcs.CurrentPlayer + "cDeathRayLevel");
cdeathraycount = lcs.CurrentZappers;
NextLevelText();
// With timeScale at 0, Update and OnGUI still run each frame, so the stat reveal in Update counts
// frames rather than game time.
Time.timeScale = 0;
lcs.IsPaused(true);
LableText = string.Empty;
CurrentLevel = "Level";
GameTotal = "Game Total";
LifeTimeTotal = "Total";
equalsigns = "=";
plussigns = " : ";
cstatid = 0;
((AudioSource)lcs.AudioListenerObject.GetComponent(typeof(AudioSource))).Stop();
lcs.AudioListenerObject.transform.position = this.transform.up * 20000;
if (this.GameOver == true)
((AudioSource)lcs.AudioListenerObject.GetComponent(typeof(AudioSource))).clip = GameOverMusic;
else if ( Winner == true)
((AudioSource)lcs.AudioListenerObject.GetComponent(typeof(AudioSource))).clip = WinnerMusic;
else
{
((AudioSource) lcs.AudioListenerObject.GetComponent(typeof(AudioSource)) ).clip = LevelCompleteMusic;
// In the level-complete branch, the next stage is saved as the player's LastLevel, but only when a
// player name is set.
if ( lcs.CurrentPlayer != string.Empty && lcs.CurrentPlayer !=  null )
{
if (Winner == false)
					PlayerPrefs.SetString(lcs.CurrentPlayer + "LastLevel", lcs.NextStageOnComplete);
				else
					PlayerPrefs.SetString(lcs.CurrentPlayer + "LastLevel", "Level1");
			}
}
((AudioSource)lcs.AudioListenerObject.GetComponent(typeof(AudioSource))).Play();
// A run that ended with no lives left gets one life back, and each kill counter of the level's stat
// table is lowered by one, so the final death is not counted.
if (lcs.CurrentLife <= 0)	{
		lcs.CurrentLife = 1;
			PrefFix.SetIntVal(lcs.CurrentPlayer + "cTimesKilled",PrefFix.GetIntVal(lcs.CurrentPlayer + "cTimesKilled")- 1);
			PrefFix.SetIntVal(lcs.CurrentPlayer + "tTimesKilled",PrefFix.GetIntVal(lcs.CurrentPlayer + "tTimesKilled")- 1);
			PrefFix.SetIntVal(lcs.CurrentPlayer + "ltTimesKilled",PrefFix.GetIntVal(lcs.CurrentPlayer + "ltTimesKilled")- 1);
}
// Only a win that is not also a game over sets these two per-player flags.
if (Winner == true && GameOver != true) {
				PlayerPrefs.SetInt(lcs.CurrentPlayer + "DaBigTime", 1);
				PlayerPrefs.SetInt(lcs.CurrentPlayer + "ResetToStart", 1);
}
}
/// <summary>
/// Builds nextlevel from lcs.nightname. The last two characters, trimmed, are the level and the
/// first four are the season. For example, a name starting "Summ" and ending " 5" gives level "5"
/// and season "Summer", so the result is "Summer Bonus Round". A 10 gives " Boss Fight"; any other
/// number n gives " Level n+1".
/// </summary>
public void NextLevelText() {
string level;
string season;
// Substring throws if nightname is shorter than four characters.
level = lcs.nightname.Substring(lcs.nightname.Length - 2,2).Trim();
season = lcs.nightname.Substring(0,4);
int ci;
// Any suffix other than these three must parse as an integer, or int.Parse throws.
if(level != "ht" && level != "nd" && level != "HT") {
ci = int.Parse(level.Trim());
nextlevel = " Level "+ (ci+1);
if(ci == 5)
nextlevel = " Bonus Round";
if(ci == 10)
nextlevel = " Boss Fight";
}
switch(season)
{
case "Spri":
season = "Spring";
break;
case "Summ":
season = "Summer";
break;
case "Fall":
season = "Fall";
break;
case "Wint":
season = "Winter";
break;
}
// These suffixes move to Level 1 of the following season. After Winter, both parts are emptied,
// and the empty result hides the "Next Level" label in OnGUI.
if(level == "ht" || level == "HT")
		{
				nextlevel = " Level 1";
				switch(season) {
					case "Spring":
						season = "Summer";
						break;
					case "Summer":
						season = "Fall";
						break;
					case "Fall":
						season = "Winter";
						break;
						case "Winter":
						season = string.Empty;
						nextlevel = string.Empty;
						break;
				}
		}
		if(level == "nd")
			nextlevel = " Level 6";
		// The season is prefixed here. If the season is not one of the four known prefixes, the
		// raw four characters stay.
		nextlevel = season + nextlevel;
}
public void Update() {
cfc += 1;
// With the default of 30, a row appears every 31 frames until all StatsToDisplay entries are used.
if ((cstatid < StatsToDisplay.Length) && (cfc > UpdatesBetweenStatLines))
{
// A stat whose level value is 0 adds no row but still uses up its turn. Rows read the "c", "t" and
// "lt" keys into the level, game and lifetime columns, which stay aligned because all four strings
// grow together.
if (PrefFix.GetIntVal(lcs.CurrentPlayer + "c" + StatsToDisplay[cstatid]) > 0)
{
LableText = LableText + "\n" + StatsDisplayLabel[cstatid];
CurrentLevel = CurrentLevel + "\n" + PrefFix.GetIntVal(lcs.CurrentPlayer + "c" + StatsToDisplay[cstatid]);
GameTotal = GameTotal + "\n" + PrefFix.GetIntVal(lcs.CurrentPlayer + "t" + StatsToDisplay[cstatid]);
LifeTimeTotal = LifeTimeTotal + "\n" + PrefFix.GetIntVal(lcs.CurrentPlayer + "lt" + StatsToDisplay[cstatid]);
}
cfc = 0;
cstatid += 1;
}
}
public void OnGUI() {
float nxpos;
float nypos;
 GUI.skin = MenuGUISkin;
	nxpos = (Screen.width / 2) - (GUI.skin.box.normal.background.width / 2);
	nypos = (Screen.height - (GUI.skin.box.normal.background.height / 2)) / 2;
GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "LEVEL COMPLETE");
if (this.GameOver == false && Winner == false && nextlevel != string.Empty)
GUI.Label(new Rect(5, 5, Screen.width, 50), "Next Level\n" + nextlevel);

// Fixed x positions give four text columns, with the " : " separators between the level, game and
// lifetime figures.
GUI.Label(new Rect(10, 50, 250, (Screen.height - 50)),  LableText);
GUI.Label(new Rect(150, 50, 250, (Screen.height - 50)), CurrentLevel);
GUI.Label(new Rect(300, 50, 250, (Screen.height - 50)), plussigns);
GUI.Label(new Rect(325, 50, 250, (Screen.height - 50)),  GameTotal);
GUI.Label(new Rect(450, 50, 250, (Screen.height - 50)),  plussigns);
GUI.Label(new Rect(475, 50, 250, (Screen.height - 50)),  LifeTimeTotal);

string btnName = "CONTINUE";
if(Winner == true)
btnName = "FINISH";
// The comic unlock flag is written on every GUI pass while the screen is up, not just once.
if(GameOver == false && lcs.LevelNameForComicUnlock != null)
			if(lcs.LevelNameForComicUnlock != string.Empty)
				PlayerPrefs.SetInt(lcs.CurrentPlayer + lcs.LevelNameForComicUnlock, 1);
if(this.GameOver == true && Winner == false) {
btnName = "QUIT";
// RETRY rolls back the level's preference changes and reloads the current scene.
if (GUI.Button(new Rect(10, (Screen.height - 75), 200, 50), "RETRY")) {
PrefFix.DoRollBack();
lcs.IsPaused(false);				
Application.LoadLevel(Application.loadedLevel);
}
} else {
if(Winner == false)
if (GUI.Button(new Rect(10, (Screen.height - 75), 200, 50), "MAIN MENU")) {
// Preferences are written before totals are populated, on both this path and the CONTINUE/FINISH
// path.
PrefFix.WritePrefrences();
PrefFix.PopulateTotals();
lcs.IsPaused(false);				
Application.LoadLevel(MainMenuScene);
}
}
if (GUI.Button(new Rect(225, (Screen.height - 75), 200, 50), btnName))
	{	
		// On game over this button reads QUIT and hands off to the controller's game-over load,
		// without writing preferences.
		if(this.GameOver == true) {
			lcs.IsPaused(false);
			lcs.GameOverLevelLoad();
		}
		else {
			PrefFix.WritePrefrences();
			PrefFix.PopulateTotals();
			if(Winner == true) {
				lcs.IsPaused(false);
				Application.LoadLevel(WinnerScene);
			} else {
				lcs.IsPaused(false);
				lcs.StageLoad();
			}
		}
	}
	// The store is shown only after a normal level completion.
	if(Winner == false && GameOver == false) {
		// While the "Wantfries" flag is 1, every upgrade level is forced to the maximum of 4 on
		// each pass. This fills the bars and disables the upgrade buttons.
		if(PlayerPrefs.GetInt(lcs.CurrentPlayer + "Wantfries",0) == 1) {
			cweplevel = 4;
			carmorlevel = 4;
			cspeedlevel = 4;
			cdeathraylevel = 4;
		}
		GUI.skin = UpGradeSkin;
		int cnxpos = StoreHight;
		GUI.Box(new Rect(Screen.width - 212, cnxpos, 200, Screen.height - 140), "CREDITS=$" + cCredit);
		GUI.Label(new Rect(Screen.width - 200, cnxpos + 5, 225, 58), "UPGRADES");
		cnxpos += 20;
		GUI.Label(new Rect(Screen.width - 200, cnxpos, 150, 64), "Weapon $" + WepUpCost);
		GUI.DrawTexture(new Rect(Screen.width - 129, cnxpos + 35, 100, 50), UpGradeBarsBG);
		// The bar fill is 24 pixels per level, so level 3 fills 72 of the 100-pixel background and
		// the maximum of 4 fills 96.
		GUI.DrawTexture(new Rect(Screen.width - 127, cnxpos + 37, (24 * cweplevel), 48), WepBarTexture);
		GUI.DrawTexture(new Rect(Screen.width - 129, cnxpos + 35, 100, 50), UpGradeBars);
		bool canBuyWeapon  = false;
		// An upgrade can be bought when the credits are at least the cost and the level is below
		// 4. Otherwise a greyed button that does nothing is drawn in the same place.
		if(cCredit > WepUpCost || cCredit == WepUpCost)
			if(cweplevel < 4)
				canBuyWeapon = true;
			else
				canBuyWeapon = false;
			if(canBuyWeapon == true) {
				if (GUI.Button(new Rect(Screen.width - 200, cnxpos + 37, 50, 50), WepTexture))
					{
						cCredit -= WepUpCost;
						PlayerPrefs.SetInt(lcs.CurrentPlayer + "cCredit", cCredit);
					cweplevel += 1;
					PlayerPrefs.SetInt(lcs.CurrentPlayer + "cGunLevel", cweplevel);
				}
			} else
				if (GUI.Button(new Rect(Screen.width - 200, cnxpos + 37, 50, 50), WepTextureOff))
				{
				}
			cnxpos += 65;
			GUI.Label(new Rect(Screen.width - 200, cnxpos, 150, 64), "Armor $" + ArmorUpCost);
			GUI.DrawTexture(new Rect(Screen.width - 129, cnxpos + 35, 100, 50), UpGradeBarsBG);
			GUI.DrawTexture(new Rect(Screen.width - 127, cnxpos + 37, (24 * carmorlevel), 48), ArmorBarTexture);
			GUI.DrawTexture(new Rect(Screen.width - 129, cnxpos + 35, 100, 50), UpGradeBars);
			bool canBuyArmor  = false;
			if(cCredit > ArmorUpCost || cCredit == ArmorUpCost)
				if(carmorlevel < 4)
					canBuyArmor = true;
				else
					canBuyArmor = false;
				if(canBuyArmor == true) {
					if (GUI.Button(new Rect(Screen.width - 200, cnxpos + 37, 50, 50), ArmorTexture))
						{
							cCredit -= ArmorUpCost;
							PlayerPrefs.SetInt(lcs.CurrentPlayer + "cCredit", cCredit);
						carmorlevel += 1;
						PlayerPrefs.SetInt(lcs.CurrentPlayer + "cArmorLevel", carmorlevel);
					}
				} else
					if (GUI.Button(new Rect(Screen.width - 200, cnxpos + 37, 50, 50), ArmorTextureOff))
					{
					}
				cnxpos += 65;
				GUI.Label(new Rect(Screen.width - 200, cnxpos, 150, 64), "Speed $" + SpeedUpCost);
				GUI.DrawTexture(new Rect(Screen.width - 129, cnxpos + 35, 100, 50), UpGradeBarsBG);
				GUI.DrawTexture(new Rect(Screen.width - 127, cnxpos + 37, (24 * cspeedlevel), 48), SpeedBarTexture);
				GUI.DrawTexture(new Rect(Screen.width - 129, cnxpos + 35, 100, 50), UpGradeBars);
				bool canBuySpeed  = false;
				if(cCredit > SpeedUpCost || cCredit == SpeedUpCost)
					if(cspeedlevel < 4)
						canBuySpeed = true;
					else
						canBuySpeed = false;
					if(canBuySpeed == true) {
						if (GUI.Button(new Rect(Screen.width - 200, cnxpos + 37, 50, 50), SpeedTexture))
							{
								cCredit -= SpeedUpCost;
								PlayerPrefs.SetInt(lcs.CurrentPlayer + "cCredit", cCredit);
							cspeedlevel += 1;
							PlayerPrefs.SetInt(lcs.CurrentPlayer + "cSpeedLevel", cspeedlevel);
						}
					} else
						if (GUI.Button(new Rect(Screen.width - 200, cnxpos + 37, 50, 50), SpeedTextureOff))
						{
						}
					cnxpos += 65;
					GUI.Label(new Rect(Screen.width - 200, cnxpos, 150, 64), "Death Ray $" + DeathRayUpCost);
					GUI.DrawTexture(new Rect(Screen.width - 129, cnxpos + 35, 100, 50), UpGradeBarsBG);
					GUI.DrawTexture(new Rect(Screen.width - 127, cnxpos + 37, (24 * cdeathraylevel), 48), DeathRayBarTexture);
					GUI.DrawTexture(new Rect(Screen.width - 129, cnxpos + 35, 100, 50), UpGradeBars);
					bool canBuyDeathRay  = false;
					if(cCredit > DeathRayUpCost || cCredit == DeathRayUpCost)
						if(cdeathraylevel < 4)
							canBuyDeathRay = true;
						else
							canBuyDeathRay = false;
						if(canBuyDeathRay == true) {
							if (GUI.Button(new Rect(Screen.width - 200, cnxpos + 37, 50, 50), DeathRayTexture))
								{
									cCredit -= DeathRayUpCost;
									PlayerPrefs.SetInt(lcs.CurrentPlayer + "cCredit", cCredit);
								cdeathraylevel += 1;
								PlayerPrefs.SetInt(lcs.CurrentPlayer + "cDeathRayLevel", cdeathraylevel);
							}
						} else
							if (GUI.Button(new Rect(Screen.width - 200, cnxpos + 37, 50, 50), DeathRayTextureOff))
							{
							}
					cnxpos += 65;
					GUI.Label(new Rect(Screen.width - 200, cnxpos, 150, 64), "Buy Shield $" + ShieldBuyCost);
					// The shield can be bought once, when it is affordable. After buying, a check
					// mark is drawn next to the inactive button.
					if((cCredit > ShieldBuyCost || cCredit == ShieldBuyCost) && shieldbought == 0) {
							if (GUI.Button(new Rect(Screen.width - 200, cnxpos + 37, 50, 50), ShieldBuyTexture))
								{
									cCredit -= ShieldBuyCost;
									PlayerPrefs.SetInt(lcs.CurrentPlayer + "cCredit", cCredit);
								PlayerPrefs.SetInt(lcs.CurrentPlayer + "ShieldOn", 1);
								shieldbought = 1;
							} 
					}
							else {
								if(shieldbought == 1)
				GUI.DrawTexture(new Rect(Screen.width - 150, cnxpos + 50, 25,25), CheckMark);
			if (GUI.Button(new Rect(Screen.width - 200, cnxpos + 37, 50, 50), ShieldBuyTextureOff))
							{
							}
						}
			cnxpos += 65;
			GUI.Label(new Rect(Screen.width - 200, cnxpos, 250, 64), "Death Ray Ammo $" + DeathRayBuyCost);
			GUI.Label(new Rect(Screen.width - 125, cnxpos + 30, 125, 64), "Ammo:" + cdeathraycount + "");
			// Ammo is capped at 3. Unlike the upgrades, the count lives on the controller's
			// CurrentZappers rather than in PlayerPrefs.
			if((cCredit > DeathRayBuyCost || cCredit == DeathRayBuyCost) && cdeathraycount < 3) {
					if (GUI.Button(new Rect(Screen.width - 200, cnxpos + 37, 50, 50), DeathRayBuyTexture))
						{
							cCredit -= DeathRayBuyCost;
							PlayerPrefs.SetInt(lcs.CurrentPlayer + "cCredit", cCredit);
						lcs.CurrentZappers = lcs.CurrentZappers + 1;
						cdeathraycount = lcs.CurrentZappers;
					}
				} else
				if (GUI.Button(new Rect(Screen.width - 200, cnxpos + 37, 50, 50), DeathRayBuyTextureOff))
				{
				}
			// Restores the menu skin for the next pass.
			GUI.skin = MenuGUISkin;
		}
}
}
