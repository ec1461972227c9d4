/*
 * Moves a missile forward at RocketPower units per second. Once TimeBeforeTracking seconds have
 * passed since Start, it steers toward TargetObject with a Slerp. Any collision spawns
 * ObjectExplode at the missile's pose and destroys the missile.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class TurrentMissle : MonoBehaviour
{
	public float RocketPower;
	public GameObject ObjectExplode;
	public int HealthToRemove = 30;
	public float TimeBeforeTracking;
	public float NormalTurnSpeed = 0.5f;
	public float MaxTurnSpeed = 10;
	public float AdjustedHight;
	public GameObject TargetObject;
	private float ctime;
	private float stime;
	private int hasStarted;
	private GameObject tobject;
	private GameObject lc;
	private object lcs;
	private bool cantrack;
	private GameObject RadarObject;

	public virtual void Start()
	{
		stime = Time.time;
	}

	public virtual void Update()
	{
		cantrack = false;
		float turnspeed;
		ctime = Time.time;
		tobject = TargetObject;
		if (tobject)
		{
			cantrack = true;
			Vector3 direction = tobject.transform.position - transform.position;
			Quaternion rotation;
			// Inside 5 units the Slerp rate becomes MaxTurnSpeed; farther away it uses
			// NormalTurnSpeed.
			if ((transform.position - tobject.transform.position).magnitude < 5)
			{
				turnspeed = MaxTurnSpeed;
			}
			else
			{
				turnspeed = NormalTurnSpeed;
			}
			if (cantrack && ctime - stime > TimeBeforeTracking)
			{
				rotation = Quaternion.LookRotation(direction);
				// Slerp by deltaTime times speed eases toward the target heading instead of
				// snapping to it.
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * turnspeed);
			}
		}
		// Thrust is applied along local forward every frame, with or without a target.
		transform.Translate(Vector3.forward * RocketPower * Time.deltaTime);
	}

	public virtual void OnCollisionEnter(Collision collisionInfo)
	{
		DestroyShell();
	}

	public virtual void DestroyShell()
	{
		GameObject explosion = (GameObject)GameObject.Instantiate(ObjectExplode, transform.position, transform.rotation);
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
