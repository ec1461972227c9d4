/*
 * Points this object straight at a target each frame and switches to the nearest ship on a timer.
 * Start takes the level controller's ShipBody as the default target. GetClosestTarget, called from
 * Update, rescans once more than SetCheckTime seconds have passed and keeps the closest object
 * sharing ShipBody's tag.
 */
using System;
using UnityEngine;

[Serializable]
public class JeepGun : MonoBehaviour
{
    public GameObject TargetObject;
    public float SetCheckTime = 2.5f;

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

        if (TargetObject != null)
            transform.LookAt(TargetObject.transform.position, Vector3.up);
    }

    public virtual void GetClosestTarget()
    {
        if (ctime - stime > SetCheckTime)
        {
            stime = Time.time;

            GameObject[] targetlist = GameObject.FindGameObjectsWithTag(lcs.ShipBody.tag);

            float dist = 0;
            // Objects 100000 units away or farther are never chosen; if none is nearer, the target
            // becomes null and Update stops aiming.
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

            TargetObject = ctarg;
        }
    }
}
