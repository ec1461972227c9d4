/*
 * At Start, turns off collisions between this object's collider and the object named
 * FenceFrontRightCollision.
 */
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
        GameObject fence = null;
        fence = GameObject.Find("FenceFrontRightCollision");
        if (fence.collider != null)
            Physics.IgnoreCollision(fence.collider, collider);
    }
}
