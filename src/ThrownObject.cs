/*
 * Holds one GameObject reference set in the inspector and has no behaviour of its own.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class ThrownObject : MonoBehaviour
{
	public GameObject fe;

	public virtual void Start()
	{
	}

    public virtual void Main()
	{
	}
}
