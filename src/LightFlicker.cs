/*
 * Drives the intensity of this object's light every frame. With SteadyFade off, it picks a random
 * intensity between MinAmount and MaxAmount each frame. With SteadyFade on, it moves intensity by
 * a fixed step capf, reverses direction when it passes either limit, and counts each return below
 * the minimum as a cycle. After NumberOfCycles cycles it either stops updating or destroys the
 * object, depending on DestroyAfterCycles.
 */
using UnityEngine;

[System.Serializable]
public class LightFlicker : MonoBehaviour
{
	
	public float MinAmount = .25f;
	public float MaxAmount = 1;
	public bool RandomIntensity = true;
	public bool SteadyFade = true;
	public float SteadyFadeTime;
	public float RandomFadeMinTime;
	public float RandomFadeMaxTime = 10;
	public bool RampDown;
	public bool SendOutToDebugger;
	public int NumberOfCycles;
	public bool DestroyAfterCycles;
	
	
	private float ctime;
	
	private float stime;
	
	private float cftime;
	
	private float cintensity;
	
	private float capf;
	
	private int idir;
	
	private float cFlickerTime;
	
	private int ccyclenum;
	
	private bool firstloop;
	private bool endthis;
	
	public virtual void  Start (){
		stime = Time.time;
		Setcftime();
		SetAmountPerFrame();
	}
	
	
	public virtual void  Setcftime (){
		if(SteadyFade){cftime = SteadyFadeTime;}else{cftime = Random.Range(RandomFadeMinTime,RandomFadeMaxTime);}
		if(RampDown){
			RandomIntensity = false;
			cftime = SteadyFadeTime;
			// RampDown starts the intensity above MaxAmount, so the first steady-fade frame sets
			// the direction downward.
			cintensity = MaxAmount + 1;
		}
	}
	
	
	public virtual void  SetAmountPerFrame (){
		// The step is the range divided by the fade time, scaled by the deltaTime at the moment of
		// the call. A range of 0.75 over 3 s at 0.02 s per frame gives 0.005.
		capf = ((MaxAmount - MinAmount)/cftime)*Time.deltaTime;
	}
	
	
	public virtual void  Update (){
		if(endthis){if(DestroyAfterCycles){Destroy(gameObject);}else{return;}}
		if(!SteadyFade){
			cintensity = Random.Range(MinAmount,MaxAmount);
		}else{
			ctime = Time.time;
			if(ctime-stime > cFlickerTime){
				if(cintensity < MinAmount){
					// firstloop turns true only after a downward pass, so the first rise from zero
					// intensity is not counted as a cycle.
					if(idir == 1){firstloop = true;}
					idir = 0;
					if(firstloop){
						ccyclenum++;
						
						if(NumberOfCycles == ccyclenum){
							
							endthis = true;
							return;
						}
						
							
					}
					
					
				}else if(cintensity > MaxAmount){			
					idir = 1;
				}
			
				if(idir == 0){cintensity += capf;}else{cintensity -= capf;}
				
			}else{
				stime = Time.time;
				Setcftime();
				SetAmountPerFrame();
			}
		}
		
		transform.light.intensity = cintensity;
	}
	
	
	public virtual void  Main (){
		
	}
}
