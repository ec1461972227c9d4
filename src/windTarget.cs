using UnityEngine;

[System.Serializable]
/// <summary>
/// the main wind target script. add a blank game object and set it up infront one or two object widths away, use gizmos to help you make sure you will aim the way you want. if there are more than one target, then whichever is closer from the window in the scene view becomes the active angle. The closest one follows the next until it is out of range or turned off.
/// </summary>
public class WindTarget : MonoBehaviour//Sets a direction to follow with wind
{
	private GameObject wind;//wind game object
	private Wind windscript;//wind script main scirpt
	
	/// <summary>
	/// Initializes this instance.
	/// </summary>
	public virtual void  Start (){
		// This uses the same lookup by name as WindObject: an object named "Wind" with a Wind
		// component.
		wind = GameObject.Find("Wind");
		windscript = (Wind)wind.GetComponent(typeof(Wind));
	}
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	public virtual void  Update (){
		// WindDir is overwritten every frame with the direction from the wind object to this target.
		// With several targets, whichever updates last sets the direction. The result is normalized.
		windscript.WindDir = Vector3.Normalize( transform.position - wind.transform.position );
	}
	
	public virtual void  OnDrawGizmos (){ 
		Gizmos.color = Color.blue; 
		Gizmos.DrawWireSphere (transform.position, 0.25f); 
	}
}
