using UnityEngine;

public class PointObjectsUp : MonoBehaviour 
{
	
	public float ShadowDistance = 1.5f;
	
	private GameObject lc;
	/// <summary>
	/// PointObjectsUp looks up the controller object named "Level-Controler" and caches its
	/// ShipBody; Update is empty.
	/// </summary>
	private LevelControler lcs;
	private GameObject po;
	
	public void Start() 
	{
		
		lc = GameObject.Find("Level-Controler");
		lcs = lc.GetComponent(typeof(LevelControler)) as LevelControler;
		po = lcs.ShipBody;
		
	}
	
	public void Update () 
	{
		
	}
}
