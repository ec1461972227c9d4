/*
 * This carries on a burn from the values another burning object published on the level controller.
 * It reads the remaining time, the current stage index and the step length, then keeps stepping
 * materials and republishing progress until the time runs out, when it spawns DestroyedObject and
 * removes itself.
 */
using UnityEngine;

[System.Serializable]
public class BurningObjectInBeam : MonoBehaviour {
	public Material[] BurnMaterials;
	public GameObject DestroyedObject;
	public Transform BurnTransform;
	private float BurnTime;
	private float stime=0.0f;
	private float bstime=0.0f;
	private float ctime;
	private float swttime;
	private int bmindex;
	private GameObject lc ;
	private LevelControler lcs;
		
	public virtual void  Start (){
		BurnTransform.renderer.material = BurnMaterials[0];
		stime=Time.time;
		bstime=Time.time;
		
		lc =GameObject.Find("Level-Controler");
		if (lc)
			lcs = (LevelControler)lc.GetComponent("LevelControler");
			
		// BurnTime here is the time that was left when the value was published, counted from this
		// Start.
		BurnTime= lcs.pubFloat;
		// pubInt must be a valid index into this object's BurnMaterials, so this array needs at
		// least as many entries as the publisher's.
		bmindex=lcs.pubInt;
		swttime=lcs.pubFloat2;
		
		// The first timed step applies the same index again before incrementing, so the resumed
		// stage lasts about one extra step.
		BurnTransform.renderer.material = BurnMaterials[bmindex];
	}
	
	public virtual void  Update (){
		ctime=Time.time;
		if ((ctime-bstime)>BurnTime){
			GameObject gameObjectDestroyed;
			gameObjectDestroyed = (GameObject)Instantiate(DestroyedObject, BurnTransform.position, BurnTransform.rotation);
			Destroy(gameObject);
		}
		
		if((ctime-stime)>swttime &&bmindex < BurnMaterials.Length ){
			BurnTransform.renderer.material = BurnMaterials[bmindex];
			lcs.pubInt=bmindex;
			// pubFloat is rewritten so that any later reader resumes with the correct remaining
			// time.
			lcs.pubFloat=BurnTime-(ctime-bstime);
			stime=Time.time;
			
			bmindex +=1;
		}
		
	}
	
	public virtual void  Main (){}
}
