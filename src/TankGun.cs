/*
 * Aims a turret at the nearest object sharing the level ship's tag and fires shells at it. Update
 * rescans targets, turns the turret and gun, and calls FireShell when a shot is due and the target
 * is within OutOfRange, where 0 means unlimited. FireShell shoots only if the player is alive and
 * uncloaked and a forward ray is not blocked. Bolt tanks add a warm-up object and a timed cycle of
 * dish materials before they can shoot again.
 */
using System;
using UnityEngine;

[Serializable]
public class TankGun : MonoBehaviour
{
	public GameObject Turrent;


	public GameObject Gun;


	public GameObject GunBase;


	public float TurrentRotationSpeed;


	public GameObject TargetObject;


	public float SetCheckTime;


	public GameObject ShellSpawn;


	public GameObject Shell;


	public float TimeBetweenFire;


	public float TargetHeight;


	public string BlockedViewTag;


	public LayerMask BlockViewLayers;


	public float AngleAdj;


	public AudioClip FireSound;


	public bool BoltTank;


	public Material[] BoltTankMaterials;


	public float BoltTankFireDelay;


	public GameObject BoltTankZapperDishes;


	public bool CanFireWhileMoving;


	public float OutOfRange;


	public GameObject WarmUpObject;


	private GameObject ctarget;


	private bool NotMoving;


	private int cwnum;


	private object cshippos;


	private bool hasFired;


	private float lastfiretime;


	private object cshiprotation;


	private Vector3 lastpos;


	private GameObject lc;


	private LevelControler lcs;


	private bool btdelay;


	private float btstime;


	private float ctime;


	private float btmctime;


	private float cbtmctime;


	private int cbtmat;


	private bool cleartofire;


	private float stime;


	private GameObject wuo;


	private bool startedtofire;


	/// <summary>
	/// hasFired starts true and lastfiretime starts at 0, so the first shot comes once game time
	/// passes TimeBetweenFire, which is 10 seconds by default.
	/// </summary>
	public TankGun()
	{
		TurrentRotationSpeed = 1;
		SetCheckTime = 2.5f;
		TimeBetweenFire = 10;
		TargetHeight = 3;
		CanFireWhileMoving = true;
		hasFired = true;
	}

	public virtual void Start()
	{
		lastpos = transform.position;
		lc = GameObject.Find("Level-Controler");
		if (lc)
		{
			lcs = (LevelControler)lc.GetComponent(typeof(LevelControler));
			if (lcs && !TargetObject)
			{
				TargetObject = lcs.ShipBody;
			}
		}
		if (BoltTank)
		{
			// Splits the bolt delay evenly over the materials; for example, a 2 second delay with
			// 4 materials advances one material every 0.5 seconds.
			btmctime = BoltTankFireDelay / BoltTankMaterials.Length;
			cbtmctime = btmctime;
		}
		stime = Time.time;
		// ctime is still 0 here, so this call changes nothing until Update has run for longer than
		// SetCheckTime.
		GetClosestTarget();
	}

	public virtual void Update()
	{
		// A bolt shot whose warm-up has started completes here by calling FireShell again once the
		// warm-up object no longer exists. If the target has left range, the warm-up is destroyed
		// and the shot is abandoned.
		if (startedtofire && TargetObject)
		{
			if ((transform.position - TargetObject.transform.position).magnitude < OutOfRange || OutOfRange == 0)
			{
				if (!wuo)
				{
					FireShell();
					startedtofire = false;
				}
			}
			else
			{
				Destroy(wuo);
				startedtofire = false;
			}
		}
		ctime = Time.time;
		GetClosestTarget();
		if (transform.position == lastpos)
		{
			NotMoving = true;
		}
		else
		{
			NotMoving = false;
		}
		lastpos = transform.position;
		if (TargetObject != null)
		{
			TurrentTurn();
			if (NotMoving || CanFireWhileMoving)
			{
				// Ordinary tanks keep hasFired true after a shot until TimeBetweenFire passes.
				// Bolt tanks never set it again, so once it clears, FireShell runs every frame to
				// drive the bolt sequence.
				if (!hasFired)
				{
					if ((transform.position - TargetObject.transform.position).magnitude < OutOfRange || OutOfRange == 0)
					{
						FireShell();
					}
				}
				else if (!(Time.time - lastfiretime <= TimeBetweenFire))
				{
					hasFired = false;
				}
			}
		}
	}

	public virtual void FireShell()
	{
		RaycastHit hitInfo = default(RaycastHit);
		object isDead = null;
		bool isCloaked = false;
		cleartofire = false;
		if (!BoltTank)
		{
			hasFired = true;
		}
		lastfiretime = Time.time;
		GameObject lcObject = null;
		lcObject = GameObject.Find("Level-Controler");
		if (lcObject)
		{
			LevelControler levelControler = (LevelControler)lcObject.GetComponent("LevelControler");
			if (levelControler)
			{
				isDead = levelControler.isDead;
				isCloaked = levelControler.IsCurrentlyCloked;
			}
		}
		// A shot needs the player reported alive and not cloaked, plus a forward ray from
		// ShellSpawn that hits something on BlockViewLayers; if the ray hits nothing, no shot is
		// taken.
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(isDead, false) && !isCloaked && Physics.Raycast(ShellSpawn.transform.position, ShellSpawn.transform.TransformDirection(Vector3.forward), out hitInfo, float.PositiveInfinity, BlockViewLayers))
		{
			if (hitInfo.transform.tag == BlockedViewTag)
			{
				cleartofire = false;
			}
			else if (BoltTank)
			{
				if (!btdelay)
				{
					// The first call spawns the warm-up object under ShellSpawn. Once it no longer
					// exists, a later call shows material 1, shoots and starts the delay timer.
					// WarmUpObject must be assigned for a bolt tank to shoot.
					if (WarmUpObject)
					{
						if (!startedtofire)
						{
							wuo = (GameObject)UnityEngine.Object.Instantiate(WarmUpObject, ShellSpawn.transform.position, ShellSpawn.transform.rotation);
							wuo.transform.parent = ShellSpawn.transform;
							startedtofire = true;
						}
						else if (!wuo)
						{
							BoltTankZapperDishes.renderer.material = BoltTankMaterials[1];
							ShootNow();
							btstime = Time.time;
							btdelay = true;
						}
					}
				}
				else
				{
					BoltTankDelay();
					if (!(ctime - btstime <= BoltTankFireDelay))
					{
						BoltShotEnd();
					}
				}
			}
			else
			{
				ShootNow();
			}
		}
		if (BoltTank && Boo.Lang.Runtime.RuntimeServices.ToBool(isDead))
		{
			BoltTankZapperDishes.renderer.material = BoltTankMaterials[0];
		}
	}

	/// <summary>
	/// Advances at most one material per call each time the time since the shot passes the next
	/// threshold, and clamps at the last material; for example, with 0.5 second steps, passing 0.5
	/// and then 1.0 seconds raises the index to 1 and then 2.
	/// </summary>
	public virtual void BoltTankDelay()
	{
		if (!(ctime - btstime <= cbtmctime))
		{
			cbtmctime += btmctime;
			cbtmat++;
			if (cbtmat > BoltTankMaterials.Length - 1)
			{
				cbtmat = BoltTankMaterials.Length - 1;
			}
			BoltTankZapperDishes.renderer.material = BoltTankMaterials[cbtmat];
		}
	}

	/// <summary>
	/// Restores the step state set in Start so the next bolt shot replays the material cycle from
	/// the beginning and is allowed to start again.
	/// </summary>
	public virtual void BoltShotEnd()
	{
		if (BoltTank)
		{
			cbtmat = 0;
			cbtmctime = btmctime;
			BoltTankZapperDishes.renderer.material = BoltTankMaterials[0];
			btdelay = false;
			cleartofire = true;
		}
	}

	public virtual void ShootNow()
	{
		UnityEngine.Object.Instantiate(Shell, ShellSpawn.transform.position, ShellSpawn.transform.rotation);
		AudioSource.PlayClipAtPoint(FireSound, transform.position);
		if (!BoltTank)
		{
			cleartofire = true;
		}
	}

	/// <summary>
	/// The turret yaws toward the target in the horizontal plane, eased by Slerp at
	/// TurrentRotationSpeed, while the gun's x angle is set outright from height and distance.
	/// </summary>
	public virtual void TurrentTurn()
	{
		Quaternion to = Quaternion.LookRotation(new Vector3(TargetObject.transform.position.x, 0, TargetObject.transform.position.z) - new Vector3(Turrent.transform.position.x, 0, Turrent.transform.position.z));
		Turrent.transform.rotation = Quaternion.Slerp(Turrent.transform.rotation, to, Time.deltaTime * TurrentRotationSpeed);
		Quaternion baseRotation = GunBase.transform.rotation;
		Quaternion aim = Quaternion.LookRotation(new Vector3(TargetObject.transform.position.x, TargetObject.transform.position.y, TargetObject.transform.position.z) - new Vector3(Gun.transform.position.x, Gun.transform.position.y, Gun.transform.position.z));
		aim.w = baseRotation.w;
		aim.x = baseRotation.x;
		aim.y = baseRotation.y;
		float dist = (new Vector3(TargetObject.transform.position.x, 0, TargetObject.transform.position.z) - new Vector3(Gun.transform.position.x, 0, Gun.transform.position.z)).magnitude;
		float height = TargetObject.transform.position.y + TargetHeight - Gun.transform.position.y;
		// Elevation is Atan of the height above the gun over the horizontal distance, scaled by
		// 57.29578 (degrees per radian) and negated, e.g. height 3 at distance 30 gives about -5.7
		// degrees before AngleAdj.
		float angle = 57.29578f * Mathf.Atan(height / dist) * -1;
		float pitch = angle + AngleAdj;
		Quaternion gunRotation = Gun.transform.rotation;
		Vector3 eulerAngles = gunRotation.eulerAngles;
		eulerAngles.x = pitch;
		gunRotation.eulerAngles = eulerAngles;
		Gun.transform.rotation = gunRotation;
	}

	/// <summary>
	/// Every SetCheckTime seconds, picks the nearest object tagged like the level's ShipBody, using
	/// lcs from Start. Objects beyond 100000 units are ignored. With no match, TargetObject becomes
	/// null and Update stops aiming and firing.
	/// </summary>
	public virtual void GetClosestTarget()
	{
		GameObject[] targetlist;
		float dist;
		float tdist;
		GameObject ctarg;
		if (!(ctime - stime <= SetCheckTime))
		{
			stime = Time.time;
			targetlist = GameObject.FindGameObjectsWithTag(lcs.ShipBody.tag);
			dist = 0;
			tdist = 100000;
			ctarg = null;
			for (int i = 0; i < targetlist.Length; i++)
			{
				dist = (transform.position - targetlist[i].transform.position).magnitude;
				if (!(dist >= tdist))
				{
					tdist = dist;
					ctarg = targetlist[i];
				}
			}
			TargetObject = ctarg;
		}
	}

	public virtual void Main()
	{
	}
}
