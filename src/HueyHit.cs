using UnityEngine;

/// <summary>
/// Hit points of a helicopter: turret shells take HealthToRemove off cHitPoints (see TankShell);
/// at 0 it is replaced by its DestroyedObject, as Damage does.
/// </summary>
[System.Serializable]
public class HueyHit : MonoBehaviour
{
	public float cHitPoints;
	public GameObject DestroyedObject;
	
	public virtual void  Update (){
		if(cHitPoints <= 0){
			if(DestroyedObject){Instantiate(DestroyedObject, transform.position, transform.rotation);}
			Destroy(gameObject);
		}
	}
}
