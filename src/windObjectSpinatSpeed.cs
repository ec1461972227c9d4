using UnityEngine;

[System.Serializable]
/// <summary>
/// Use this for objects that just spin but adjust by the wind speed (does not push). If you want to adjust based on the current wind direction, you need to make a blank game object, and make it a child of the object you want to spin (like on a fan that just  spins) - but not in the wind field...
/// 
/// The rotation of the parent then becomes based on the child...
/// </summary>
public class WindObjectSpinAtSpeed : MonoBehaviour//make an object spin, speed is controled by current wind speed
{
	public GameObject wind;//wind game object
	
	private Wind windscript;//wind script main scirpt
	private float cwindspeed;//Wind Speed Name
	
	public float SpeedAdjustment = 1.0f;
	
	
	public virtual void  Start (){
		// wind must be assigned in the inspector and must carry a Wind component.
		windscript = (Wind)wind.GetComponent(typeof(Wind));
		cwindspeed = windscript.WindSpeed;
	}
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	public virtual void  Update (){
		cwindspeed = (windscript.WindSpeed * SpeedAdjustment);
		
		// This turns around local z by WindSpeed times SpeedAdjustment degrees per frame. With 3
		// and 2, that is 6 degrees per frame.
		transform.Rotate(Vector3.forward*cwindspeed);
	}
}
