/*
 * Turns a thrown object into a pickup. Once it is held in the beam and lifted to CollectHight, it
 * spawns a collect effect and adds its values to the level controller's health, lives, zappers,
 * first ammo slot, time and credits. It may also give a shield or cloak, adds per-player stats in
 * PlayerPrefs and destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class PickupInBeam : MonoBehaviour {
	public float CollectHight = 3.5f;
	public int HealthValue;
	public int ZapValue;
	public int LifeValue;
	public float TimeValue;
	public float CreditValue;
	public bool IsShield;
	public bool IsCloke;
	public GameObject CollectedGameObject;
	public string[] StatToAdd;
	public int[] StatAmount;
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		// The object needs a ThrowableObject component; its InBeam flag gates collection every
		// frame.
		if (((ThrowableObject)gameObject.GetComponent(typeof(ThrowableObject))).InBeam) {
			if (transform.position.y >= CollectHight) {
				Instantiate(CollectedGameObject, transform.position, transform.rotation);
				GameObject lc = null;
				LevelControler lcnt = null;
				lc = GameObject.Find("Level-Controler");
				if (lc != null) {
					lcnt = (LevelControler)lc.GetComponent(typeof(LevelControler));
					if (lcnt != null) {
						// Health is capped at MaxHealth: with 80 of 100 and a value of 30, it
						// becomes 100.
						if (!(lcnt.CurrentHealth + HealthValue >= lcnt.MaxHealth) && lcnt.CurrentHealth + HealthValue != lcnt.MaxHealth) lcnt.CurrentHealth = lcnt.CurrentHealth + HealthValue; else lcnt.CurrentHealth = lcnt.MaxHealth;
						lcnt.CurrentLife = lcnt.CurrentLife + LifeValue;
						lcnt.CurrentZappers = lcnt.CurrentZappers + ZapValue;
						lcnt.AmmoCount[0] = lcnt.AmmoCount[0] + ZapValue;
						lcnt.TimeAddjustment = lcnt.TimeAddjustment + TimeValue;
						// Credits are added as a float and truncated back to an int, so 10 plus
						// 2.7 gives 12.
						lcnt.CurrentCredits = (int)(lcnt.CurrentCredits + CreditValue);
						if (IsShield) {
							// If a shield already exists, its health is reset to the prefab's
							// value rather than adding a second one. Otherwise, a new shield is
							// parented to the ship body.
							if (GameObject.FindGameObjectWithTag("Shield")) ((Shield)GameObject.FindGameObjectWithTag("Shield").GetComponent(typeof(Shield))).ShieldHealth = ((Shield)lcnt.ShieldObject.GetComponent(typeof(Shield))).ShieldHealth; else {
								var shd = (GameObject)Instantiate(lcnt.ShieldObject, lcnt.ShipBody.transform.position, lcnt.ShipBody.transform.rotation);
								shd.transform.parent = lcnt.ShipBody.transform;
							}
						}
						if (IsCloke) {
							lcnt.isCloked = true;
						}
					}
				}
				int i;
				// StatAmount needs at least as many entries as StatToAdd, and this loop runs only
				// with the controller found above.
				for (i = 0; lcnt && i < StatToAdd.Length; ++i) if (StatToAdd[i] != String.Empty) {
					// Each named stat is added under three keys per player, with the infixes c, t
					// and lt.
					string ckey = lcnt.CurrentPlayer + "c" + StatToAdd[i];
					PlayerPrefs.SetInt(ckey, PlayerPrefs.GetInt(ckey) + StatAmount[i]);
					string tkey = lcnt.CurrentPlayer + "t" + StatToAdd[i];
					PlayerPrefs.SetInt(tkey, PlayerPrefs.GetInt(tkey) + StatAmount[i]);
					string ltkey = lcnt.CurrentPlayer + "lt" + StatToAdd[i];
					PlayerPrefs.SetInt(ltkey, PlayerPrefs.GetInt(ltkey) + StatAmount[i]);
				}
				// Destroying the object at once keeps it from being collected again in a later
				// frame.
				Destroy(gameObject);
			}
		}
	}
}
