using System;
using UnityEngine;
[Serializable]
public class AlienExplosion : MonoBehaviour
{
    public GameObject GroundBurnEffect;
    public float GroundBurnEffectDistance = 4;
    public GameObject DamageEffect;
    private object groundburnpos;
    private object groundburnrot;
    public virtual void Start()
    {
        GameObject a;
        GameObject c;
        if (GroundBurnEffect)
        {
            a = GameObject.Find("Level-Controler");
            // The scorch height is the fixed world Y GroundBurnEffectDistance, not the explosion's
            // height. An explosion at (5,12,3) gives (5,4,3).
            groundburnpos = new Vector3(((Component)(((Component)(transform)).transform)).transform.position.x, GroundBurnEffectDistance, ((Component)(((Component)(transform)).transform)).transform.position.z);
            // Faces straight down, with Level-Controler's forward as the up hint, so that object
            // must exist whenever GroundBurnEffect is set.
            groundburnrot = Quaternion.LookRotation(-Vector3.up, a.transform.forward);
            c = (GameObject)UnityEngine.Object.Instantiate(GroundBurnEffect, (Vector3)(groundburnpos), (Quaternion)(groundburnrot));
        }
        GameObject w;
        if (DamageEffect) w = (GameObject)UnityEngine.Object.Instantiate(DamageEffect, ((Component)(((Component)(transform)).transform)).transform.position, ((Component)(((Component)(transform)).transform)).transform.rotation);
    }
    public virtual void Main()
    {
    }
}
