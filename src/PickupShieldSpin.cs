/*
 * Scrolls the renderer's texture diagonally with time and sets the material alpha from a timer
 * that rises and falls. atimedir tells rising (1) from falling (0). With the defaults, alpha
 * climbs from 0 to 0.8 over 0.8 s, falls to 0.3 over 0.5 s, then restarts at 0.
 */
using System;
using UnityEngine;

[Serializable]
public class PickupShieldSpin : MonoBehaviour {
	public Light PickupLight;
	public float AlphaTimeMax = 0.8f;
	public float AlpahTimeMin = 0.3f;
	private float animSpeed = 1f;
	private float alphaSpeed = 0.05f;
	private float startTime;
	private float ctime;
	private int atimedir = 1;
	
	public virtual void Update () {
		if (atimedir == 1) ctime = Time.time - startTime;
		if (ctime >= AlphaTimeMax && atimedir == 1) {
			startTime = Time.time;
			ctime = 0;
			atimedir = 0;
		}
		// While falling, the value counts down from AlphaTimeMax, measured from the moment the
		// rise ended.
		if (atimedir == 0) ctime = AlphaTimeMax - (Time.time - startTime);
		if (ctime <= AlpahTimeMin && atimedir == 0) {
			startTime = Time.time;
			ctime = 0;
			atimedir = 1;
		}
		float mainoffset = Time.time * animSpeed;
		float alphaamount = Time.time * alphaSpeed;
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2(mainoffset, mainoffset);
		Color matColor = GetComponent<Renderer>().material.color;
		matColor.a = ctime;
		GetComponent<Renderer>().material.color = matColor;
	}
}
