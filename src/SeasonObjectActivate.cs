/*
 * Shows ObjectToActivate only in the seasons listed in SeasonNumber. It hides the object when the
 * game is paused (timeScale 0) and restores it on resume if it was showing. Season changes are
 * checked only while the game is not paused.
 */
using UnityEngine;

public class SeasonObjectActivate : MonoBehaviour {

	public GameObject ObjectToActivate;
	public int[] SeasonNumber;
	
	private GameObject lc;
	private LevelControler lcs;
	
	private int CSeason;
	
	private bool wasactive;
	private bool notpaused = true;
	
	// Use this for initialization
	public void Start () 
	{
		lc = GameObject.Find("Level-Controler");
		
		if(lc)
			lcs = lc.GetComponent(typeof(LevelControler)) as LevelControler;
			
		CSeason = lcs.Season;
		ActivateObject();
	}
	
	// Update is called once per frame
	public void Update ()
	{
		
		if(Time.timeScale == 0)
		{
			if(notpaused)
			{
				ObjectToActivate.SetActiveRecursively(false);
				notpaused = false;
			}
		} else
		{
		
			if(wasactive && !notpaused)
			{
				ActivateObject();
			}
			notpaused = true;
		
			if(CSeason != lcs.Season)
			{
				CSeason = lcs.Season;
				ActivateObject();
			}
		}
	}
	
	public void ActivateObject()
	{
		// Each non-matching entry hides the object before a later match shows it. For example, {0,
		// 2} in season 2 hides the object, then shows it. An empty array leaves both the object
		// and wasactive unchanged.
		for(int i = 0;i < SeasonNumber.Length;i++)
		{
			if(SeasonNumber[i] == CSeason)
			{
				ObjectToActivate.SetActiveRecursively(true);
				wasactive = true;
				break;
			}
			
			ObjectToActivate.SetActiveRecursively(false);
			wasactive = false;
		}
	}
}
