/*
 * Each frame, pushes every object carrying one of the ThrowableTag tags within MaxDistFromObj away
 * with an explosion force of random size between MinForce and MaxForce. It also enables the ship's
 * ObjectSpin only while the ship, found once in Start by ShipTag, is within that distance.
 */
using UnityEngine;

[System.Serializable]
public class TornadoTosser : MonoBehaviour {

	//Settings
	public float MinForce = 100;
	public float MaxForce = 200;
	public string[] ThrowableTag;
	public string ShipTag = "SpaceShip";
	public float MaxDistFromObj = 5;


	//Working Settings
	private GameObject[] throwables;
	private GameObject shp;


	public void Start () 
	{
		shp = GameObject.FindGameObjectWithTag(ShipTag);
	}

	public void Update () 
	{
		
		foreach(string throwableTag in ThrowableTag)
		{
			// Tag lookups repeat every frame, and each object found within range must have a
			// rigidbody.
			throwables = GameObject.FindGameObjectsWithTag(throwableTag);
				foreach(GameObject t in throwables)
					if((t.transform.position - transform.position).magnitude < MaxDistFromObj) t.rigidbody.AddExplosionForce(Random.Range(MinForce, MaxForce), transform.position, MaxDistFromObj, 3.0f);

		}

		if((shp.transform.position - transform.position).magnitude < MaxDistFromObj) shp.GetComponent<ObjectSpin>().enabled = true;
		else shp.GetComponent<ObjectSpin>().enabled = false;

	}
}
