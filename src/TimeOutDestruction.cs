/*
 * Destroys its object timeOut seconds after Awake, first detaching the children when
 * detachChildren is set so they stay in the scene.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class TimeOutDestruction : MonoBehaviour
{
	public float timeOut = 1f;

	public bool detachChildren;

    public virtual void Awake()
	{
		Invoke("DestroyNow", timeOut);
	}

    public virtual void DestroyNow()
	{
		if (detachChildren)
        {
            transform.DetachChildren();
        }
        DestroyObject(gameObject);
    }

    public virtual void Main()
	{
	}
}
