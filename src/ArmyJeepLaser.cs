/*
 * Each frame this fires a laser at the player's ship while it is closer than MaxFireDistance. It
 * raycasts forward against BlockViewLayers and, if the first hit is not tagged BlockedViewTag,
 * moves the hit effect and stretches the line renderer to the hit point. At most once per
 * HitPulseTime it damages either the Shield that was hit or the level controller's CurrentHealth.
 * The laser effect is visible only while cleartofire is true.
 */
using UnityEngine;

[System.Serializable]
public class ArmyJeepLaser : MonoBehaviour {
	
	public string BlockedViewTag;
	public float HitPulseTime=0.001f;
	public int HitPointsPerPulse;
	public string ShieldTag;
	public int ShieldHitPoints;
	public AudioClip FireSound;
	public string TargetTag;
	public LayerMask BlockViewLayers;
	public bool IsLaserJeep;
	public GameObject LaserJeepHitEffect;
	public GameObject LaserEffect;
	public float MaxFireDistance=40;
	
	private bool cleartofire;
	private float ctime;
	private float pstime;
	private GameObject lc;
	private LevelControler lcs;
	private LineRenderer lineRenderer;
	
	
	public virtual void  Start (){
		lc = GameObject.Find("Level-Controler");
		if (lc)
			lcs= (LevelControler)lc.GetComponent("LevelControler");
		// The pulse timer starts at spawn, so the first damage can land only after HitPulseTime
		// has passed.
		pstime=Time.time;
	}
	
	public virtual void  Update (){
		ctime=Time.time;
		// A distance exactly equal to MaxFireDistance counts as out of range. With the default of
		// 40, a ship at 40 units away stops the laser.
		if (!(((lcs.ShipBody.transform.position - transform.position)).magnitude >= MaxFireDistance)) {
			FireLaser();
		}else{
			cleartofire=false;
			LaserEffect.gameObject.SetActiveRecursively(cleartofire);
		}
		
	}
	
	public virtual void  FireLaser (){
		// isDead stays null when no controller was found, and null == false is false in C#, so the
		// raycast never runs in that case.
		bool? isDead=null;
		bool isCloaked=false;
		
		RaycastHit hit;
		LineRenderer lineRenderer;
		if(lcs){
			isDead= lcs.isDead;
			isCloaked= lcs.IsCurrentlyCloked;
		}
		
		cleartofire = false;
		
		// The ray starts at the parent's position but points along this object's forward axis. It
		// has no length limit, and only layers in BlockViewLayers can stop it.
		if (isDead ==false&&isCloaked==false &&Physics.Raycast (transform.parent.transform.position, transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, BlockViewLayers)){
			if ((hit.transform.tag == BlockedViewTag)){
				cleartofire = false;
			}else{
				cleartofire = true;
				LaserJeepHitEffect.transform.position = hit.point;

				lineRenderer = LaserEffect.GetComponent(typeof(LineRenderer)) as LineRenderer;
				lineRenderer.SetPosition(0,  LaserEffect.transform.TransformPoint(Vector3.zero));
				lineRenderer.SetPosition(1, hit.point);
				
				
				// pstime is not reset while the laser is blocked or out of range. When the view
				// clears, the first pulse can therefore hit at once.
				if ((ctime-pstime) > HitPulseTime){
					
					if ((hit.transform.tag == ShieldTag)){
						(hit.transform.GetComponent(typeof(Shield)) as Shield).ShieldHealth = (hit.transform.GetComponent(typeof(Shield)) as Shield).ShieldHealth - ShieldHitPoints;
						(hit.transform.GetComponent(typeof(Shield)) as Shield).ShieldHitEffect(hit.point);
					}
					else{
						lcs.CurrentHealth = lcs.CurrentHealth -HitPointsPerPulse;
					}
					pstime=Time.time;
				}
				
			}
		}
		// The effect's active state is written every call, so it turns off as soon as any
		// condition fails.
		LaserEffect.gameObject.SetActiveRecursively(cleartofire);
	}
	
	public virtual void  Main (){}
}
