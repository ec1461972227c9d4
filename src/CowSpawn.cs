/*
 * Spawns a random prefab from ObjectToSpawn at this transform when fewer than MaxNumberOfCows
 * objects carry the first prefab's tag and more than the delay has passed since the last spawn
 * attempt. Nothing happens while Time.timeScale is zero. Each spawned object gets the fence corner
 * positions on its aiscript component, and it may be made sick, with a child object attached.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang.Runtime.DynamicDispatching;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CowSpawn : MonoBehaviour
{
	public GameObject[] ObjectToSpawn;

	public float SpawnDelay;

	public bool SpawnAtStartup;

	public bool RandomSpawn;

	public float RandomMinTime;

	public float RandomMaxTime;

	public bool OneTimeSpawn;

	public int SickCowChance;

	public GameObject SickGameObject;

	public int MaxNumberOfCows;

	public string[] SpawnBlockTags;

	public Transform FenceMin;

	public Transform FenceMax;

	private float sspawntime;

	private float cspawntime;

	private float sdelay;

	private GameObject spnobj;

	private int intn;

	private bool canspawnagain;

	private float spawncheckdist;

	private GameObject lc;

	private LevelControler lcs;

	public CowSpawn()
	{
		SpawnAtStartup = true;
		SickCowChance = 4;
		MaxNumberOfCows = 6;
		canspawnagain = true;
		spawncheckdist = 1f;
	}

	public virtual void Start()
	{
		lc = GameObject.Find("Level-Controler");
		lcs = (LevelControler)lc.GetComponent(typeof(LevelControler));
		// Needs an object named Level-Controler with a LevelControler component; the startup spawn
		// is skipped while that component reports cpaused.
		if (!lcs.cpaused && SpawnAtStartup)
		{
			SpawnObject();
		}
		if (RandomSpawn)
		{
			SetRandomDelay();
		}
		else
		{
			sdelay = SpawnDelay;
		}
	}

	public virtual void SetRandomDelay()
	{
		sdelay = UnityEngine.Random.Range(RandomMinTime, RandomMaxTime);
	}

	public virtual void SpawnObject()
	{
		if (Time.timeScale != 0f)
		{
			int index = UnityEngine.Random.Range(0, ObjectToSpawn.Length);
			RaycastHit[] hits = null;
			bool canSpawn = true;
			// Sweeps a sphere of radius spawncheckdist 1 unit forward; any hit tagged in
			// SpawnBlockTags cancels the spawn.
			hits = Physics.SphereCastAll(transform.position, spawncheckdist, transform.forward, 1f);
			for (int i = 0; i < hits.Length; i++)
			{
				RaycastHit hit = hits[i];
				int j = 0;
				while (j < SpawnBlockTags.Length)
				{
					if (hit.transform.tag == SpawnBlockTags[j])
					{
						canSpawn = false;
						// Leaves only the tag loop; the other hits are still scanned, which cannot
						// set canSpawn back to true.
						break;
					}
					j++;
				}
			}
			if (canSpawn)
			{
				spnobj = (GameObject)UnityEngine.Object.Instantiate(ObjectToSpawn[index], transform.position, transform.rotation);
				((aiscript)spnobj.GetComponent(typeof(aiscript))).BottomRight = FenceMin.position;
				((aiscript)spnobj.GetComponent(typeof(aiscript))).TopLeft = FenceMax.position;
				// Range(1, SickCowChance) excludes the maximum, so the default of 4 yields 1, 2 or
				// 3, a one-in-three chance of a sick cow.
				int sickRoll = UnityEngine.Random.Range(1, SickCowChance);
				if (sickRoll == 1)
				{
					GameObject sickObject = (GameObject)UnityEngine.Object.Instantiate(SickGameObject, transform.position, transform.rotation);
					sickObject.transform.parent = spnobj.transform;
					((SickCow)spnobj.GetComponent(typeof(SickCow))).IsSick = true;
				}
			}
			// The timer restarts even when the spawn was blocked, so the next attempt waits a full
			// delay.
			sspawntime = Time.time;
		}
	}

	public virtual void Update()
	{
		if (Time.timeScale != 0f)
		{
			cspawntime = Time.time;
			// The cap counts only the live objects that carry the tag of ObjectToSpawn[0].
			if (canspawnagain && GameObject.FindGameObjectsWithTag(ObjectToSpawn[0].tag).Length < MaxNumberOfCows)
			{
				if (!(cspawntime - sspawntime <= sdelay))
				{
					SpawnObject();
					if (RandomSpawn)
					{
						// A fresh random delay is drawn after each spawn attempt.
						SetRandomDelay();
					}
				}
			}
			else
			{
				// While the count is at the cap the timer keeps resetting, so the delay starts
				// once there is room again.
				sspawntime = Time.time;
			}
		}
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawWireCube(transform.position, Vector3.one);
	}
}
