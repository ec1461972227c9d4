/*
 * Each frame this holds the shadow under its parent at a fixed world height and turns it to match
 * the parent's facing.
 */
using UnityEngine;

[System.Serializable]
public class BlobShadow : MonoBehaviour {
	
	public float ShadowDistance=1.5f;
	
	public virtual void  Update (){
		// ShadowDistance is an absolute world Y, not an offset from the parent.
		transform.position = new  Vector3(transform.parent.position.x, ShadowDistance,transform.parent.position.z);
		transform.rotation = Quaternion.LookRotation(transform.parent.forward, Vector3.up);
	}
	
	public virtual void  Main (){}
}
