/*
 * On spawn, optionally places a ground burn effect and a damage effect. The burn effect sits at
 * this object's x and z, at height GroundBurnEffectDistance, facing straight down and rolled to
 * the Level-Controler's forward axis. The damage effect copies this object's position and
 * rotation.
 */
using System;
using UnityEngine;
[Serializable]
public class AlienExplosion : MonoBehaviour
{
    public GameObject GroundBurnEffect;
    public float GroundBurnEffectDistance = 4;
    public GameObject DamageEffect;
    private Vector3 groundburnpos;
    private Quaternion groundburnrot;
    public virtual void Start()
    {
        GameObject lc;
        if (GroundBurnEffect)
        {
            lc = GameObject.Find("Level-Controler");
            groundburnpos = new Vector3(transform.position.x, GroundBurnEffectDistance, transform.position.z);
            groundburnrot = Quaternion.LookRotation(-Vector3.up, lc.transform.forward);
            UnityEngine.Object.Instantiate(GroundBurnEffect, groundburnpos, groundburnrot);
        }
        if (DamageEffect) UnityEngine.Object.Instantiate(DamageEffect, transform.position, transform.rotation);
    }
    public virtual void Main()
    {
    }
}
