/*
 * Awards score and credits as soon as the object appears and removes it after TimeToLive seconds.
 * Start finds the level controller, adds points through CurrentLevelVars and credits through the
 * controller, and spawns a points display. Update, once the lifetime is up, spawns the follow-up
 * object, adds the optional stat and destroys itself; until then it keeps the display following
 * it.
 */
using UnityEngine;

[System.Serializable]
public class ObjectDeath : MonoBehaviour
{
    public float TimeToLive = 2.0f;
    public int PointsToAddOnDeath;
    public int CreditToAddOnDeath;
    public GameObject PointsGObject;
    public GameObject SpawnObjectOnDeath;
    public bool AttachToParent;
    public string StatToAdd = string.Empty;
    public int StatAmountToAdd;
    public bool KillParent; 
    private float ctime;
    private float stime;
    private GameObject lc;
    private LevelControler lcs;
    private CurrentLevelVars PrefFix;
    private bool sset=false;
    private int cheaton;
    private GameObject po;

    	public virtual void  Start (){
      	   stime = Time.time;
	       lc = GameObject.Find("Level-Controler");
			if ( lc ) {
			  lcs = (LevelControler)lc.GetComponent("LevelControler");
				PrefFix = (CurrentLevelVars)lc.GetComponent(typeof(CurrentLevelVars));
				cheaton = lcs.CheatsOn;	
			}			
      // When cheats are on, or with no level controller, no score, credits or stats are recorded.
      if ( cheaton == 0 && lc ) {
 		   // Keys are the current player value plus a suffix, and "tScore" holds the running score
 		   // total.
 		   PrefFix.SetIntVal( lcs.CurrentPlayer +"tScore", PrefFix.GetIntVal( lcs.CurrentPlayer +"tScore") + PointsToAddOnDeath );
           if ( CreditToAddOnDeath > 0 ) lcs.CurrentCredits = lcs.CurrentCredits + CreditToAddOnDeath;
     	}
      if ( PointsGObject && lc ) {
		// The display takes the controller's rotation, so it faces the same way regardless of how
		// this object is turned.
		po = (GameObject)Instantiate( PointsGObject, transform.position, lc.transform.rotation );
		if ( po ) {
			if ( (GoalDisplay)po.GetComponent(typeof(GoalDisplay)) ) ((GoalDisplay)po.GetComponent(typeof(GoalDisplay))).PointsToDisplay = PointsToAddOnDeath;
			// PointsObject gets credits and points in one string, while GoalDisplay gets the
			// points only.
			if ( (PointsObject)po.GetComponent(typeof(PointsObject)) ) ((PointsObject)po.GetComponent(typeof(PointsObject))).PointsToDisplay = "$" + CreditToAddOnDeath +" / POINTS:"+PointsToAddOnDeath;
			}
		}
}

public virtual void  Update (){
      GameObject spawned = null;
        ctime = Time.time;
	     if ( ( ctime - stime ) > TimeToLive ) {
           if ( SpawnObjectOnDeath ) spawned = (GameObject)Instantiate( SpawnObjectOnDeath, transform.position, transform.rotation );
           if ( AttachToParent == true && spawned ) spawned.transform.parent = transform.parent;
           if ( cheaton == 0 && lc ) {
			if ( StatToAdd != string.Empty ) {
           // sset makes sure the stat is added once, with the same amount going into the "c", "t"
           // and "lt" keys.
           if ( sset == false ) {
           sset = true;
           PrefFix.SetIntVal( lcs.CurrentPlayer +"c"+ StatToAdd, PrefFix.GetIntVal( lcs.CurrentPlayer +"c"+ StatToAdd) + StatAmountToAdd );
           PrefFix.SetIntVal( lcs.CurrentPlayer +"t"+ StatToAdd, PrefFix.GetIntVal( lcs.CurrentPlayer +"t"+ StatToAdd) + StatAmountToAdd );
           PrefFix.SetIntVal( lcs.CurrentPlayer +"lt"+ StatToAdd, PrefFix.GetIntVal( lcs.CurrentPlayer +"lt"+ StatToAdd) + StatAmountToAdd );
           }
        }
      }
         // KillParent destroys the whole hierarchy from its root instead of only this object.
         if ( KillParent == false ) Destroy( gameObject ); else Destroy( gameObject.transform.root.gameObject );
		}
      if ( po ) {
		// Follows the object on x and z but keeps the display's own height.
		po.transform.position = new Vector3( transform.position.x, po.transform.position.y, transform.position.z );
        po.transform.rotation = lc.transform.rotation; 
      }
}
public virtual void  Main(){}
}
