/*
 * Moves the ship with a CharacterController each physics step. On the ground, input axes set the
 * horizontal velocity in world space, along with the moving flag and jump. Gravity builds vertical
 * speed until a move collides below. Each step, the sideways velocity or mouse motion starts a
 * coroutine to cross-fade the alien's left, right or idle animation.
 */
using UnityEngine;
using System.Collections;


[RequireComponent(typeof(CharacterController))]
	
public class ShipMove : MonoBehaviour
{
	
	
	
	public GameObject AlienObject;
	public GameObject LeftFrontEngineOn;
	public GameObject LeftRearEngineOn;
	public GameObject RightFrontEngineOn;
	public GameObject RightRearEngineOn;
	
	public GameObject LeftFrontEngineOff;
	public GameObject LeftRearEngineOff;
	public GameObject RightFrontEngineOff;
	public GameObject RightRearEngineOff;
	
	
	
	
	public bool MovingFBLR;
	
	private int AniStatus;
	private int LRState;
	
	public float speed = 6.0f;
	public int jumpSpeed = 0;
	public float gravity = 20.0f;
	private Vector3 moveDirection = Vector3.zero;
	private bool grounded;

	
	public void Start(){
		
		
		
	}
	
	
	public void OnTriggerEnter (Collider otherObject){
		
		
		if( otherObject.gameObject.tag == "shipblocked"){
			
			transform.Translate(0, 0, 0);
			
		}
	}
	
	public void FixedUpdate()
	{
		
		// grounded starts false, so the first steps apply only gravity until the controller lands.
		// In the air, input is ignored and MovingFBLR keeps its last value.
		if(grounded) {
			moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
			
			
			if (moveDirection.x == 0 && moveDirection.z == 0 && MovingFBLR)
					MovingFBLR = false;
			else if (moveDirection.x != 0 || moveDirection.z != 0)
				MovingFBLR = true;
		
			if (Input.GetButton ("Jump")) 
            {
                moveDirection.y = jumpSpeed;
			}
		
		}
		
		
		
		// In FixedUpdate, deltaTime is the fixed step. At 0.02 this subtracts 0.4 per step, and
		// the ground branch resets y each step so the pull stays small.
		moveDirection.y -= gravity * Time.deltaTime;
		
		CharacterController controller = GetComponent(typeof(CharacterController)) as CharacterController;
		CollisionFlags flags = controller.Move(moveDirection * Time.deltaTime);
		grounded = (flags & CollisionFlags.CollidedBelow) != 0;
		
		// The x test uses world space. With speed 6 and full Horizontal input, x is 6, which is
		// above 3, so goright is chosen when local right lines up with world +x.
		if (moveDirection.x < -3 || Input.GetAxis("Mouse X") < -0.5f)
		    StartCoroutine(PlayAlienAnimation(1));
		else if (moveDirection.x >3 || Input.GetAxis("Mouse X") > 0.5f)
			StartCoroutine(PlayAlienAnimation(2));
		else
			StartCoroutine(PlayAlienAnimation(5));
		
			
	}
	
	public IEnumerator PlayAlienAnimation(int AnimationStatus)
	{
		float timetoyield = 0;
		// The switch runs once per child, so with no children no fade happens and the wait is
		// skipped. Cases 3 and 4 fade the child but take their length from AlienObject.
		foreach (Transform child in transform)
		{
	
			switch(AnimationStatus)
			{
				
				case 1:
					AlienObject.animation.CrossFade("goleft");
					timetoyield = AlienObject.animation.GetClip("goleft").length;
					break;
				
				case 2:
					AlienObject.animation.CrossFade("goright");
					timetoyield = AlienObject.animation.GetClip("goright").length;
					break;
					
				case 3:
					child.animation.CrossFade("no");		
					timetoyield = AlienObject.animation.GetClip("no").length;
					break;
				
				case 4:
					child.animation.CrossFade("rockon");
					timetoyield = AlienObject.animation.GetClip("rockon").length;
					break;
				
				case 5:
					AlienObject.animation.CrossFade("idle");
					
					timetoyield = 0;
					break;
			}
			
		}
		
		if(timetoyield != 0)
			yield return new WaitForSeconds(timetoyield);
		
	}

	
	/// <summary>
	/// Returns MovingFBLR, so it is true while the ship is moving.
	/// </summary>
	public bool IsMoving() 
    {
        return MovingFBLR;
    }
    
    public void OnCollisionEnter(Collision c)
	{
		
			
	}
	
	
}
