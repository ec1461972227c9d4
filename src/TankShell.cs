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


	public TankShell()
	{
		HealthToRemove = 25;
		CheckDistance = 1;
		// Both tag arrays need exactly two slots, because Start writes indices 0 and 1.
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
			// Turret shots damage enemy tags instead of the player ship.
			ShipTags = EnemyTags;
		}
		OtherTags[0] = "blockview";
		OtherTags[1] = "death";
		// Start overrides any Inspector value of CheckDistance with 0.75.
		CheckDistance = 0.75f;
	}

	public virtual void Update()
	{
		float num = ShellPower;
		if (RandomPower)
		{
			// With RandomPower on, speed is drawn anew every frame between ShellMinPower and
			// ShellPower.
			num = UnityEngine.Random.Range(ShellMinPower, ShellPower);
		}
		transform.Translate(Vector3.forward * num * Time.deltaTime);
		RaycastHit hitInfo = default(RaycastHit);
		string tag;
		// Collision is a short forward ray each frame, so a shell moving farther than
		// CheckDistance in one frame can pass through thin objects.
		if (Physics.Raycast(transform.position, transform.forward, out hitInfo, CheckDistance))
		{
			tag = hitInfo.transform.tag;
			int num2 = 0;
			string[] array = ShipTags;
			for (int value = array.Length; num2 < value; num2++)
			{
				// A matched tag falls through to the shield and other-tag checks below, which
				// HitShield does not block after a ship hit, so DestroyShell can run twice in the
				// same frame.
				if (tag == array[num2] && !HitShield)
				{
					hitsoundobject = BulletHitShipSoundObject;
					if (!IsTurrentShot)
					{
						// Player shells subtract health from the level controller directly.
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
			if (tag == "Shield" && !HitShield)
			{
				hitsoundobject = BulletHitGroundSoundObject;
				if (!IsTurrentShot)
				{
					((Shield)hitInfo.transform.gameObject.GetComponent(typeof(Shield))).OnHitShield(transform.position, HealthToRemove);
				}
				// HitShield prevents any further hits from this shell.
				HitShield = true;
				DestroyShell();
			}
			else
			{
				int num3 = 0;
				string[] array2 = OtherTags;
				for (int value2 = array2.Length; num3 < value2; num3++)
				{
					if (tag == array2[num3] && !HitShield)
					{
						hitsoundobject = BulletHitGroundSoundObject;
						DestroyShell();
						break;
					}
				}
			}
		}
	}

	public virtual void DestroyShell()
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(ShellExplode, transform.position, transform.rotation);
		// hitsoundobject must have been set by one of the hit branches before this call.
		GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(hitsoundobject, transform.position, transform.rotation);
		Destroy(this.gameObject);
	}

	public virtual void Main()
	{
	}
}
