/*
 * Runs a tractor beam driven by ActivateButton. The beam sphere-casts down from TransporterEndPos
 * for objects tagged with a BeamableTags entry, picks one up, rises toward TransporterEndPos while
 * holding it, and throws it when the button is released. Update reads the button, chooses the lift
 * speed, moves the transporter, spawns arch objects at intervals and calls CheckBeamForObject,
 * which calls PickupObject. EndBeam releases the object and returns to TransporterStartPos. stime,
 * set when a lift ends, and LiftFireDelay form a cooldown before the next pickup, while the audio
 * pitch and the light intensities ramp up during a lift and fade after it.
 */
using UnityEngine;

[System.Serializable]
public class TractorLift : MonoBehaviour {

	//Transporter Specs
	public float LiftSpeed;
	public float SlowLiftSpeed;
	public float ThrowForce;
	public float VerticalForce;

	//Throw Speeds
	public float AndroidThrowForceMultiplyer = 1;
	public float AndroidVerticalMultiplyer = .1f;


	//Transporter Settings
	public float Precision = .25f;
	public float HightAdj = -1;
	public float MinHight = .75f;
	public float MaxDropHight = 2;
	private int buttonHold;
	

	//Custum Light - Tractor Beam Light
	public Light TractorBeamLight;
	public GameObject TractorBeamCone;
	public float TBLIMax = 8;
	public float TBLIMin = .25f;
	private float TBLIntensity;
	
	//Custum Light - Transporter Effect Light
	public Light TractorBeamEffectLight;
	public float TBLEIMax = 8;
	public float TBLEIMin;
	private float TBLEIntensity;
	
	

	//Transporter Position Settings
	public Transform TransporterEndPos;
	public Transform TransporterStartPos;

	//Sound Notes
	public AudioClip StartSound;
	public AudioClip StopSound;
	public AudioClip ActiveSound;

	//LevelControler
	private GameObject LiftObject;
	private bool isLifting;
	private GameObject lc;
	private LevelControler lcs;
	
	//Tractor Beam Effect
	private bool effectonoff;
	public GameObject ThrownObject;
	private GameObject fxobj;
	
	//Sound
	public string[] BeamableTags;
	private AudioClip CurrentClip;
	private float cpitch;
	/// <summary>
	/// 1 ramps the audio pitch up each frame; 0 ramps it down and fades the lights; other values
	/// leave both unchanged.
	/// </summary>
	private int PitchDir;
	public float StartingSoundPitch = 0f;
	public float EndingSoundPitch = 1;
	public float SoundPitchAdjPerFrame  = .1f;
	
	
	//Tractor Beam Effect
	private GameObject ConeEffect;
	private bool liftsoundplaying;
	private int numofbeamobjects;
	/// <summary>
	/// Transform instance ID of the lifted object, compared by CheckBeamForObject against what the
	/// cast hits.
	/// </summary>
	private int beamobjectID;
	
	//Tractor Beam Area
	public LayerMask mask = -1;
	public bool wasinbeam;
	public bool FireNow;
	public bool HasEnded = true;
	public float BeamSize = 2;
	
	//Check Firing
	public GameObject EffectObject;

	//Delay
	private float ctime;
	/// <summary>
	/// Time the last lift ended; pickups are refused until LiftFireDelay seconds after it.
	/// </summary>
	private float stime;
	public float LiftFireDelay = 1;
	
	//Safe - slower lift
	private bool slowlift;
	public string RadarObjectTag;
	private GameObject RadarObject;
	
	//Pick up
	private int GoIndex;
	private float cliftspeed;

	//Spam Clicking
	private int lastobjectpickedup;
	private bool canpickup;
	private bool startedlift;
	
	//Arch Throwing
	public GameObject ArchObject;
	public float TimeBetwenArchs = .5f;
	private Vector3 ForwardThrust;
	private Vector3 VerticalThrust;
	/// <summary>
	/// Time the last arch object was spawned, used to space arches TimeBetwenArchs apart.
	/// </summary>
	private float sarchtime;
	
	//Android Controller
	public AndroidButtons ActivateButton;
	/// <summary>
	/// Forward and upward forces shared by arch objects and the final throw; recomputed each frame
	/// an object is held.
	/// </summary>
	private float chforce = 1;
	private float cvforce = 1;
	
	public void Start () {
	
		// The controller is looked up by object name, and lcs stays null if no such object exists;
		// PickupObject writes to lcs.
		lc = GameObject.Find("Level-Controler");
		if(lc) lcs = lc.GetComponent<LevelControler>();
		transform.position = TransporterStartPos.position;
		// The cone stays hidden until PickupObject shows it.
		TractorBeamCone.active = false;
		
		ForwardThrust = transform.forward * ThrowForce;
		VerticalThrust = transform.up * VerticalForce;
		// Backdating by TimeBetwenArchs lets the first arch spawn as soon as an object is held.
		sarchtime = Time.time - TimeBetwenArchs;
	}

	public void FixedUpdate ()
	{



	}

	public void RaiseTransporter(){}

	public void ActivateSparkelEffect(){
		// effectonoff keeps at most one effect instance; DectivateEffect clears the flag and
		// destroys it.
		if(!effectonoff){
			fxobj = (GameObject)Instantiate(EffectObject, transform.position, transform.rotation);
			fxobj.transform.parent = transform;
			effectonoff = true;
		}
	}
	public void DectivateEffect()
	{
		TractorBeamCone.active = false;
		if(effectonoff) {
			effectonoff = false;
			Destroy(fxobj);
		}
	}
	
	
	public bool CheckBeamForObject(){
		RaycastHit TractorBeamHit;
		var hitbeamobject = false;
		var inbeam = false;
		// The cast has radius BeamSize, goes 8 units along the end point's negative local up axis
		// and is limited to mask.
		if(Physics.SphereCast(TransporterEndPos.transform.position, BeamSize, -TransporterEndPos.transform.up, out TractorBeamHit, 8, mask)){
			if(TractorBeamHit.transform.gameObject){
				foreach(var beamableTag in BeamableTags)
					if(TractorBeamHit.transform.tag == beamableTag)
					if(!((ctime - stime) < LiftFireDelay)){
						inbeam = true;
						if(lastobjectpickedup != TractorBeamHit.transform.gameObject.GetInstanceID()) PickupObject(TractorBeamHit.transform.gameObject);
					}
					else inbeam = false;
			}
				
			// The return value is true only when the cast hit the transform of the object recorded
			// by PickupObject.
			if(TractorBeamHit.transform.GetInstanceID() == beamobjectID) hitbeamobject = true;
			else hitbeamobject = false;
			wasinbeam = true;
		}
		// The effect shows only while a beamable object is hit after the cooldown; otherwise each
		// call hides the cone and removes the effect.
		if(inbeam) ActivateSparkelEffect(); 
		else DectivateEffect();
		return hitbeamobject;
	}
	
	public void Update () {
	
		//Android Controller
		FireNow = ActivateButton.ButtonOnOff;
		// ctime must be set before CheckBeamForObject and PickupObject run their cooldown tests
		// this frame.
		ctime = Time.time;
		
		ForwardThrust = transform.forward * ThrowForce;
		VerticalThrust = transform.up * VerticalForce;
		
		// OnTriggerStay writes LiftSpeed into cliftspeed, but while a radar object is tracked with
		// slowlift set, this replaces it with SlowLiftSpeed; with no radar object, full speed
		// returns.
		if(RadarObject){
			
			//Safety
			if(slowlift) cliftspeed = SlowLiftSpeed;
		}
		else {
			slowlift = false;
			cliftspeed = LiftSpeed;
		}
		
		if (isLifting){ 
		
			//Test If it is in position
			if((transform.position-TransporterEndPos.position).magnitude > Precision)
			{
				
				// The step is cliftspeed along local up per frame, not scaled by deltaTime, and
				// stops once within Precision of TransporterEndPos.
				transform.Translate(Vector3.up * cliftspeed, Space.Self);
				PitchDir = 1;
				ForwardThrust = transform.forward * ThrowForce;
				VerticalThrust = transform.up * VerticalForce;
				if(!liftsoundplaying) liftsoundplaying = true;
			}
			
			//Interface Light
			TBLIntensity = Mathf.Clamp01(TBLIntensity + Time.deltaTime * 2);
			// Both intensities rise at 2 per second and are clamped to 0..1, so the Max caps
			// matter only below 1; at 60 fps they go from 0 to 1 in about 30 frames.
			TBLEIntensity = Mathf.Clamp01(TBLEIntensity + Time.deltaTime * 2);

			if(TBLIntensity > TBLIMax) TBLIntensity = TBLIMax;
			if(TBLEIntensity > TBLEIMax) TBLEIntensity = TBLEIMax;
			
			// Releasing the button ends the beam once; the return skips holding, arches and the
			// sound ramp for this frame.
			if(!FireNow) if(!HasEnded){
				 	EndBeam();
					HasEnded = true;
					return;
				}
			}
			
			if(LiftObject){
			 	// These use the Android multipliers, which default to 1 and .1.
			 	chforce = ThrowForce * AndroidThrowForceMultiplyer;
			 	cvforce = VerticalForce * AndroidVerticalMultiplyer;
			 	
				//Hold It
				LiftObject.transform.position = transform.position;
				
				//Arch It
				if((ctime - sarchtime) > TimeBetwenArchs){
					
					// Every TimeBetwenArchs seconds, unless DontThrow, an ArchObject is launched
					// from TransporterEndPos with the held object's mass and drag and the two
					// forces EndBeam applies on release; held objects need ThrowableObject and a
					// rigidbody.
					if(!(LiftObject.GetComponent<ThrowableObject>()).DontThrow)
					{
					var arch = (GameObject)Instantiate(ArchObject, TransporterEndPos.position, transform.rotation);
					arch.rigidbody.mass = LiftObject.rigidbody.mass;
					arch.rigidbody.drag = LiftObject.rigidbody.drag;
					arch.rigidbody.AddForce(transform.forward * chforce);
					arch.rigidbody.AddForce(transform.up * cvforce);}
					// The timer restarts even when DontThrow blocks the spawn.
					sarchtime = Time.time;
				}
			}

			if(!LiftObject)
				CheckBeamForObject();
			
			// When the scan picks nothing up, EndBeam runs every frame, keeping the transporter at
			// its start with PitchDir 0.
			if(!LiftObject || LiftObject == null) EndBeam();

			
		//Secondary Lights
		if(TractorBeamEffectLight) TractorBeamEffectLight.intensity = TBLEIntensity;
			
			
		//Sound
		if(PitchDir == 1){
			// Example: StartingSoundPitch 0, EndingSoundPitch 1 and a step of .1 reach full pitch
			// in 10 frames.
			cpitch += SoundPitchAdjPerFrame;
			if(cpitch > EndingSoundPitch) cpitch = EndingSoundPitch;
		}
		if(PitchDir == 0){
			cpitch -= SoundPitchAdjPerFrame;
			if(cpitch < StartingSoundPitch) {
				cpitch = StartingSoundPitch;
				// Stop is called again on every frame the pitch sits at its floor.
				audio.Stop();
			}

			//Interface
			TBLIntensity = Mathf.Clamp01(TBLIntensity - Time.deltaTime * 2);
			TBLEIntensity = Mathf.Clamp01(TBLEIntensity - Time.deltaTime * 2);
			// While fading, the beam intensity keeps a floor of TBLIMin and the effect intensity a
			// floor of 0.
			if(TBLIntensity < TBLIMin) TBLIntensity = TBLIMin;
			if(TBLEIntensity < 0) TBLEIntensity = 0;
		}
		audio.pitch = cpitch;
	}
	
	public void EndBeam()
	{
		
		// On release, the object is unparented and given gravity and non-kinematic physics, thrown
		// with chforce and cvforce unless DontThrow, and marked as thrown and out of the beam.
		if (LiftObject){
			LiftObject.transform.parent = null;
			startedlift = false;
			
			LiftObject.rigidbody.isKinematic = false;
			LiftObject.rigidbody.useGravity = true;
			if(!(LiftObject.GetComponent<ThrowableObject>()).DontThrow){
				(LiftObject.transform).rigidbody.AddForce(transform.forward * chforce);
				(LiftObject.transform).rigidbody.AddForce(transform.up * cvforce);
			}
		(LiftObject.GetComponent<ThrowableObject>()).HasBeenThrown = true;
		(LiftObject.GetComponent<ThrowableObject>()).InBeam = false;
		}
					
		transform.position = TransporterStartPos.position;
		LiftObject = null;
		// stime changes only when a lift was running, so the repeated EndBeam calls with nothing
		// held do not keep restarting the cooldown.
		if(isLifting) stime = Time.time;
		isLifting = false; 
		PitchDir = 0;
	}
	
	public void PickupObject(GameObject pickupObject)
	{
		// Pickup needs the cooldown elapsed, FireNow set and no lift in progress; otherwise the
		// call does nothing.
		if(((ctime - stime) > LiftFireDelay) && FireNow && !isLifting){
			
			HasEnded = false;
			isLifting = true;
			LiftObject = pickupObject;
			lastobjectpickedup = LiftObject.GetInstanceID();
						
			// This needs lcs from Start.
			lcs.IsCurrentlyCloked = false;
			beamobjectID = pickupObject.transform.GetInstanceID();
			

			//Pickup Object
			(LiftObject.GetComponent<ThrowableObject>()).InBeam = true;
			// Gravity is turned off but the body stays non-kinematic; the object is carried by
			// parenting and by Update placing it at the transporter each frame.
			if(LiftObject.rigidbody){
				LiftObject.rigidbody.useGravity = false;
				LiftObject.rigidbody.isKinematic = false;
			}

			LiftObject.transform.position = transform.position;
			LiftObject.transform.parent = transform;
			
			//Lights Up
			cpitch = StartingSoundPitch;
			TractorBeamCone.gameObject.active = true;
			
			PitchDir = 1;
			audio.Play();
		}
	}
	
	/// <summary>
	/// While a RadarObjectTag collider stays in the trigger, it is stored and slowlift is set;
	/// OnTriggerExit clears both, and Update then returns to LiftSpeed.
	/// </summary>
	public void OnTriggerStay(Collider col)
	{
		if(col.tag == RadarObjectTag)
		{
			RadarObject = col.transform.gameObject;
			GoIndex = col.GetInstanceID();
			slowlift = true;
			cliftspeed = LiftSpeed;
		}
	}
	
	public void OnTriggerExit(Collider col){
		if(col.tag == RadarObjectTag) {
			slowlift = false;
			RadarObject = null;
		}
	}
	

}
