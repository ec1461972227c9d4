/*
 * At Start, passes its TargetObject to the TurrentMissle on the same object, and leaves the
 * missile's own target in place when this one is unset.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class TurrentTargetHandOff : MonoBehaviour
{
	public GameObject TargetObject;

	public virtual void Start()
	{
		if (TargetObject)
		{
			((TurrentMissle)gameObject.GetComponent(typeof(TurrentMissle))).TargetObject = TargetObject;
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
