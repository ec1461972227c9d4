using UnityEngine;

/// <summary>
/// Throws the bodies within explosionRadius (the parts around it) apart with explosionPower (set by
/// ThrownPartsExploderSettings), once, on its first frame.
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
			foreach(Collider part in Physics.OverlapSphere(transform.position, explosionRadius)){
				if(part.rigidbody){
					part.rigidbody.AddExplosionForce(explosionPower, transform.position, explosionRadius);
				}
			}
		}
	}
}
