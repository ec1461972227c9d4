/*
 * Scatters a random number of SpawnItem copies at random points and rotations inside the box
 * between TopLeft and BottomRight. Each copy is pushed along its own up axis with a random force,
 * so the prefab needs a Rigidbody.
 */
using UnityEngine;

[System.Serializable]
public class MoneySpawner : MonoBehaviour
{

	
	public GameObject SpawnItem;
	public int MinSpawnNumber = 4;
	public int MaxSpawnNumber = 10;
	
	public Transform TopLeft;
	public Transform BottomRight;
	
	public float MinPower = 100;
	public float MaxPower = 200;
	
	
	public virtual void  Start (){
		// The integer overload of Random.Range excludes the maximum, so the defaults give 4 to 9
		// spawns.
		int cspawns = Random.Range(MinSpawnNumber,MaxSpawnNumber);
		for(int sc = 0; sc < cspawns; sc++){
			float cx = Random.Range(TopLeft.position.x,BottomRight.position.x);
			float cy = Random.Range(TopLeft.position.y,BottomRight.position.y);
			float cz = Random.Range(TopLeft.position.z,BottomRight.position.z);
			
			float cpower = Random.Range(MinPower,MaxPower);
			
			GameObject cObject = (GameObject)Instantiate(SpawnItem,new Vector3(cx,cy,cz),Random.rotation);
			
			cObject.rigidbody.AddForce(cObject.transform.up*cpower);
		}
	}
	
	
	public virtual void  Main (){
		
	}
}
