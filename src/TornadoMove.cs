/*
 * Drives a wandering tornado. Start lifts it by StartEndHight, picks a random lifetime and, if
 * ParticalSystem is set, runs a coroutine that copies DustOnOff onto the child ParticleEmitters
 * every frame. Update steers it on the horizontal plane toward random points inside the
 * TopLeft/BottomRight box. It sinks the tornado for most of its life, raises it for the last
 * StartRaise share, destroys it at the end, and turns dust on whenever its height is at or below
 * DustCloudCutOff.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TornadoMove : MonoBehaviour {

	//target settings
	
	public float MoveSpeed = 1;
	public float TurnSpeed = .25f;
	public float Presision = 1;
	public Vector3 TopLeft;
	public Vector3 BottomRight;
	private Vector3 pickedpoint;
	
	//Birth and Death
	private float ctime;
	private float stime;
	private float ttl;
	
	//Particals
	public GameObject ParticalSystem;
	private bool DustOnOff;
	public float DustCloudCutOff = 10;
	
	//Life Settings
	public float MinTimeToLive = 30;
	public float MaxTimeToLive = 60;
	public float StartEndHight = 20;
	public float DropPerFrame = .1f;
	public float StartRaise = .1f;

	
	public IEnumerator Start()
	{

		var  raisedY = transform.position.y + StartEndHight;
		var pos =  transform.position ; pos.y = raisedY  ;  transform.position  = pos ;
		stime = ( Time.time );
		ttl = (Random.Range( MinTimeToLive,  MaxTimeToLive));

		if(ParticalSystem){
			// Emitters are collected once, so any added later are not switched; the loop runs
			// until the object is destroyed.
			var particles = ParticalSystem.GetComponentsInChildren(typeof(ParticleEmitter));

			while(true){
				for(var p = 0; p < particles.Length; p++){
					var emitter = particles[p] as ParticleEmitter;
					if(emitter) emitter.emit = DustOnOff;
				}
				yield return null;
			}
		}
	}
	
	public void PickPoint(){
			// The y value drawn here has no effect on steering, because Update replaces it with
			// the tornado's own height.
			pickedpoint =  new Vector3( Random.Range( TopLeft.x,  BottomRight.x), Random.Range(TopLeft.y,  BottomRight.y), Random.Range(TopLeft.z,  BottomRight.z));
	}

	public void Update(){
		
		// Arrival is measured in x and z only; until PickPoint first runs, pickedpoint is the zero
		// vector, so the first target is x=0, z=0.
		ctime = Time.time;

		//Random Target Point Picker
		if(( new Vector3( transform.position.x,  transform.position.y,  transform.position.z) - new Vector3( pickedpoint.x,  transform.position.y,  pickedpoint.z)).magnitude < Presision)
			PickPoint();
		

		//Act - Turn
		var lookRotation = Quaternion.LookRotation((new Vector3( pickedpoint.x,  transform.position.y,  pickedpoint.z) - new Vector3( transform.position.x,  transform.position.y,  transform.position.z)).normalized, Vector3.up);
		// The rotation moves a deltaTime*TurnSpeed fraction of the remaining angle each frame, so
		// turning slows as the heading nears the target.
		transform.rotation = Quaternion.Slerp( transform.rotation , lookRotation, Time.deltaTime *  TurnSpeed);
		
		//Move
		transform.position +=  transform.forward *  MoveSpeed *  Time.deltaTime;
		
		// Example: ttl 40 and StartRaise .1 give sinking up to 36 s after start, rising from 36 to
		// 40 s, then destruction; DropPerFrame is applied per frame, not scaled by deltaTime.
		if ((ctime - stime) <= ttl-(ttl*StartRaise))
		{
				if(transform.position.y > 0){
						var droppedY = transform.position.y - DropPerFrame;
						var pos =  transform.position ; pos.y = droppedY  ;  transform.position  = pos ;
				}
		}

		else {
				var raisedY = transform.position.y + DropPerFrame;
				var pos =  transform.position ; pos.y = raisedY  ;  transform.position  = pos ;
				
				if(ctime - stime > ttl) Destroy(this.gameObject);
		}
			// The Start coroutine applies this flag to the emitters on its next frame.
			if(transform.position.y <= DustCloudCutOff) DustOnOff = true;
			else DustOnOff = false;



	}
}
