/*
 * Waits TimeToSpawn seconds after Start, then instantiates SpawnObject once, at the top or bottom
 * spawn point depending on this object's tilt. If the spawned object has a TurrentInfo component,
 * it receives PlateSpawner.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnOnTimer : MonoBehaviour
{
	public GameObject SpawnObject;


	public float TimeToSpawn;


	public Transform SpawnLocationTop;


	public Transform SpawnLocationBottom;


	public GameObject PlateSpawner;


	private float ctime;


	private float stime;


	private bool spawned;


	public virtual void Start()
	{
		stime = Time.time;
	}

	public virtual void Update()
	{
		if (!spawned)
		{
			ctime = Time.time;
			if (!(ctime - stime <= TimeToSpawn))
			{
				GameObject spawnedObject = null;
				spawned = true;
				// Top is chosen only when the local up axis is within about 8 degrees of world up,
				// meaning a dot product above 0.99; tilted or upside-down objects spawn at the
				// bottom point.
				if (!(Vector3.Dot(transform.up, Vector3.up) <= 0.99f))
				{
					spawnedObject = (GameObject)UnityEngine.Object.Instantiate(SpawnObject, SpawnLocationTop.position, SpawnLocationTop.rotation);
				}
				else
				{
					spawnedObject = (GameObject)UnityEngine.Object.Instantiate(SpawnObject, SpawnLocationBottom.position, SpawnLocationBottom.rotation);
				}
				if (spawnedObject.GetComponent(typeof(TurrentInfo)))
				{
					((TurrentInfo)spawnedObject.GetComponent(typeof(TurrentInfo))).PlateSpawner = PlateSpawner;
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
