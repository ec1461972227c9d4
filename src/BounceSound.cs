/*
 * When a collision's relative speed exceeds 0.25, this plays the attached AudioSource at a volume
 * equal to that speed.
 */
using UnityEngine;

[System.Serializable]
public class BounceSound : MonoBehaviour {
	
	public virtual void  Start (){
		
	}
	
	public virtual void  Update (){
		
	}
	
	public virtual void  OnCollisionEnter ( Collision collision  ){
		if (collision.relativeVelocity.magnitude > 0.25f){
			// Volume uses the 0 to 1 range, so any impact at a speed of 1 or more plays at full
			// volume.
			audio.volume = (collision.relativeVelocity.magnitude);
	        audio.Play();	
		}
	}
	
	public virtual void  Main (){}
}
