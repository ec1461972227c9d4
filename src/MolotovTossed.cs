/*
 * A tossed projectile that faces the LevelControler's PlayerShip on start. While
 * FrameToApplyPowerAgainst is positive it moves forward at TossPower each frame; otherwise it
 * spins around AxisOffset. Any trigger or collision ends it with ObjectExplode. A trigger whose
 * transform is named spaceship also takes HealthToRemove from the controller's health.
 */
using UnityEngine;

[System.Serializable]
public class MolotovTossed : MonoBehaviour
{

	public float TossPower;
	public GameObject ObjectExplode;
	public int HealthToRemove = 5;
	
	
	public int FrameToApplyPowerAgainst = 1;
	
	
	public Vector3 AxisOffset;
	public Vector3 SpinAxis;
	public float RotationSpeed = 20;
	
	private int hasStarted;
	
	private int cframe;
	
	private GameObject tobject;
	
	private GameObject lc;
	private LevelControler lcs;
	
	public virtual void  Start (){
		
		
		lc = GameObject.Find("Level-Controler");
		if(lc){lcs = (LevelControler)lc.GetComponent("LevelControler");}
		tobject = lcs.PlayerShip;
		transform.LookAt(tobject.transform.position);
	}
	
	
	public virtual void  Update (){
		if(0 < FrameToApplyPowerAgainst){
			cframe++;
			transform.Translate(Vector3.forward * TossPower  * Time.deltaTime);
		}else{
			// AxisOffset is used as a world-space pivot point and SpinAxis as the rotation axis,
			// turning at RotationSpeed degrees per second.
			transform.RotateAround(AxisOffset, SpinAxis, RotationSpeed * Time.deltaTime);
		}
	}
	
	
	public virtual void  OnTriggerEnter ( Collider col  ){
		if(col.transform.name == "spaceship"){
			GameObject lc = null;
			lc = GameObject.Find("Level-Controler");
			if(lc){
			LevelControler controler = (LevelControler)lc.GetComponent(typeof(LevelControler));
			if(controler){controler.CurrentHealth = controler.CurrentHealth - HealthToRemove;}}
		}
		// This runs for every trigger, not only the ship, so entering any trigger volume ends the
		// projectile.
		DestroyShell();
		
	}
	
	
	public virtual void  OnCollisionEnter ( Collision collisionInfo  ){
		DestroyShell();
	}
	
	
	public virtual void  DestroyShell (){
		Instantiate(ObjectExplode,transform.position,transform.rotation);
	Destroy(gameObject);	
	}
	
	
	public virtual void  Main (){
		
	}
}
