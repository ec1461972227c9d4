/*
 * Drives the object along the waypoints of a WayPointSystem. Start caches each waypoint's loop and
 * stop-sign data into arrays that line up with the waypoint list, then runs a per-frame loop that
 * turns the dust emitters on only while the object is not stopped. Update steers toward the
 * current waypoint and uses CheckBlocked's rays to veer or brake. It changes speed by setting the
 * AccelToMaxSpeed and DecelToMinSpeed flags, which CheckAccel and CheckDecel act on. Stops at stop
 * signs or the final waypoint go through ComeToStop and end once the stop time has passed and
 * CheckStopSignClear finds the cross rays clear; each phase sets a sound code that PlaySound turns
 * into a clip.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class NewWayPointFollow : MonoBehaviour
{	
	public GameObject WayPointSystems;
	public bool LoopAtEnd = true;
	/// <summary>
	/// Arrival radius: within this distance a waypoint counts as reached, which advances the index
	/// or triggers a stop.
	/// </summary>
	public float Persision = 0.25f;
	public float NormalSpeed = 2;
	public float SlowSpeed = 0.25f;
	/// <summary>
	/// Added once per frame and not scaled by frame time; with NormalSpeed 2, speeding up from 0
	/// takes 14 frames (13 × 0.15 = 1.95, and the 14th step is clamped to 2).
	/// </summary>
	public float AccellSpeed = 0.15f;
	public float DecelSpeed = 0.1f;
	public float SetRotationSpeed = 10;
	public float SlowForStopDistance = 6;
	public float TurnSpeed = 2;
	public AudioClip NormalSpeedSound;
	public AudioClip SlowSpeedSound;
	public AudioClip AccellSound;
	public AudioClip DecelSound;
	public AudioClip StopSound;
	public AudioClip StartSound;
	public bool IdleAfterStop;
	public string[] AvoidTags;
	public string[] StopTags;
	public Vector3 FrontRayPosition;
	public Vector3 RightRayPosition;
	public Vector3 LeftRayPosition;
	public Vector3 FrontRayDirection;
	public Vector3 RightRayDirection;
	public Vector3 LeftRayDirection;
	public float FrontRayDistance;
	public float RightRayDistance;
	public float LeftRayDistance;
	public GameObject DustFR;
	public GameObject DustFL;
	public GameObject DustRR;
	public GameObject DustRL;
	/// <summary>
	/// Index of the waypoint being driven to; it can equal WayPoints.Length, which Update treats as
	/// past the end.
	/// </summary>
	private int cwpoint = 0;	
	private float cspeed = 0;	
	private GameObject Spawner;
	private GameObject[] WayPoints;
	private Vector3 avdlastpos = new Vector3 (0, 0, 0);
	private bool IsAvoiding = false;
	private bool StopToAvoid = false;
	private bool IsStop = false;
	private bool AccelToMaxSpeed = true;
	private bool DecelToMinSpeed = false;
	private bool NotFirstPass = false;
	private WayPoint cwpscript;
	/// <summary>
	/// Filled in Start in the same order as WayPoints, so index cwpoint reads the matching
	/// waypoint's values.
	/// </summary>
	private UnityScript.Lang.Array WPInLoop = new UnityScript.Lang.Array ();
	private UnityScript.Lang.Array WPSS = new UnityScript.Lang.Array ();
	private UnityScript.Lang.Array WPSSLeftOffset = new UnityScript.Lang.Array ();
	private UnityScript.Lang.Array WPSSRightOffset= new UnityScript.Lang.Array ();
	private UnityScript.Lang.Array WPSSLeftDist= new UnityScript.Lang.Array ();
	private UnityScript.Lang.Array WPSSRightDist= new UnityScript.Lang.Array ();
	private UnityScript.Lang.Array WPSTime= new UnityScript.Lang.Array ();
	private float ctime;
	private float stime;
	private bool atwaypoint;
	private bool cleartogo;
	private Quaternion targetRotation;
	/// <summary>
	/// Sound code for PlaySound: 0 none, 1 normal loop, 2 slow loop, 3 accelerate, 4 decelerate, 5
	/// stop, 6 start.
	/// </summary>
	private int soundToPlay = 0;
	private AudioClip csoundclip;
	private bool endSoundSystem = false;
	private int lastsoundplayed = -1;
	private bool hasStarted = false;
	/// <summary>
	/// True while halted at a waypoint; Update then waits instead of moving, and the dust emitters
	/// are switched off.
	/// </summary>
	private bool allstop = false;
	
	public virtual IEnumerator Start () {
		if ( hasStarted == false ) {
			hasStarted = true;
			WayPointSystem wps = null;
			wps = (WayPointSystem)WayPointSystems.GetComponent(typeof(WayPointSystem));
			WayPoints = wps.WayPoints;
			IsStop = false;
			int i = 0;
			// A waypoint without a WayPoint component gets neutral values, so the arrays stay
			// aligned with WayPoints.
			foreach ( var go in wps.WayPoints ) {
				cwpscript = (WayPoint)go.GetComponent(typeof(WayPoint));
				if ( cwpscript) {
					WPInLoop[i] = cwpscript.PartOfLoop;
					WPSS[i]= cwpscript.StopSign;
					WPSSLeftOffset[i]= cwpscript.CheckLeftOffset;
					WPSSRightOffset[i] = cwpscript.CheckRightOffset;
					WPSSLeftDist[i]= cwpscript.ViewDistanceLeft;
					WPSSRightDist[i]= cwpscript.ViewDistanceRight;
					WPSTime[i] = cwpscript.StopTime;
				} else {
					WPInLoop[i] = false;
					WPSS[i]= false;
					WPSSLeftOffset[i]= Vector3.zero;
					WPSSRightOffset[i] = Vector3.zero;
					WPSSLeftDist[i]= 0;
					WPSSRightDist[i]= 0;
					WPSTime[i] = 0;
				}
				i = i + 1;
			}
		
			Component[] particles = GetComponentsInChildren(typeof(ParticleEmitter));
			
			while ( true ) {
				bool isMoving = default(bool);
				if ( allstop ) isMoving = false; else isMoving = true;
				foreach ( ParticleEmitter psystem in particles ) if ( psystem.name == DustFR.name || psystem.name == DustFL.name || psystem.name == DustRR.name || psystem.name == DustRL.name  ) psystem.emit  = isMoving; 
			yield return null;
			}
		}
	} 

	public virtual void  Update () {
		Vector3 targetPos = default(Vector3);
		ctime = Time.time;
		// Past the last waypoint with no looping, nothing moves; only the stop clip (5) plays, or
		// the slow loop (2) if IdleAfterStop is set.
		if ( LoopAtEnd == false &&  cwpoint  ==  WayPoints.Length ) {
			if ( IdleAfterStop == true ) soundToPlay = 2; else soundToPlay = 5;
			PlaySound();
		} else if ( LoopAtEnd  ==  true && ( cwpoint == WayPoints.Length || NotFirstPass  ==  true && Boo.Lang.Runtime.RuntimeServices.EqualityOperator( WPInLoop[cwpoint], false )== true ) ) {
			cwpoint++;
			if ( cwpoint > WayPoints.Length ) { cwpoint = 0; NotFirstPass = true; }
		} else {
			if ( cwpoint < WPSS.length ) {
				if ( Boo.Lang.Runtime.RuntimeServices.ToBool( WPSS[cwpoint] )== true  ) {
					if ( ( transform.position - WayPoints[cwpoint].transform.position ).magnitude < SlowForStopDistance && ( transform.position - WayPoints[cwpoint].transform.position ).magnitude > Persision ) {
						DecelToMinSpeed = true;
					} else if ( (transform.position - WayPoints[cwpoint].transform.position).magnitude <  Persision && allstop == false ) ComeToStop( false );
				}
				if ( cwpoint > 0 && Boo.Lang.Runtime.RuntimeServices.ToBool( WPSS[cwpoint - 1] )== true  && IsStop == false ) AccelToMaxSpeed = true;
			}
			// The final waypoint is handled like a stop sign, but IsStop makes CheckDecel brake
			// all the way to zero instead of to SlowSpeed.
			if ( LoopAtEnd == false && cwpoint == WayPoints.Length - 1 ) {
				if ( ( transform.position - WayPoints[cwpoint].transform.position ).magnitude < SlowForStopDistance && ( transform.position - WayPoints[cwpoint].transform.position ).magnitude > Persision ) {
					IsStop = true;
					DecelToMinSpeed = true;
				} else if ( (transform.position - WayPoints[cwpoint].transform.position).magnitude <  Persision && allstop == false ) ComeToStop( false );
			}
			if ( cwpoint < WayPoints.Length ) targetPos = WayPoints[cwpoint].transform.position;
			CheckBlocked();
			// The else pairs with the inner if: a front hit alone steers one unit right and one
			// unit ahead in local space, while a right hit as well brakes ten decel steps per
			// frame, down to zero.
			if ( IsAvoiding == true )  if ( StopToAvoid == false ) {
					DecelToMinSpeed = true;
					targetPos = transform.TransformPoint( new Vector3( 1f, 0f, 1f) );
			} else {
				cspeed -= DecelSpeed * 10;
				if ( cspeed  <  0 ) cspeed = 0;
			}
			var stopTime = 0.0f;
			if ( cwpoint < WayPoints.Length && allstop != true ) {
				// IsStop keeps the index on the final waypoint so that the stop there can happen.
				if ( (transform.position - WayPoints[cwpoint].transform.position).magnitude <  Persision && IsStop != true ) cwpoint++;
				CheckDecel();
				CheckAccel();
				targetRotation = Quaternion.LookRotation( targetPos - transform.position, Vector3.up );
				transform.rotation = Quaternion.Slerp( transform.rotation, targetRotation, Time.deltaTime * TurnSpeed);
				transform.Translate( Vector3.forward * Time.smoothDeltaTime * cspeed, Space.Self);
			} else if ( allstop == true ) {
				ctime = Time.time;
				stopTime = System.Convert.ToSingle( WPSTime[cwpoint] );
				if ( (ctime - stime) > stopTime ) {
					cleartogo = false;
					CheckStopSignClear();
					if ( cleartogo == true ) {
						IsStop = false;
						allstop = false;
						cwpoint++;
					} else stime = Time.time;
				}
			}
			PlaySound();
		}
	}

	/// <summary>
	/// Movement halts because Update's allstop branch skips translation; cspeed is not zeroed and
	/// is reused when driving resumes.
	/// </summary>
	public virtual void ComeToStop ( bool stophard ) {
		allstop = true;
		stime = Time.time;
		DecelToMinSpeed = false;
		AccelToMaxSpeed = false;
		soundToPlay = 2;
	}

	public virtual void PlaySound () {
		bool noSound = false;
		bool loopSound = false;
		// A clip is restarted only when the code changes, so looping clips are not restarted every
		// frame; code 0 plays nothing and leaves lastsoundplayed as it is.
		if ( lastsoundplayed == soundToPlay ) return;
		if ( endSoundSystem == true ) audio.Stop(); 
		else if ( lastsoundplayed != soundToPlay ) {
			int soundIndex = soundToPlay;
			if ( soundIndex == 0 ) {
			noSound = true;
		} else if ( soundIndex == 1 ) {
				csoundclip = NormalSpeedSound;
				loopSound = true;
		} else if ( soundIndex == 2 ) {
				csoundclip = SlowSpeedSound;
				loopSound = true;
		} else if ( soundIndex == 3 ) {
				csoundclip = AccellSound;
				loopSound = false;
		} else if ( soundIndex == 4 ) {
				csoundclip = DecelSound;
				loopSound = false;
		} else if ( soundIndex == 5 ) {
				csoundclip = StopSound;
				loopSound = IdleAfterStop;
		} else if ( soundIndex == 6 ) {
				csoundclip = StartSound;
				loopSound = false;
		}
			if ( noSound == false ) {
				audio.clip=csoundclip;
				audio.loop=loopSound;
				audio.Play();
				lastsoundplayed = soundToPlay;
				// After the stop clip, any later change of code only stops the audio.
				if ( soundToPlay == 5 ) endSoundSystem = true;
			}
		}
	}

	/// <summary>
	/// Rays start at the waypoint plus its stored offsets, taken in world axes, and run left and
	/// right up to its view distances. Any hit on the left blocks, but on the right only colliders
	/// tagged in AvoidTags or StopTags block.
	/// </summary>
	public virtual void CheckStopSignClear () {
		RaycastHit hit = default(RaycastHit);
		cleartogo = true;
		Vector3 hitpos = default(Vector3);
		Vector3 hitposl = default(Vector3);
		Vector3 hitposr  = default(Vector3);
		Vector3 leftdir = default(Vector3);
		Vector3 rightdir = default(Vector3);
		float leftdist = default(float);
		float rightdist = default(float);
		hitpos = WayPoints[cwpoint].transform.position;
		hitposl = (Vector3) WPSSLeftOffset[cwpoint];
		hitposr = (Vector3) WPSSRightOffset[cwpoint];
		leftdir = -WayPoints[cwpoint].transform.right;
		rightdir = WayPoints[cwpoint].transform.right;
		leftdist = System.Convert.ToSingle( WPSSLeftDist[cwpoint] );
		rightdist = System.Convert.ToSingle( WPSSRightDist[cwpoint] );
		if ( Physics.Raycast( hitpos + hitposl, leftdir, out hit, leftdist ) ) {
			cleartogo = false;
		foreach ( string tag in AvoidTags ) if ( hit.collider.tag == tag ) cleartogo = false;
		foreach ( string tag in StopTags ) if ( hit.collider.tag == tag ) cleartogo = false;
		}
		if ( Physics.Raycast( hitpos + hitposr, rightdir, out hit, rightdist ) ) {
		foreach ( string tag in AvoidTags ) if ( hit.collider.tag == tag ) cleartogo = false;
		foreach ( string tag in StopTags ) if ( hit.collider.tag == tag ) cleartogo = false;
		}
	}

	public virtual void CheckAccel () {
		// accelleration
		if ( AccelToMaxSpeed == true ) {
			cspeed += AccellSpeed;
			soundToPlay = 3;
			if ( cspeed >= NormalSpeed ) {
				cspeed = NormalSpeed;
				soundToPlay = 1;
				AccelToMaxSpeed = false;
			}
		}
	}

	/// <summary>
	/// With DecelToMinSpeed, the speed drops to SlowSpeed and the flag clears; from 2 at 0.1 per
	/// frame it reaches 0.25 after 18 frames. With IsStop it keeps dropping to zero and stays
	/// there.
	/// </summary>
	public virtual void CheckDecel () {
		if ( DecelToMinSpeed == true && IsStop == false ) {
			cspeed -= DecelSpeed;
			soundToPlay = 4;
			if ( cspeed <= SlowSpeed && IsStop == false ) {
				cspeed = SlowSpeed;
				soundToPlay = 2;
				DecelToMinSpeed = false;
			}
		} else if ( IsStop == true ) {
			cspeed -= DecelSpeed;
			soundToPlay = 4;
			if ( cspeed <= 0 ) {
				cspeed = 0;
				soundToPlay = 2;
			}
		}
	}

	public virtual void OnDrawGizmosSelected () {
		Gizmos.color=Color.blue;
		Gizmos.DrawRay(transform.position+transform.TransformDirection(FrontRayPosition),transform.TransformDirection(FrontRayDirection*FrontRayDistance));
		Gizmos.DrawRay(transform.position+transform.TransformDirection(RightRayPosition),transform.TransformDirection(RightRayDirection*RightRayDistance));
		Gizmos.DrawRay(transform.position+transform.TransformDirection(LeftRayPosition),transform.TransformDirection(LeftRayDirection*LeftRayDistance));
	}

	/// <summary>
	/// StopToAvoid only has an effect in Update while IsAvoiding is also set. Both flags stay set
	/// until a call where no tagged front or right hit occurs and the left ray hits nothing; then
	/// driving resumes with acceleration.
	/// </summary>
	public virtual void CheckBlocked () {
		RaycastHit hit = default(RaycastHit);
		bool blocked = false;
		if ( Physics.Raycast( transform.position + transform.TransformDirection(FrontRayPosition), transform.TransformDirection( FrontRayDirection ),out hit,FrontRayDistance ) ) {
		foreach ( string tag in AvoidTags ) if ( hit.collider.tag == tag ) {
				IsAvoiding = true;
				blocked = true;
			}
		}
		if ( Physics.Raycast( transform.position + transform.TransformDirection(RightRayPosition), transform.TransformDirection( RightRayDirection ),out hit,RightRayDistance ) ) {
		foreach ( string tag in AvoidTags ) if ( hit.collider.tag == tag ) {
				StopToAvoid = true;
				blocked = true;
			}
		}
		if ( blocked == false ) if (!(Physics.Raycast( transform.position + transform.TransformDirection(LeftRayPosition), transform.TransformDirection(LeftRayDirection),out hit,LeftRayDistance ))) if ( IsAvoiding == true ) {
				IsAvoiding = false;
				StopToAvoid = false;
				DecelToMinSpeed = false;
				AccelToMaxSpeed = true;			
			}
	}

	public virtual void Main () {}
}
