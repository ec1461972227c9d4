/*
 * Drives a truck passenger that lobs a spawned object at a target. Each frame Update aims
 * SpawnLocation through CheckTarget. While the sight line is open, no spawned object is alive and
 * FireDelay has passed, it starts AnimationPlay, which runs one stage per coroutine: light, then
 * throw, then return, which raises canFire. Update then spawns ObjectToSpawn, and SpawnObject
 * resets the stage counter and plays the idle light clip. While the spawned object lives and the
 * path is open, sspawntime keeps moving forward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class TruckMolotovThrow : MonoBehaviour
{
	public GameObject ObjectToSpawn;
	public float FireDelay;
	public GameObject SpawnLocation;
	public GameObject TargetObject;
	public string BlockedViewTag;
	public LayerMask BlockViewLayers;
	public float TargetHightAdj = 1;
	private float sspawntime;
	private float cspawntime;
	private GameObject spnobj;
	private int intn;
	private int AnimationStatus;
	private bool canFire;
	private bool animating;
	private float timetoyield;
	private object throwrotation;
	private bool cleartofire;
	private GameObject lc;
	private LevelControler lcs;

	/// <summary>
	/// Finds the level controller by name. An unset TargetObject falls back to the controller's
	/// ShipBody.
	/// </summary>
	public virtual void Start()
	{
		lc = GameObject.Find("Level-Controler");
		if (lc)
		{
			lcs = (LevelControler)lc.GetComponent(typeof(LevelControler));
		}
		if (!TargetObject)
		{
			TargetObject = lcs.ShipBody;
		}
	}

	public virtual void SpawnObject()
	{
		spnobj = (GameObject)GameObject.Instantiate(ObjectToSpawn, SpawnLocation.transform.position, SpawnLocation.transform.rotation);
		// Returning to stage 0 makes the next AnimationPlay run start the sequence over from the
		// light clip.
		AnimationStatus = 0;
		StartCoroutine(AnimationIdle());
	}

	/// <summary>
	/// Recomputes cleartofire from scratch on each call. It ends true only when the player is alive
	/// and uncloaked, and a ray toward the target hits a collider on BlockViewLayers whose tag
	/// differs from BlockedViewTag.
	/// </summary>
	public virtual void CheckTarget()
	{
		object isDead = null;
		bool isCloaked = false;
		RaycastHit hit = default(RaycastHit);
		// Aims at a point TargetHightAdj units above the target, so the forward ray and the spawn
		// rotation both follow that point.
		SpawnLocation.transform.LookAt(TargetObject.transform.position + new Vector3(0, TargetHightAdj, 0));
		cleartofire = false;
		if(lcs)
		{
			isDead = lcs.isDead;
			isCloaked = lcs.IsCurrentlyCloked;
		}
		// isDead stays null when no LevelControler was found, and null doesn't compare equal to
		// false here, so without a controller the path stays closed.
		if(RuntimeServices.EqualityOperator(isDead, false) && !isCloaked)
		{
			// A ray that hits nothing leaves cleartofire false; some collider in the mask has to
			// be struck.
			if (Physics.Raycast(SpawnLocation.transform.position, SpawnLocation.transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, BlockViewLayers))
			{
				if (hit.transform.tag == BlockedViewTag)
				{
					cleartofire = false;
				}
				else
				{
					cleartofire = true;
				}
			}
		}
	}

	public virtual void Update()
	{
		CheckTarget();
		if (cleartofire)
		{
			cspawntime = Time.time;
			// A live spawned object blocks any new throw.
			if (!spnobj)
			{
				if (cspawntime - sspawntime > FireDelay)
				{
					// Each stage starts once the previous one has ended; canFire is set only once
					// the sequence reaches its third stage.
					if (!animating) StartCoroutine(AnimationPlay());
					if (canFire)
					{
						SpawnObject();
						canFire = false;
					}
				}
			}
			else
			{
				// Restarting the clock while the object lives means FireDelay counts from the
				// frame it is gone. For example, FireDelay 3 allows the next throw no sooner than
				// 3 seconds later.
				sspawntime = Time.time;
			}
		}
	}

	/// <summary>
	/// Searches direct children for FarmTruckPassanger, then that child's children for
	/// farmerriggedpassanger. It cross-fades the rig to its light clip and waits for the clip's
	/// length.
	/// </summary>
	public virtual IEnumerator AnimationIdle()
	{
		IEnumerator children = UnityRuntimeServices.GetEnumerator(transform);
		while(children.MoveNext())
		{
			object childItem = children.Current;
			Transform child = (Transform)RuntimeServices.Coerce(childItem, typeof(Transform));
			if (child.name == "FarmTruckPassanger")
			{
				IEnumerator subchildren = UnityRuntimeServices.GetEnumerator(child);
				UnityRuntimeServices.Update(children, child);
				while(subchildren.MoveNext())
				{
					object subchildItem = subchildren.Current;
					Transform subchild = (Transform)RuntimeServices.Coerce(subchildItem, typeof(Transform));
					if (subchild.name == "farmerriggedpassanger")
					{
						subchild.animation.CrossFade("light");
						UnityRuntimeServices.Update(subchildren, subchild);
						timetoyield = subchild.animation.GetClip("light").length;
						UnityRuntimeServices.Update(subchildren, subchild);
						yield return new WaitForSeconds(timetoyield);
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs one throw stage per call, chosen by AnimationStatus, and keeps animating true until its
	/// wait ends so that Update starts no overlapping run. Stages 0 and 1 each advance the counter
	/// after their clip length. Stage 2 leaves the counter at 2, so later runs replay the return
	/// stage until SpawnObject resets it.
	/// </summary>
	public virtual IEnumerator AnimationPlay()
	{
		animating = true;
		IEnumerator children = UnityRuntimeServices.GetEnumerator(transform);
		while(children.MoveNext())
		{
			object childItem = children.Current;
			Transform child = (Transform)RuntimeServices.Coerce(childItem, typeof(Transform));
			if (child.name == "FarmTruckPassanger")
			{
				IEnumerator subchildren = UnityRuntimeServices.GetEnumerator(child);
				UnityRuntimeServices.Update(children, child);
				while(subchildren.MoveNext())
				{
					object subchildItem = subchildren.Current;
					Transform subchild = (Transform)RuntimeServices.Coerce(subchildItem, typeof(Transform));
					if (subchild.name == "farmerriggedpassanger")
					{
						switch(AnimationStatus)
						{
							case 0:
							{
								subchild.animation.CrossFade("light");
								UnityRuntimeServices.Update(subchildren, subchild);
								timetoyield = subchild.animation.GetClip("light").length;
								UnityRuntimeServices.Update(subchildren, subchild);
								yield return new WaitForSeconds(timetoyield);
								AnimationStatus = 1;
								break;
							}
							case 1:
							{
								subchild.animation.CrossFade("throw");
								UnityRuntimeServices.Update(subchildren, subchild);
								timetoyield = subchild.animation.GetClip("throw").length;
								UnityRuntimeServices.Update(subchildren, subchild);
								yield return new WaitForSeconds(timetoyield);
								AnimationStatus = 2;
								break;
							}
							case 2:
							{
								// canFire rises before the wait, so Update can spawn the object
								// while the return clip plays.
								canFire = true;
								subchild.animation.CrossFade("return");
								UnityRuntimeServices.Update(subchildren, subchild);
								yield return new WaitForSeconds(timetoyield);
								timetoyield = subchild.animation.GetClip("return").length;
								UnityRuntimeServices.Update(subchildren, subchild);
								break;
							}
						}
					}
				}
			}
		}
		animating = false;
	}

	public virtual void Main()
	{
	}
}
