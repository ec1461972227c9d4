/*
 * Gives an object hit points that are used up by tagged trigger contacts and by burning. Each
 * contact with a collider whose tag appears in DamageTriggerTags subtracts that tag's points and
 * checks for ignition. Once the object is on fire, Update calls BurnNow at intervals to drain
 * points and step through BurnMaterials. At zero points the object spawns a destroyed version and
 * destroys itself. The first kill and the first ignition add stats, while cheats are off, to the
 * current player's c, t and lt entries in the controller's CurrentLevelVars.
 */
using UnityEngine;

[System.Serializable]
public class Damage : MonoBehaviour {

 public bool CanBeDestroyed;
 public GameObject MainMeshObject;
 public Material[] BurnMaterials;
 public float BurnPointsPerSec;
 public float TimeMutiplyer = 1;
 public GameObject BurnEffectAttachment; 
 public GameObject BurntDestroyedObject; 
 public GameObject ExplodeDestroyedObject; 
 public float TotalHitPoints;
 public float HPToIgnightAt;
 public string[] DamageTriggerTags;
 public float[] DamageTriggerPointsPerTag;
 public bool[] DamageTriggerInstantIgnight;
 bool InstantIgnight;
 public bool StatsOnOff;
public string KillStatToAdd = string.Empty;
public int KillStatAmount = 1;
public string KillStatToAdd2 = string.Empty;
public int KillStatAmount2 = 1;
public string KillStatToAdd3 = string.Empty;
public int KillStatAmount3 = 1;
public string KillStatToAdd4 = string.Empty;
public int KillStatAmount4 = 1;
public string KillStatToAdd5 = string.Empty;
public int KillStatAmount5 = 1;
public string FireStatToAdd = string.Empty;
public int FireStatAmount = 1;

/// <summary>
/// stime is the time of the last burn tick; chitpoints holds the remaining hit points, starting at
/// TotalHitPoints.
/// </summary>
float stime;
float bstime;
float ctime;
string Cplayer;
int bmindex;
public float chitpoints;
/// <summary>
/// Material stepping while burning: swburnpoints is the drop between swaps, lastburnpoints is the
/// value at the last swap, and bmindex is the next material.
/// </summary>
float swburnpoints;
float lastburnpoints;
public bool onfire;
/// <summary>
/// Instance id of the last damaging collider, so the same collider entering again straight away
/// does not count twice.
/// </summary>
object lastid;
bool IsDead;
GameObject destobj;
GameObject expobj;

GameObject lc;
LevelControler lcs;
CurrentLevelVars PrefFix;
/// <summary>
/// Cheat flag copied once at Start; stats are added only while it is 0.
/// </summary>
int cheatson;
bool statsadded;
bool firestatadded;

 public virtual void Start () {
 
  chitpoints = TotalHitPoints;

 lc = GameObject.Find("Level-Controler");
 lcs = (LevelControler)lc.GetComponent(typeof(LevelControler));
 cheatson = lcs.CheatsOn;
 PrefFix = (CurrentLevelVars)lc.GetComponent(typeof(CurrentLevelVars));

  stime = Time.time;

  Cplayer = lcs.CurrentPlayer;

 }
 
 public virtual void OnTriggerEnter(Collider other) {
  // Only consecutive repeats are blocked, because a different damaging collider in between
  // replaces lastid.
  if (!System.Object.Equals(lastid, other.GetInstanceID())){
  
  // Every matching entry subtracts its points, so a tag listed twice hits twice.
  for (int i = 0; i < DamageTriggerTags.Length; i++){
   if (other.gameObject.tag == DamageTriggerTags[i]){
   chitpoints -= DamageTriggerPointsPerTag[i];
   InstantIgnight = DamageTriggerInstantIgnight[i];
   CheckOnFire();
   
   }
  }
  bool contains = false;	
  foreach (string s in DamageTriggerTags){
   if(s == other.tag){ 
     contains = true;
   }
  }
  if(contains){
   if (CanBeDestroyed)
    if (chitpoints <= 0){
     // When a ThrowableObject is present and has been thrown, no explosion object is spawned here,
     // but the object is still destroyed.
     if (!expobj){
     ThrowableObject throwscript = (ThrowableObject) transform.GetComponent(typeof(ThrowableObject));
      if(throwscript){
        if(!((ThrowableObject) transform.GetComponent(typeof(ThrowableObject))).HasBeenThrown)
         expobj = (GameObject)Instantiate(ExplodeDestroyedObject, MainMeshObject.transform.position, MainMeshObject.transform.rotation);
      }else{
       expobj = (GameObject)Instantiate(ExplodeDestroyedObject, MainMeshObject.transform.position, MainMeshObject.transform.rotation);
      }
     }
     
  
     IsDead = true;
    

   // statsadded makes the kill stats count once per object. Example: with KillStatAmount 1, the c,
   // t and lt entries for KillStatToAdd each rise by 1.
   if(!statsadded)
   if(cheatson == 0){
    statsadded = true;
    if (StatsOnOff){
        if (KillStatToAdd != string.Empty){
 
  PrefFix.SetIntVal(Cplayer+"c"+KillStatToAdd, PrefFix.GetIntVal(Cplayer+"c"+KillStatToAdd)+KillStatAmount);
  PrefFix.SetIntVal(Cplayer+"t"+KillStatToAdd, PrefFix.GetIntVal(Cplayer+"t"+KillStatToAdd)+KillStatAmount);
  PrefFix.SetIntVal(Cplayer+"lt"+KillStatToAdd, PrefFix.GetIntVal(Cplayer+"lt"+KillStatToAdd)+KillStatAmount);

     }
        if (KillStatToAdd2 != string.Empty){
 
  PrefFix.SetIntVal(Cplayer+"c"+KillStatToAdd2, PrefFix.GetIntVal(Cplayer+"c"+KillStatToAdd2)+KillStatAmount2);
  PrefFix.SetIntVal(Cplayer+"t"+KillStatToAdd2, PrefFix.GetIntVal(Cplayer+"t"+KillStatToAdd2)+KillStatAmount2);
  PrefFix.SetIntVal(Cplayer+"lt"+KillStatToAdd2, PrefFix.GetIntVal(Cplayer+"lt"+KillStatToAdd2)+KillStatAmount2);

     }
        if (KillStatToAdd3 != string.Empty){
 
  PrefFix.SetIntVal(Cplayer+"c"+KillStatToAdd3, PrefFix.GetIntVal(Cplayer+"c"+KillStatToAdd3)+KillStatAmount3);
  PrefFix.SetIntVal(Cplayer+"t"+KillStatToAdd3, PrefFix.GetIntVal(Cplayer+"t"+KillStatToAdd3)+KillStatAmount3);
  PrefFix.SetIntVal(Cplayer+"lt"+KillStatToAdd3, PrefFix.GetIntVal(Cplayer+"lt"+KillStatToAdd3)+KillStatAmount3);

     }
        if (KillStatToAdd4 != string.Empty){
 
  PrefFix.SetIntVal(Cplayer+"c"+KillStatToAdd4, PrefFix.GetIntVal(Cplayer+"c"+KillStatToAdd4)+KillStatAmount4);
  PrefFix.SetIntVal(Cplayer+"t"+KillStatToAdd4, PrefFix.GetIntVal(Cplayer+"t"+KillStatToAdd4)+KillStatAmount4);
  PrefFix.SetIntVal(Cplayer+"lt"+KillStatToAdd4, PrefFix.GetIntVal(Cplayer+"lt"+KillStatToAdd4)+KillStatAmount4);

     }
        if (KillStatToAdd5 != string.Empty){
 
  PrefFix.SetIntVal(Cplayer+"c"+KillStatToAdd5, PrefFix.GetIntVal(Cplayer+"c"+KillStatToAdd5)+KillStatAmount5);
  PrefFix.SetIntVal(Cplayer+"t"+KillStatToAdd5, PrefFix.GetIntVal(Cplayer+"t"+KillStatToAdd5)+KillStatAmount5);
  PrefFix.SetIntVal(Cplayer+"lt"+KillStatToAdd5, PrefFix.GetIntVal(Cplayer+"lt"+KillStatToAdd5)+KillStatAmount5);

     }
    }
   }

     Destroy(gameObject);
    
    }
   // Set only for colliders with a damaging tag, so other contacts leave the repeat check
   // unchanged.
   lastid = other.GetInstanceID();
  }
 }

 

 }

 /// <summary>
 /// Ignites once, when points fall to HPToIgnightAt or the last hit was marked as instant. The
 /// effect and the fire stat need BurnEffectAttachment, but onfire is set either way.
 /// </summary>
 public virtual void CheckOnFire() {
  if (!onfire)
   if (chitpoints <= HPToIgnightAt || InstantIgnight){
     if (BurnEffectAttachment != null || InstantIgnight)
      if(BurnEffectAttachment != null){
       GameObject TempBurn = (GameObject)Instantiate(BurnEffectAttachment, transform.position, transform.rotation);
       TempBurn.transform.parent = transform;
       if(!firestatadded){
        firestatadded = true;
	if(StatsOnOff)
	 if(cheatson == 0)
	  if(FireStatToAdd != string.Empty){
           PrefFix.SetIntVal(Cplayer+"c"+FireStatToAdd, PrefFix.GetIntVal(Cplayer+"c"+FireStatToAdd)+FireStatAmount);
           PrefFix.SetIntVal(Cplayer+"t"+FireStatToAdd, PrefFix.GetIntVal(Cplayer+"t"+FireStatToAdd)+FireStatAmount);
           PrefFix.SetIntVal(Cplayer+"lt"+FireStatToAdd, PrefFix.GetIntVal(Cplayer+"lt"+FireStatToAdd)+FireStatAmount);

          }
       }
      }

      onfire = true;
      // Splits the points left at ignition into one step per material. Example: 100 points and 4
      // materials give a swap each time the points fall more than 25 below the last swap.
      swburnpoints = chitpoints / BurnMaterials.Length;
      lastburnpoints = chitpoints;
     }
 }
virtual public void BurnNow() {
 if (onfire)
  if (!IsDead){
   // Each tick subtracts BurnPointsPerSec once, so the real rate depends on the tick interval that
   // TimeMutiplyer sets in Update.
   chitpoints -= BurnPointsPerSec;
   if (chitpoints <= 0){
     if (!destobj){
      destobj = (GameObject)Instantiate(BurntDestroyedObject, MainMeshObject.transform.position, MainMeshObject.transform.rotation);
     }
    IsDead = true;
    Destroy(gameObject);
   }
   // Swaps happen only while materials remain.
   if (chitpoints + swburnpoints < lastburnpoints)
     if (bmindex < BurnMaterials.Length){
      MainMeshObject.transform.renderer.material = BurnMaterials[bmindex];
       lastburnpoints = chitpoints;
      bmindex++;
   }
  
  }
}
public virtual void Update() {
 ctime = Time.time;

 // Ticks once more than TimeMutiplyer seconds have passed since the last tick; with a value of 1,
 // BurnPointsPerSec is drained about once a second.
 if (ctime - stime > TimeMutiplyer && onfire){
  BurnNow();
  stime = Time.time;
 }
}

public virtual void Main () {}	 
}
