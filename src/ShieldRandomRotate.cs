using UnityEngine;

public class ShieldRandomRotate : MonoBehaviour {

	public float RotateEvery;
	
	private float ctime;
	private float stime;
	
	// Use this for initialization
	public void Start ()
	{
		stime = Time.time;
	}
	
	// Update is called once per frame
	public void Update () 
	{
	
		ctime = Time.time;
		
		if(ctime - stime > RotateEvery)
		{
			// Random.rotation jumps to any orientation, so there is no smooth turn.
			transform.rotation = Random.rotation;
			stime = Time.time;
		}
	}
}
