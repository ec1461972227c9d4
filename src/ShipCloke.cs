using UnityEngine;

/// <summary>
/// Cloaking effect. It steps the ship through ShipMaterials, then flickers, timed from the
/// controller's ClokeTimeTotal.
/// </summary>
public class ShipCloke : MonoBehaviour {

	public GameObject[] ShipObjects;
	public Material[] ShipMaterials;
	
	public float MaxPluseTime = 1;
	public float MinPluseTime = .1f;

	public float CurrentClokeTime;
	
	private float cplusetime;
	
	private float stime;
	private float ctime;
	
	private float lasttime;
	
	private float toggletime;
	private float tlasttime;
	
	private bool toggletrans = true;
	
	private GameObject lc;
	private LevelControler lcs;
	
	private bool iscloked;
	
	private int cmat;
	
	// Use this for initialization
	public void Start () 
	{
		lc = GameObject.Find("Level-Controler");
		
		if(lc)
			lcs = lc.GetComponent(typeof(LevelControler)) as LevelControler;
		
		// With no controller, lcs stays null and this throws.
		CurrentClokeTime = lcs.ClokeTimeTotal;	
		
		// Second half of the cloak split evenly across the materials; with 8 s and 4 materials
		// each step is 1 s, and the toggle time starts at 0.25 s.
		cplusetime = CurrentClokeTime / 2 / ShipMaterials.Length;
		
		toggletime = cplusetime / 4;
		
		
		// cmat starts at 1, so the step sequence skips material 0, the uncloaked look.
		cmat++;
	}
	
	// Update is called once per frame
	public void Update () 
	{
		ctime = Time.time;
		
		if(lcs.isCloked)
		{
			if(!iscloked)
			{
				iscloked = true;
					
				stime = Time.time;
					
				foreach(GameObject go in ShipObjects)
					go.transform.renderer.material = ShipMaterials[1];
				
				// Entering the cloak shows material 1 and moves the index on to 2.
				cmat++;
			
			}
			
			// Nothing changes during the first half of the cloak time.
			if(ctime - stime > CurrentClokeTime / 2)
			{
				
				if(ctime - lasttime > cplusetime/2)
				{
					// Past the middle of the array, it flickers between the current material (at most
					// the last one) and material 0 instead of stepping.
					if(cmat > ShipMaterials.Length / 2)
					{
						if(ctime - tlasttime > toggletime)
						{
						
							if(toggletrans)
							{
								foreach(GameObject go in ShipObjects)
									go.transform.renderer.material = ShipMaterials[Mathf.Clamp(cmat, 0, ShipMaterials.Length - 1)];
									
								toggletrans = false;
							} else
							{
								
								foreach(GameObject go in ShipObjects)
									go.transform.renderer.material = ShipMaterials[0];
								
								toggletrans = true;
								
							}
							
							tlasttime = ctime;
							// Each toggle shortens the interval by 10 percent, so the flicker
							// speeds up.
							toggletime = toggletime * 0.9f;
						}
						
					} else if(cmat < ShipMaterials.Length)
					{
						
						foreach(GameObject go in ShipObjects)
							go.transform.renderer.material = ShipMaterials[cmat];
						
						cmat++;
						
						lasttime = ctime;
					}
				}
			}
			
		} else
		{
			
			if(iscloked)
			{
				iscloked = false;
						
				foreach(GameObject go in ShipObjects)
					go.transform.renderer.material = ShipMaterials[0];
				
				// Leaving the cloak restores material 0 and restarts the sequence at index 1, with
				// the flicker at its first interval.
				cmat = 1;
				toggletime = cplusetime / 4;
				toggletrans = true;
			}
			
		}
	}
}
