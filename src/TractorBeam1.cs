/*
 * On each physics step, rigidbodies on MagnetLayer within FieldRadius of the position offset by
 * FieldPosition are drawn toward that point by a negative explosion force of FieldForce; colliders
 * lacking a rigidbody are ignored.
 */
using UnityEngine;

[System.Serializable]
public class TractorBeam1 : MonoBehaviour {

	public LayerMask MagnetLayer;
	
	public Vector3 FieldPosition;
	public float FieldRadius;
	public float FieldForce;
	
	public void FixedUpdate () {
		Collider[] hitColliders = null;
		Rigidbody rigidbody = null;
		
		hitColliders = Physics.OverlapSphere (transform.position + FieldPosition, FieldRadius, MagnetLayer);
		
		foreach(Collider collider in hitColliders) {
			rigidbody = collider.rigidbody;
			if(rigidbody == null) {
				continue;
			}
			
			rigidbody.AddExplosionForce(FieldForce*-1, transform.position + FieldPosition, FieldRadius);
		}
	}
	
	public void OnDrawGizmosSelected(){
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere (transform.position, FieldRadius); 
	}
	
}
