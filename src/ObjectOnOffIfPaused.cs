/*
 * Each frame it deactivates every direct child and its descendants while time is paused, and
 * reactivates them otherwise.
 */
using UnityEngine;

[System.Serializable]
public class ObjectOnOffIfPaused : MonoBehaviour
{
	
	public virtual void Start(){
	}

	public virtual void Update(){
		if (Time.timeScale==0) foreach (Transform child in transform) child.gameObject.SetActiveRecursively(false);
		else foreach (Transform child in transform) child.gameObject.SetActiveRecursively(true);
	}

	public virtual void Main(){}
}
