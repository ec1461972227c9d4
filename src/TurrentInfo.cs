/*
 * When destroyed, marks the PlateSpawner component on the linked PlateSpawner object as dead; with
 * no linked object it does nothing.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class TurrentInfo : MonoBehaviour
{
	public GameObject PlateSpawner;

	public virtual void OnDestroy()
	{
		if (PlateSpawner)
		{
			PlateSpawner scriptps = null;
			scriptps = (PlateSpawner)PlateSpawner.GetComponent("PlateSpawner");
			scriptps.IsDead = true;
		}
	}

	public virtual void Main()
	{
	}
}
