/*
 * Spawns copies of a prefab at this object's position or at a random point in a box, one at a
 * time. A new copy appears only after the previous one is gone and the delay has passed. While the
 * last spawned object exists, Update keeps resetting the delay's start, so the delay counts from
 * its removal. The delay is fixed, or redrawn from a range after each spawn.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectSpawner : MonoBehaviour {
	public GameObject ObjectToSpawn;
	public float SpawnDelay;
	public bool SpawnAtStartup = true;
	public bool RandomSpawn;
	public float RandomMinTime;
	public float RandomMaxTime;
	public bool OneTimeSpawn;
	public bool SpawnAtRandomLocations;
	public float MinX;
	public float MaxX;
	public float MinY;
	public float MaxY;
	public float MinZ;
	public float MaxZ;
	public bool AttachToSpawner;
	private float sspawntime;
	private float cspawntime;
	private float sdelay;
	private GameObject spnobj;
	private int intn;
	private bool canspawnagain = true;
	
	public virtual void Start () {
		if (SpawnAtStartup) SpawnObject();
		if (RandomSpawn) SetRandomDelay(); else sdelay = SpawnDelay;
	}
	
	public virtual void SetRandomDelay () {
		sdelay = UnityEngine.Random.Range(RandomMinTime, RandomMaxTime);
	}
	
	public virtual void SpawnObject () {
		// Nothing spawns while the game is paused with a time scale of zero.
		if (Time.timeScale != 0) {
			Vector3 rpnt;
			rpnt = default(Vector3);
			// Random points are absolute world coordinates, not offsets from the spawner.
			if (SpawnAtRandomLocations) rpnt = new Vector3(UnityEngine.Random.Range(MinX, MaxX), UnityEngine.Random.Range(MinY, MaxY), UnityEngine.Random.Range(MinZ, MaxZ)); else rpnt = transform.position;
			spnobj = (GameObject)GameObject.Instantiate(ObjectToSpawn, rpnt, transform.rotation);
			if (AttachToSpawner) spnobj.transform.parent = transform;
		}
	}
	
	public virtual void Update () {
		cspawntime = Time.time;
		if (canspawnagain) {
			if (!spnobj) {
				// The first timed spawn can come as soon as sdelay seconds after the game starts,
				// since sspawntime starts at zero.
				if (cspawntime - sspawntime > sdelay) {
					SpawnObject();
					if (RandomSpawn) SetRandomDelay();
				}
				// With OneTimeSpawn this stops once the one object has been spawned, at startup or
				// after the delay.
				if (OneTimeSpawn && (SpawnAtStartup || spnobj)) canspawnagain = false;
			} else {
				sspawntime = Time.time;
			}
		}
	}
	
	public virtual void OnDrawGizmos () {
		Gizmos.color = Color.green;
		Gizmos.DrawWireCube(transform.position, Vector3.one);
	}
}
