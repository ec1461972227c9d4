using UnityEngine;

public class ShipLightingStrike : MonoBehaviour
{
	private GameObject lc;
	private LevelControler lcs;
	
	// Use this for initialization
	public void Start () 
	{
		lc = GameObject.Find("Level-Controler");
		
		if(lc)
			lcs = lc.GetComponent(typeof(LevelControler)) as LevelControler;
		
		// Snaps to the ship body, then parents to it so it follows the ship.
		transform.position = lcs.ShipBody.transform.position;
		
		transform.parent = lcs.ShipBody.transform;
		
	}
	
	// Update is called once per frame
	public void Update () 
	{
	
	}
}
