/*
 * Drives forward at FastSpeed while the ray finds nothing ahead within DistanceToCheck on the
 * masked layers, and at SlowSpeed otherwise. Within half that distance it also turns TurnSpeed
 * degrees per second about up.
 */
using UnityEngine;

[System.Serializable]
public class ObjectMovementAI : MonoBehaviour
{
    public float FastSpeed = 20;
    public float SlowSpeed = 10;
    public float DistanceToCheck = 10;
    public float TurnSpeed = 2;
    public LayerMask IgnorLayers;

    public virtual void  Update(){
    	if (!(Physics.Raycast( transform.position, transform.forward , DistanceToCheck, (int)IgnorLayers))){
    		transform.Translate(Vector3.forward * FastSpeed * Time.smoothDeltaTime);
    	}else{
			transform.Translate(Vector3.forward * SlowSpeed * Time.smoothDeltaTime);
			if (Physics.Raycast( transform.position, transform.forward , DistanceToCheck/2, (int)IgnorLayers)){
			transform.Rotate(Vector3.up, TurnSpeed * Time.smoothDeltaTime);
			}
    	}
    }

    public virtual void  Main (){}
}
