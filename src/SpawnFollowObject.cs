using System;
using UnityEngine;

[Serializable]
public class SpawnFollowObject : MonoBehaviour
{
	public GameObject FollowPrefab;


	public virtual void Start()
	{
		// The follower is spawned unrotated at this object's position, and its prefab must carry
		// FollowObject or the next lines throw.
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(FollowPrefab, transform.position, Quaternion.identity);
		FollowObject followObject = null;
		followObject = (FollowObject)gameObject.GetComponent(typeof(FollowObject));
		followObject.ObjectToFollow = this.gameObject;
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
