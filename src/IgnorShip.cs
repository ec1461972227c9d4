/*
 * Every frame, IgnoreNow turns off collisions between this object's collider and the object named
 * Ship. Active runs on an Update that finds the object active while reactivate is still set.
 * reactivate starts true, so the first Update runs Active, and only an Update that sees the object
 * inactive sets it again.
 */
using System;
using UnityEngine;

[Serializable]
public class IgnorShip : MonoBehaviour
{
    bool fireActive = true;
    bool reactivate = true;

    public virtual void Active()
    {
        fireActive = false;
        reactivate = false;
        IgnoreNow();
    }

    public virtual void Update()
    {
        IgnoreNow();

        if (gameObject.active)
            fireActive = true;

        if (gameObject.active == false)
        {
            reactivate = true;
            fireActive = false;
        }

        if (fireActive && reactivate)
            Active();
    }
    public virtual void OnCollisionEnter(Collision c)
    {
    }

    public virtual void IgnoreNow()
    {
        GameObject ship = null;
        ship = GameObject.Find("Ship");
        if (ship != null)
            if (transform.collider.enabled && ship.collider.enabled)
                Physics.IgnoreCollision(ship.collider, collider);
    }

    public virtual void Start()
    {
    }
}
