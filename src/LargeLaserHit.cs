/*
 * Each physics step casts four rays of length CheckRadius against ShootableLayers and passes each
 * hit to CheckTag. CheckTag compares the hit collider's tag with HitTags; on a match it spawns
 * DeathPrefab and destroys ObjectToDestroy.
 */
using System;
using UnityEngine;

[Serializable]
public class LargeLaserHit : MonoBehaviour
{
    public string[] HitTags;
    public float CheckRadius = 2;
    public LayerMask ShootableLayers;

    public GameObject DeathPrefab;
    public GameObject ObjectToDestroy;

    private bool hasdied;

    public virtual void FixedUpdate()
    {
        RaycastHit hitobject = new RaycastHit();

        // The rays point down, forward, right and left; none points up or back. Each ray reports
        // only its nearest hit, so a closer untagged collider hides a tagged one behind it.
        if (Physics.Raycast(transform.position, -transform.up, out hitobject, CheckRadius, ShootableLayers))
            CheckTag(hitobject);

        if (Physics.Raycast(transform.position, transform.forward, out hitobject, CheckRadius, ShootableLayers))
            CheckTag(hitobject);

        if (Physics.Raycast(transform.position, transform.right, out hitobject, CheckRadius, ShootableLayers))
            CheckTag(hitobject);

        if (Physics.Raycast(transform.position, -transform.right, out hitobject, CheckRadius, ShootableLayers))
            CheckTag(hitobject);
    }

    public virtual void CheckTag(RaycastHit hitobject)
    {
        bool valtohit = false;
        foreach (string tag in HitTags)
            if (hitobject.collider.tag == tag)
            {
                valtohit = true;
                break;
            }

        if (valtohit && !hasdied)
        {
            // One wreck only, though several rays hit. The wreck spawns at this object's pose, not
            // at the hit point. ObjectToDestroy may be a different object.
            hasdied = true;
            Instantiate(DeathPrefab, transform.position, transform.rotation);
            Destroy(ObjectToDestroy);
        }
    }
}
