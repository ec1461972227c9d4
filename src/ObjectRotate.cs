/*
 * Spins the object about its own axes each frame. After a delay counted in frames, it also
 * switches on the particle emitters of an optional second object. Update sets the OnOff flag, and
 * the coroutine started in Start copies it to every emitter each frame, so a flag set later still
 * reaches them.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class ObjectRotate : MonoBehaviour {
	public float xSpeedMod = 10f;
	public float ySpeedMod;
	public float zSpeedMod;
	public bool xRev;
	public bool yRev;
	public bool zRev;
	public int POnDelay = 10;
	public bool OnOff;
	public GameObject ParticalSystem;
	private int pondelay;
	
	public virtual IEnumerator Start () {
		if (ParticalSystem) {
			Component[] emitters = ParticalSystem.GetComponentsInChildren(typeof(ParticleEmitter));
			while (true) {
				{
					for (int i = 0; i < emitters.Length; i++) {
						if (emitters[i])((ParticleEmitter)emitters[i]).emit = OnOff;
					}
				}
				yield return null;
			}
		}
	}
	
	public virtual void Update () {
		// POnDelay counts Update calls, not seconds: with 10, the flag turns on in the tenth
		// frame, and zero or less never sets it here.
		if (pondelay < POnDelay) {
			pondelay++;
			if (pondelay == POnDelay) OnOff = true;
		}
		// Only positive speeds rotate; the Rev flags, not a negative speed, reverse the direction.
		if (zSpeedMod > 0) {
			if (zRev) transform.RotateAroundLocal(-transform.forward, Time.deltaTime * zSpeedMod); else transform.RotateAroundLocal(transform.forward, Time.deltaTime * zSpeedMod);
		}
		if (xSpeedMod > 0) {
			if (xRev) transform.RotateAroundLocal(-transform.right, Time.deltaTime * xSpeedMod); else transform.RotateAroundLocal(transform.right, Time.deltaTime * xSpeedMod);
		}
		if (ySpeedMod > 0) {
			if (yRev) transform.RotateAroundLocal(-transform.up, Time.deltaTime * ySpeedMod); else transform.RotateAroundLocal(transform.up, Time.deltaTime * ySpeedMod);
		}
	}
}
