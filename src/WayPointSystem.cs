using UnityEngine;

[System.Serializable]
public class WayPointSystem : MonoBehaviour {
	
	public GameObject[] WayPoints;
	public Color LineColor = Color.blue;
	
	public void Update(){
		
		
	}
	
	
 public void OnDrawGizmosSelected () {
	Vector3 WayPointPos = Vector3.zero;
	Vector3 PrevPos = Vector3.zero;		
	
    // Draws the route as lines between consecutive points; the first line has zero length, and
    // null entries are skipped (with the first one empty, the first line starts at the origin).
    if (WayPoints != null && WayPoints.Length > 0){
	
	
	if (WayPoints[0] != null) PrevPos = WayPoints[0].transform.position;
	
	foreach (var wp in WayPoints){
		if (wp != null){
	WayPointPos = wp.transform.position;
	Gizmos.color = LineColor;
	Gizmos.DrawLine(PrevPos, WayPointPos);
	PrevPos = wp.transform.position;
	
	}
	}
    }
	}
	
}
