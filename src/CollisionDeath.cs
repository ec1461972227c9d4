/*
 * On its first collision with an object tagged "death", this destroys its own object and spawns
 * DeathObject in its place. hasSpawned stops this from happening a second time.
 */
using UnityEngine;

[System.Serializable]
public class CollisionDeath : MonoBehaviour {
	
	public float AccelSpinSpeed;
	public GameObject DeathObject;
	private bool hasSpawned;
	
	public virtual void  OnCollisionEnter ( Collision collision  ){
		if (DeathObject){
			if (collision.transform.tag == "death" && !hasSpawned){
				hasSpawned=true;
				// Destroy is deferred until the end of the frame, so the transform is still valid
				// for the Instantiate that follows.
				Destroy(gameObject);
				GameObject expObj;
				expObj = (GameObject)Instantiate(DeathObject, transform.position, transform.rotation);

			}
		}
	}
	
	public virtual void  Main (){}
}
