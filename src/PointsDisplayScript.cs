/*
 * Floating score label that shows the awarded points, drifts upward and keeps turning to face the
 * level controller's player ship.
 */
using UnityEngine;

public class PointsDisplayScript : MonoBehaviour {

	public LevelControler LC;
	public int PointsToDisplay;
	
	// Use this for initialization
	public void Start () 
	{
		GameObject lc = GameObject.Find("Level-Controler");
		LC = (LevelControler)lc.GetComponent("LevelControler");
		
		TextMesh tp = gameObject.GetComponent(typeof(TextMesh)) as TextMesh;
		
		// When the amount is zero, the mesh keeps its authored text; an amount of 25 shows "Score
		// + 25".
		if(PointsToDisplay == 0)
			return;
		
		tp.text = "Score + " + PointsToDisplay;
		
	}
	
	// Update is called once per frame
	public void Update () 
	{
		transform.Translate(Vector3.up * Time.deltaTime);
		
		// LookAt aims the forward axis at the ship, and the 180 degree turn below reverses it so
		// the text's front faces the ship.
		transform.LookAt(LC.PlayerShip.transform, Vector3.up);
		
		transform.Rotate(0, 180, 0);
	}
}
