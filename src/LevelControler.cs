/*
 * Runs one level as a per-scene MonoBehaviour. Start pulls carried-over lives from a
 * StoredVariables object, and player identity, cheats, credits, zappers and armor from
 * PlayerPrefs. Update then drives, each frame, game over, the round timer, the cow goal, ship
 * death and respawn, cloaking and a season counter that cycles 0 to 7. Death is found in
 * CheckShipHealth, which hides the ship through ShowPlayer and leaves a wreck; ResetFromDeath
 * shows it again. Scene changes go through SetValuesForNextLevel, whose StoredVariables copy is
 * read and destroyed by GetValueFromLastLevel in the next scene. SetHighScore merges the player's
 * total into a ten-row PlayerPrefs table.
 */
using System;
using Boo.Lang.Runtime.DynamicDispatching;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class LevelControler : MonoBehaviour
{
    public string NextStageOnComplete;

    /// <summary>
    /// When non-empty, replaces NextStageOnComplete in GetValueFromLastLevel if cheats are on or a
    /// level was picked from a selection.
    /// </summary>
    public string NextStageOnCheat = "";

    public string TimerCompleteStage = "";

    public string GameOverLevel = "";

    public string seasonname = "";

    public string nightname = "";

    /// <summary>
    /// Round length in seconds; SetTimeLeft counts down from it and sets TimeOut once nothing is
    /// left.
    /// </summary>
    public float MaxTime = 120f;

    public GameObject GameOverObject;

    public GameObject LevelCompleteObject;

    public int LevelNumber;

    public string LevelNameForComicUnlock;

    public string GameOverStage = "HighScore";

    public float StageCompleteTimer = 10f;

    public float GameOverTimer = 10f;

    public float DrawScale = 1f;

    public int GameScore;

    public int BaleNumberCurrent;

    public int HiddenPickupCurrentNumber = 2;

    public int BaleCountForHiddenPickup = 3;

    public float BaseMaxHealth = 100f;

    /// <summary>
    /// Start overwrites both MaxHealth and CurrentHealth with BaseMaxHealth times the armor
    /// multiplier, so these inspector values only last until then.
    /// </summary>
    public float MaxHealth = 3f;

    public float CurrentHealth = 3f;

    public int CurrentLife = 1;

    public int CurrentZappers;

    public int SwitchStageBasedOn;

    public int CowsIn;

    public int CowsNeeded = 10;

    /// <summary>
    /// Seconds taken off the elapsed time in SetTimeLeft, so a positive value lengthens the round.
    /// </summary>
    public float TimeAddjustment;

    public float CTimeLeft;

    public GameObject PlayerShip;

    public GameObject PlayerShipRespawnEffect;

    public GameObject DeadShip;

    public GameObject ShipBody;

    public GameObject AudioListenerObject;

    public GameObject DropTrigger;

    public float TimeToRespawn = 10f;

    public GameObject StoredVariablesGameObject;

    public bool GoalHit;

    public GameObject ShieldObject;

    public bool IsLastLevel;

    /// <summary>
    /// Element 0 receives the zapper count in GetValueFromLastLevel, so the array needs at least
    /// one slot before Start runs.
    /// </summary>
    public int[] AmmoCount;

    public int CowsInToAddDoD;

    public int CowsInToAddDoDLow = 3;

    public int cCowsInForDoD;

    public GameObject CowsInAmmoAddEffect;

    public GameObject VortexObject;

    public GameObject OnScreenJoyStick;

    public GameObject OnScreenFire;

    public GameObject OnScreenTractorBeam;

    public GameObject OnScreenDoD;

    public GameObject[] WeaponPlates;

    public GameObject[] TrapPlates;

    public Transform PlateSpawnLocation;

    /// <summary>
    /// Threshold checked against the PlayerPrefs counter "CowsInForPlateSpawn" in CowsInAmount.
    /// </summary>
    public int CowsInToSpawnPlate;

    public float MinTimeTrapPlate;

    public float MaxTimeTrapPlate;

    /// <summary>
    /// A weapon plate can only spawn while this is true; CowsInAmount clears it on spawn and this
    /// class never sets it back.
    /// </summary>
    public bool WeaponPlateIsDead = true;

    public GameObject PlateSpawnEffect;

    public float LForce;

    public float HForce;

    /// <summary>
    /// ThrowToTL and ThrowToBR bound a box; each thrown plate aims at a point picked per axis
    /// between their positions.
    /// </summary>
    public Transform ThrowToTL;

    public Transform ThrowToBR;

    public bool isDead;

    public int cCowInForPlateSpawn;

    public bool HasSpawned;

    public string pubString;

    public int pubInt;

    public float pubFloat;

    public float pubFloat2;

    public bool pubBool;

    public bool StageClear;

    public GameObject HiddenPickup;

    /// <summary>
    /// Advances every SeasonChangeTime seconds in Update and wraps from 8 back to 0.
    /// </summary>
    public int Season;

    public float SeasonChangeTime = 10f;

    public float sseatime;

    /// <summary>
    /// While set, CheckCloke turns IsCurrentlyCloked on once ClokeDelay seconds have passed since
    /// ClokeDelayStart, and clears both flags after ClokeTimeTotal seconds.
    /// </summary>
    public bool isCloked;

    public bool IsCurrentlyCloked;

    public float ClokeTimeTotal = 25f;

    public float ClokeDelay = 2f;

    public float ClokeDelayStart;

    public bool cpaused;

    public string CurrentPlayer;

    public string CurrentPName;

    /// <summary>
    /// Name suffix of a death statistic; each death adds StatAmount to its "c", "t" and "lt" keys.
    /// Empty turns the recording off.
    /// </summary>
    public string StatToAdd = "";

    public int StatAmount = 1;

    public string ScoreStatToAdd = "";

    public bool NextLevelNow;

    public bool EndLevelNow;

    public int CurrentCredits;

    public bool UseTrapPlateSpawn;

    private GameObject cPlateToSpawn;

    private GameObject cwplts;

    private GameObject ctplts;

    private float cstrapplatetime;

    private float nexttraptime;

    /// <summary>
    /// True means TrapPlateSpawn must roll a fresh random delay before the next trap plate.
    /// </summary>
    private bool trapalive = true;

    /// <summary>
    /// Set once lives run out; from then on Update only counts toward GameOver.
    /// </summary>
    private bool GameOverState;

    private bool TimeOut;

    private Vector3 PlayerShipPosition;

    private Quaternion PlayerShipRotation;

    private float RoundStartTime;

    private int TimeDisplay;

    private int hasPlayed;

    private GameObject playershipObject;

    private GameObject deadshipObject;

    private float startDeathTimeSpawn;

    private bool srf;

    private bool spf;

    private bool brf;

    private bool startedSpawnEffect;

    private GameObject sv;

    private StoredVariables svars;

    private float goctime;

    private float gostime;

    private float tctime;

    private float tstime;

    private bool stagetimer;

    private bool isgameover;

    private float scloketime;

    private float ccloketime;

    /// <summary>
    /// Per-player integer store used for death stats and the high-score total; Start fetches it
    /// from this GameObject.
    /// </summary>
    private CurrentLevelVars PrefFix;

    private int CurrentHighScore;

    /// <summary>
    /// Multiplier applied to BaseMaxHealth in Start; stays at its default 0 if the stored armor
    /// level is outside 1 to 4 and the "Wantfries" flag is off.
    /// </summary>
    private float armormod;

    public int UpGradeCheat;

    public int HeathCheat;

    public int CheatsOn;

    private int LevelSelected;

    /// <summary>
    /// Saves credits and zappers under the same player-prefixed keys that GetValueFromLastLevel
    /// reads back.
    /// </summary>
    public virtual void OnApplicationQuit()
    {
        PlayerPrefs.SetInt(CurrentPlayer + "cCredit", CurrentCredits);
        PlayerPrefs.SetInt(CurrentPlayer + "Zappers", CurrentZappers);
    }

    public virtual void GetValueFromLastLevel()
    {
        // The clone exists only if the previous scene called SetValuesForNextLevel; otherwise
        // CurrentLife keeps its inspector value.
        if (GameObject.Find("StoredVariables(Clone)"))
        {
            sv = GameObject.Find("StoredVariables(Clone)");
            svars = (StoredVariables)sv.GetComponent(typeof(StoredVariables));
            CurrentLife = svars.CLives;
            // Destroyed after reading, so a later scene cannot pick up this scene's lives again.
            UnityEngine.Object.Destroy(GameObject.Find("StoredVariables(Clone)"));
        }
        // CurrentPlayer must be set first, because every key read below and in Start is prefixed
        // with it.
        CurrentPlayer = PlayerPrefs.GetString("CurrentPlayer", "Player1");
        CurrentPName = PlayerPrefs.GetString(CurrentPlayer, "Player1");
        CheatsOn = PlayerPrefs.GetInt(CurrentPlayer + "Cheats");
        LevelSelected = PlayerPrefs.GetInt(CurrentPlayer + "LevelSelected");
        // Cheats or a selected level send completion to NextStageOnCheat; with NextStageOnCheat
        // empty, neither branch changes the next stage.
        if (CheatsOn > 0 && NextStageOnCheat != "")
        {
            NextStageOnComplete = NextStageOnCheat;
        }
        else if (LevelSelected > 0 && NextStageOnCheat != "")
        {
            NextStageOnComplete = NextStageOnCheat;
        }
        CurrentCredits = PlayerPrefs.GetInt(CurrentPlayer + "cCredit", 0);
        CurrentZappers = PlayerPrefs.GetInt(CurrentPlayer + "Zappers");
        AmmoCount[0] = CurrentZappers;
        UpGradeCheat = PlayerPrefs.GetInt("Wantfries", 0);
    }

    /// <summary>
    /// While not cloaked, scloketime follows the clock, so the ClokeTimeTotal window starts when
    /// isCloked turns true. Example with defaults: cloak set at t=10 and ClokeDelayStart=10 gives a
    /// visible cloak after t=12 and an end after about t=35.
    /// </summary>
    public virtual void CheckCloke()
    {
        if (isCloked)
        {
            ccloketime = Time.time;
            if (!IsCurrentlyCloked && !(ccloketime - ClokeDelayStart <= ClokeDelay))
            {
                IsCurrentlyCloked = true;
            }
            if (!(ccloketime - scloketime <= ClokeTimeTotal))
            {
                isCloked = false;
                IsCurrentlyCloked = false;
            }
        }
        else
        {
            scloketime = Time.time;
        }
    }

    /// <summary>
    /// Copies lives into a fresh StoredVariables clone that the next scene finds by its "(Clone)"
    /// name; zappers go to PlayerPrefs instead.
    /// </summary>
    public virtual void SetValuesForNextLevel()
    {
        GameObject storedObject = (GameObject)UnityEngine.Object.Instantiate(StoredVariablesGameObject, transform.position, transform.rotation);
        svars = (StoredVariables)storedObject.GetComponent(typeof(StoredVariables));
        svars.CLives = CurrentLife;
        PlayerPrefs.SetInt(CurrentPlayer + "Zappers", CurrentZappers);
    }

    public virtual void ShipKilled()
    {
    }

    /// <summary>
    /// Restarts the current scene with the current lives and zappers carried over.
    /// </summary>
    public virtual void TimerReset()
    {
        SetValuesForNextLevel();
        Application.LoadLevel(Application.loadedLevel);
    }

    public virtual void ResetShipForThisLevel()
    {
        SetValuesForNextLevel();
    }

    /// <summary>
    /// Restores the ship pose that Start recorded.
    /// </summary>
    public virtual void SetValuesForLevelReset()
    {
        PlayerShip.transform.position = PlayerShipPosition;
        PlayerShip.transform.rotation = PlayerShipRotation;
    }

    public virtual void Start()
    {
        // CurrentLevelVars must be on the same GameObject; SetHighScore and CheckShipHealth
        // dereference it.
        PrefFix = (CurrentLevelVars)gameObject.GetComponent(typeof(CurrentLevelVars));
        // Carried-over values must load before anything below builds player-prefixed keys, and
        // before the plate counter is reset.
        GetValueFromLastLevel();
        ClearCurrentLevelStats();
        // The ship is found by the name "Ship"; its pose here becomes the respawn and reset point.
        PlayerShip = GameObject.Find("Ship");
        PlayerShipPosition = PlayerShip.transform.position;
        PlayerShipRotation = PlayerShip.transform.rotation;
        RoundStartTime = Time.time;
        sseatime = Time.time;
        cstrapplatetime = Time.time;
        // Marks this scene as reached for the player, only when cheats are off.
        if (CheatsOn == 0)
        {
            PlayerPrefs.SetInt(CurrentPlayer + Application.loadedLevelName, 1);
        }
        // Missing key means level 1. Example: level 2 gives 1.25, so MaxHealth = 100 * 1.25 = 125
        // with the default base.
        int armorLevel = PlayerPrefs.GetInt(CurrentPlayer + "cArmorLevel", 1);
        if (armorLevel == 1)
        {
            armormod = 1f;
        }
        else if (armorLevel == 2)
        {
            armormod = 1.25f;
        }
        else if (armorLevel == 3)
        {
            armormod = 1.5f;
        }
        else if (armorLevel == 4)
        {
            armormod = 1.75f;
        }
        // This flag overrides any armor level with the top multiplier.
        if (PlayerPrefs.GetInt(CurrentPlayer + "Wantfries", 0) == 1)
        {
            armormod = 1.75f;
        }
        MaxHealth = BaseMaxHealth * armormod;
        CurrentHealth = MaxHealth;
        // When 1, Update refills health every frame.
        HeathCheat = PlayerPrefs.GetInt(CurrentPlayer + "Angusburgers", 0);
        PlayerPrefs.SetString(CurrentPlayer + "LastLevel", Application.loadedLevelName);
    }

    public virtual void StageLoad()
    {
        SetValuesForNextLevel();
        Application.LoadLevel(NextStageOnComplete);
    }

    public virtual void GameOverLevelLoad()
    {
        SetValuesForNextLevel();
        Application.LoadLevel(GameOverLevel);
    }

    public virtual void Update()
    {
        // Runs before any damage check, so health never reaches zero while the cheat is active.
        if (HeathCheat == 1)
        {
            CurrentHealth = MaxHealth;
        }
        if (UseTrapPlateSpawn)
        {
            CowsInAmount();
            TrapPlateSpawn();
        }
        // During game over the ship stays flagged dead until GameOverTimer seconds pass; GameOver
        // then guards itself so its object spawns once.
        if (GameOverState)
        {
            goctime = Time.time;
            if (!(goctime - gostime <= GameOverTimer))
            {
                GameOver();
            }
            else
            {
                isDead = true;
            }
        }
        else
        {
            // After a time-out the stage timer is running, and the life, time and health checks
            // below stop for good.
            if (stagetimer)
            {
                tctime = Time.time;
            }
            else
            {
                if (CurrentLife <= 0)
                {
                    GameOverState = true;
                    gostime = Time.time;
                    // Returning here skips cloak and season updates for this frame; the game-over
                    // branch takes over from the next frame.
                    return;
                }
                if (TimeOut)
                {
                    MoveShipToStart();
                    tstime = Time.time;
                    stagetimer = true;
                    isDead = true;
                    // Runs once, because stagetimer is set in the same step and blocks this branch
                    // afterward.
                    StageComplete();
                }
                else
                {
                    SetTimeLeft();
                    // Clamps overheal back down to MaxHealth.
                    if (!(CurrentHealth < MaxHealth))
                    {
                        CurrentHealth = MaxHealth;
                    }
                    CheckShipHealth();
                }
            }
            // Exact equality, so a count that jumps past CowsNeeded never completes the stage;
            // StageClear keeps StageComplete to one call.
            if (CowsIn == CowsNeeded)
            {
                MoveShipToStart();
                if (!StageClear)
                {
                    ShowPlayer(false);
                    StageComplete();
                    StageClear = true;
                }
            }
        }
        // While dead, the ship is pinned to its start pose every frame.
        if (isDead)
        {
            MoveShipToStart();
        }
        CheckCloke();
        if (!(Time.time - sseatime <= SeasonChangeTime))
        {
            sseatime = Time.time;
            Season++;
            if (Season == 8)
            {
                Season = 0;
            }
        }
    }

    /// <summary>
    /// Time.timeScale 0 also freezes Time.time, so every timer in this class stops during a pause.
    /// Only grandchildren of MouseLook children have their weapon and tractor scripts toggled.
    /// </summary>
    public virtual void IsPaused(bool ispaused)
    {
        cpaused = ispaused;
        bool enableControls = !ispaused;
        NewShipMove newShipMove = (NewShipMove)PlayerShip.GetComponent(typeof(NewShipMove));
        newShipMove.enabled = enableControls;
        foreach (Transform child in PlayerShip.transform)
        {
            if (!child.GetComponent("MouseLook"))
            {
                continue;
            }
            MouseLook mouseLook = (MouseLook)child.GetComponent(typeof(MouseLook));
            mouseLook.DidPause(ispaused);
            foreach (Transform grandChild in child.transform)
            {
                if (grandChild.GetComponent("WeaponAttachment"))
                {
                    WeaponAttachment weaponAttachment = (WeaponAttachment)grandChild.GetComponent("WeaponAttachment");
                    weaponAttachment.enabled = enableControls;
                }
                if (grandChild.GetComponent("TractorLift"))
                {
                    TractorLift tractorLift = (TractorLift)grandChild.GetComponent("TractorLift");
                    tractorLift.enabled = enableControls;
                }
            }
        }
        if (ispaused)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }
    }

    /// <summary>
    /// Keeps at most one trap plate alive. ctplts becomes false once Unity destroys it, and then a
    /// new delay is rolled. Example: MinTimeTrapPlate=5 and MaxTimeTrapPlate=10 give a new plate 5
    /// to 10 seconds after the last one vanished.
    /// </summary>
    public virtual void TrapPlateSpawn()
    {
        if (TrapPlates.Length > 0 && !ctplts)
        {
            if (trapalive)
            {
                cstrapplatetime = Time.time;
                nexttraptime = UnityEngine.Random.Range(MinTimeTrapPlate, MaxTimeTrapPlate);
                trapalive = false;
            }
            if (!(Time.time - cstrapplatetime <= nexttraptime))
            {
                // The integer Random.Range excludes its upper bound, so any index of TrapPlates
                // can be chosen.
                cPlateToSpawn = TrapPlates[UnityEngine.Random.Range(0, TrapPlates.Length)];
                ctplts = (GameObject)UnityEngine.Object.Instantiate(cPlateToSpawn, PlateSpawnLocation.position, PlateSpawnLocation.rotation);
                if (PlateSpawnEffect)
                {
                    UnityEngine.Object.Instantiate(PlateSpawnEffect, PlateSpawnLocation.position, PlateSpawnLocation.rotation);
                }
                Vector3 position = new Vector3(UnityEngine.Random.Range(ThrowToTL.position.x, ThrowToBR.position.x), UnityEngine.Random.Range(ThrowToTL.position.y, ThrowToBR.position.y), UnityEngine.Random.Range(ThrowToTL.position.z, ThrowToBR.position.z));
                ctplts.transform.LookAt(position);
                // The plate prefab needs a Rigidbody; the throw force is drawn between LForce and
                // HForce.
                ctplts.rigidbody.AddForce(ctplts.transform.forward * UnityEngine.Random.Range(LForce, HForce));
                trapalive = true;
            }
        }
    }

    /// <summary>
    /// The PlayerPrefs counter resets whenever it reaches the threshold, even if no plate spawns
    /// because one is still alive. Example: threshold 5 and counter 5 reset to 0 and spawn if
    /// allowed. A threshold of 0 fires every frame.
    /// </summary>
    public virtual void CowsInAmount()
    {
        if (WeaponPlates.Length > 0)
        {
            if (PlayerPrefs.GetInt("CowsInForPlateSpawn") >= CowsInToSpawnPlate)
            {
                PlayerPrefs.SetInt("CowsInForPlateSpawn", 0);
                cPlateToSpawn = WeaponPlates[UnityEngine.Random.Range(0, WeaponPlates.Length)];
                if (WeaponPlateIsDead)
                {
                    WeaponPlateIsDead = false;
                    cwplts = (GameObject)UnityEngine.Object.Instantiate(cPlateToSpawn, PlateSpawnLocation.position, PlateSpawnLocation.rotation);
                    if (PlateSpawnEffect)
                    {
                        UnityEngine.Object.Instantiate(PlateSpawnEffect, PlateSpawnLocation.position, PlateSpawnLocation.rotation);
                    }
                    Vector3 position = new Vector3(UnityEngine.Random.Range(ThrowToTL.position.x, ThrowToBR.position.x), UnityEngine.Random.Range(ThrowToTL.position.y, ThrowToBR.position.y), UnityEngine.Random.Range(ThrowToTL.position.z, ThrowToBR.position.z));
                    cwplts.transform.LookAt(position);
                    cwplts.rigidbody.AddForce(cwplts.transform.forward * UnityEngine.Random.Range(LForce, HForce));
                }
            }
        }
    }

    public virtual void CheckScores()
    {
    }

    /// <summary>
    /// Assumes the table HighScore1..10 is sorted high to low. The first row whose score is at most
    /// the player's total becomes the insert slot, so ties place the player above. Missing keys
    /// read as 0, so an empty table takes any non-negative total.
    /// </summary>
    public virtual void SetHighScore()
    {
        string[] playerNames = new string[10];
        int[] scores = new int[10];
        string[] newPlayerNames = new string[10];
        int[] newScores = new int[10];
        int readIndex = 0;
        int writeIndex = 0;
        bool found = false;
        int totalScore = PrefFix.GetIntVal(CurrentPlayer + "tScore");
        int insertIndex = 0;
        for (int i = 1; i < 11; i++)
        {
            scores[readIndex] = PlayerPrefs.GetInt("HighScore" + i);
            if (!found && scores[readIndex] <= totalScore)
            {
                insertIndex = readIndex;
                found = true;
            }
            playerNames[readIndex] = PlayerPrefs.GetString("HighScorePlayer" + i);
            readIndex++;
        }
        readIndex = 0;
        if (found)
        {
            // When reading reaches the insert slot, writing skips a slot. Rows from there shift
            // down one, and the old tenth row is dropped because writeIndex hits 10. Example:
            // [90,80,70,…] with total 85 gives [90,85,80,70,…].
            for (int j = 1; j < 11; j++)
            {
                if (readIndex == insertIndex)
                {
                    writeIndex++;
                }
                if (writeIndex < 10)
                {
                    newScores[writeIndex] = scores[readIndex];
                    newPlayerNames[writeIndex] = playerNames[readIndex];
                }
                readIndex++;
                writeIndex++;
            }
            newScores[insertIndex] = totalScore;
            newPlayerNames[insertIndex] = CurrentPlayer;
            for (int k = 0; k < newScores.Length; k++)
            {
                PlayerPrefs.SetString("HighScorePlayer" + (k + 1), newPlayerNames[k]);
                PlayerPrefs.SetInt("HighScore" + (k + 1), newScores[k]);
            }
        }
        // A separate "HighScore" key keeps only the single best total.
        if (PrefFix.GetIntVal(CurrentPlayer + "tScore") > PlayerPrefs.GetInt("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", PrefFix.GetIntVal(CurrentPlayer + "tScore"));
        }
    }

    public virtual void StageComplete()
    {
        UnityEngine.Object.Instantiate(LevelCompleteObject, transform.position, transform.rotation);
    }

    public virtual void GameOver()
    {
        if (!isgameover)
        {
            isgameover = true;
            UnityEngine.Object.Instantiate(GameOverObject, transform.position, transform.rotation);
        }
    }

    public virtual void MoveShipToStart()
    {
        SetValuesForLevelReset();
    }

    /// <summary>
    /// Alive: health at or below zero costs a life, leaves a wreck and records stats unless cheats
    /// are on. Dead: after TimeToRespawn the first pass plays the respawn effect, and a later pass
    /// with HasSpawned set brings the ship back.
    /// </summary>
    public virtual void CheckShipHealth()
    {
        if (isDead)
        {
            if (!(Time.time - startDeathTimeSpawn <= TimeToRespawn))
            {
                if (HasSpawned)
                {
                    ResetFromDeath();
                    startedSpawnEffect = false;
                    HasSpawned = false;
                }
                else if (!startedSpawnEffect)
                {
                    if (CurrentLife > 0)
                    {
                        UnityEngine.Object.Instantiate(PlayerShipRespawnEffect, ShipBody.transform.position, ShipBody.transform.rotation);
                    }
                    else
                    {
                        // With no lives left, no effect plays and the reset is marked ready
                        // straight away.
                        HasSpawned = true;
                    }
                    startedSpawnEffect = true;
                }
            }
        }
        else
        {
            if (CurrentHealth > 0)
            {
                return;
            }
            CurrentLife--;
            SpawnDeadShip();
            if (StatToAdd != "" && CheatsOn == 0)
            {
                int currentStat = PrefFix.GetIntVal(CurrentPlayer + "c" + StatToAdd);
                int totalStat = PrefFix.GetIntVal(CurrentPlayer + "t" + StatToAdd);
                int lifetimeStat = PrefFix.GetIntVal(CurrentPlayer + "lt" + StatToAdd);
                PrefFix.SetIntVal(CurrentPlayer + "c" + StatToAdd, currentStat + StatAmount);
                PrefFix.SetIntVal(CurrentPlayer + "t" + StatToAdd, totalStat + StatAmount);
                PrefFix.SetIntVal(CurrentPlayer + "lt" + StatToAdd, lifetimeStat + StatAmount);
            }
            isDead = true;
        }
    }

    /// <summary>
    /// The pose is read before ShowPlayer hides the ship, and the timestamp starts the respawn wait
    /// in CheckShipHealth.
    /// </summary>
    public virtual void SpawnDeadShip()
    {
        startDeathTimeSpawn = Time.time;
        Vector3 position = PlayerShip.transform.position;
        Quaternion rotation = PlayerShip.transform.rotation;
        ShowPlayer(false);
        deadshipObject = (GameObject)UnityEngine.Object.Instantiate(DeadShip, position, rotation);
    }

    /// <summary>
    /// Walks a fixed hierarchy under the child named "spaceship", to a depth set by each part's
    /// name. Each TractorBeam child spawns a DropTrigger on every call, whether hiding or showing.
    /// "alienall" only toggles renderers and stays active. Other parts with a renderer get it
    /// toggled as well.
    /// </summary>
    public virtual void ShowPlayer(bool activeYN)
    {
        CharacterController characterController = (CharacterController)PlayerShip.GetComponent(typeof(CharacterController));
        characterController.enabled = activeYN;
        OnScreenDoD.active = activeYN;
        OnScreenFire.active = activeYN;
        OnScreenTractorBeam.active = activeYN;
        OnScreenJoyStick.active = activeYN;
        foreach (Transform shipChild in PlayerShip.transform)
        {
            if (shipChild.name != "spaceship")
            {
                continue;
            }
            shipChild.gameObject.active = activeYN;
            foreach (Transform part in shipChild)
            {
                part.gameObject.active = activeYN;
                if (part.name == "spaceshipbody")
                {
                    foreach (Transform bodyPart in part)
                    {
                        bodyPart.gameObject.active = activeYN;
                        foreach (Transform bodySubPart in bodyPart)
                        {
                            bodySubPart.gameObject.active = activeYN;
                            foreach (Transform bodyDetail in bodySubPart)
                            {
                                bodyDetail.gameObject.active = activeYN;
                            }
                        }
                    }
                }
                if (part.name == "LaserPointer")
                {
                    foreach (Transform pointerPart in part)
                    {
                        pointerPart.gameObject.active = activeYN;
                        foreach (Transform pointerSubPart in pointerPart)
                        {
                            pointerSubPart.gameObject.active = activeYN;
                        }
                    }
                }
                if (part.name == "TractorBeam")
                {
                    foreach (Transform beamPart in part)
                    {
                        UnityEngine.Object.Instantiate(DropTrigger, beamPart.position, beamPart.rotation);
                        beamPart.gameObject.active = activeYN;
                    }
                }
                if (part.name == "WeaponPos")
                {
                    foreach (Transform weaponPart in part)
                    {
                        weaponPart.gameObject.active = activeYN;
                    }
                }
                if (part.name == "TransporterTarget")
                {
                    foreach (Transform targetPart in part)
                    {
                        targetPart.gameObject.active = activeYN;
                    }
                }
                if (part.name == "GroundShadow")
                {
                    foreach (Transform shadowPart in part)
                    {
                        shadowPart.gameObject.active = activeYN;
                    }
                }
                if (part.name == "alienall")
                {
                    foreach (Transform alienPart in part)
                    {
                        foreach (Transform alienSubPart in alienPart)
                        {
                            if (alienSubPart.renderer)
                            {
                                alienSubPart.renderer.enabled = activeYN;
                            }
                        }
                    }
                }
                else if (part.renderer)
                {
                    part.renderer.enabled = activeYN;
                }
            }
        }
        // Only showing moves the ship back to its recorded start position.
        if (activeYN)
        {
            PlayerShip.transform.position = PlayerShipPosition;
        }
    }

    /// <summary>
    /// Showing comes before the refill; clearing isDead lets CheckShipHealth watch health again.
    /// </summary>
    public virtual void ResetFromDeath()
    {
        ShowPlayer(true);
        CurrentHealth = MaxHealth;
        isDead = false;
    }

    /// <summary>
    /// Before the limit, CTimeLeft = MaxTime − (now − RoundStartTime − TimeAddjustment). Example:
    /// start 0, MaxTime 120, adjustment 10, now 100 gives 30 left. Past the limit it works out to
    /// twice the negative overrun: now 135 gives −10, which sets TimeOut.
    /// </summary>
    public virtual void SetTimeLeft()
    {
        float now = Time.time;
        float adjustment = 0f;
        float elapsed = now - RoundStartTime - TimeAddjustment;
        adjustment = ((!(elapsed >= MaxTime)) ? TimeAddjustment : (TimeAddjustment - (now - RoundStartTime - TimeAddjustment - MaxTime)));
        CTimeLeft = RoundStartTime + MaxTime - (now - adjustment);
        if (!(CTimeLeft > 0f))
        {
            TimeOut = true;
        }
        // The cast truncates toward zero, so 29.7 shows as 29.
        TimeDisplay = (int)CTimeLeft;
    }

    /// <summary>
    /// The counter grows only while it equals BaleNumberCurrent, and any mismatch resets it to 0.
    /// Example: both at 3 gives 4, which is above the default 3, so a pickup spawns. It spawns
    /// again on each later matching call.
    /// </summary>
    public virtual void IncrementHiddenPickupCount()
    {
        if (HiddenPickupCurrentNumber == BaleNumberCurrent)
        {
            HiddenPickupCurrentNumber++;
        }
        else
        {
            HiddenPickupCurrentNumber = 0;
        }
        if (HiddenPickupCurrentNumber > BaleCountForHiddenPickup)
        {
            UnityEngine.Object.Instantiate(HiddenPickup, transform.position, transform.rotation);
        }
    }

    /// <summary>
    /// Editor-only marker, a wire sphere of radius DrawScale at the controller.
    /// </summary>
    public virtual void OnDrawGizmos()
    {
        Gizmos.color = Color.white;
        Gizmos.DrawWireSphere(transform.position, DrawScale);
    }

    /// <summary>
    /// Called from Start, so the weapon-plate counter starts at zero on every scene load.
    /// </summary>
    public virtual void ClearCurrentLevelStats()
    {
        PlayerPrefs.SetInt("CowsInForPlateSpawn", 0);
    }

    public virtual void Main()
    {
    }
}
