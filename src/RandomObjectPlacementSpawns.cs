using UnityEngine;

public class RandomObjectPlacementSpawns : MonoBehaviour 
{
	
	public GameObject[]  SpawnItem;
	public Transform TopLeft;
	public Transform BottomRight;
	public int NumberTotal = 5;
	public Vector3[] pointsused;
	
	public float DistanceAppart = 10;
	public float DistanceFromTheGround;
	
	public void Start () 
	{
		bool addpoint = false;
		// One slot for each point placed.
		pointsused = new Vector3[NumberTotal];
		
		for(int cp = 0;cp < NumberTotal;cp++)
		{
			
			// Integer Random.Range excludes the max, so any SpawnItem entry may be picked.
			var item = Random.Range(0,SpawnItem.Length);
			
			var rx = Random.Range(TopLeft.position.x, BottomRight.position.x);
			var ry = Random.Range(TopLeft.position.y, BottomRight.position.y);
			var rz = Random.Range(TopLeft.position.z, BottomRight.position.z);
			
			Vector3 newpos = new Vector3(rx,ry,rz);
			
			// A positive value fixes every spawn at that height; zero or less keeps the random y.
			if(DistanceFromTheGround > 0)
				newpos.y = DistanceFromTheGround;
			
			// The point is accepted only if it is farther than DistanceAppart from each point
			// placed before it.
			addpoint = true;
			for(int up = 0;up < cp;up++)
				if((newpos-pointsused[up]).magnitude <= DistanceAppart)
					addpoint = false;
			pointsused[cp] = newpos;
			
			
			if(addpoint)
			{
				var newObject = Instantiate(SpawnItem[item], newpos, transform.rotation) as GameObject;
				
				newObject.transform.RotateAroundLocal(newObject.transform.up, Random.Range(0,360));
				
				addpoint = false;
			} else
				cp--;
			
		}
	}
	
	public void Update () 
	{
	
	}
}
