/*
 * Flies a missile forward every frame at RocketPower. It turns toward the LevelControler's
 * ShipBody only after TimeBeforeTracking has passed and only while it lies inside a radar object's
 * range. A short forward raycast detects impacts: the target tag costs the controller
 * HealthToRemove, a Shield receives the hit, and any OtherTags match just ends the missile. Each
 * of these cases spawns ObjectExplode and destroys the missile. Radar objects are gathered once in
 * Start, so ones spawned later are never checked.
 */
using UnityEngine;

[System.Serializable]
public class Missle : MonoBehaviour
{

	public float RocketPower;
	
	public GameObject ObjectExplode;
	public int HealthToRemove = 30;
	
	public float TimeBeforeTracking;
	public float NormalTurnSpeed = .5f;
	public float MaxTurnSpeed = 10;
	public float AdjustedHight;
	public bool Guided = true;
	
	public string RadarObjectTag;
	public string TargetTag;
	public string[] OtherTags;
	public float CheckDistance = 1;
	
	private float ctime;
	private float stime;
	
	private int hasStarted;
	
	private GameObject tobject;
	
	private GameObject lc;
	private LevelControler lcs;
	
	private bool cantrack;
	
	
	private GameObject RadarObject;
	private GameObject[] RadarObjects;
	
	public virtual void  Start (){
		
		
		lc = GameObject.Find("Level-Controler");
		if(lc){lcs = (LevelControler)lc.GetComponent(typeof(LevelControler));}
		
		RadarObjects = GameObject.FindGameObjectsWithTag(RadarObjectTag);
		
		tobject = lcs.ShipBody;
		stime = Time.time;
		
	}
	
	
	public virtual void  Update (){
		
		cantrack = false;
		
		foreach( GameObject tr in RadarObjects){
			if(tr){
				// The missile is in range when its distance to the radar object's centre is less
				// than half that renderer's z size, so a radar 40 units deep covers 20 units.
				if(tr.renderer.bounds.size.z/2 > (transform.position - tr.transform.position).magnitude){
					cantrack = true;
				}
			}
			
		}
		
		
		float adjusthight;
		ctime = Time.time;
		if(tobject){
			Vector3 dir = tobject.transform.position - transform.position;
			Quaternion rotation = new Quaternion(1,1,1,1);
			
			float ctrackingspeed;
				
				
				// Within 5 units of the target, the turn speed rises to MaxTurnSpeed so the
				// missile can close on it.
				if((transform.position - tobject.transform.position).magnitude < 5){
					ctrackingspeed = MaxTurnSpeed;
				}else{
					ctrackingspeed = NormalTurnSpeed;
				}
				
				
				if(cantrack && !(ctime-stime <= TimeBeforeTracking)){
					rotation = Quaternion.LookRotation(dir);
					// The Slerp factor is deltaTime times turn speed, so each frame covers part of
					// the remaining angle; at speed 0.5 and 0.02 s per frame that is 1 percent.
					transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * ctrackingspeed);
				}
		}
		
		RaycastHit hit;
		
		if (Physics.Raycast(transform.position, transform.forward,out hit, CheckDistance)){
			string ctag = hit.transform.tag;
			if(ctag == TargetTag){
				lcs.CurrentHealth = lcs.CurrentHealth - HealthToRemove;
				DestroyShell();
			}
			if(ctag == "Shield"){
				( (Shield)hit.transform.gameObject.GetComponent(typeof(Shield))).OnHitShield (transform.position, HealthToRemove);
				DestroyShell();
			}
			for(int i = 0; i < OtherTags.Length; i++){
				if(ctag == OtherTags[i]){
					DestroyShell();
				break;
				}
			}
        }
		
		// Movement is in local space along the missile's facing and is scaled by frame time.
		transform.Translate(Vector3.forward * RocketPower  * Time.deltaTime);
		
	}
	
	
	public virtual void  DestroyShell (){
		Instantiate(ObjectExplode,transform.position,transform.rotation);
		Destroy(gameObject);
	}
	
	
	public virtual void  Main (){
		
	}
}
