using System;
using UnityEngine;

[Serializable]
public class TankStartSpawn : MonoBehaviour
{
	/// <summary>
	/// Fields are configured but no spawning logic runs yet.
	/// </summary>
	public GameObject TankSpawn;


	public GameObject[] TankWayPoints;


	public GameObject TankEndPoint;


	private bool spawned;


	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
