/*
 * Cross-fades the cow model each frame to the clip that matches the CowStatus of the parent's
 * CowAI; walking, running and the beam share the WALKING clip at speeds 2, 5 and 10. A status
 * outside 1 to 7 changes nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class CowAnimation : MonoBehaviour
{
	public bool IsOnFire;

	public CowAnimation()
	{
	}

	public virtual void Update()
	{
		int cowStatus = ((CowAI)transform.parent.GetComponent(typeof(CowAI))).CowStatus;
		if (cowStatus == 1)
		{
			animation.CrossFade("WALKING");
			animation["WALKING"].speed = 2f;
			return;
		}
		if (cowStatus == 2)
		{
			animation.CrossFade("MOO");
			return;
		}
		if (cowStatus == 3)
		{
			animation.CrossFade("EAT");
			return;
		}
		if (cowStatus == 4)
		{
			animation.CrossFade("FLYL");
			return;
		}
		if (cowStatus == 5)
		{
			animation.CrossFade("FLYR");
			return;
		}
		if (cowStatus == 6)
		{
			animation.CrossFade("WALKING");
			animation["WALKING"].speed = 5f;
			return;
		}
		if (cowStatus == 7)
		{
			animation.CrossFade("WALKING");
			animation["WALKING"].speed = 10f;
			return;
		}
	}
}
