/*
 * Holds per-waypoint settings, deactivates its own object once play starts, and in the editor
 * draws the stop-sign view lines.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class WayPoint : MonoBehaviour
{
	public float StopTime = 3;
	public Vector3 CheckRightOffset = new Vector3(0, 0, 1);
	public Vector3 CheckLeftOffset = new Vector3(0, 0, 1);
	public float ViewDistanceRight = 10;
	public float ViewDistanceLeft = 10;
	public bool PartOfLoop = true;
	public bool StopSign;
	public bool IsChainEnd;
	public bool IsASwitch;
	public bool IsAPullOffSwitch;
	public GameObject[] SwitchWayPointSystems;
	public GameObject PullOffWayPointSystem;
	public GameObject ObjectAtPullOff;

	public virtual void Start()
	{
		gameObject.active = false;
	}

	public virtual void OnDrawGizmos()
	{
		if (StopSign)
		{
			Gizmos.color = Color.red;
			// Offsets are added in world space without rotation. Example: at the origin with
			// offset (0,0,1), right (1,0,0) and distance 10, the line runs from (0,0,1) to
			// (10,0,1).
			Vector3 rightStart = transform.position + CheckRightOffset;
			Gizmos.DrawLine(rightStart, transform.position + CheckRightOffset + transform.right * ViewDistanceRight);
			Gizmos.color = Color.red;
			Vector3 leftStart = transform.position + CheckLeftOffset;
			Gizmos.DrawLine(leftStart, transform.position + CheckLeftOffset + -(transform.right * ViewDistanceLeft));
		}
	}

	public virtual void Main()
	{
	}
}
