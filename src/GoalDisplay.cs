using UnityEngine;

/// <summary>
/// Points popup spawned on a kill: shows the points that ObjectDeath hands it on its TextMesh.
/// </summary>
[System.Serializable]
public class GoalDisplay : MonoBehaviour
{
	public int PointsToDisplay;
	
	public virtual void  Start (){
		TextMesh tp = (TextMesh)gameObject.GetComponent(typeof(TextMesh));
		if(tp){tp.text = "+" + PointsToDisplay;}
	}
}
