/*
 * Shield with hit points. Each hit through OnHitShield spawns a hit effect facing the impact point
 * and subtracts damage. Update waits for health to reach zero or below. It then spawns the
 * shield-down effect, adds StatAmount to three saved counters for the current player and destroys
 * the shield.
 */
using UnityEngine;

public class Shield : MonoBehaviour
{

	public string[] HitTags;

	public GameObject HitEffectObject;
	
	public GameObject ShieldDownEffectObject;
	
	public int ShieldHealth = 50;
	
	public string StatToAdd = "";
	public int StatAmount = 1;
	
	private GameObject lc;
	private LevelControler lcs;

	// Use this for initialization
	public void Start () 
	{
		lc = GameObject.Find("Level-Controler");
		lcs = lc.GetComponent(typeof(LevelControler)) as LevelControler;
	
	}
	
	public void OnHitShield(Vector3 projectpos, int healthtoremove) 
	{
		ShieldHitEffect(projectpos);
		
		ShieldHealth = ShieldHealth - healthtoremove;
	}
	
	public void ShieldHitEffect(Vector3 hitpos)
	{
		// The effect is parented to the shield so it moves with it.
		GameObject NewHit = Instantiate(HitEffectObject, transform.position, Quaternion.LookRotation(hitpos - transform.position, Vector3.up)) as GameObject;
		
		NewHit.transform.parent = transform;
	}
	
	// Update is called once per frame
	public void Update () 
	{
	
		if(ShieldHealth <= 0)
		{
			Instantiate(ShieldDownEffectObject, transform.position, transform.rotation);
			
			if(StatToAdd != "")
			{
				// Counter keys join the player, a prefix (c, t or lt) and the stat. For player
				// Player2 and stat Kills they are Player2cKills, Player2tKills and Player2ltKills.
				// GetInt returns 0 for missing keys.
				PlayerPrefs.SetInt(lcs.CurrentPlayer + "c" + StatToAdd, PlayerPrefs.GetInt(lcs.CurrentPlayer + "c" + StatToAdd) + StatAmount);
				PlayerPrefs.SetInt(lcs.CurrentPlayer + "t" + StatToAdd, PlayerPrefs.GetInt(lcs.CurrentPlayer + "t" + StatToAdd) + StatAmount);    
				PlayerPrefs.SetInt(lcs.CurrentPlayer + "lt" + StatToAdd, PlayerPrefs.GetInt(lcs.CurrentPlayer + "lt" + StatToAdd) + StatAmount);
			}
			
			Destroy(gameObject);
			
		}
	
	}
}
