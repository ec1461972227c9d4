/*
 * Drives a vehicle along the ordered waypoint objects of a WayPointSystem, turning toward the
 * current target and moving to it each frame. Start caches each waypoint's loop, stop-sign and
 * side-check data into arrays indexed like the waypoint list. MoveToWayPoint advances the shared
 * index cwpoint and re-enters Start whenever it swaps WayPointSystemCurrent. Update chooses
 * between following, forward-ray blocking, avoidance recovery and stop-sign waiting, then passes
 * the shared cspeed, cdir and crotspeed to the sound, wheel, rotation and movement methods. A
 * follower queued behind another reads that vehicle's cspeed to match its speed.
 */
using UnityEngine;
using UnityScript.Lang;


[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class WayPointFollow : MonoBehaviour {

	
	public GameObject WayPointSystemCurrent;
	public bool LoopAtEnd = true;
	/// <summary>
	/// Arrival radius in world units: a waypoint counts as reached when AdjPos is closer than this
	/// to it.
	/// </summary>
	public float Percision = .25f;
	public float NormalSpeed = 2f;
	public float SlowSpeed = .25f;
	public float SetRotationSpeed = 1f;
	public float TurnSpeed = 2f;
	public float HightOffset = 0f;
	public bool UsePullOffPoints = false;
	public float BlockedPercision = 5f;
	
	public AudioClip NormalSpeedSound;
	public AudioClip SlowSpeedSound;
	public AudioClip StopSound;
	public bool IdleAfterStop;
	
	//object to avoid use tags
	public string[] AvoidTags;
	/// <summary>
	/// Tags that halt this vehicle in CheckBlocked and also block leaving a stop sign; AvoidTags
	/// only block leaving a stop sign.
	/// </summary>
	public string[] StopTags;
	
	//wheels rolling
	public GameObject[] Wheels;
	/// <summary>
	/// Parallel to Wheels: entry i gives the diameter and the axis code of Wheels[i], so both
	/// arrays need at least as many entries as Wheels.
	/// </summary>
	public float[] WheelsDiameter;
	public int[] WheelsRotaionAxis;
	//wheel Steering rotation
	public GameObject WheelsSteeringRotation;
	public GameObject[] SteerWheels;
	public float SteerWheelsTurnSpeed =2;
	public float SteerWheelsTurnSpeedFast =4;
	
	//Block check Rays
	public Vector3 FrontRayPosition;
	public Vector3 RightRayPosition;
	public Vector3 LeftRayPosition;
	
	public Vector3 FrontRayDirection;
	public Vector3 RightRayDirection;
	public Vector3 LeftRayDirection;

	public float FrontRayDistance;
	public float RightRayDistance;
	public float LeftRayDistance;
	

	public bool DebugRays = false;
	
	//Clear check Rays
	
	public Vector3 RightBackClearRayPos;
	public Vector3 LeftBackClearRayPos;
	
	public Vector3 RightBackClearDirection;
	public Vector3 LeftBackClearDirection;

	public float RightBackClearRayDistance;
	public float LeftBackClearRayDistance;
	
	
	public bool DebugClearRays = false;
	
	//DUST Clouds
	public GameObject[] Dust;
	
	//advoidance
	public float AdvoidanceClearTmr=2;
	public float AdvoidTurnSpeed =2;
	
	//Debug WayPointSystem
	public bool DebugWayPointSystem =false;
	
	
	
	// non-public variables START-----------------

	private int cwpoint = 0;
	/// <summary>
	/// Current forward speed in units per second; a follower behind reads it in CheckBlocked to
	/// match speed.
	/// </summary>
	public float cspeed = 0;
	private float crotspeed =0;
	
	private GameObject[] WayPoints;
	private Vector3 avdlastpos;
	
	private bool StopToAvoid;
	private bool IsStop = false;
	private bool NotFirstPass = false;
	
	private WayPoint cwpscript;
	
	/// <summary>
	/// Parallel caches filled by Start, one entry per waypoint, in the same order as WayPoints.
	/// </summary>
	private Array WPInLoop = new Array();
	private Array WPSS = new Array();
	private Array WPSSLeftOffset = new Array();
	private Array WPSSRightOffset = new Array();
	private Array WPSSLeftDist = new Array();
	private Array WPSSRightDist = new Array();
	private Array WPSTime = new Array();
	
	private float ctime;
	
	private bool atwaypoint = false;
	
	private bool cleartogo = false;
	
	private int soundToPlay;//0=StartUpSound,1=NormalSound,2=SlowSound,3=StopSound
	private AudioClip csoundclip;
	private bool endSoundSystem=false;
	private int lastsoundplayed=0;

	private bool hasStarted= false;
	private Vector3 AdjPos;
	
	private Quaternion NextRot;
	
	private Vector3 cdir;
	
	private bool AtStopSign = false;
	
	
	private float sadvtime;//start advoid
	
	private float sstoptime;//stop time
	
	private bool IsAvoid = false;
	
	private int AvoidDir;
	
	private bool reversedir = false;
	
	private bool AtEnd=false;
	
	private string debugout;
	
	/// <summary>
	/// Set after switching to a pull-off system; the next wrap of that system then sets StopNow,
	/// and chain ends no longer destroy the object.
	/// </summary>
	private bool IsPullOff = false;

	private bool StopNow;


	// non-public variables END-----------------

	
/// <summary>
/// Sets to A new system.
/// </summary>
/// <param name='NewSystem'>
/// New system.
/// </param>
	public void SetToANewSystem(GameObject NewSystem){
		
		WayPointSystemCurrent=NewSystem;
		
		// Clearing hasStarted lets Start reload the waypoints and caches for the new system
		// instead of only resetting speed and index.
		hasStarted=false;
		Start ();
		
		
		

	}

/// <summary>
/// Start this instance.
/// </summary>
	void Start(){
		
		cwpoint = 0;
		cspeed = NormalSpeed;
		soundToPlay = 1;
		
		if (WayPointSystemCurrent && !hasStarted){
		
			hasStarted = true;
			
		var wpsys = WayPointSystemCurrent.GetComponent<WayPointSystem>();
		WayPoints = wpsys.WayPoints;
		IsStop = false;
		//first pass
		
		int wpn =0;
		foreach(GameObject go in wpsys.WayPoints){
			
			cwpscript = go.GetComponent(typeof(WayPoint)) as WayPoint;
			if (cwpscript){
				
				WPInLoop[wpn] = cwpscript.PartOfLoop;
				WPSS[wpn] = cwpscript.StopSign;
				WPSSLeftOffset[wpn] = cwpscript.CheckLeftOffset;
				WPSSRightOffset[wpn] = cwpscript.CheckRightOffset;
				WPSSLeftDist[wpn] = cwpscript.ViewDistanceLeft;
				WPSSRightDist[wpn] = cwpscript.ViewDistanceRight;
				WPSTime[wpn] = cwpscript.StopTime;
			} else {
				WPInLoop[wpn] = false;
				WPSS[wpn]= false;
				WPSSLeftOffset[wpn] = Vector3.zero;
				WPSSRightOffset[wpn] = Vector3.zero;
				WPSSLeftDist[wpn] = 0f;
				WPSSRightDist[wpn] = 0f;
				WPSTime[wpn] = 0f;
			}
			
			wpn++;
		}
		} 
	}

public void Update(){
	if(StopNow){
		cspeed = 0f;
		soundToPlay = 3;
		PlaySound();
		DustOnOff ();
	} else {
		if (Time.timeScale != 0){
			
			ctime = Time.time;
			AdjPos = transform.position + new Vector3(0f,HightOffset,0f);
			
			//final stop
			if (!AtEnd){
				//dusk
				for (int d=0;d<Dust.Length;d++) if (cspeed == 0f) Dust[d].GetComponent<ParticleEmitter>().emit = false; else Dust[d].GetComponent<ParticleEmitter>().emit = true; 
				
				if (!AtStopSign){
					if (!IsAvoid){
						// On the normal path CheckBlocked first sets speed from the front ray,
						// then MoveToWayPoint can override it, for example with zero at a stop
						// sign, so this order matters.
						if (!IsStop){
							CheckBlocked();
							if (IsAvoid){
								sadvtime = Time.time;
								return;
							}
							MoveToWayPoint();
							
						} 
								
				} else {
					// CheckClear ends avoidance on a rear-ray hit, and ClearAvoid ends it after
					// AdvoidanceClearTmr by running CheckBlocked again.
					CheckClear ();
					ClearAvoid ();
					
					
					
				}
				
				if (IsStop) CheckBlocked ();
				
			} else {
				// Stop-sign wait: with a StopTime of 3 and a halt at t=10, CheckStopSignClear
				// first runs just after t=13.
				float wptime = (float)WPSTime[cwpoint];
				if (!(ctime - sstoptime <= wptime)) CheckStopSignClear();
			}
			
			
			
			PlaySound();
			WheelRolling(cspeed);
			RotateNow(cdir,crotspeed,reversedir);
			MoveNow();
			} else { 
				cspeed = 0f;
				soundToPlay = 3;
				PlaySound();
				
			}
			
			
			DustOnOff ();
			
		} 
	}
	}
	

	public void DustOnOff(){
		
	//dusk
				for (int d=0;d<Dust.Length;d++) if (cspeed == 0f) Dust[d].GetComponent<ParticleEmitter>().emit = false; else Dust[d].GetComponent<ParticleEmitter>().emit = true; 
		
	
		
		
	}
	


	/// <summary>
	/// Reaching a waypoint is handled in two phases within one call: the arrival block deals with
	/// pull-offs, switches, chain ends and stop signs, then the move-on block advances cwpoint and
	/// sets the heading.
	/// </summary>
	public void MoveToWayPoint(){
		
		Vector3 NextPos =default(Vector3);
		
		//loop check
		if (WayPoints!=null){
			
			// Index past the last point means one full pass is done; a looping route starts again and
			// later passes skip waypoints not marked PartOfLoop. Without LoopAtEnd the end is reached below.
			if ((cwpoint == WayPoints.Length)&&(LoopAtEnd == true))
			{
				
				if (!NotFirstPass) NotFirstPass = true;
				
			cwpoint = 0;
				
				if (IsPullOff) StopNow =  true; 
			
			}
			
			// Each call skips only one waypoint, so a run of non-loop waypoints is passed over one
			// frame at a time.
			if ((NotFirstPass == true)&&((bool)WPInLoop[cwpoint] == false)){
				cwpoint++;
			} else {
			
			
			
			if (cwpoint < WayPoints.Length){

			
				//up date target waypoint and his components
				if ((AdjPos - WayPoints[cwpoint].transform.position).magnitude < Percision){
					
					if (DebugWayPointSystem){
						debugout = WayPoints[cwpoint].name + " of Waypoint System " + WayPoints[cwpoint].transform.parent.name;
						print (debugout);
					}
					
					WayPoint wp = null;
					
					
					var bmovesys = false;
					
					// The pull-off and switch cases both replace the system and return, so a
					// waypoint that is both takes the pull-off whenever that spot is free.
					wp = WayPoints[cwpoint].GetComponent("WayPoint") as WayPoint;
					
					//find and use a "PullOff" is available
					
					if (wp && wp.IsAPullOffSwitch && UsePullOffPoints && wp.ObjectAtPullOff == null){
						
						wp.ObjectAtPullOff = gameObject;
						bmovesys = true;
						
					}
						
					
					
					if (bmovesys){
						
						
						WayPointSystemCurrent = wp.PullOffWayPointSystem;
						hasStarted = false;
						IsPullOff = true;
						Start();
						return;
					} 
					
					
					//swich component
					
					//swich to a new way point system, randomly if needed
					if (wp && wp.IsASwitch){
						// Integer Random.Range excludes its maximum, so with three systems wpsn is
						// 0, 1 or 2, each with equal chance.
						var wpsn = Random.Range(0,wp.SwitchWayPointSystems.Length);
						if (wpsn == wp.SwitchWayPointSystems.Length) wpsn = wp.SwitchWayPointSystems.Length - 1;
						if (wpsn < 0) wpsn = 0;
						if (DebugWayPointSystem) debugout = WayPointSystemCurrent.name ;
						WayPointSystemCurrent = wp.SwitchWayPointSystems[wpsn];
						if (DebugWayPointSystem) debugout = debugout + "   >>>>   " +  WayPointSystemCurrent.name; 
						
						
						hasStarted = false;
						Start ();
						return;
					}
					
					if (wp && wp.IsChainEnd){
						// Destroy takes effect at the end of the frame, so the rest of this call
						// still runs; vehicles on a pull-off route are kept.
						if (!IsPullOff)  Destroy (gameObject);
					}
					
					
					
					//stop ceck
					if (cwpoint < WPSS.length){
					if ((bool)(WPSS[cwpoint])){
						
						// The call returns before cwpoint advances, which leaves the stop waypoint
						// as the index CheckStopSignClear reads.
						sstoptime = Time.time;
						
						AtStopSign = true;
						
						cspeed = 0f;
						
						soundToPlay = 2;
						
						return;
					}
					}
					
					NextPos = WayPoints[cwpoint].transform.position;
					
					
					
				}
				
				
				
				
				//move on
				
				if (cwpoint < WayPoints.Length){
					NextPos = WayPoints[cwpoint].transform.position;	
					
					// Once the target is reached, steer toward the waypoint after it, wrapping to
					// index 0 after the last, then advance; otherwise steer toward the target at
					// the faster rate.
					if ((AdjPos - WayPoints[cwpoint].transform.position).magnitude < Percision){ 
						
						
						
						if (cwpoint +1 == WayPoints.Length) TurnSteerWheels(WayPoints[0].transform.position,SteerWheelsTurnSpeed); else TurnSteerWheels(WayPoints[cwpoint+1].transform.position,SteerWheelsTurnSpeed);
						
					cwpoint++;
					
						} else TurnSteerWheels(WayPoints[cwpoint].transform.position,SteerWheelsTurnSpeedFast);
					
			
					
				cdir = (NextPos - AdjPos).normalized;
					
				crotspeed = SetRotationSpeed;
				
				
			}
					
				
				
			
		}	else {
			
			//end reached
				if (!LoopAtEnd){
					
					AtEnd = true;
					
					if (cwpoint == WayPoints.Length-1){
						
						cspeed =0f;
						
						if (IdleAfterStop) soundToPlay = 2; else soundToPlay=3;
						
						return;
						
					}
					
				
					
				} 
				
				if ((LoopAtEnd == true)&&(cwpoint == WayPoints.Length)){
					cwpoint = 0;
					NotFirstPass = true;
				}
			
			}
			
			
			}
		}
	}
	
	public void RotateNow(Vector3 dir,float rotspeed , bool revdir){
		
		if (dir != Vector3.zero){
			
			
						
						NextRot = Quaternion.LookRotation(dir,Vector3.up);
						
						// Slerp with deltaTime*rotspeed closes that fraction of the remaining
						// angle each frame, about 1/60 at 60 fps with speed 1, so turning eases
						// out.
						transform.rotation = Quaternion.Slerp(transform.rotation,NextRot,(Time.deltaTime * rotspeed));		
			
		}
	}
	
	
	public void MoveNow(){
		
			transform.Translate(Vector3.forward * Time.smoothDeltaTime * cspeed,Space.Self);
			
	}
	
	public void WheelRolling(float groundSpeed){
			
			
			
			float radius = 0f;
			
			int wn=0;
			
			
			Vector3 AxisDir = Vector3.zero;
			
			foreach (GameObject wheel in Wheels){
				
			radius = WheelsDiameter[wn]/2;
			
			int DirAxis = WheelsRotaionAxis[wn] ;
			
			
			
			
			// Codes 0 to 5 select up, right, forward and their negatives; any other code reuses
			// the previous wheel's axis, or gives no rotation for the first wheel.
			if (DirAxis == 0){AxisDir = Vector3.up;}else if (DirAxis == 1){AxisDir = Vector3.right;}else if (DirAxis == 2){AxisDir = Vector3.forward;}else if (DirAxis == 3){AxisDir = -Vector3.up;}else if (DirAxis == 4){AxisDir = -Vector3.right;}else if (DirAxis == 5){AxisDir = -Vector3.forward;}
			
			
			// Degrees per second equal speed / radius * 180/π: speed 2 with diameter 1 gives 4
			// rad/s, about 229° per second.
			wheel.transform.Rotate((AxisDir) * (groundSpeed / radius) * Time.deltaTime * 180 / (Mathf.PI));
			
			wn ++;
				
				
				
			}
			
	}
	
	public void TurnSteerWheels(Vector3 NextPos, float SteerWheelTSpeed){
		
		if(WheelsSteeringRotation){
			
		
		
		
		
		
		var swrot = Quaternion.LookRotation(NextPos - WheelsSteeringRotation.transform.position,Vector3.up);
		
			
	
		WheelsSteeringRotation.transform.rotation = Quaternion.Slerp(WheelsSteeringRotation.transform.rotation,swrot,Time.deltaTime*SteerWheelTSpeed);
		
		
		foreach (GameObject sw in SteerWheels){
			
			sw.transform.rotation = WheelsSteeringRotation.transform.rotation;
			
			
			
		}
		}
		
		
	}
	
	public void PlaySound(){
		
		
		bool noSound = false;
		bool looping = false;
		
		
		// A clip restarts only when the requested sound changes; repeated requests each frame
		// return here.
		if (lastsoundplayed == soundToPlay) return;
		
		// After the stop sound has played once, any later change only stops the audio source, and
		// no clip plays again.
		if (endSoundSystem){
			
			audio.Stop();
			
		} else {
				
				if (lastsoundplayed != soundToPlay){
					
					switch (soundToPlay){
						
						
						case 0: noSound = true; break;
						case 1: csoundclip = NormalSpeedSound; looping = true;break;
						case 2: csoundclip = SlowSpeedSound;   looping = true;break;
						case 3: csoundclip = StopSound; looping = IdleAfterStop; break;
						
						
						
						
					}
					
					if (!noSound){
						audio.clip = csoundclip;
						audio.loop = looping;
						audio.Play();
						lastsoundplayed = soundToPlay;
						
						if (soundToPlay == 3 ) endSoundSystem = true;
						
						
					}
					
				}
		
		}
		

		
	}
	
	public void CheckStopSignClear(){
		
		RaycastHit hit;
		
		bool StopSignAvoidTime = false;
		
		// Going starts out allowed; any side-ray hit on a collider tagged in AvoidTags or StopTags
		// vetoes it.
		cleartogo = true;
		
		// This is cleared even when the way is blocked: cwpoint stays on the stop waypoint, so the
		// next MoveToWayPoint call finds it again and starts a fresh StopTime wait.
		AtStopSign = false;
		
		Vector3 leftOffset = (Vector3)WPSSLeftOffset[cwpoint];
		
		// The left ray runs from the waypoint plus its left offset along the waypoint's -right, as
		// far as its cached view distance; the right ray mirrors it.
		if ( Physics.Raycast (WayPoints[cwpoint].transform.position + leftOffset,-WayPoints[cwpoint].transform.right,out hit,(float)WPSSLeftDist[cwpoint])) {
			
			
			int avn = 0;
			
			for (avn =0; avn < AvoidTags.Length;avn++){
		
				if (hit.collider.tag == AvoidTags[avn]){
					StopToAvoid = true;
					StopSignAvoidTime = true;
					cleartogo = false;
		}
		
				}
			
				
				int stn = 0;
				
				for (stn =0; stn < StopTags.Length;stn++){
					
					if (hit.collider.tag == StopTags[stn]){
						StopToAvoid = true;
						StopSignAvoidTime = true;
						cleartogo = false;
						
					}
				}
				
			}
			Vector3 rightOffset = (Vector3)WPSSRightOffset[cwpoint];
		
		if ( Physics.Raycast (WayPoints[cwpoint].transform.position + rightOffset,WayPoints[cwpoint].transform.right,out hit,(float)WPSSRightDist[cwpoint])) {
			
			
			int avn = 0;
			
			for (avn =0; avn < AvoidTags.Length;avn++){
		
				if (hit.collider.tag == AvoidTags[avn]){
					StopToAvoid = true;
					StopSignAvoidTime = true;
					cleartogo = false;
		}
		
				}
			
				
				 int stn = 0;
				
				for (stn =0; stn < StopTags.Length;stn++){
					
					if (hit.collider.tag == StopTags[stn]){
						StopToAvoid = true;
						StopSignAvoidTime = true;
						cleartogo = false;
						
					}
				}
				
			}
			
		if (cleartogo){
			
			cspeed = NormalSpeed;
			soundToPlay = 1;
			
			cwpoint++;
		}
		
	}
	
	public void OnDrawGizmosSelected(){
		
		Gizmos.color = Color.blue;
		// Editor drawing: blue for the three blocking rays and red for the two rear clear rays,
		// each drawn as direction times distance.
		Gizmos.DrawRay(transform.position + transform.TransformDirection(FrontRayPosition),transform.TransformDirection(FrontRayDirection * FrontRayDistance));
		Gizmos.DrawRay(transform.position + transform.TransformDirection(RightRayPosition),transform.TransformDirection(RightRayDirection * RightRayDistance));
		Gizmos.DrawRay(transform.position + transform.TransformDirection(LeftRayPosition),transform.TransformDirection(LeftRayDirection * LeftRayDistance));
		
		Gizmos.color = Color.red;
		Gizmos.DrawRay(transform.position + transform.TransformDirection(RightBackClearRayPos),transform.TransformDirection(RightBackClearDirection * RightBackClearRayDistance));
		Gizmos.DrawRay(transform.position + transform.TransformDirection(LeftBackClearRayPos),transform.TransformDirection(LeftBackClearDirection * LeftBackClearRayDistance));

		
	}
	
	public void CheckClear(){
		
		
		RaycastHit hit;
		
		
		
		
		
		// A hit, not a miss, on either rear ray ends avoidance.
		if ( Physics.Raycast (transform.position + transform.TransformDirection(RightBackClearRayPos),transform.TransformDirection(RightBackClearDirection),out hit,RightBackClearRayDistance)) {
			
					
					IsAvoid = false;
					
					if (DebugClearRays) Debug.DrawLine(transform.position + transform.TransformDirection(RightBackClearRayPos),hit.point,Color.blue,5);
					
					
					
				}
				
				if (Physics.Raycast (transform.position + transform.TransformDirection(LeftBackClearRayPos),transform.TransformDirection(LeftBackClearDirection),out hit,LeftBackClearRayDistance)) {
	
			
					
					IsAvoid = false;
					
					if (DebugClearRays) Debug.DrawLine(transform.position + transform.TransformDirection(LeftBackClearRayPos),hit.point,Color.green,5);
					
					
				}
		
		
	}
	
	public void CheckBlocked(){
		
		
		RaycastHit hit;
		
		
		// Each call starts from normal speed and rotation and lowers speed only on a front-ray
		// hit, so a miss restores NormalSpeed.
		IsAvoid = false;
		IsStop = false;
		
		cspeed = NormalSpeed;
		soundToPlay = 1;
		
		crotspeed = SetRotationSpeed;
		
		if ( Physics.Raycast (transform.position + transform.TransformDirection(FrontRayPosition),transform.TransformDirection(FrontRayDirection),out hit,FrontRayDistance)) {
				
				
				
				if (DebugRays){
					
					print (hit.transform.name);
					
					Debug.DrawLine(transform.position + transform.TransformDirection(FrontRayPosition),hit.point,Color.blue,5);
				
				}
				
				if (hit.collider){
				
					if ((hit.collider.tag != "shipoutofbounds")&&(hit.collider.tag != "shipinbounds")&&(hit.collider.tag != "blockenemyview")){
						cspeed = SlowSpeed;
					}
				
				}
				
				int stn = 0;
				
				for (stn =0; stn < StopTags.Length;stn++){
					
				if (hit.collider.tag == StopTags[stn]){
					
					// On a StopTags hit the vehicle halts, or, if the hit carries a
					// WayPointFollow, takes that vehicle's speed, halved when its pivot is nearer
					// than FrontRayDistance; for example, a lead vehicle 3 m away going 2, with a
					// distance of 5, gives 1.
					cspeed = 0;
					
					if (hit.collider.GetComponent("WayPointFollow")){
						
						var wpf = (hit.collider.GetComponent(typeof(WayPointFollow)) as WayPointFollow);
						
					if ((hit.collider.transform.position - transform.position).magnitude < FrontRayDistance){
						cspeed = wpf.cspeed * .5f;
						}
					else { cspeed = wpf.cspeed; 
					}
					}
					
					soundToPlay = 2;
					
					return;//stoped
					
				}
				}
				
				} 
			
		if (IsAvoid||IsStop) 
			
			if ((AdjPos - WayPoints[cwpoint].transform.position).magnitude < BlockedPercision)
				{cwpoint++;}
		
		
	}
	
	public void ClearAvoid (){

		// Avoidance lasts at least AdvoidanceClearTmr seconds after sadvtime: with 2 and a start
		// at t=10, CheckBlocked runs again from just after t=12.
		if (ctime - sadvtime <= AdvoidanceClearTmr) return;
		
		CheckBlocked();
		
		}
	
	
}
