/*
 * As soon as it spawns, this takes HealthToRemove from the level controller's CurrentHealth once
 * and then destroys its own object.
 */
using UnityEngine;

[System.Serializable]
public class BoltTankHit : MonoBehaviour {
	public int HealthToRemove;


	public virtual void Start (){
		GameObject lc =null;
		
		lc = GameObject.Find("Level-Controler");
		if (lc){
			LevelControler lcs=(LevelControler)lc.GetComponent(typeof(LevelControler));
			if (lcs){
				lcs.CurrentHealth -= HealthToRemove;
			}
		}	
		// The object is destroyed even when no controller is found, so no health is removed in
		// that case.
		Destroy(gameObject);
	}

	
	public virtual void  Update (){
	}
	
	public virtual void  Main (){}
}
