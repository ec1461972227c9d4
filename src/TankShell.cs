/*
 * Moves a shell forward each frame and raycasts CheckDistance ahead. A hit on a ShipTags entry
 * deals HealthToRemove damage, a "Shield" hit notifies the shield, and "blockview" or "death" just
 * explode it. With IsTurrentShot set, targets come from EnemyTags and damage goes to HueyHit or
 * Damage components instead of the level's CurrentHealth.
 */
using System;
using UnityEngine;

[Serializable]
public class TankShell : MonoBehaviour
{
	public float ShellPower;


	public bool RandomPower;


	public float ShellMinPower;


	public GameObject ShellExplode;


	public int HealthToRemove;


	public GameObject BulletHitShipSoundObject;


	public GameObject BulletHitGroundSoundObject;


	public float CheckDistance;


	public string[] ShipTags;


	public string[] OtherTags;


	public string[] EnemyTags;


	public bool IsTurrentShot;


	private bool HitShield;


	private int hasStarted;


	private GameObject hitsoundobject;


	private GameObject lc;


	private LevelControler lcs;


	/// <summary>
	/// Start later fills both tag arrays and sets CheckDistance to 0.75, so only EnemyTags keeps
	/// its Inspector value.
	/// </summary>
	public TankShell()
	{
		HealthToRemove = 25;
		CheckDistance = 1;
		ShipTags = new string[2];
		OtherTags = new string[2];
	}

	public virtual void Start()
	{
		lc = GameObject.Find("Level-Controler");
		lcs = (LevelControler)lc.GetComponent(typeof(LevelControler));
		if (!IsTurrentShot)
		{
			ShipTags[0] = "ShipBody";
			ShipTags[1] = "SpaceShip";
		}
		else
		{
			ShipTags = EnemyTags;
		}
		OtherTags[0] = "blockview";
		OtherTags[1] = "death";
		CheckDistance = 0.75f;
	}

	public virtual void Update()
	{
		float power = ShellPower;
		if (RandomPower)
		{
			// Speed is rerolled every frame between ShellMinPower and ShellPower, so the rate
			// varies along the flight.
			power = UnityEngine.Random.Range(ShellMinPower, ShellPower);
		}
		transform.Translate(Vector3.forward * power * Time.deltaTime);
		RaycastHit hitInfo = default(RaycastHit);
		string hitTag;
		if (Physics.Raycast(transform.position, transform.forward, out hitInfo, CheckDistance))
		{
			hitTag = hitInfo.transform.tag;
			for (int i = 0; i < ShipTags.Length; i++)
			{
				// HitShield stops further hits after a shield contact. Destroy takes effect only
				// at the end of the frame, so the checks below still run this frame.
				if (hitTag == ShipTags[i] && !HitShield)
				{
					hitsoundobject = BulletHitShipSoundObject;
					if (!IsTurrentShot)
					{
						lcs.CurrentHealth = lcs.CurrentHealth - HealthToRemove;
					}
					else if (hitInfo.transform.tag == "huey")
					{
						((HueyHit)hitInfo.transform.gameObject.GetComponent(typeof(HueyHit))).cHitPoints = ((HueyHit)hitInfo.transform.gameObject.GetComponent(typeof(HueyHit))).cHitPoints - HealthToRemove;
					}
					else
					{
						((Damage)hitInfo.transform.gameObject.GetComponent(typeof(Damage))).chitpoints = ((Damage)hitInfo.transform.gameObject.GetComponent(typeof(Damage))).chitpoints - HealthToRemove;
					}
					DestroyShell();
					break;
				}
			}
			// A shield hit uses the ground sound, and only shots without IsTurrentShot call
			// OnHitShield with the impact point and damage.
			if (hitTag == "Shield" && !HitShield)
			{
				hitsoundobject = BulletHitGroundSoundObject;
				if (!IsTurrentShot)
				{
					((Shield)hitInfo.transform.gameObject.GetComponent(typeof(Shield))).OnHitShield(transform.position, HealthToRemove);
				}
				HitShield = true;
				DestroyShell();
			}
			else
			{
				for (int i = 0; i < OtherTags.Length; i++)
				{
					if (hitTag == OtherTags[i] && !HitShield)
					{
						hitsoundobject = BulletHitGroundSoundObject;
						DestroyShell();
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Spawns the explosion and whichever sound object the hit branch chose, then removes the
	/// shell, so hitsoundobject must be set before this call.
	/// </summary>
	public virtual void DestroyShell()
	{
		UnityEngine.Object.Instantiate(ShellExplode, transform.position, transform.rotation);
		UnityEngine.Object.Instantiate(hitsoundobject, transform.position, transform.rotation);
		Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
