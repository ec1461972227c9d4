/*
 * If the current player's ShieldOn flag is 1, it clears the flag, so it applies only once, and
 * spawns a shield as a child.
 */
using UnityEngine;


public class ShieldOnStartup : MonoBehaviour
{
   public GameObject ShieldObject;
	
	private string CurrentPlayer = "";
	
	public void Start () 
	{
		
		CurrentPlayer = PlayerPrefs.GetString("CurrentPlayer","");
		
		if(PlayerPrefs.GetInt(CurrentPlayer + "ShieldOn",0) == 1)
		{
			PlayerPrefs.SetInt(CurrentPlayer + "ShieldOn",0);
			
			GameObject go = Instantiate(ShieldObject,transform.position,transform.rotation) as GameObject;
			go.transform.parent = transform;
		}
		
	}
	
	public void Update () 
	{
	
	}
}
