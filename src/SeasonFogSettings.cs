/*
 * Sets scene fog from four arrays indexed by the level controller's Season value. It applies the
 * settings once at start and again only when the season number changes. Each array needs an entry
 * at every season index that can occur.
 */
using UnityEngine;

public class SeasonFogSettings : MonoBehaviour 
{
	
	public Color[] FogColor;
	public float[] FogStartDist;
	public float[] EndFogDist;
	public float[] FogDensity;
	
	private GameObject lc;
	private LevelControler lcs;
	
	private int CSeason;
			
	public void Start()
	{
		lc = GameObject.Find("Level-Controler");
		
		if(lc)
			lcs = lc.GetComponent(typeof(LevelControler)) as LevelControler;
			
		CSeason = lcs.Season;
		
		SetFog();
	}
	
	public void Update()
	{
		if(CSeason != lcs.Season)
		{
			CSeason = lcs.Season;
			SetFog();
		}
	}
	
	public void SetFog()
	{
		// For example, season 2 uses element 2 of each of the four arrays.
		RenderSettings.fogColor = FogColor[CSeason];
		RenderSettings.fogStartDistance = FogStartDist[CSeason];
		RenderSettings.fogEndDistance = EndFogDist[CSeason];
		RenderSettings.fogDensity = FogDensity[CSeason];
	}
}
