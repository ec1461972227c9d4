using UnityEngine;

public class SeasonMaterialsHardWoodTree : MonoBehaviour {

	public Material[] SeasonMaterials1;
	public Material[] SeasonMaterials2;
	
	private GameObject lc;
	private LevelControler lcs;
	
	
	private int CSeason;
	
	// Use this for initialization
	public void Start ()
	{
		lc = GameObject.Find("Level-Controler");
		
		if(lc)
			lcs = lc.GetComponent(typeof(LevelControler)) as LevelControler;
			
		CSeason = lcs.Season;
		
		ChangeMaterial();
	}
	
	public void Update () 
	{
		if(CSeason != lcs.Season)
		{
			CSeason = lcs.Season;
			ChangeMaterial();
		}
		
	}
	
	/// <summary>
	/// Renderer.materials returns a copy of the array, so the copy is changed and assigned back.
	/// </summary>
	public void ChangeMaterial()
	{
		print(gameObject.renderer.materials[1].ToString());
		Material[] mats = gameObject.renderer.materials;
		
		// Skips only when the slot-0 material for this season is unassigned; slot 1 is assigned
		// below either way.
		if(SeasonMaterials1[CSeason])
		{
			mats[0] = SeasonMaterials1[CSeason];
			mats[1] = SeasonMaterials2[CSeason];
		}
		
		mats[1] = SeasonMaterials2[CSeason];
		gameObject.renderer.materials = mats;
		
		print(gameObject.renderer.materials[1].ToString() + "    " + SeasonMaterials2[CSeason]);
		
	}
}
