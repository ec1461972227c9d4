/*
 * Spins the pickup about its Y axis by SpinSpeed degrees every frame and destroys it once more
 * than TimeToLive seconds have passed since Start.
 */
using System;

using UnityEngine;

[Serializable]
public class PickupSpin : MonoBehaviour
{
    public float SpinSpeed = 2;
    public float TimeToLive = 10;

    private float ttl;
    private float st;

    public virtual void Start ()
    {
        st = Time.time;
    } 

    public virtual void Update ()
    {
        ttl = (Time.time - st);
        if (ttl > TimeToLive) {
            Destroy(gameObject);
        }

        transform.Rotate(0,SpinSpeed,0);
    }
}
