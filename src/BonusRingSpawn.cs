/*
 * This keeps at most one ring alive. Whenever bro is missing, it picks a random delay and then
 * spawns a new ring once that delay has passed.
 */
using UnityEngine;

[System.Serializable]
public class BonusRingSpawn : MonoBehaviour {
	
	public GameObject BonusRingObject;
	public float MaxTimeForSpawn;
	public float MinTimeForSpawn;
	
	private float ctime;
	private float stime;
	private float spwntime;
	private GameObject bro;
	private bool timeset;
	
	public virtual void  Update (){
		ctime = Time.time;
		// A destroyed ring compares as false under Unity's object equality. This is what starts
		// the next delay after the ring is removed.
		if (!bro){
			// The delay is chosen on the first frame the ring is missing, and it is checked on
			// later frames.
			if (!timeset){
				GetSpawnTime();
				timeset=true;
			}
			else if ((ctime-stime) > spwntime){
				SpawnRingNow();
				timeset= false;
			}
		}
	}
	
	public virtual void  SpawnRingNow (){
		bro = (GameObject)Instantiate(BonusRingObject,transform.position, transform.rotation);
	}
	
	public virtual void  GetSpawnTime (){
		// The float Random.Range includes both ends. With Min 5 and Max 10 the delay falls
		// anywhere from 5 to 10 seconds.
		spwntime = Random.Range(MinTimeForSpawn,MaxTimeForSpawn);	
		stime = Time.time;
	}
	
	public virtual void  Main (){}
}
