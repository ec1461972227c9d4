using UnityEngine;

[System.Serializable]
public class ObjectOnOffIfPaused : MonoBehaviour
{
	
	public virtual void Start(){
	}

	public virtual void Update(){
		if (Time.timeScale==0) gameObject.SetActiveRecursively(false);
		else gameObject.SetActiveRecursively(true);
	}

	public virtual void Main(){}
}
