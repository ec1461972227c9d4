/*
 * ThrowObject spawns ThrownObject at this object's pose and moves this object's parent under it.
 * It pushes the spawned object along this object's forward axis, scaled by vertical mouse
 * movement, then destroys this object.
 */
using System;
using UnityEngine;

[Serializable]
public class InBeam : MonoBehaviour
{
    public GameObject FallingObject;
    public GameObject ThrownObject;
    public float mouseForce = 500;

    public virtual void Update()
    {
    }

    public virtual void ThrowObject()
    {
        mouseForce *= Input.GetAxis("Mouse Y");

        GameObject thrown = (GameObject)Instantiate(ThrownObject, transform.position, transform.rotation);
        transform.parent.transform.parent = thrown.transform;

        thrown.rigidbody.AddForce(transform.forward * mouseForce);

        Destroy(this.gameObject);
    }
}
