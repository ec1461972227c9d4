/*
 * Once, at Start, turns off physics collisions between this object's collider and every object
 * tagged with any entry in IgnorTags. A pair is skipped when the other collider is this object's
 * own, when either collider is missing or when either is disabled.
 */
using System;
using UnityEngine;

[Serializable]
public class IgnorCollisionByTag : MonoBehaviour
{
    public string[] IgnorTags;

    public virtual void Start()
    {
        IgnoreNow();
    }

    public virtual void Active()
    {
    }

    public virtual void IgnoreNow()
    {
        foreach (string tag in IgnorTags)
        {
            GameObject[] objtoignore = null;
            objtoignore = GameObject.FindGameObjectsWithTag(tag);

            foreach (GameObject ignorObj in objtoignore)
            {
                if (ignorObj.collider != collider)
                    if (ignorObj.collider != null)
                        if (collider != null)
                            if (ignorObj.collider.enabled && collider.enabled)
                                Physics.IgnoreCollision(ignorObj.collider, collider);
            }
        }
    }
}
