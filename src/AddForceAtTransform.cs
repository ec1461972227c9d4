/*
 * Pushes the attached rigidbody during its first NumberOfFrameToAddForce Update frames, applying
 * the same force at PointOfForce's position on each frame. The force is chosen once, on the first
 * frame: it is random per axis when any range bound is nonzero, and ForceToAdd otherwise.
 */
using System;
using UnityEngine;
[Serializable]
public class AddForceAtTransform : MonoBehaviour
{
    public Vector3 ForceToAdd;
    public float RandomXMin;
    public float RandomXMax;
    public float RandomYMin;
    public float RandomYMax;
    public float RandomZMin;
    public float RandomZMax;
    public int NumberOfFrameToAddForce = 10;
    public Transform PointOfForce;
    private int cframe;
    private Vector3 cforce;
    public virtual void Update()
    {
        if (cframe < NumberOfFrameToAddForce)
        {
            if (cframe == 0) CheckRandom();
            cframe++;
            transform.rigidbody.AddForceAtPosition(cforce, PointOfForce.position);
        }
    }
    public virtual void CheckRandom()
    {
        // A single nonzero bound switches all three axes to random mode, so an axis whose bounds
        // are both 0 gets a force of 0.
        if (RandomXMin != 0 || RandomXMax != 0 || RandomYMin != 0 || RandomYMax != 0 || RandomZMin != 0 || RandomZMax != 0)
            cforce = new Vector3(UnityEngine.Random.Range(RandomXMin, RandomXMax), UnityEngine.Random.Range(RandomYMin, RandomYMax), UnityEngine.Random.Range(RandomZMin, RandomZMax));
        else
            cforce = ForceToAdd;
    }
    public virtual void Main()
    {
    }
}
