/*
 * Declares an empty component with no fields and an empty Main.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class ar : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
