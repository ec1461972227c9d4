/*
 * Turns this object every frame to face Target, using world up as its up axis. It then casts a ray
 * along its facing against BlockViewLayers.
 */
using UnityEngine;

[System.Serializable]
public class LookAtShip : MonoBehaviour
{

	
	
	public GameObject Target;
	public LayerMask BlockViewLayers;
	
	public virtual void  Update (){
		RaycastHit hit;
        
		transform.LookAt(Target.transform.position,Vector3.up);
		if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit,Mathf.Infinity,BlockViewLayers)){
          
          
        }
	}
	
	
	public virtual void  Main (){
		
	}
}
