/*
 * At start, creates one FollowPrefab instance at this position with identity rotation. It then
 * sets that instance's FollowObject.ObjectToFollow to this object, so the prefab must carry that
 * component.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnFollowObject : MonoBehaviour
{
	public GameObject FollowPrefab;


	public virtual void Start()
	{
		GameObject follower = (GameObject)UnityEngine.Object.Instantiate(FollowPrefab, transform.position, Quaternion.identity);
		FollowObject followObject = (FollowObject)follower.GetComponent(typeof(FollowObject));
		followObject.ObjectToFollow = gameObject;
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
