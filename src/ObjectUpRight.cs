/*
 * Copies the rotation of the object named Level-Controler onto this object once at start; Update
 * does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectUpRight : MonoBehaviour {
	private GameObject lc;
	
	public virtual void Start () {
		lc = GameObject.Find("Level-Controler");
		transform.rotation = lc.transform.rotation;
	}
	
	public virtual void Update () {
	}
}
