/*
 * Pulses the particle emitters under a chosen object. Update flips a shared on/off flag by elapsed
 * time, and the coroutine started in Start copies that flag to every emitter it collected, once
 * per frame. Both the emit window and the restart wait are measured from stime, which moves only
 * when a restart begins.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class ObjectParticalEmitterOffOn : MonoBehaviour {
	public GameObject ObjectWithParticals;
	public bool StartWithParticalsOn = true;
	public float TimeToEmitParticals = 1f;
	public float TimeTillParticalRestart;
	private float ctime;
	private float stime;
	private bool ponoff;
	
	public virtual IEnumerator Start () {
		ctime = Time.time;
		stime = Time.time;

		ponoff = StartWithParticalsOn;

		Component[] emitters = ObjectWithParticals.GetComponentsInChildren(typeof(ParticleEmitter));
		while (true) {
			{
				for (int i = 0; i < emitters.Length; i++) {
					// The check skips emitters destroyed since Start collected them.
					if (emitters[i])((ParticleEmitter)emitters[i]).emit = ponoff;
				}
			}
			yield return null;
		}
	}
	
	public virtual void Update () {
		ctime = Time.time;
		if (ponoff) {
			if (ctime - stime >= TimeToEmitParticals) ponoff = false;
		} else {
			// A restart time of zero or less leaves emission off for good after the first window.
			if (TimeTillParticalRestart <= 0) return;
			// The restart wait counts from the start of the emit window, not its end: with 1 s of
			// emission and a restart of 3 s, emitters are on at 0 s, off at 1 s and on again at 3
			// s.
			if (ctime - stime >= TimeTillParticalRestart) {
				ponoff = true;
				stime = Time.time;
			}
		}
	}
}
