/*
 * At Start, copies the position and rotation of the object named VortexBase when one exists;
 * otherwise it stays where it is.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class VortexSignPosition : MonoBehaviour
{
	private GameObject vb;

	public virtual void Start()
	{
		vb = GameObject.Find("VortexBase");
		if (vb)
		{
			transform.position = vb.transform.position;
			transform.rotation = vb.transform.rotation;
		}
	}

	public virtual void Main()
	{
	}
}
