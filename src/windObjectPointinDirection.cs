using UnityEngine;

[System.Serializable]
public class WindObjectPointinDirection : MonoBehaviour//make an object point in the direction of the wind
{
	public GameObject wind;//wind game object
	
	private object windscript;//wind script main scirpt
	private Vector3 cwinddir;//Wind Direction Name
	private float cwindspeed;//Wind Speed Name
	
	public virtual void  Start (){
	}
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	public virtual void  Update (){
		// The whole rotation of the wind object is copied every frame, so wind must be assigned in
		// the inspector.
		transform.rotation = wind.transform.rotation;
	}
}
