using System;
using UnityEngine;

[Serializable]
public class IgnorDeath : MonoBehaviour
{
    public virtual void Update()
    {
    }

    public virtual void Start()
    {
        GameObject lc = null;
        // Runs once, and needs an object with this exact name.
        lc = GameObject.Find("FenceFrontRightCollision");
        if (lc.collider != null)
            Physics.IgnoreCollision(lc.collider, collider);
    }
}
