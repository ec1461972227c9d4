/*
 * Turns this object smoothly toward either a forward marker or the nearest ship, choosing the
 * nearest ship again on a timer. Start finds the level controller, takes its ShipBody as the
 * default target and starts the timer. Update records the time and calls GetClosestTarget, then
 * slerps the rotation. While the parent's WayPointFollow cspeed is at least 0.25 and the target is
 * at least LookAtShipDistance away, it faces ForwardObject; otherwise it faces the target.
 */
using System;
using UnityEngine;

[Serializable]
public class HueyTurn : MonoBehaviour
{
    public GameObject TargetObject;
    public float SetCheckTime = 2.5f;
    public GameObject ForwardObject;
    public float LookAtShipDistance;
    public float TurnSpeed = 0.25f;

    GameObject lc;
    LevelControler lcs;
    float ctime;
    float stime;

    public virtual void Start()
    {
        lc = GameObject.Find("Level-Controler");
        if (lc != null)
        {
            lcs = (LevelControler)lc.GetComponent("LevelControler");
            if (lcs != null && TargetObject == null)
                TargetObject = lcs.ShipBody;
        }

        stime = Time.time;
        GetClosestTarget();
    }

    public virtual void Update()
    {
        ctime = Time.time;
        GetClosestTarget();

        Quaternion targetRotation = Quaternion.identity;

        if (TargetObject != null)
        {
            if (((WayPointFollow)transform.parent.GetComponent(typeof(WayPointFollow))).cspeed >= 0.25F && (TargetObject.transform.position - transform.position).magnitude >= LookAtShipDistance)
                targetRotation = Quaternion.LookRotation(ForwardObject.transform.position - transform.position, Vector3.up);
            else
                targetRotation = Quaternion.LookRotation(TargetObject.transform.position - transform.position, Vector3.up);

            // The blend factor is deltaTime times TurnSpeed; at 60 fps with 0.25 that is about
            // 0.4% of the remaining angle per frame, so turns ease in slowly.
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * TurnSpeed);
        }
    }

    public virtual void GetClosestTarget()
    {
        // When Start calls this, ctime is still zero, so no rescan runs until Update has seen more
        // than SetCheckTime seconds pass.
        if (ctime - stime > SetCheckTime)
        {
            stime = Time.time;

            // Needs lcs from Start; the scan covers every object that shares the ShipBody's tag.
            GameObject[] targetlist = GameObject.FindGameObjectsWithTag(lcs.ShipBody.tag);

            float dist = 0;
            float tdist = 100000;
            GameObject ctarg = null;

            foreach (GameObject ship in targetlist)
            {
                dist = (transform.position - ship.transform.position).magnitude;
                if (dist < tdist)
                {
                    tdist = dist;
                    ctarg = ship;
                }
            }

            // If no object has the tag, the target becomes null and Update stops turning.
            TargetObject = ctarg;
        }
    }
}
