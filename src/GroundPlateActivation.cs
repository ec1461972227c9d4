using UnityEngine;

/// <summary>
/// On a thrown weapon plate: hands the PlateSpawner that threw it on to the plate's SpawnOnTimer,
/// which gives it to the turret that it raises.
/// </summary>
[System.Serializable]
public class GroundPlateActivation : MonoBehaviour
{
	public GameObject PlateSpawner;
	
	public virtual void  Start (){
		SpawnOnTimer sot = (SpawnOnTimer)gameObject.GetComponent(typeof(SpawnOnTimer));
		if(sot){sot.PlateSpawner = PlateSpawner;}
	}
}
