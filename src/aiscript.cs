using UnityEngine;

[System.Serializable]
/// <summary>
///This script calculates ai movement based on hay bale location, fences, and what is in the way
/// </summary>
public class aiscript : MonoBehaviour//main script of ai, moves animals, runs they speed based on what is around
{
	public LayerMask avoidlayers;//  specifically what to avoid, all objects on this layer are in effect
	public string[] runtags;//look for tag types, if the object is one run
	public float turnspeed = 0.15f;//how fast to turn back toward current heading
	public float forwardspeed = 0.5f;//current speed of the animal
	public float runspeed = 0.8f;//if running, the speed they will run at
	public float rundistance = 15.0f;//in what distance to begin runing
	public float checkdistance = 10.0f;//what is the maximu distance an ai is checked... can slow things if set too high
	public float distanceLR = 2.0f;//how close will something have to be to avoid it
	
	public Vector3 TopLeft;// location of area the animal will the animal will move
	public Vector3 BottomRight;// location of area animal
	public float Presision = 1.0f;//how close will the animal get before it stops moving to that location
	public float StopDistance = 5.0f;//How close should a stationary object be before they stop
	public float SideDistance = 1.5f;//side avoidance check distance
	public float StopFreq = 15.0f;// goes through a stop cycle every N seconds -> note - so roughly every x seconds the animal will check if it is to stop or go...
	
	public float StopChance = 75.0f;//override this if you don't want the animal to move as much, will check STOP frequency whether or not the animal will stop based on this number
	public bool[] StatusIsAStopStatus;// if the status in the list is a stop status, set the corresponding array object to true, otherwise set to false
	public float[] StatusTime;//time ofr each status...if not a stop status, it produces the sound effect, if it is a stop status, output it stops...
	public float FirstMoveDistance = 5.0f;//how far to go without avoidance (used to clear the fence) suggested distance is about 5 or 6 units, make sure to check the terrain first...
	public int DefaultStopStatus = 2;//the default status if there is no StatusIsStopStatus set (or empty)
	public int InBeamAnimation = 6;//this is the animation to use when it has been beamed
	public int RunAnimation = 5;//run animation
	
	
	public int cstatus;//current status, used to assign animation, animation numbers start at zero (sorted as displayed in the inspector)
	public bool inrun;//are we in run mode, used to see if we close then clear the object - in which case we stop running
	public bool inbeam;//is it in the beam, if so, stop with animation
	
	public GameObject TransformToAnimate;// game object that has animations
	public string[] AnimationNames;//array of (legacy) animations
	public float[] AnimationSpeed;//what speed should it animate at in legacy
	public AudioClip[] SoundEffect;// sounds for animations
	public string FenceTags = "cowfence";// fence tag name
	
	private Vector3 nextPoint = Vector3.zero;// where we will move to next, if we get close we set a new point to move to, forever looping
	private bool canMove = true;// used to determine if we are moving or not
	private float cspeed;// current speed
	private int animstat = -1;//animation status, the animation last started
	private Vector3 turnawaydir;// direction to turn toward
	private float ctime;//current time, used to check if stopped
	private float stime;//time started going to stop
	private float cstoptime;//the curren stop time of the object
	private float sstime;//starting time for the stop type check... I know the name is the same but it is a different use.
	private bool isfirstmove = true;// to know if it is the fences first move
	private Vector3 firstpoint;// to know where the object was
	private bool isstoped = false;// is it stopped... used when it is in the beam
	private float sxrot = 0;//original x rotation
	private float szrot = 0;// original z rotation
	private bool runfromsight = false;// the run was started by seeing a run tag, so it ends once the way ahead is clear
	private float sypos = 0;//original y position
	
	private ThrowableObject throwscript;// the script attached to our fence to tell us of the object is stuck in a beam and dropped back on the ground already
	/// <summary>
	/// Initializes this instance.
	/// </summary>
	public virtual void  Start (){
		cspeed = forwardspeed;
		foreach(GameObject fence in GameObject.FindGameObjectsWithTag(FenceTags) ){
			// Fences with negative x set TopLeft and the others set BottomRight. When several
			// fences share a side, the last one found wins.
			if( fence.transform.position.x < 0 )
				TopLeft = fence.transform.position;
			else
				BottomRight = fence.transform.position;
		}
		nextPoint = PickPoint();	
		turnawaydir = (nextPoint - transform.position).normalized;
		turnawaydir.y = 0;
		sstime = Time.time;
		throwscript = (ThrowableObject)transform.GetComponent(typeof(ThrowableObject));
		// The first move goes FirstMoveDistance straight ahead from the start position.
		firstpoint = transform.position + transform.forward * FirstMoveDistance;
		
		// These are raw quaternion components, not Euler angles. Update writes them back in the
		// same form.
		sxrot = transform.rotation.x;
		szrot = transform.rotation.z;
		sypos = transform.position.y;
	}
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	public virtual void  Update (){
		// Nothing runs while the game is paused with a time scale of 0.
		if(Time.timeScale != 0){
			ctime = Time.time;
			// Resetting the x and z quaternion parts every frame keeps the animal from tilting.
			Quaternion rot = transform.rotation;
			rot.x = sxrot;
			transform.rotation = rot;
			Quaternion rot2 = transform.rotation;
			rot2.z = szrot;
			transform.rotation = rot2;
			// A run overrides any stop that is in progress.
			if(inrun)
				isstoped = false;
			if(!isstoped){
				if(!inbeam){
					// Avoidance is skipped during the first move so the animal can clear the
					// fence.
					if(!isfirstmove)
						ObjectAvoidance();
					if(canMove)
						MoveObject();
					if(!inrun && !isfirstmove)
						StopFreqCheck();
					// The height is pinned to the starting y after moving.
					Vector3 pos = transform.position;
					pos.y = sypos;
					transform.position = pos;
				}else{
					AnimateObject(InBeamAnimation);
				}
			}else
				Stoped();
			
			// The beam state comes from ThrowableObject. Landing clears it and consumes the
			// OnGround flag.
			if(!inbeam && throwscript)
				inbeam = throwscript.InBeam;
			if(throwscript && inbeam && throwscript.OnGround){
				inbeam = false;
				throwscript.OnGround = false;
				AnimateObject(InBeamAnimation);	
			}	
		}
	}
	/// <summary>
	/// Gets the status time.
	/// </summary>
	/// <param name='statusid' type=int>
	/// Statusid.
	/// </param>
	public virtual void  GetStatusTime ( int statusid  ){
		stime = Time.time;
		// StatusTime must have at least as many entries as StatusIsAStopStatus.
		if(StatusIsAStopStatus.Length > 0)			
			cstoptime = StatusTime[statusid];//this is ok because if there is on the status array then there are the same number in the time array
		else
			cstoptime = Random.Range(0.25f,2.0f);
	}
	
	/// <summary>
	/// Picks the status.
	/// </summary>
	/// <returns type=int> int.</returns>
	public virtual int  PickStatus (){
		int rndno = default(int);
		if(StatusIsAStopStatus.Length > 0){
		// The integer overload excludes its maximum. With 4 statuses, this gives 0 to 2.
		rndno = Random.Range(0,StatusIsAStopStatus.Length-1) ;
			// If the roll lands on a non-stop status, DefaultStopStatus is used instead.
			if( !StatusIsAStopStatus[rndno] )
				rndno = DefaultStopStatus;
		}return rndno;
	}
	/// <summary>
	/// Animates the object.
	/// </summary>
	/// <param name='animationid' type=int>
	/// animation name.
	/// </param>
	public virtual void  AnimateObject ( int animationid  ){
		// AnimationNames, AnimationSpeed and SoundEffect share one index, so each must cover
		// InBeamAnimation and RunAnimation. An animation and its sound start only when it changes.
		if(TransformToAnimate && animationid != animstat){
			animstat = animationid;
			TransformToAnimate.animation.CrossFade(AnimationNames[animationid]);
			TransformToAnimate.animation[AnimationNames[animationid]].speed = AnimationSpeed[animationid];
			if(SoundEffect[animationid])
				AudioSource.PlayClipAtPoint(SoundEffect[animationid],transform.position);
		}
	}
	
	/// <summary>
	/// Moves the object.
	/// </summary>
	public virtual void  MoveObject (){
		if(!isfirstmove){
			Quaternion targetRotation = Quaternion.LookRotation( turnawaydir, Vector3.up );
			if(inrun){
				cspeed = runspeed;
				AnimateObject(RunAnimation);
			}else
				AnimateObject(0);
			transform.rotation = Quaternion.Slerp(transform.rotation,targetRotation,Time.deltaTime*turnspeed);
		}else
			AnimateObject(0);
	transform.position = transform.position + transform.forward * cspeed * Time.deltaTime;
		// Resetting cspeed means run and avoidance speeds last only for the frame they were set
		// in.
		cspeed =forwardspeed;
		// The first move ends once the animal is within Presision of firstpoint.
		if((transform.position-firstpoint).magnitude < Presision)
			isfirstmove = false;
	}
	
	/// <summary>
	/// Picks the point.
	/// </summary>
	/// <returns type=Vector3>
	/// Vector3(point).
	/// </returns>
	public virtual Vector3  PickPoint (){
		Vector3 point = new Vector3(Random.Range(TopLeft.x,BottomRight.x),Random.Range(TopLeft.y,BottomRight.y),Random.Range(TopLeft.z,BottomRight.z));
		RaycastHit hit = new RaycastHit();
		for(int x = 1; x > 0; x++){
			if( Physics.Raycast(transform.position,(point - transform.position).normalized,out hit,checkdistance,avoidlayers) ){
				point = new Vector3(Random.Range(TopLeft.x,BottomRight.x),Random.Range(TopLeft.y,BottomRight.y),Random.Range(TopLeft.z,BottomRight.z));
			}else
				x = -1;
		}
		return(point);
	}

	/// <summary>
	/// Stops the freq check.
	/// </summary>
	public virtual void  StopFreqCheck (){//every StopFreq seconds, the StopChance times a random function of 1-100 is less than or equal to the StopChance the animal will stop...it is possible that the animal will continue to run on this next emplacement like a new born...
		// The integer roll is 1 to 99. With StopChance 75, rolls of 1 to 74 stop the animal, which
		// is 74 chances in 99.
		if(!(ctime - sstime <= StopFreq) && !isstoped ){
			int rndval = Random.Range(1,100);
			if(rndval < StopChance){
				isstoped = true;
				int rstatid = PickStatus();
				GetStatusTime( rstatid );
				AnimateObject( rstatid );
			}
			// The stop window restarts whether or not the animal actually stopped.
			sstime = Time.time;
		}
	}
	
	/// <summary>
	/// Stoped this instance.
	/// </summary>
	public virtual void  Stoped (){
		// When the stop time runs out, the animal resumes with status 0 and a fresh stop window,
		// heading for a newly picked point.
		if(!(ctime - stime <= cstoptime)){
			isstoped = false;
			cstatus = 0;
			sstime = Time.time;
			nextPoint = PickPoint();	
			turnawaydir = (nextPoint - transform.position).normalized;
		}
	}
	
	/// <summary>
	/// Objects the avoidance.
	/// </summary>
	public virtual void  ObjectAvoidance (){
		RaycastHit hit = new RaycastHit();
		// Two short diagonal rays check the left and right sides. If the left ray hits, the right
		// ray is not cast, so hit holds the left hit.
		if( Physics.Raycast (transform.position, transform.forward-transform.right, out hit, SideDistance, avoidlayers)|| ( Physics.Raycast (transform.position, transform.forward+transform.right, out hit, SideDistance, avoidlayers)) ){
		cspeed = forwardspeed/2;
		turnawaydir += ( hit.normal * turnspeed );
		turnawaydir.y = 0;
		}
		if( Physics.Raycast (transform.position, transform.forward, out hit, checkdistance, avoidlayers) ){
			// Beyond StopDistance the animal steers away from the obstacle. Inside StopDistance it
			// halts for this frame.
			if (!((transform.position-hit.point).magnitude <= StopDistance) ){
				cspeed = forwardspeed;
				for(int x = 0; x < runtags.Length;x++){
					// A tag listed in runtags switches the animal into run mode.
					if(hit.transform.tag == runtags[x])
						inrun = runfromsight = true;
				}
				turnawaydir += ( hit.normal * turnspeed );
				turnawaydir.y = 0;
			}else{
				cspeed = 0;
			}
		}else{
			cspeed = forwardspeed;
			if(runfromsight)
				inrun = runfromsight = false;
		}
		// Narrower forward rays add extra steering away from any surface they hit.
		if( Physics.Raycast (transform.position, transform.forward-transform.right*0.25f, out hit, checkdistance, avoidlayers) ){
			turnawaydir += ( hit.normal * turnspeed );
			turnawaydir.y = 0;
		}
		if( Physics.Raycast (transform.position, transform.forward+transform.right*0.25f, out hit, checkdistance, avoidlayers) ){
			turnawaydir += ( hit.normal * turnspeed );
			turnawaydir.y = 0;
		}
	}
}
