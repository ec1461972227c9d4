/*
 * Aims and fires a turret at the nearest object tagged like the player's ship. Update refreshes
 * the target every SetCheckTime seconds, yaws TurrentBase and pitches TurrentMain toward it. When
 * it is standing still, or moving with CanFireOnTheMove set, Update calls FireShell once every
 * TimeBetweenFire seconds. Shots cycle through the ProjectileSpawn points; after the last one the
 * turret is unloaded until ReloadNow runs, which Update triggers after ReloadTime when CanReload
 * is set.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Turrent : MonoBehaviour
{
	public GameObject TurrentBase;
	public GameObject TurrentMain;
	public float TurrentRotationSpeed = 1;
	public GameObject[] ProjectileSpawn;
	public bool HideProjectileProps;
	public GameObject[] ProjectileProps;
	public GameObject Projectile;
	public float TimeBetweenFire = 10;
	public float TargetHeight = 3;
	public string BlockedViewTag;
	public LayerMask BlockViewLayers;
	public float AngleAdj;
	public float AngleDisAdj;
	public AudioClip FireSound;
	public bool CanFireOnTheMove = true;
	public bool CanReload;
	public float ReloadTime;
	public float RotationMin;
	public float RotationMax;
	public GameObject TargetObject;
	public float SetCheckTime = 2.5f;
	private float ctime;
	private float stime;
	private GameObject ctarget;
	private bool NotMoving;
	private int cwnum;
	private object cshippos;
	/// <summary>
	/// Starts true with lastfiretime at 0, so the first shot comes no sooner than when Time.time
	/// passes TimeBetweenFire.
	/// </summary>
	private bool hasFired = true;
	private float lastfiretime;
	private object cshiprotation;
	private Vector3 lastpos;
	private GameObject lc;
	private LevelControler lcs;
	private bool isloaded = true;
	/// <summary>
	/// Index of the next ProjectileSpawn point; it wraps to 0 when the turret unloads.
	/// </summary>
	private int cpsnum;
	private float srltime;

	public virtual void Start()
	{
		lastpos = transform.position;
		lc = GameObject.Find("Level-Controler");
		if (lc)
		{
			lcs = (LevelControler)lc.GetComponent(typeof(LevelControler));
		}
		if (lcs && !TargetObject)
		{
			TargetObject = lcs.ShipBody;
		}
		// ctime is still 0 here, so with a non-negative SetCheckTime the call below does not
		// rescan, and the first scan waits for Update.
		stime = Time.time;
		// GetClosestTarget reads lcs.ShipBody once the check time passes.
		GetClosestTarget();
	}

	/// <summary>
	/// Reveals the props that FireShell hid, when HideProjectileProps is set, and marks the turret
	/// loaded.
	/// </summary>
	public virtual void ReloadNow()
	{
		if (HideProjectileProps)
		{
			for(int a = 0; a < ProjectileProps.Length; a++) 
			{
				ProjectileProps[a].active = true;
			}
		}
		isloaded = true;
	}

	public virtual void Update()
	{
		ctime = Time.time;
		GetClosestTarget();
		// A stationary turret may always fire; a moving one may fire only when CanFireOnTheMove is
		// set.
		if (transform.position == lastpos)
		{
			NotMoving = true;
		}
		else
		{
			NotMoving = CanFireOnTheMove;
		}
		lastpos = transform.position;
		if (TargetObject != null)
		{
			TurrentTurn();
			if (NotMoving)
			{
				if (!hasFired)
				{
					FireShell();
				}
				else
				{
					// Clearing hasFired here makes FireShell run on the next eligible frame.
					if (Time.time - lastfiretime > TimeBetweenFire)
					{
						hasFired = false;
					}
				}
			}
		}
		if (CanReload)
		{
			if (!isloaded)
			{
				if (ctime - srltime > ReloadTime)
				{
					ReloadNow();
				}
			}
		}
	}

	/// <summary>
	/// Sets hasFired and lastfiretime before any check, so a shot held back by death, cloak, a
	/// blocked sight line or an empty load still waits a full TimeBetweenFire.
	/// </summary>
	public virtual void FireShell()
	{
		RaycastHit hit = new RaycastHit();
		object isDead = null;
		bool isCloaked = false;
		hasFired = true;
		lastfiretime = Time.time;
		GameObject lcObject = null;
		lcObject = GameObject.Find("Level-Controler");
		if(lcObject)
		{
			// Looks the controller up again into a local rather than using the field.
			LevelControler lcs = (LevelControler)lcObject.GetComponent(typeof(LevelControler));
			if(lcs)
			{
				isDead = lcs.isDead;
				isCloaked = lcs.IsCurrentlyCloked;
			}
		}
		if(RuntimeServices.EqualityOperator(isDead, false) && !isCloaked)
		{
			Vector3 toTarget = TargetObject.transform.position - TurrentMain.transform.position;
			if (Physics.Raycast(TurrentMain.transform.position, toTarget, out hit, Mathf.Infinity, BlockViewLayers))
			{
				if (hit.transform.tag != BlockedViewTag)
				{
					if (isloaded)
					{
						Vector3 spawnPosition = ProjectileSpawn[cpsnum].transform.position;
						Quaternion spawnRotation = ProjectileSpawn[cpsnum].transform.rotation;
						GameObject projectile = (GameObject)GameObject.Instantiate(Projectile, spawnPosition, spawnRotation);
						AudioSource.PlayClipAtPoint(FireSound, spawnPosition);
						if (HideProjectileProps)
						{
							ProjectileProps[cpsnum].active = false;
						}
						// Example with two spawn points: shots leave from point 0, then point 1,
						// then cpsnum reaches 2 and the turret unloads. Without CanReload it stays
						// unloaded.
						cpsnum++;
						if (cpsnum == ProjectileSpawn.Length)
						{
							srltime = Time.time;
							isloaded = false;
							cpsnum = 0;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Yaws TurrentBase on the horizontal plane by Slerp, so it turns gradually at
	/// TurrentRotationSpeed. It sets TurrentMain's pitch directly.
	/// </summary>
	public virtual void TurrentTurn()
	{
		Quaternion newtrot2 = Quaternion.LookRotation(new Vector3(TargetObject.transform.position.x, 0, TargetObject.transform.position.z) - new Vector3(TurrentBase.transform.position.x, 0, TurrentBase.transform.position.z));
		TurrentBase.transform.rotation = Quaternion.Slerp(TurrentBase.transform.rotation, newtrot2, Time.deltaTime * TurrentRotationSpeed);
		float dissta = (new Vector3(TargetObject.transform.position.x, 0, TargetObject.transform.position.z) - new Vector3(TurrentMain.transform.position.x, 0, TurrentMain.transform.position.z)).magnitude;
		float yhei = TargetObject.transform.position.y + TargetHeight - TurrentMain.transform.position.y;
		// Converts the elevation angle to degrees and negates it, so a target above the barrel
		// gives a negative pitch. Example: 5 units up at 5 units away gives atan(1), which is 45
		// degrees, so feta is -45.
		float feta = 57.29578f * Mathf.Atan(yhei/dissta) * -1;
		// Clamps the angle's magnitude into RotationMin..RotationMax and keeps its sign. With
		// RotationMax 30, the -45 example becomes -30.
		if (!(feta <= 0))
		{
			if (!(feta <= RotationMax))
			{
				feta = RotationMax;
			}
			if (!(feta >= RotationMin))
			{
				feta = RotationMin;
			}
		}
		else
		{
			if (!(feta * -1 <= RotationMax))
			{
				feta = RotationMax * -1;
			}
			if (!(feta * -1 >= RotationMin))
			{
				feta = RotationMin * -1;
			}
		}
		// Adds a fixed offset plus one that grows with the full 3D distance from the turret root.
		// For example, AngleAdj 2 and AngleDisAdj 0.1 at 50 units add 7 degrees.
		float pitch = feta + (AngleAdj + ((transform.position - TargetObject.transform.position).magnitude * AngleDisAdj));
		Quaternion mainRotation = TurrentMain.transform.rotation;
		Vector3 angles = mainRotation.eulerAngles;
		// Only the x Euler angle changes; y and z keep their current values.
		angles.x = pitch;
		mainRotation.eulerAngles = angles;
		TurrentMain.transform.rotation = mainRotation;
	}

	/// <summary>
	/// Rescans only when more than SetCheckTime seconds have passed since stime. The scan picks the
	/// closest object carrying ShipBody's tag and keeps the first one on ties. It sets TargetObject
	/// to null when none lies within 100000 units, which stops turning and firing in Update.
	/// </summary>
	public virtual void GetClosestTarget()
	{
		GameObject[] targetlist;
		float dist;
		float distance = 100000;
		GameObject target = null;
		if (!(ctime - stime <= SetCheckTime))
		{
			stime = Time.time;
			targetlist = GameObject.FindGameObjectsWithTag(lcs.ShipBody.tag);
			dist = 0;
			distance = 100000;
			target = null;
			for(int i = 0; i < targetlist.Length; i++)
			{
				GameObject tOb = targetlist[i];
				dist = (transform.position - tOb.transform.position).magnitude;
				if (!(dist >= distance))
				{
					distance = dist;
					target = tOb;
				}
			}
			TargetObject = target;
		}
	}

	public virtual void Main()
	{
	}
}
