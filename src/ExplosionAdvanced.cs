using UnityEngine;

/// <summary>
/// Throws the parts under this object apart with explosionPower (set by ThrownPartsExploderSettings),
/// once, on its first frame.
/// </summary>
[System.Serializable]
public class ExplosionAdvanced : MonoBehaviour
{
	public float explosionPower;
	public float explosionRadius = 10;
	private bool exploded;
	
	public virtual void  Update (){
		if(!exploded){
			exploded = true;
			foreach(Rigidbody part in GetComponentsInChildren(typeof(Rigidbody))){
				part.AddExplosionForce(explosionPower, transform.position, explosionRadius);
			}
		}
	}
}
