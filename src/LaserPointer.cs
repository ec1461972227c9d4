/*
 * Draws a laser line and pulls its end back to the nearest tagged hit. Start sets the LineRenderer
 * end point to (0, 0, 75), and FixedUpdate casts a 50-unit ray forward. When nothing tagged is
 * hit, the end stays where it was last set.
 */
using System;
using UnityEngine;

[Serializable]
public class LaserPointer : MonoBehaviour
{
    public string[] hitableobjecttags;

    public virtual void Start()
    {
        LineRenderer line = (LineRenderer)GetComponent(typeof(LineRenderer));
        line.SetPosition(1, new Vector3(0, 0, 75));
    }

    public virtual void FixedUpdate()
    {
        RaycastHit[] hits = null;
        float nearest = Mathf.Infinity;

        // RaycastAll returns hits in no guaranteed order, so the nearest tagged hit is kept.
        hits = Physics.RaycastAll(transform.position, transform.forward, (float)50);

        for (int y = 0; y < hits.Length; y++)
        {
            RaycastHit hit = hits[y];
            for (int i = 0; i < hitableobjecttags.Length; i++)
                if (hit.collider.tag == hitableobjecttags[i] && hit.distance < nearest)
                {
                    nearest = hit.distance;
                    LineRenderer line = (LineRenderer)GetComponent(typeof(LineRenderer));
                    line.SetVertexCount(2);
                    line.SetPosition(1, new Vector3(0, 0, hit.distance));
                    // Stops checking the remaining tags once one matches.
                    i = hitableobjecttags.Length;
                }
        }
    }
}
