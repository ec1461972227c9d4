/*
 * Moves the object at start to world height DistanceFromGround, keeping its x and z; Update does
 * nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class OnGroundObject : MonoBehaviour {
	public float DistanceFromGround;
	
	public virtual void Start () {
		transform.position = new Vector3(transform.position.x, DistanceFromGround, transform.position.z);
	}
	
	public virtual void Update () {
	}
}
