/*
 * Rotates the object each frame about the enabled axes at one of three speeds. The speed is either
 * steady, drawn at random from a range anew every frame, or ramped up from zero toward the
 * maximum.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectSpin : MonoBehaviour {
	public bool xRotation;
	public bool yRotation;
	public bool zRotation;
	public float SteadySpinSpeed;
	public float MinSpinSpeed;
	public float MaxSpinSpeed;
	public bool RampUpToSpeed;
	public float RampUpTime;
	public float RampSmoothness = 1f;
	private float spinspeed;
	private float rspeed;
	private int csmoothness;
	
	public virtual void Start () {
		// Each ramp step adds the range divided by RampUpTime and RampSmoothness: a range of 10, a
		// time of 2 and a smoothness of 1 add 5 per step.
		rspeed = (MaxSpinSpeed - MinSpinSpeed) / RampUpTime / RampSmoothness;
	}
	
	public virtual void Update () {
		if (Time.timeScale != 0) {
			float x = 0f;
			float y = 0f;
			float z = 0f;
			if (xRotation) x = 1f;
			if (yRotation) y = 1f;
			if (zRotation) z = 1f;
			if (RampUpToSpeed) {
				if (spinspeed >= MaxSpinSpeed) {
					spinspeed = MaxSpinSpeed;
				} else {
					// The counter starts at zero, so the first step waits RampSmoothness frames
					// plus one; after that, a step comes every RampSmoothness frames.
					if (csmoothness == RampSmoothness) {
						spinspeed += rspeed;
						csmoothness = 0;
					}
					csmoothness++;
				}
			} else if (MaxSpinSpeed - MinSpinSpeed != 0) {
				spinspeed = UnityEngine.Random.Range(MinSpinSpeed, MaxSpinSpeed);
			} else {
				spinspeed = SteadySpinSpeed;
			}
			transform.Rotate(new Vector3(x, y, z) * Time.smoothDeltaTime * spinspeed);
		}
	}
}
