/*
 * A component with no behavior; its Update body is empty.
 */
using System;
using UnityEngine;

[Serializable]
public class LaserBeam : MonoBehaviour
{
    public virtual void Update()
    {
    }
}
