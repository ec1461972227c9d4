/*
 * Start finds the object named Level-Controler and caches its LevelControler component and that
 * component's ship body.
 */
using UnityEngine;

public class PointObjectsUp : MonoBehaviour 
{
	
	public float ShadowDistance = 1.5f;
	
	private GameObject lc;
	private LevelControler lcs;
	private GameObject shipBody;
	
	public void Start() 
	{
		
		lc = GameObject.Find("Level-Controler");
		lcs = lc.GetComponent(typeof(LevelControler)) as LevelControler;
		shipBody = lcs.ShipBody;
		
	}
	
	public void Update () 
	{
		
	}
}
