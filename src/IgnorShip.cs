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
        bool condtrue = true;

        // Runs every frame, so a Ship that appears or re-enables later is still ignored.
        IgnoreNow();

        if (gameObject.active == condtrue)
            fireActive = true;

        if (gameObject.active == false)
        {
            reactivate = true;
            fireActive = false;
        }

        // Active clears reactivate, so this fires once and then waits until reactivate is set
        // again.
        if (fireActive == condtrue && reactivate == condtrue)
            Active();
    }
    public virtual void OnCollisionEnter(Collision c)
    {
    }

    public virtual void IgnoreNow()
    {
        bool condtrue = true;

        GameObject ship = null;
        // Looks up by name, not tag, and takes only one match.
        ship = GameObject.Find("Ship");
        if (ship != null)
            if (((Transform)transform).collider.enabled == condtrue && ship.collider.enabled == condtrue)
                Physics.IgnoreCollision(ship.collider, collider);
    }

    public virtual void Start()
    {
    }
}
