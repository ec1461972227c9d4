/*
 * At Start, turns off collisions between this object's collider and every object tagged SpaceShip
 * or ShipBody. It skips its own collider and any pair where a collider is missing or disabled.
 */
using System;
using UnityEngine;

[Serializable]
public class IgnorPlayer : MonoBehaviour
{
    public virtual void Start()
    {
        foreach (string tag in new string[] { "SpaceShip", "ShipBody" })
        {
            GameObject[] ships = null;
            ships = GameObject.FindGameObjectsWithTag(tag);

            foreach (GameObject ship in ships)
            {
                if (ship.collider != collider)
                    if (ship.collider != null)
                        if (collider != null)
                            if (ship.collider.enabled && collider.enabled)
                                Physics.IgnoreCollision(ship.collider, collider);
            }
        }
    }
}
