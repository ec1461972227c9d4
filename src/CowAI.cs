/*
 * Drives a cow through an integer CowStatus: 1 walk, 2 moo, 3 eat, 4 and 5 the FLYL and FLYR
 * clips, 6 run and 7 held in the beam. Each frame Update reads beam, fire and sickness from the
 * ThrowableObject, Damage and SickCow components on the same object. It moves the cow toward
 * nextpos while it walks or runs, and it calls DesideNext to pick a new status when the cow is
 * stopped or has waited at its target. PlayCowAnimation sets the speed, InAnimation and a timer
 * from the length of the matching clip. CowAnimation reads CowStatus to play that clip.
 */
using System;
using Boo.Lang.Runtime.DynamicDispatching;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CowAI : MonoBehaviour
{
	public float CowWalkSpeed;

	public float CowRunSpeed;

	public float TurnSpeed;

	public AudioClip MooSound;

	public int CowStatus;

	public int CowStopChance;

	public float FenceXMin;

	public float FenceXMax;

	public float FenceZMin;

	public float FenceZMax;

	public float BarnSpawnXMin;

	public float BarnSpawnXMax;

	public float BarnSpawnZMin;

	public float BarnSpawnZMax;

	public float Precision;

	public string[] AvoidTags;

	public string[] StopTags;

	public string[] RunFromTags;

	public float CheckForBlockDistance;

	public bool IsOnFire;

	public bool IsSick;

	public bool SpawnFromBarn;

	public GameObject AnimatedObject;

	public float DecisionDelay;

	public float MinDistance;

	/// <summary>
	/// Copied each frame from the ThrowableObject component.
	/// </summary>
	private bool inbeam;

	/// <summary>
	/// The Y of the spawn point; every target keeps this height.
	/// </summary>
	private float hightfromground;

	private Vector3 nextpos;

	private Quaternion targetRotation;

	/// <summary>
	/// While this is true the cow does not move, decide or look ahead; Update clears it once more
	/// than atime has passed since stime.
	/// </summary>
	private bool InAnimation;

	private bool playedsound;

	private float cspeed;

	private float ctime;

	private float stime;

	private float atime;

	private int lastani;

	/// <summary>
	/// Time of the last decision; DecisionDelay is measured from it.
	/// </summary>
	private float sdtime;

	private bool madedecision;

	public CowAI()
	{
		CowWalkSpeed = 1f;
		CowRunSpeed = 3f;
		TurnSpeed = 2f;
		CowStopChance = 25;
		Precision = 3f;
		CheckForBlockDistance = 2f;
		DecisionDelay = 2f;
		MinDistance = 10f;
	}

	public virtual void GetNextPos()
	{
		float x = default(float);
		float z = default(float);
		Vector3 candidate = default(Vector3);
		RaycastHit hit = default(RaycastHit);
		Vector3 direction = default(Vector3);
		float distance = default(float);
		// Candidates are drawn until the ray to one hits nothing and it lies farther than MinDistance.
		for (int state = 1; state > 0; state++)
		{
			x = UnityEngine.Random.Range(FenceXMin, FenceXMax);
			z = UnityEngine.Random.Range(FenceZMin, FenceZMax);
			candidate = new Vector3(x, hightfromground, z);
			direction = (candidate - transform.position).normalized;
			distance = (transform.position - candidate).magnitude;
			// A hit keeps state positive whether or not its tag is in AvoidTags, so any
			// obstruction leads to another draw.
			if (Physics.Raycast(transform.position, direction, out hit, distance))
			{
				int i = 0;
				while (i < AvoidTags.Length)
				{
					if (hit.collider.tag == AvoidTags[i])
					{
						state = 1;
					}
					i++;
				}
			}
			else if (!(distance <= MinDistance))
			{
				// The loop's state++ turns -1 into 0, which ends the loop.
				state = -1;
			}
			else
			{
				state = 1;
			}
		}
		nextpos = candidate;
	}

	public virtual void BarnGetNextPos()
	{
		float x = UnityEngine.Random.Range(BarnSpawnXMin, BarnSpawnXMax);
		float z = UnityEngine.Random.Range(BarnSpawnZMin, BarnSpawnZMax);
		nextpos = new Vector3(x, hightfromground, z);
	}

	public virtual void Start()
	{
		hightfromground = transform.position.y;
		// A cow that is burning or sick at spawn starts running, in status 6.
		if (IsOnFire || IsSick)
		{
			cspeed = CowRunSpeed;
			InAnimation = false;
			CowStatus = 6;
		}
		else
		{
			cspeed = CowWalkSpeed;
		}
		if (SpawnFromBarn)
		{
			BarnGetNextPos();
		}
		else
		{
			GetNextPos();
		}
		sdtime = Time.time;
	}

	public virtual void PlayCowAnimation(int AnimationStatus, string fromfunction)
	{
		MonoBehaviour.print(fromfunction);
		// A moo straight after a moo becomes status 3 or 4, because Range(3, 5) on ints excludes
		// 5.
		if (lastani == 2 && CowStatus == 2)
		{
			CowStatus = UnityEngine.Random.Range(3, 5);
		}
		// Each branch reads the clip length into atime; a status outside 1 to 7 keeps the previous
		// atime and speed.
		int cowStatus = CowStatus;
		if (cowStatus == 1)
		{
			atime = AnimatedObject.animation.GetClip("WALKING").length;
			cspeed = CowWalkSpeed;
			InAnimation = false;
		}
		else if (cowStatus == 2)
		{
			atime = AnimatedObject.animation.GetClip("MOO").length;
			cspeed = 0f;
			// playedsound limits the moo sound to one per animation; Update resets it when the
			// animation ends.
			if (!playedsound)
			{
				AudioSource.PlayClipAtPoint(MooSound, transform.position);
				playedsound = true;
			}
			InAnimation = true;
		}
		else if (cowStatus == 3)
		{
			atime = AnimatedObject.animation.GetClip("EAT").length;
			cspeed = 0f;
			InAnimation = true;
		}
		else if (cowStatus == 4)
		{
			atime = AnimatedObject.animation.GetClip("FLYL").length;
			cspeed = 0f;
			InAnimation = true;
		}
		else if (cowStatus == 5)
		{
			atime = AnimatedObject.animation.GetClip("FLYR").length;
			cspeed = 0f;
			InAnimation = true;
		}
		else if (cowStatus == 6)
		{
			atime = AnimatedObject.animation.GetClip("WALKING").length;
			cspeed = CowRunSpeed;
			InAnimation = false;
		}
		else if (cowStatus == 7)
		{
			atime = AnimatedObject.animation.GetClip("WALKING").length;
			cspeed = 0f;
			InAnimation = true;
		}
		stime = Time.time;
		lastani = CowStatus;
	}

	public virtual void DesideNext()
	{
		// The stop status is 2, 3 or 4.
		int stopStatus = UnityEngine.Random.Range(2, 5);
		// A cow that is burning, sick or in the beam keeps its status and only replays its
		// animation.
		if (!IsOnFire && !IsSick && !inbeam)
		{
			// Range(1, 100) gives 1 to 99, so with CowStopChance at 25 the cow stops on 24 of 99
			// rolls.
			int roll = UnityEngine.Random.Range(1, 100);
			if (roll < CowStopChance)
			{
				CowStatus = stopStatus;
			}
			else
			{
				GetNextPos();
				CowStatus = 1;
			}
		}
		PlayCowAnimation(CowStatus, "Deside Next");
		sdtime = Time.time;
	}

	public virtual void CheckForBlockedPath()
	{
		RaycastHit hit = default(RaycastHit);
		if (!InAnimation)
		{
			// Casts in the direction the cow faces, up to CheckForBlockDistance.
			if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, CheckForBlockDistance))
			{
				for (int i = 0; i < StopTags.Length; i++)
				{
					if (hit.collider.tag == StopTags[i])
					{
						MonoBehaviour.print("Hit Tag = " + hit.collider.tag);
						CowStatus = UnityEngine.Random.Range(2, 5);
						PlayCowAnimation(CowStatus, "CheckForBlock");
						return;
					}
				}
				int j = 0;
				while (j < AvoidTags.Length)
				{
					if (hit.collider.tag == AvoidTags[j])
					{
						GetNextPos();
						break;
					}
					j++;
				}
			}
			else
			{
				// With nothing ahead a new target is also drawn, so a clear path runs GetNextPos
				// again on that call.
				GetNextPos();
			}
		}
	}

	public virtual void Update()
	{
		ctime = Time.time;
		// The beam check comes first and returns early, so it overrides fire, sickness and
		// movement.
		inbeam = ((ThrowableObject)gameObject.GetComponent(typeof(ThrowableObject))).InBeam;
		if (inbeam)
		{
			CowStatus = 7;
			PlayCowAnimation(CowStatus, "Update In Beam");
			cspeed = 0f;
			InAnimation = true;
			return;
		}
		if (!InAnimation)
		{
			IsOnFire = ((Damage)gameObject.GetComponent(typeof(Damage))).onfire;
			IsSick = ((SickCow)gameObject.GetComponent(typeof(SickCow))).IsSick;
			if (IsOnFire || IsSick)
			{
				CowStatus = 6;
				PlayCowAnimation(CowStatus, "Update Onfire or Sick");
			}
			// The cow only turns and moves while farther than Precision from its target and in a
			// moving status, 1 walk or 6 run; stopped short of it (by a stop tag or the beam) it
			// decides again.
			if (!((transform.position - nextpos).magnitude <= Precision))
			{
				if (CowStatus == 1 || CowStatus == 6)
				{
					targetRotation = Quaternion.LookRotation(nextpos - transform.position, Vector3.up);
					transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * TurnSpeed);
					// Moves along local forward, so the cow travels the way it faces while the
					// slerp turns it toward nextpos.
					transform.Translate(Vector3.forward * Time.smoothDeltaTime * cspeed, Space.Self);
				}
				else
				{
					DesideNext();
				}
			}
			else
			{
				MonoBehaviour.print("at Point");
				// At the target the cow waits until more than DecisionDelay has passed since the
				// last decision.
				if (!(ctime - sdtime <= DecisionDelay))
				{
					DesideNext();
				}
			}
		}
		else if (!(ctime - stime <= atime))
		{
			playedsound = false;
			InAnimation = false;
		}
		// Checked again after the animation branch, so a cow freed this frame looks ahead at once.
		if (!InAnimation)
		{
			CheckForBlockedPath();
		}
	}
}
