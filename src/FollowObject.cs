using UnityEngine;

/// <summary>
/// Keeps this object on the object that spawned it (see SpawnFollowObject).
/// </summary>
[System.Serializable]
public class FollowObject : MonoBehaviour
{
	public GameObject ObjectToFollow;
	
	public virtual void  Update (){
		if(ObjectToFollow){
			transform.position = ObjectToFollow.transform.position;
			transform.rotation = ObjectToFollow.transform.rotation;
		}
	}
}
