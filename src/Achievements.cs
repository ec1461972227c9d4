/*
 * Awards achievements by polling saved counters. Start finds the Level-Controler object, takes its
 * LevelControler and CurrentLevelVars components, and fills parallel tables of achievement names,
 * thresholds and counter keys. Update then calls CheckAchivements about every half second. Each
 * check reads a counter through CurrentLevelVars.GetIntVal and compares it with its threshold. The
 * first time the threshold is met, the check writes a per-player flag of 1 to PlayerPrefs and
 * spawns the matching display icon as a child. The flags use the same player-name-plus-achievement
 * key form that AchievementLevel reads to draw its grid.
 */
using System;
using UnityEngine;
using Boo.Lang;
[Serializable]
public class Achievements : MonoBehaviour
{
    /// <summary>
    /// Indexed in parallel with LTStrings, so this needs at least 13 entries;
    /// SpecialAchievemntDisplayIcons likewise needs 5, one for each SpecialStrings entry.
    /// </summary>
    public GameObject[] LTAchievementDisplayIcons;
    public GameObject[] SpecialAchievemntDisplayIcons;
    public int LevelCount = 10;
    public int MegaScoreValue = 50000;
    private GameObject lc;
    private LevelControler lcs;
    private CurrentLevelVars PrefFix;
    private float AchievementTestInterval = 0.5f;
    private float ctime;
    private float stime;
    private string[] LTStrings;
    private int[] LTInt;
    private string[] LTPrefsString;
    private string[] SpecialStrings;
    private int[] SpecialInt;
    private string[] SpecialPrefsString;
    private string CurrentPlayer;
    private int MegaScore = 50000;
    /// <summary>
    /// These private thresholds are not serialized by Unity, so they cannot be set in the
    /// Inspector; SetIntStringValues copies them into LTInt and SpecialInt during Start.
    /// </summary>
    private int MegaKill = 3000;
    private int CopKiller = 200;
    private int MenInUniform = 2000;
    private int LightMyFire = 1;
    private int BurnBabyBurn = 500;
    private int JumpedOverTheMoon = 25;
    private int BovinianRhapsody = 1000;
    private int HealthHog = 100;
    private int RaisingShieldsCaptain = 100;
    private int DestroyAllHuemons = 10000;
    private bool DaBigTime = true;
    private int BeepBeepinAJeep = 200;
    private int TanksForTheMemories = 200;
    private int EightIsntEnough = 9;
    private bool HesGotaABoardWithANailInIt = true;
    private int RollInTheHay = 100;
    public virtual void CheckAchivements()
    {
        var a = 0; while (a < LTStrings.Length){
            // The PlayerPrefs flag is tested first, so each achievement is awarded and its icon
            // spawned only once per player; GetInt with no default returns 0 for a missing key.
            if (PlayerPrefs.GetInt(CurrentPlayer + LTStrings[a]) == 0 && PrefFix.GetIntVal(CurrentPlayer + LTPrefsString[a]) >= LTInt[a])
            {
                PlayerPrefs.SetInt(CurrentPlayer + LTStrings[a], 1);
                // The icon is spawned at this object's position and rotation and parented to it,
                // so it follows this object.
                var icon = (GameObject)UnityEngine.Object.Instantiate(LTAchievementDisplayIcons[a], transform.position, transform.rotation);
                icon.transform.parent = transform;
            }
            ++a;
        }
        var w = 0; while (w < SpecialStrings.Length){
            if (PlayerPrefs.GetInt(CurrentPlayer + SpecialStrings[w]) == 0)
                if (w == 1)
                {
                    if (PrefFix.GetIntVal(CurrentPlayer + "cTimesKilled") > 0 && PrefFix.GetIntVal(CurrentPlayer + "cShields") > 0)
                    {
                        PlayerPrefs.SetInt(CurrentPlayer + SpecialStrings[w], 1);
                        var icon = (GameObject)UnityEngine.Object.Instantiate(SpecialAchievemntDisplayIcons[w], transform.position, transform.rotation);
                        icon.transform.parent = transform;
                    }
                }
                else
                {
                    // Every other special entry uses the plain threshold test; for example, index
                    // 0 unlocks once the player's cCows value reaches EightIsntEnough, which is 9.
                    if (PrefFix.GetIntVal(CurrentPlayer + SpecialPrefsString[w]) >= SpecialInt[w])
                    {
                        PlayerPrefs.SetInt(CurrentPlayer + SpecialStrings[w], 1);
                        var icon = (GameObject)UnityEngine.Object.Instantiate(SpecialAchievemntDisplayIcons[w], transform.position, transform.rotation);
                        icon.transform.parent = transform;
                    }
                }
            ++w;
        }
    }
    public virtual void SetIntStringValues()
    {
        // The array sizes must match the assignments below and the icon arrays set in the
        // Inspector, because CheckAchivements loops over these lengths.
        LTStrings = new string[13];
        LTInt = new int[13];
        LTPrefsString = new string[13];
        SpecialStrings = new string[5];
        SpecialInt = new int[5];
        SpecialPrefsString = new string[5];
        LTStrings[0] = "MegaKill";
        LTStrings[1] = "CopKiller";
        LTStrings[2] = "MenInUniform";
        LTStrings[3] = "LightMyFire";
        LTStrings[4] = "BurnBabyBurn";
        LTStrings[5] = "JumpedOverTheMoon";
        LTStrings[6] = "BovinianRhapsody";
        LTStrings[7] = "HealthHog";
        LTStrings[8] = "RaiseShields";
        LTStrings[9] = "DestroyAllHuemons";
        LTStrings[10] = "BeepBeepInAJeep";
        LTStrings[11] = "TanksForTheMemories";
        LTStrings[12] = "RollInTheHay";
        LTInt[0] = MegaKill;
        LTInt[1] = CopKiller;
        LTInt[2] = MenInUniform;
        LTInt[3] = LightMyFire;
        LTInt[4] = BurnBabyBurn;
        LTInt[5] = JumpedOverTheMoon;
        LTInt[6] = BovinianRhapsody;
        LTInt[7] = HealthHog;
        LTInt[8] = RaisingShieldsCaptain;
        LTInt[9] = DestroyAllHuemons;
        LTInt[10] = BeepBeepinAJeep;
        LTInt[11] = TanksForTheMemories;
        LTInt[12] = RollInTheHay;
        LTPrefsString[0] = "ltEnemiesKilled";
        LTPrefsString[1] = "ltPoliceCar";
        LTPrefsString[2] = "ltArmyMenKilled";
        // LightMyFire and BurnBabyBurn both read ltCowsF, with thresholds 1 and 500, and MegaKill
        // and DestroyAllHuemons both read ltEnemiesKilled, at 3000 and 10000, so one counter can
        // unlock several achievements in turn.
        LTPrefsString[3] = "ltCowsF";
        LTPrefsString[4] = "ltCowsF";
        LTPrefsString[5] = "ltCowsV";
        LTPrefsString[6] = "ltCows";
        LTPrefsString[7] = "ltHealth";
        LTPrefsString[8] = "ltShields";
        LTPrefsString[9] = "ltEnemiesKilled";
        LTPrefsString[10] = "ltArmyJeep";
        LTPrefsString[11] = "ltTank";
        LTPrefsString[12] = "ltHayBalesDestroyed";
        SpecialStrings[0] = "EightIsntEnough";
        SpecialStrings[1] = "BrokenShield";
        SpecialStrings[2] = "MegaScore";
        SpecialStrings[3] = "DaBigTime";
        SpecialStrings[4] = "BoardWithANail";
        SpecialInt[0] = EightIsntEnough;
        SpecialInt[1] = 1;
        // MegaScoreValue is public, so the score threshold comes from the Inspector, unlike the
        // private thresholds.
        SpecialInt[2] = MegaScoreValue;
        SpecialInt[3] = 1;
        SpecialInt[4] = 1;
        SpecialPrefsString[0] = "cCows";
        SpecialPrefsString[1] = string.Empty;
        SpecialPrefsString[2] = "tScore";
        SpecialPrefsString[3] = "ltGameComplete";
        SpecialPrefsString[4] = "ltTimesKilled";
    }
    public virtual void Start()
    {
        // Start needs a scene object named Level-Controler that carries CurrentLevelVars, because
        // every check reads its counters through PrefFix.
        lc = GameObject.Find("Level-Controler");
        lcs = ((LevelControler)(lc.GetComponent(typeof(LevelControler))));
        PrefFix = ((CurrentLevelVars)(lc.GetComponent(typeof(CurrentLevelVars))));
        stime = Time.time;
        SetIntStringValues();
        CurrentPlayer = PlayerPrefs.GetString("CurrentPlayer", "Player1");
    }
    public virtual void Update()
    {
        ctime = Time.time;
        // A check runs only once more than AchievementTestInterval (0.5 s) has passed since the
        // last one, rather than every frame; stime is reset after each check.
        if (!(ctime - stime <= AchievementTestInterval))
        {
            CheckAchivements();
            stime = Time.time;
        }
    }
    public virtual void Main()
    {
    }
}
