/*
 * When a collider whose tag is listed in SickTriggerTags enters the trigger, spawns SickGameObject
 * as a child and sets IsSick, unless a child named "CowSick(Clone)" already exists.
 */
using System;
using UnityEngine;

[Serializable]
public class SickCow : MonoBehaviour
{
	public string[] SickTriggerTags;


	public GameObject SickGameObject;


	public bool IsSick;


	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (!transform.FindChild("CowSick(Clone)"))
		{
			for (int i = 0; i < SickTriggerTags.Length; i++)
			{
				if (other.gameObject.tag == SickTriggerTags[i])
				{
					GameObject sickEffect = (GameObject)UnityEngine.Object.Instantiate(SickGameObject, transform.position, transform.rotation);
					sickEffect.transform.parent = transform;
					IsSick = true;
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
