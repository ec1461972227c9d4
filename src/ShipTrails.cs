/*
 * Attaches one trail prefab as a child of this object, chosen by matching the player's saved speed
 * level against TrailsSwitchAt. In normal play this happens once in Start, after lcs is found. In
 * testing mode, Update replaces the trail whenever testnum changes.
 */
using System;
using UnityEngine;

[Serializable]
public class ShipTrails : MonoBehaviour
{
	public GameObject[] TrailsObject;


	public float[] TrailsSwitchAt;


	public bool testing;


	public float testnum;


	private GameObject lc;


	private LevelControler lcs;


	private float lastnum;


	private GameObject to;


	private float cswitchnum;


	/// <summary>
	/// Returns the index of the first TrailsSwitchAt entry equal to the level, or 0 when none
	/// matches; for example, entries {1,3,5} with level 3 give index 1.
	/// </summary>
	public virtual int GetTO()
	{
		int result = 0;
		if (testing)
		{
			cswitchnum = testnum;
		}
		else
		{
			cswitchnum = PlayerPrefs.GetInt(lcs.CurrentPlayer + "cSpeedLevel", 1);
		}

		for (int i = 0; i < TrailsSwitchAt.Length; i++)
		{
			if (TrailsSwitchAt[i] == cswitchnum)
			{
				result = i;
				break;
			}
		}

		return result;
	}

	public virtual void Start()
	{
		if (!testing)
		{
			lc = GameObject.Find("Level-Controler");
			lcs = (LevelControler)lc.GetComponent(typeof(LevelControler));
			to = (GameObject)UnityEngine.Object.Instantiate(TrailsObject[GetTO()], transform.position, transform.rotation);
			to.transform.parent = transform;
		}
	}

	public virtual void Update()
	{
		if (testing)
		{
			if (lastnum != testnum)
			{
				if (to)
				{
					UnityEngine.Object.Destroy(to);
				}
				to = (GameObject)UnityEngine.Object.Instantiate(TrailsObject[GetTO()], transform.position, transform.rotation);
				to.transform.parent = transform;
				lastnum = testnum;
			}
		}
	}

	public virtual void Main()
	{
	}
}
