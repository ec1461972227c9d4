/*
 * Activates each listed object that is set, when the scene starts.
 */
using UnityEngine;

[System.Serializable]
public class ObjectActivateAtStartup : MonoBehaviour
{
	public GameObject[] GameObjectsToActivate;
	
    public virtual void Start(){
		foreach (GameObject go in GameObjectsToActivate) if ( go ) go.active = true;
    }
    public virtual void Main(){}
}
