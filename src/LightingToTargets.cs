/*
 * Once at start, moves ObjectToMove to a random point inside the box spanned by MinTarget and
 * MaxTarget. When ObjectToSpawn is set, it also spawns that object at the same point with
 * MinTarget's rotation.
 */
using UnityEngine;

[System.Serializable]
public class LightingToTargets : MonoBehaviour
{
	
	public GameObject ObjectToMove;
	public GameObject ObjectToSpawn;
	
	public Transform MinTarget;
	public Transform MaxTarget;
	
	public virtual void  Start (){
		float tx = Random.Range(MinTarget.position.x,MaxTarget.position.x);
		float ty = Random.Range(MinTarget.position.y,MaxTarget.position.y);
		float tz = Random.Range(MinTarget.position.z,MaxTarget.position.z);
		ObjectToMove.transform.position = new Vector3(tx,ty,tz);
		if(ObjectToSpawn){
			Instantiate(ObjectToSpawn,new Vector3(tx,ty,tz),MinTarget.rotation);
		}
		
	}
	
	
	public virtual void  Main (){
		
	}
}
