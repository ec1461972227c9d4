/*
 * At start, turns the object so its forward axis points straight down.
 */
using UnityEngine;

public class RightWayUp : MonoBehaviour
{
	
	public void Start() 
	{
		transform.rotation = Quaternion.LookRotation(-Vector3.up, transform.up); 
	}
}
