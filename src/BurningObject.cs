/*
 * This steps the object through BurnMaterials across BurnTime seconds, changing once every
 * swttime. It publishes its progress on the level controller as pubInt (stage index), pubFloat
 * (time left) and pubFloat2 (step length). It spawns Ignighter as a child at stage StageToIgnight,
 * and when BurnTime ends it replaces itself with DestroyedObject.
 */
using UnityEngine;

[System.Serializable]
public class BurningObject : MonoBehaviour {
	public Material[] BurnMaterials;
	public Transform BurnTransform;
	public float BurnTime;
	public GameObject DestroyedObject;
	public GameObject Ignighter;
	public int StageToIgnight;
	private float stime=0.0f;
	private float bstime=0.0f;
	private float ctime;
	private float swttime;
	private int bmindex;
	private GameObject lc ;
	private LevelControler lcs;
		
	public virtual void  Start (){
		// For example, a BurnTime of 6 with 3 materials gives steps of 2 seconds.
		swttime=BurnTime/BurnMaterials.Length;
		// The first step applies index 0 again. With BurnTime 6 and 3 materials, index 1 therefore
		// appears after 4 seconds and index 2 only around the moment the burn ends.
		BurnTransform.renderer.material = BurnMaterials[0];
		stime=Time.time;
		bstime=Time.time;
		bmindex =0;
		
		lc =GameObject.Find("Level-Controler");
		if (lc)
			lcs = (LevelControler)lc.GetComponent("LevelControler");
				
		// pubFloat2 is written once, here, and is not updated later.
		lcs.pubFloat2=swttime;
	}
	
	public virtual void  Update (){
		ctime=Time.time;
		
		if ((ctime-bstime)>BurnTime){
			GameObject gameObjectDestroyed;
			gameObjectDestroyed = (GameObject)Instantiate(DestroyedObject, BurnTransform.position, BurnTransform.rotation);
			// Destroy takes effect at the end of the frame, so the stage step below still runs on
			// this frame.
			Destroy(gameObject);
		}

		if((ctime-stime)>swttime &&bmindex < BurnMaterials.Length ){
			BurnTransform.renderer.material = BurnMaterials[bmindex];
			// The value published is the index just applied, before it is incremented.
			lcs.pubInt=bmindex;
			lcs.pubFloat=BurnTime-(ctime-bstime);
			stime=Time.time;
			
			// Each index is reached once, so the igniter spawns at most once. It is parented so it
			// moves with this object and is destroyed along with it.
			if (bmindex ==StageToIgnight ){
				if (Ignighter){
					GameObject myIgniter;
					myIgniter = (GameObject)Instantiate(Ignighter, transform.position, transform.rotation);
					myIgniter.transform.parent = transform;
				}
			}
			bmindex +=1;
		}
		
	}
	
	public virtual void  Main (){}
}
