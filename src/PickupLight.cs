/*
 * Keeps a light a fixed distance above its parent and points it straight down. At start, the up
 * direction of its rotation is taken from one of the parent's four sides.
 */
using System;
using UnityEngine;

[Serializable]
public class PickupLight : MonoBehaviour {
	public float LightDistance = 1.5f;
	public int StartRotation;
	private Vector3 srotation;
	
	public virtual void Start () {
		// Values 0 to 3 pick forward, right, back or left; any other value leaves srotation as a
		// zero vector.
		switch (StartRotation) {
			case 0: srotation = transform.parent.forward; break;
			case 1: srotation = transform.parent.right; break;
			case 2: srotation = -transform.parent.forward; break;
			case 3: srotation = -transform.parent.right; break;
		}
		transform.rotation = Quaternion.LookRotation(-Vector3.up, srotation);
	}
	
	public virtual void Update () {
		transform.position = transform.parent.position + Vector3.up * LightDistance;
	}
}
