/*
 * Moves a transporter from TransporterStartPos toward TransporterEndPos while Fire2 is held,
 * fading two lights in during the lift and out otherwise. On release, it throws the InBeam
 * component found on it or its children and snaps back to the start. buttonHold carries the
 * pressed state across frames, because GetButtonDown is true only on the frame of the press.
 */
using UnityEngine;

[System.Serializable]
public class TractorLift1 : MonoBehaviour {

	//Transporter Specs
	public float LiftSpeed;
	
	//Transporter Settings
	public float Precision = .25f;
	public float HightAdj = -1;
	public float MinHight = .75f;
	public float MaxDropHight = 2;
	private int buttonHold;
	
	//Custum Light - Tractor Beam Light
	public Light TractorBeamLight;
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
	
	//LevelControler
	private GameObject lc;
	private object lcs;

	// Use this for initialization
	public void Start () {
	
		lc = GameObject.Find("Level-Controler");
		// The component is fetched by type name and stored as object; nothing here reads it.
		if(lc) lcs = lc.GetComponent("LevelControler");
		transform.position = TransporterStartPos.position;
	}
	
	// Update is called once per frame
	public void Update () {
	
		if (Input.GetButtonDown("Fire2") || buttonHold == 1){ 
	
			//Test If it is in position
			if((transform.position-TransporterEndPos.position).magnitude > Precision)
			{
				// The flag is set only while short of the end point and stays 1 until Fire2 is
				// released. The lift moves LiftSpeed per frame, not scaled by deltaTime, and only
				// while the transform has exactly two children.
				buttonHold = 1;
				//Can I go Up?
				if(transform.childCount == 2)transform.Translate(Vector3.up * LiftSpeed, Space.Self);
			}
			
				TBLIntensity = Mathf.Clamp01(TBLIntensity + Time.deltaTime * 2);
				TBLEIntensity = Mathf.Clamp01(TBLEIntensity + Time.deltaTime * 2);

				if(TBLIntensity > TBLIMax) TBLIntensity = TBLIMax;
				if(TBLEIntensity > TBLEIMax) TBLEIntensity = TBLEIMax;
		}
		else
		{ 
			// Outside a lift, intensities fall at 2 per second to TBLIMin and TBLEIMin, and the
			// transporter is held at its start position every frame.
			TBLIntensity = Mathf.Clamp01(TBLIntensity - Time.deltaTime * 2);
			TBLEIntensity = Mathf.Clamp01(TBLEIntensity - Time.deltaTime * 2);

			if(TBLIntensity < TBLIMin) TBLIntensity = TBLIMin;
			if(TBLEIntensity < TBLEIMin) TBLEIntensity = TBLEIMin;
			transform.position = TransporterStartPos.position;
		}

		if (Input.GetButtonUp("Fire2")) {
			buttonHold = 0;
			DropItems();
		}
		
		// In the release frame these writes run after DropItems, so the zero intensities it sets
		// are replaced at once.
		TractorBeamLight.intensity = TBLIntensity;
		TractorBeamEffectLight.intensity = TBLEIntensity;
	}
	
	public void DropItems (){
		InBeam iobj = null;
		TractorBeamLight.intensity = 0;
		TractorBeamEffectLight.intensity = 0;
		
		// Only the first InBeam component found on the transporter or its children is thrown.
		if (GetComponentInChildren<InBeam>()){
			iobj = GetComponentInChildren<InBeam>();
			if(Input.GetAxis("Mouse Y") > 0.25f || transform.position.y <= MaxDropHight){

				iobj.ThrowObject();
			}
			else iobj.ThrowObject();
		}
		
		//Reset Transporter
		transform.position = TransporterStartPos.position;
		
	}

}
