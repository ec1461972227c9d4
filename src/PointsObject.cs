/*
 * Short-lived text popup that writes PointsToDisplay into its TextMesh every frame while fading
 * and rising. It is destroyed once more than DisplayTime seconds have passed since Start.
 */
using UnityEngine;

public class PointsObject : MonoBehaviour {

	public string PointsToDisplay;
	public float DisplayTime;
	
	private float ctime;
	private float stime;
	
	public PointsObject()
	{
		PointsToDisplay = "";
	}
	
	// Use this for initialization
	public void Start () 
	{
		ctime = Time.time;
		stime = Time.time;
		
		if(PointsToDisplay == "")
			PointsToDisplay = "";
		
	}
	
	// Update is called once per frame
	public void Update () 
	{
		ctime = Time.time;
		
		TextMesh tp = gameObject.GetComponent(typeof(TextMesh)) as TextMesh;
		tp.text = PointsToDisplay;
		
		if(ctime - stime > DisplayTime)
			Destroy(gameObject);
		
		// Fading and rising are applied per frame, not per second. At 60 frames per second, alpha
		// drops about 0.18 and height grows 1.5 units each second.
		float alpha = transform.renderer.material.color.a - 0.003f;
		Color tcolor = transform.renderer.material.color;
		tcolor.a = alpha;
		transform.renderer.material.color = tcolor;

		
		float posy = transform.position.y + 0.025f;
		Vector3 curpos = transform.position;
		curpos.y = posy;
		
		transform.position = curpos;
	}
}
