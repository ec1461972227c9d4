/*
 * Every TimeBetweenRotation seconds, adds RotateAngle degrees to one local Euler angle.
 * RotationAngle picks the axis: 0 for x, 1 for y and 2 for z. Any other value writes the angles
 * back unchanged. For example, 90, 2 and 1 turn y by 90 about every two seconds.
 */
using UnityEngine;

public class RotateByDegrees : MonoBehaviour {

	public float RotateAngle;
	public float TimeBetweenRotation;
	public int RotationAngle;
	
	private float ctime;
	private float stime;
	
	// Use this for initialization
	public void Start () {
	
		stime = Time.time;
		
	}
	
	// Update is called once per frame
	public void Update () {
		
		ctime = Time.time;		
		
		if(ctime - stime > TimeBetweenRotation)
		{
			float rx;
			float ry;
			float rz;
			
			rx = transform.localEulerAngles.x;
			ry = transform.localEulerAngles.y;
			rz = transform.localEulerAngles.z;
			
			switch(RotationAngle)
			{
				
				case 0:
				rx = rx + RotateAngle;
				break;
				
				case 1:
				ry = ry + RotateAngle;
				break;
				
				case 2:
				rz = rz + RotateAngle;
				break;
				
			}
			
			// The timer restarts from the current time, so a late frame delays every later step.
			stime = Time.time;
			
			transform.localEulerAngles = new Vector3(rx, ry, rz);
		}
	}
}
