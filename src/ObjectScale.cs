/*
 * Changes an object's local scale from the From values toward the To values in equal per-frame
 * steps. It then either stops or, with ReverseScale, shrinks back and repeats. Start turns the
 * requested time into a frame count, and Update counts frames to know when a pass ends.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectScale : MonoBehaviour {
	public GameObject ObjectToScale;
	public float ScaleXFrom = 1f;
	public float ScaleXTo = 1f;
	public float ScaleYFrom = 1f;
	public float ScaleYTo = 1f;
	public float ScaleZFrom = 1f;
	public float ScaleZTo = 1f;
	public bool ReverseScale;
	private bool AtTop;
	private bool AtBottom = true;
	private float scalexunits;
	private float scaleyunits;
	private float scalezunits;
	private float timecount;
	private float ctimecount;
	public float ApproxTimeForScaleToComplete = 5f;
	
	public virtual void Start () {
		// The frame count comes from the first frame's delta time: at 0.02 s per frame, 5 s gives
		// 250 steps, each adding a 250th of the range, so later frame-rate changes alter the real
		// duration.
		timecount = ApproxTimeForScaleToComplete / Time.deltaTime;
		scalexunits = (ScaleXTo - ScaleXFrom) / timecount;
		scaleyunits = (ScaleYTo - ScaleYFrom) / timecount;
		scalezunits = (ScaleZTo - ScaleZFrom) / timecount;
	}
	
	public virtual void Update () {
		if (ctimecount >= timecount) {
			ctimecount = 0;
			if (ReverseScale) {
				// Reversing flips both flags, so the direction alternates; without it, both become
				// false and scaling stops.
				if (AtTop) AtTop = false; else AtTop = true;
				if (AtBottom) AtBottom = false; else AtBottom = true;
			} else {
				AtTop = false;
				AtBottom = false;
			}
		}
		if (!AtTop && AtBottom) ObjectToScale.transform.localScale = ObjectToScale.transform.localScale + new Vector3(scalexunits, scaleyunits, scalezunits);
		if (AtTop && !AtBottom) ObjectToScale.transform.localScale = ObjectToScale.transform.localScale - new Vector3(scalexunits, scaleyunits, scalezunits);
		ctimecount += 1f;
	}
}
