using System;
using UnityEngine;

[Serializable]
public class TankStartSpawn : MonoBehaviour
{
	/// <summary>
	/// Spawns TankSpawn once at this place and hands it the route to drive.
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
		if (!spawned)
		{
			spawned = true;
			GameObject tank = (GameObject)Instantiate(TankSpawn, transform.position, transform.rotation);
			MoveViaWayPoints move = (MoveViaWayPoints)tank.GetComponent(typeof(MoveViaWayPoints));
			move.WayPoints = TankWayPoints;
			move.EndPoint = TankEndPoint;
		}
	}

	public virtual void Main()
	{
	}
}
