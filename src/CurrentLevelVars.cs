/*
 * Keeps per-player stat values in memory under key names built from GenericPrefNames, and moves
 * them to and from PlayerPrefs. Start builds the key table, zeroes the current-level entries,
 * snapshots the current player's stats for rollback and loads the saved game and lifetime totals.
 * Other scripts then read and change values through the Get and Set methods, and WritePrefrences
 * saves them on quit. The value and type arrays run parallel to prefnam, so the slot index that
 * FindPrefNumber returns addresses a key, its type and its value. DoRollBack writes the snapshot
 * back to PlayerPrefs only.
 */
using UnityEngine;

[System.Serializable]
public class CurrentLevelVars : MonoBehaviour {

 public string[] GenericPrefNames;
 public string[] ClearOnNewGame;
 public int TotalNumberOfPossiblePlayers = 5;

 public bool FirstLevelOfGame;
 
 string[] PrefName = new string[1000];
 
 /// <summary>
 /// Type code for each slot: 0 int, 1 string, 2 float. ClearVars, PopulateTotals and
 /// WritePrefrences use it to pick the value array, and it stays 0 until a setter runs.
 /// </summary>
 int[] PrefType= new int[1000];
 
 int[] PrefIntValue= new int[1000];
 string[] PrefStringValue = new string[1000];
 float[] PrefFloatValue = new float[1000];

 /// <summary>
 /// prefnam is the key table filled by PopulatePrefNames. prefper marks the lifetime ("lt") keys,
 /// which WritePrefrences treats differently when saving.
 /// </summary>
 string[] prefnam = new string[1000];
 bool[] prefper = new bool[1000];
 GameObject lc;
 LevelControler lcs;
 string CurrentPlayer;

 /// <summary>
 /// Rollback snapshot holding three int slots per generic name (c, t, lt) for the current player.
 /// </summary>
 string[] RBVars = new string[1000];
 string[] RBString = new string[1000];
 int[] RBInt = new int[1000];
 float[] RBFloat = new float[1000];
 int[] RBType = new int[1000];

 /// <summary>
 /// Extra keys that are snapshotted and restored with their own type codes; every RBSpecial array
 /// must be at least as long as RBSpecialVars.
 /// </summary>
 public string[] RBSpecialVars;
 public int[] RBSpecialType;
 public string[] RBSpecialString;
 public int[] RBSpecialInt;
 public float[] RBSpecialFloat;

 bool hasstarted;

/// <summary>
/// Reallocates the value and type arrays, which drops every in-memory value and resets each type to
/// 0 (int); the key names in prefnam are kept.
/// </summary>
public virtual void CreatePrefArrays() {

 PrefType = new int[1000];
 PrefIntValue = new int[1000];
 PrefStringValue = new string[1000];
 PrefFloatValue = new float[1000];

}


public virtual void PopulatePrefNames() {
 int GPN = 0;
 bool firstlevel = true;
 string type = null;
 int z = 0;
 // Each outer pass writes one group of keys for the next generic name, starting at slot z; i = z
 // and then i++ moves past the group plus one slot. Example with 5 players: the first group fills
 // slots 0 to 14 and the next group starts at 16. Once GenericPrefNames runs out, the loop only
 // advances, and every group plus its gap must fit in the 1000 slots.
 for(int i = 0; i < prefnam.Length; i = z, i++){
 z = i;
  if(GPN < GenericPrefNames.Length && GenericPrefNames[GPN] != string.Empty && GenericPrefNames[GPN] != null){
   for(int pn = 1; pn < TotalNumberOfPossiblePlayers+1; pn++){
    for(int te = 0; te < 3; te ++){
      switch (te){
       case 0:
        type = "c";
        prefper[z] = false;
        break;
       case 1:
        type = "t";
        prefper[z] = false;
        break;
       case 2:
        type = "lt";
        prefper[z] = true;
        break;
      }

     // Example: player 2, type "lt" and generic name "Kills" give the key "Player2ltKills".
     prefnam[z] = "Player"+pn+type+GenericPrefNames[GPN];
     
 
     
     z++;
    }
   }
  }
  GPN++;
 }

}
/// <summary>
/// Resets every key containing "Player"+n+cttl, for n from 1 to 5, to zero or empty according to
/// the slot's type code, both in memory and in PlayerPrefs. "Player1c" never matches "Player1ltX",
/// so each suffix selects only its own group.
/// </summary>
public virtual void ClearVars(string cttl) {
 bool myplayer = false;
 
 for(int pne = 0; pne < prefnam.Length; pne ++){
  if(prefnam[pne] == string.Empty || prefnam[pne] == null)
  continue;
  for(int pln = 1; pln < 6; pln++){
   if(prefnam[pne].Contains("Player"+pln+cttl))
   {
    myplayer = true;
    break;
   }
  }
  if(myplayer){
    int thistype = PrefType[pne];
    switch(thistype){
    case 0:
     SetIntVal(prefnam[pne], 0);
     PlayerPrefs.SetInt(prefnam[pne], 0);
     break;
    case 1:
     SetStringVal(prefnam[pne], string.Empty);
     PlayerPrefs.SetString(prefnam[pne], string.Empty);
     break;
    case 2:
     SetFloatVal(prefnam[pne], 0);
     PlayerPrefs.SetFloat(prefnam[pne], 0);
     break;
    }
   myplayer = false;
   }
  // Runs for every slot whether or not the player match above succeeded, so a key listed exactly
  // in ClearOnNewGame is reset on the first level whatever suffix it has.
  if(FirstLevelOfGame){
   for( int ctog = 0; ctog < ClearOnNewGame.Length; ctog++){
    if(prefnam[pne] == ClearOnNewGame[ctog]){
     int t = PrefType[pne];
     switch(t){
     case 0:
      SetIntVal(prefnam[pne], 0);
      PlayerPrefs.SetInt(prefnam[pne], 0);
      break;
     case 1:
      SetStringVal(prefnam[pne], string.Empty);
      PlayerPrefs.SetString(prefnam[pne], string.Empty);
      break;
     case 2:
      SetFloatVal(prefnam[pne], 0);
      PlayerPrefs.SetFloat(prefnam[pne], 0);
      break;
     }
    } 
   }
  }
 
 }
}
public virtual void ClearLevelVars() {
 ClearVars("c");
}
public virtual void ClearGameTotalsVars() {
 ClearVars("t");
}
public virtual void ClearLifeTimeTotalsVars() {
 ClearVars("lt");
}

/// <summary>
/// Loads the saved game ("t") and lifetime ("lt") totals from PlayerPrefs into memory, with missing
/// keys giving 0 or empty. Level ("c") entries keep the values ClearLevelVars gave them.
/// </summary>
public virtual void PopulateTotals() {
bool myplayer = false;
 for(int pne = 0; pne < prefnam.Length; pne ++){
  for(int pln = 1; pln < 6; pln++){
   if(prefnam[pne] != string.Empty && prefnam[pne] != null && (prefnam[pne].IndexOf("Player"+pln+"t") >= 0 || prefnam[pne].IndexOf("Player"+pln+"lt") >= 0))
   {
    myplayer = true;
    break;
   }
  }
  if(myplayer){
    int thistype = PrefType[pne];
    switch(thistype){
    case 0:
     SetIntVal(prefnam[pne], PlayerPrefs.GetInt(prefnam[pne], 0));
     break;
    case 1:
     SetStringVal(prefnam[pne], PlayerPrefs.GetString(prefnam[pne], string.Empty));
     break;
    case 2:
     SetFloatVal(prefnam[pne], PlayerPrefs.GetFloat(prefnam[pne], 0));
     break;
    }
   myplayer = false;
   }
 
 }
 hasstarted = true;
}

public virtual void OnApplicationQuit() {
  WritePrefrences();
}

/// <summary>
/// Order matters here: keys must exist before ClearLevelVars can match them, and CurrentPlayer must
/// be read before the snapshot builds its keys. The snapshot is taken after the level entries are
/// zeroed.
/// </summary>
public virtual void Start() {

 lc = GameObject.Find("Level-Controler");
 lcs = (LevelControler)lc.GetComponent(typeof(LevelControler));
 
 PopulatePrefNames();
 ClearLevelVars();
 CurrentPlayer = PlayerPrefs.GetString("CurrentPlayer");
 StoreRollBackVairables();
 PopulateTotals();
 
}
/// <summary>
/// Linear search for an exact key that returns the first match, or 0 when the key is absent, so
/// reads and writes for an unknown key land on slot 0.
/// </summary>
public virtual int FindPrefNumber(string prefstring) {
 int p = 0;
 for (int d = 0; d < prefnam.Length; d ++){
  if (prefnam[d] == prefstring){
   p = d;
   break;
  }
 }
 return p;

}
public virtual void StoreRollBackVairables() {

for (int rbsv = 0; rbsv < RBSpecialVars.Length; rbsv++){
  int p = RBSpecialType[rbsv];
   switch (p){
    case 0:
      RBSpecialInt[rbsv] = PlayerPrefs.GetInt(RBSpecialVars[rbsv], 0);
      break;
    case 1:
      RBSpecialString[rbsv] = PlayerPrefs.GetString(RBSpecialVars[rbsv], string.Empty);
     
      break;
    case 2:
      RBSpecialFloat[rbsv] = PlayerPrefs.GetFloat(RBSpecialVars[rbsv], 0);

      break;

   }
 }

 // Keys are CurrentPlayer + suffix + generic name, which matches prefnam entries when
 // CurrentPlayer has the "Player"+n form. All three suffixes are read as ints, and each name uses
 // three slots, so the 1000 slots hold at most 333 names.
 int Q = 0;
 for( int i = 0; i < GenericPrefNames.Length; i++){
  RBVars[Q] = CurrentPlayer + "c" + GenericPrefNames[i];
  RBInt[Q] = PlayerPrefs.GetInt(RBVars[Q], 0);
  Q++;
  RBVars[Q] = CurrentPlayer + "t" + GenericPrefNames[i];
  RBInt[Q] = PlayerPrefs.GetInt(RBVars[Q], 0);
  Q++;
  RBVars[Q] = CurrentPlayer + "lt" + GenericPrefNames[i];
  RBInt[Q] = PlayerPrefs.GetInt(RBVars[Q], 0);
  Q++;

 }

}


/// <summary>
/// Writes the snapshot back, the special variables and the generic stats.
/// </summary>
public virtual void DoRollBack() {

for (int rbsv = 0; rbsv < RBSpecialVars.Length; rbsv++){
  int p = RBSpecialType[rbsv];
   switch (p){
    case 0:
      PlayerPrefs.SetInt(RBSpecialVars[rbsv], RBSpecialInt[rbsv]);
      break;
    case 1:
      PlayerPrefs.SetString(RBSpecialVars[rbsv], RBSpecialString[rbsv]);
     
      break;
    case 2:
      PlayerPrefs.SetFloat(RBSpecialVars[rbsv], RBSpecialFloat[rbsv]);

      break;

   }
 }

 // Rebuilds the keys in the same order as StoreRollBackVairables, so each RBInt slot returns to
 // the key it was read from. Only PlayerPrefs changes; the in-memory values stay, and a later
 // WritePrefrences can write them again.
 int Q = 0;
 for( int i = 0; i < GenericPrefNames.Length; i++){
  RBVars[Q] = CurrentPlayer + "c" + GenericPrefNames[i];
  PlayerPrefs.SetInt(RBVars[Q], RBInt[Q]);
  Q++;
  RBVars[Q] = CurrentPlayer + "t" + GenericPrefNames[i];
  PlayerPrefs.SetInt(RBVars[Q], RBInt[Q]);
  Q++;
  RBVars[Q] = CurrentPlayer + "lt" + GenericPrefNames[i];
  PlayerPrefs.SetInt(RBVars[Q], RBInt[Q]);
  Q++;

 }
}

/// <summary>
/// Each setter finds the slot by key and also records the type code, so later saves and clears
/// treat that slot as this type.
/// </summary>
public virtual void SetIntVal(string prefstring, int prefval) {

 int sn = FindPrefNumber(prefstring);
 PrefIntValue[sn] = prefval;
 PrefType[sn] = 0; 

}
public virtual void SetStringVal(string prefstring, string prefval) {

 int sn = FindPrefNumber(prefstring);
 PrefStringValue[sn] = prefval;
 PrefType[sn] = 1; 

}
public virtual void SetFloatVal(string prefstring, float prefval) {

 int sn = FindPrefNumber(prefstring);
 PrefFloatValue[sn] = prefval;
 PrefType[sn] = 2; 

}
/// <summary>
/// Each getter returns the value at the found slot without checking its type; a slot that was never
/// set gives 0, null or 0f.
/// </summary>
public virtual int GetIntVal(string prefstring) {

 int sn = FindPrefNumber(prefstring);
 return PrefIntValue[sn];

}
public virtual string GetStringVal(string prefstring) {

 int sn = FindPrefNumber(prefstring);
 return PrefStringValue[sn];

}
public virtual float GetFloatVal(string prefstring) {

 int sn = FindPrefNumber(prefstring);
 return PrefFloatValue[sn];

}

/// <summary>
/// Saves every named slot to PlayerPrefs according to its type code. Level and game slots are
/// always written, and lifetime slots follow the conditions below; OnApplicationQuit calls this.
/// </summary>
public virtual void WritePrefrences() {

 int listlen = prefnam.Length;
 int count = 0;
 for(int i = 0; i < listlen ; i++){
   if (prefnam[i] != string.Empty && prefnam[i] != null){
     count ++;
     int thistype = PrefType[i];
     switch (thistype){
      case 0:
       // Lifetime ints and floats (prefper) are written only when they exceed the stored value, so
       // a lower value never replaces a saved one; level and game values are always written.
       if(!prefper[i] || prefper[i] && PrefIntValue[i] > PlayerPrefs.GetInt(prefnam[i])){
        PlayerPrefs.SetInt(prefnam[i], PrefIntValue[i]);
       }
       break;
      case 1:
       // Lifetime strings are written whenever they differ from the stored string.
       if(!prefper[i] || prefper[i] && PrefStringValue[i] != PlayerPrefs.GetString(prefnam[i])){
        PlayerPrefs.SetString(prefnam[i], PrefStringValue[i]);
       }
       break;
      case 2:
       if(!prefper[i] || prefper[i] && PrefFloatValue[i] > PlayerPrefs.GetFloat(prefnam[i])){
        PlayerPrefs.SetFloat(prefnam[i], PrefFloatValue[i]);
       }
       break;
     }
   }
 }
}

public virtual void Main () {}
}
