/*
 * Spawns one of four weapon prefabs at this object's position and rotation when an on-screen
 * button is pressed. Start picks the tier, and with it the prefab and sound, from PlayerPrefs
 * keyed by the current player's name. Update polls FireButton and starts a shot, and FireWeapon
 * then runs each frame, brightening the light, until FireEndDelay passes and the prefab is
 * spawned. Ammo and cloak state live on the level controller found in Start, which Update and
 * FireWeapon require.
 */
using UnityEngine;

[System.Serializable]
public class WeaponAttachment : MonoBehaviour {
	
	
	public GameObject WeaponToAttach1;
	public GameObject WeaponToAttach2;
	public GameObject WeaponToAttach3;
	public GameObject WeaponToAttach4;
	
	
	public float FireDelay;
	public string FireButtonString = "Fire1";
	public bool FireNow;
	
	public float FireEndDelay;
	
	public AudioClip FireSound1;
	public AudioClip FireSound2;
	public AudioClip FireSound3;
	public AudioClip FireSound4;
	
	public Light WeaponLight;
	
	public bool AttachToObject;
	
	//abilities limit
	
	
	public bool LimitedAmmo;
	
	public int AmmoCount;
	public int AmmoCountNum;
	
	public bool HasFired;
	
	public AndroidButtons FireButton;
	
	public bool isDOD =false;

	//TEST
	
	public int weptest = 1;
	
	public bool isweptest;

	//Non-Public Stuff
	
	private GameObject lc;

	private LevelControler lcs;
	
	private float stime;
	
	private float ctime;
		
	private bool isFiring;
	
	private float wstime;
	private float wctime;
	
	private bool buttonReleased = true;
	
	private bool playsound;
	
	private GameObject cwep;
	
	private AudioClip csnd;
	
	private int wtln;
	
	private string CurrentPlayer;
		
	private int UpGradeCheat;
	

	
	// Use this for initialization
	public void Start () {
		
		
		lc = GameObject.Find("Level-Controler");
		
		if (lc) lcs = lc.GetComponent(typeof(LevelControler)) as LevelControler;
			
		stime = Time.time;
		
		if (WeaponLight) WeaponLight.intensity = 0f;
		
		CurrentPlayer = PlayerPrefs.GetString("CurrentPlayer","");
		
		
		//level up
		
		
		
		if (isDOD){wtln = PlayerPrefs.GetInt(CurrentPlayer + "cDeathRayLevel",1);} else {

			wtln = PlayerPrefs.GetInt(CurrentPlayer + "cGunLevel",1); 

			}
		
		// A saved flag of 1 under this player's key forces tier 4 whatever the level.
		if (PlayerPrefs.GetInt(CurrentPlayer + "Wantfries",0) == 1) {wtln = 4;
			}
				
		// Levels outside 1 to 4 match no case, which leaves no prefab or sound chosen.
		switch (wtln){
			case 1 : cwep = WeaponToAttach1; csnd = FireSound1; break;
			case 2 : cwep = WeaponToAttach2; csnd = FireSound2; break;
			case 3 : cwep = WeaponToAttach3; csnd = FireSound3; break;
			case 4 : cwep = WeaponToAttach4; csnd = FireSound4; break;
		}
	}
	
	// Update is called once per frame
	public void Update () {
		
		FireNow = FireButton.ButtonOnOff;
		
		ctime = Time.time;
		
		
		
		
		AmmoCount = lcs.AmmoCount[AmmoCountNum];
		
		// A shot starts only more than FireDelay after the last one and only on a fresh press:
		// buttonReleased needs the button off between shots, so holding it fires once.
		if (!(ctime - stime <= FireDelay)&&(FireNow)&&(buttonReleased)){
			
				// The empty-ammo check here applies only when isDOD is set; FireWeapon still
				// checks ammo before spawning and ends the shot without it.
				if ((lcs.AmmoCount[AmmoCountNum] == 0)&&(LimitedAmmo)&&(isDOD))	{
				
																	return;
			
																	} else {
				
				stime = Time.time;
				
				isFiring = true;
				
				wstime = Time.time;
				
				buttonReleased = false;
				
			}
			
			}
			
			if (FireNow == false) buttonReleased = true;
			
			if (isFiring == true) FireWeapon();
			
			
			
	}
	
	//fires wep
	public void FireWeapon () {
		
		if (playsound == false){
			
			AudioSource.PlayClipAtPoint(csnd,transform.position);
			
			playsound = true;
			
			
		}
		
		wctime = Time.time;
		
		// The light grows by 0.25 per frame while charging: the roughly 12 frames at 60 fps of a
		// 0.2 s FireEndDelay reach about 3 before the reset to 0.
		if (WeaponLight) WeaponLight.intensity = WeaponLight.intensity + 0.25f;
		
		if (!(wctime - wstime <= FireEndDelay)){
			
			
			if ((lcs.AmmoCount[AmmoCountNum] > 0)||(LimitedAmmo == false)){
				
				var wep = Object.Instantiate(cwep,transform.position,transform.rotation) as GameObject;
				
				if (AttachToObject) wep.transform.parent = this.transform;
				
				isFiring = false;
				
				// Firing drops the cloak and restarts its delay timer.
				lcs.IsCurrentlyCloked = false;
				
				lcs.ClokeDelayStart = Time.time;
				
				
				
				if (WeaponLight) WeaponLight.intensity = 0;
				
				playsound = false;
				
				if (LimitedAmmo == true){
					
					// Decrements the copy read in Update this frame and writes it back, also
					// lowering CurrentZappers.
					AmmoCount = AmmoCount- 1;
					
					lcs.AmmoCount[AmmoCountNum] = AmmoCount;
					
					lcs.CurrentZappers = lcs.CurrentZappers - 1;
					
					}
				
				
				
				
				
			} else {
				
				// With no ammo the shot ends unfired.
				isFiring = false;
				
				if (WeaponLight) WeaponLight.intensity = 0;
				
				playsound = false;
			}
			
			
			
		}
		
		
	}
}
