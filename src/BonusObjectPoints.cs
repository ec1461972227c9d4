/*
 * While the player is alive, this spawns PointsObject at SpawnLocation each time more than
 * TimeBetweenPoints seconds have passed.
 */
using UnityEngine;

[System.Serializable]
public class BonusObjectPoints : MonoBehaviour {
	
	public float TimeBetweenPoints;
	public GameObject PointsObject;
	public Transform SpawnLocation;
	
	private GameObject lc;
	private LevelControler lcs;
	private float ctime;
	private float stime;
	
	public virtual void  Start (){
		ctime=Time.time;
		stime = Time.time;
		lc = GameObject.Find("Level-Controler");
		lcs= (LevelControler)lc.GetComponent(typeof(LevelControler));
	}
	
	public virtual void  Update (){
		ctime=Time.time;
		// The comparison is strict. With an interval of 2 and a spawn at t = 10, the next spawn
		// happens on the first frame after t = 12. The timer keeps running while the player is
		// dead, so a spawn can follow at once after death ends.
		if (!((ctime-stime) <= TimeBetweenPoints) && !lcs.isDead) {
			// The timer restarts at the current time, so any frame lag adds delay instead of being
			// made up later.
			stime=Time.time;
			Instantiate(PointsObject, SpawnLocation.transform.position,SpawnLocation.transform.rotation);
		}
	}
	
	public virtual void  Main (){}
}
