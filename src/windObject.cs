using UnityEngine;

[System.Serializable]
/// <summary>
/// This script tells an object to blow based on wind speed and direction. to controle objects, add a blank gameobject as a child of the object and add this script, if this object can blow around, then add Rigibody.
/// </summary>
public class WindObject : MonoBehaviour//Makes objects blow
{
	public float WindStrengthAdj = 1;//adjust the amount of wind that will blow the object, use if two obejcts are moving at different speeds but use the same amount of wind....
	public bool CanBeBlown = true;//can the object be blown or is it just using the wind weather
	
	private GameObject wind;//wind game object
	private Wind windscript;//wind script main scirpt
	private Vector3 cwinddir;//Wind Direction Name
	private float cwindspeed;//Wind Speed Name
	
	/// <summary>
	/// Initializes this instance.
	/// </summary>
	public virtual void  Start (){
		// The scene needs an object named exactly "Wind" that has a Wind component.
		wind = GameObject.Find("Wind");
		windscript = (Wind)wind.GetComponent(typeof(Wind));
		cwinddir = windscript.WindDir;
		cwindspeed = windscript.WindSpeed;
	}
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	public virtual void  Update (){
		cwinddir = windscript.WindDir;
		cwindspeed = (windscript.WindSpeed * WindStrengthAdj);
		
		// The push goes to the parent, which therefore needs a Rigidbody. With WindSpeed 4 and
		// WindStrengthAdj 0.5, the force each frame is WindDir times 2.
		if ( transform.parent && CanBeBlown)//checks to make sure there is a parent, if there is then try to push it..
			transform.parent.rigidbody.AddForce(cwinddir * cwindspeed);
	}
	public virtual void  OnDrawGizmos (){ 
		Gizmos.color = Color.blue; 
		Gizmos.DrawWireCube (transform.position, Vector3.one); 
	}
}
