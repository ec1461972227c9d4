/*
 * Stops this object's AudioSource on every frame in which Time.timeScale is zero.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundStopOnPause : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (Time.timeScale == 0)
		{
			audio.Stop();
		}
	}

	public virtual void Main()
	{
	}
}
