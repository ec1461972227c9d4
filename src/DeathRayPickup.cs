/*
 * Acts once at Start and then removes itself. It adds DeathRayAmmoToAdd to the controller's zapper
 * count and first ammo slot only while the count is below MaxDeathRayAmmo, and it spawns the
 * lighting effect at the Vortex object in every case.
 */
using UnityEngine;

[System.Serializable]
public class DeathRayPickup : MonoBehaviour {

 public int DeathRayAmmoToAdd = 1;
 public int MaxDeathRayAmmo = 3;
 public GameObject DeathRayLighting;

 GameObject lc;
 LevelControler lcs;
 GameObject Vortex;


 public virtual void Start () {

  lc = GameObject.Find("Level-Controler");
  lcs = (LevelControler)lc.GetComponent(typeof(LevelControler));
  Vortex = GameObject.Find("Vortex");
  // The cap is checked before the add, so with a maximum of 3, a count of 2 and an add of 2, the
  // count becomes 4.
  if( lcs.CurrentZappers < MaxDeathRayAmmo){
   lcs.CurrentZappers = lcs.CurrentZappers +DeathRayAmmoToAdd;
   lcs.AmmoCount[0] = lcs.AmmoCount[0]+DeathRayAmmoToAdd;
  }

  Instantiate(DeathRayLighting, Vortex.transform.position, Vortex.transform.rotation);

  Destroy(gameObject);
 }
 public virtual void Update () {
 }

public virtual void Main () {}
}
