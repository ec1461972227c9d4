/*
 * Destroys its game object timeOut seconds after Awake, first detaching its children when
 * detachChildren is set so that they stay in the scene.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CowDeathScript : MonoBehaviour
{
	public float timeOut;

	public bool detachChildren;

	public CowDeathScript()
	{
		timeOut = 1f;
	}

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
		UnityEngine.Object.DestroyObject(gameObject);
	}
}
