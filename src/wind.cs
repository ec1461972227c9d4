using UnityEngine;

[System.Serializable]
/// <summary>
/// This is the actual wind script, it needs to be one object in the level. This is the main script for wind.
/// </summary>
public class Wind : MonoBehaviour//script to run wind
{
	public Vector3 WindDir;//Wind Direction Vector
	public float WindSpeed;//Wind Speed
	public float MaxWindSpeed;//Maximum Wind Speed
	public float WindChangeFrequency;//Wind Change time
	public float WindStopMaxFrequency;//how long can the wind stop
	
	private Vector3 cwinddir;//current wind direction placeholder
	private float windchangespeed;//wind change speed placeholder
	private float nextrotdir;//next rotation direction
	private float rotchangetime;//how long can it rotate before stopping
	
	
	private bool changewinddir;//boolean to determine wind changing
	private float swctime;//starting wind time place holder
	private float ctime;//current time place holder
	
	
	/// <summary>
	/// Initializes this instance.
	/// </summary>
	public virtual void  Start (){
		// This is the degrees turned around y on every frame while the wind is changing, in the
		// range -1 to 1.
		nextrotdir = Random.Range(-1.0f, 1.0f); 
		swctime = Time.time;
		rotchangetime = Random.Range(1.0f, WindStopMaxFrequency);
		Quaternion deftorot = Random.rotation;
		// Only the y and w parts of the random rotation are kept, so the start rotation has no x
		// or z component.
		transform.rotation = new Quaternion(0, deftorot.y, 0, deftorot.w);
		WindSpeed = Random.Range( 0.0f,  MaxWindSpeed );
	}
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	public virtual void  Update (){ 
		ctime = Time.time;
		if(changewinddir){  //Rotates at a random rotation
			transform.Rotate(0,nextrotdir,0);
		}
		// The cycle is steady for WindChangeFrequency seconds, then turns for 1 to
		// WindStopMaxFrequency seconds, and repeats. A new speed and turn rate are rolled at the
		// start of each turn.
		if ( !(ctime - swctime <= WindChangeFrequency) && !changewinddir ){  //if time is up and wind hasnt started to change begin movement
			changewinddir = true;
			swctime = Time.time;
			rotchangetime = Random.Range(1.0f, WindStopMaxFrequency);
			nextrotdir = Random.Range(-1.0f, 1.0f); 
			WindSpeed = Random.Range( 0.0f,  MaxWindSpeed );
		}
		// The turn length is measured from the moment turning began, because swctime was reset
		// when it started.
		if(!(ctime - swctime <= rotchangetime) && changewinddir){  //if we need to stop rotation and were rotating, stop it
			changewinddir = false;
			swctime = Time.time;
		}
	}
	public virtual void  OnDrawGizmos (){ 
		Gizmos.color = Color.blue; 
		Gizmos.DrawWireSphere (transform.position, 0.75f); 
	}
}
