/*
 * The first time a collider whose tag is listed in Tags enters this trigger, it spawns the hit
 * object and destroys the ring AliveTimeAfterHit seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BonusRing : MonoBehaviour {
	
	public GameObject BonusRingHitObject;
	public float AliveTimeAfterHit=1.0f;
	public string[] Tags;
	
	private bool objectDestroy;
	
	public virtual void  OnTriggerEnter ( Collider other  ){
		// objectDestroy makes every later entry do nothing while the ring waits to be destroyed.
		if (!objectDestroy) {
			for (var i = 0; i < Tags.Length; i++) {

				// The loop does not stop at a match. If the same tag appears twice in Tags, the
				// hit object spawns twice.
				if (Tags[i]== other.tag){
					Instantiate(BonusRingHitObject, transform.position, transform.rotation);
					objectDestroy = true;
					StartCoroutine(KillRing());
				}
			}
		}
		
	}
	
	/// <summary>
	/// Runs as a coroutine, so the ring stays in the scene for the delay before it is destroyed.
	/// </summary>
	public virtual IEnumerator  KillRing (){
		yield return new WaitForSeconds(AliveTimeAfterHit);
		Destroy(gameObject);
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  Main (){}
}
