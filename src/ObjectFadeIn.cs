/*
 * Fades the material alpha from StartFadeAmount toward EndFadeAmount over TimeToFade seconds while
 * flickering SpawnLight. It then marks the level controller as spawned and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class ObjectFadeIn : MonoBehaviour
{
    public float TimeToFade = 0.0f;
    public float StartFadeAmount = 0;
    public float EndFadeAmount;
    public bool AutoDestroy;
	public Light SpawnLight;
    private float ctime;
    private float stime;
    private float amountper;
    private float lutime;
    private float fadeamount;
    private bool timedout=false;
    private bool endNow=false;
    private bool lightflip=false;
      public virtual void  Start (){
	       stime = Time.time;
           ctime = Time.time;
           if ( StartFadeAmount > EndFadeAmount ) {
       	     amountper = (StartFadeAmount - EndFadeAmount) / TimeToFade;
           } else amountper = (EndFadeAmount - StartFadeAmount) / TimeToFade;
           fadeamount = StartFadeAmount;
           // The step is fixed in Start using that frame's deltaTime: start 0, end 1, TimeToFade 2
           // and deltaTime 0.02 give 0.01 per frame.
           amountper = amountper * Time.deltaTime;
           lutime = Time.time;
    }
    public virtual void  Update (){
        GameObject lc;
        LevelControler lcs;
        if ( timedout == false ) {
	     ctime = Time.time;
             if ( StartFadeAmount > EndFadeAmount ) fadeamount -= amountper;
             else fadeamount += amountper;
             // Alternates the light each frame between the current fade value and full intensity.
             if ( lightflip == true ) {
				if ( SpawnLight ) SpawnLight.intensity = fadeamount;
                lightflip = false;
             } else {
				if ( SpawnLight ) SpawnLight.intensity = 1.0f;
                lightflip = true;
             }
             if ( ( ctime - stime ) >= TimeToFade ) timedout = true;
                Color fadecolor = transform.renderer.material.color;
                fadecolor.a = fadeamount;
                transform.renderer.material.color = fadecolor;
         } else endNow = true;
         // This runs the frame after time runs out, so the last alpha is shown for one frame
         // first.
         if ( endNow == true ) {
           lc = null; 
           lc = GameObject.Find("Level-Controler");
           if ( lc ) {
              lcs = (LevelControler)lc.GetComponent(typeof(LevelControler));
			  if ( lcs ) lcs.HasSpawned = true;
           }
           Destroy(gameObject);
        }
    }
    public virtual void  Main () {}
}
