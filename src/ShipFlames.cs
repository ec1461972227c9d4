/*
 * A coroutine that runs once per frame, forever. It turns child particle emitters on while the
 * Ship object's NewShipMove reports movement. It also ramps the engine light's intensity up or
 * down at two units per second, between 0 and 1.
 */
using UnityEngine;
using System.Collections;

public class ShipFlames : MonoBehaviour {

	public Light EngineLight;
	public float MaxIntensity;
	public GameObject FlameParticals;
	
	private float litAmount;
	
	public IEnumerator Start ()
	{
		GameObject CurrentShip = GameObject.Find("Ship");
		NewShipMove SP = null;
		
		SP = CurrentShip.GetComponent(typeof(NewShipMove)) as NewShipMove;
		
		var particles  = GetComponentsInChildren(typeof(ParticleEmitter));
		
		while(true)
		{
			
			foreach(ParticleEmitter emitter in particles)
				if(emitter)
					emitter.emit = SP.MovingFBLR;
		
		
			if(SP.MovingFBLR)
				litAmount = Mathf.Clamp01(litAmount + Time.deltaTime * 2);
			else
				litAmount = Mathf.Clamp01(litAmount - Time.deltaTime * 2);
			
			// The cap applies after the 0-to-1 clamp, so MaxIntensity 0.6 stops the rise at 0.6,
			// about 0.3 seconds after starting from 0.
			if(litAmount > MaxIntensity)
				litAmount = MaxIntensity;
			
			if(EngineLight)
				EngineLight.intensity = litAmount;
			
			yield return null;
			
		}
			
	}
	
}
