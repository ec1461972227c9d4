using UnityEngine;

[System.Serializable]

/// <summary>
/// this script is for objects that are stored inside a bale when they are beamed up
/// </summary>
public class beamable : MonoBehaviour//after the item is transported, it becomes attached to the transporter beam
{
	public GameObject TransporterObject;
	public GameObject ParticleBeamEffect;
	public GameObject InBeamAttachmentObject;//the object inside the bale will not rotate with the bale, so it has a placeholder to keep it from rotating with the bale
	
    public bool InBeam;//is there something in the beam
	private bool effectonoff;//for use on the particle effect
	private GameObject EffectObject;//obejcts to attach effect to
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	public virtual void  Update (){
	}
	
	public virtual void  Start (){
		
	}
	
	/// <summary>
	/// Lifts the attach.
	/// </summary>
	public virtual void LiftAttach()
    {
        // The item is held only while Fire2 is down on a frame it is inside the trigger.
        if(Input.GetButton("Fire2"))//only hold this object in when the FIRE2Button is held down
        {
            //if this Bale has a HayBaleNumbers script attached, set the LevelControler's BaleNumberCurrent, so we know what the total number of bales is
            HayBaleNumbers balenocheck = (HayBaleNumbers)gameObject.GetComponent(typeof(HayBaleNumbers));
            if (balenocheck)
            {
                GameObject LevelControlerOBJ = null;
                // The level controller is looked up by the exact name "Level-Controler". A missing
                // object or component is skipped.
                LevelControlerOBJ = GameObject.Find("Level-Controler");
                if (LevelControlerOBJ)
                {
                    LevelControler  LevelControlerScript = (LevelControler)LevelControlerOBJ.GetComponent(typeof(LevelControler));
                    if (LevelControlerScript){
                        LevelControlerScript.BaleNumberCurrent = balenocheck.HayBaleNumber;
                        // Counted once, on the frame the bale is attached below.
                        if (TransporterObject.transform.GetChildCount() < 2) LevelControlerScript.IncrementHiddenPickupCount();
                    }
                }
            }
            
            
            // The item is attached only when the transporter has fewer than two children.
            if (TransporterObject.transform.GetChildCount() < 2)
            {//if there are no items in our beam, add the item to our beam
                transform.parent = TransporterObject.transform;//Holds the object in the beam
                //also at this point we want to instantiate a blank object at the item's current transform and attack it as a child at the beamer's transform, and attach the item to the object
                GameObject holderObob = (GameObject)Instantiate(InBeamAttachmentObject, transform.position, transform.rotation);
                // The holder becomes a child of the item, not of the transporter.
                holderObob.transform.parent = transform;
                InBeam = true;
            }
        }
	}
	
	/// <summary>
	/// Raises the trigger exit event.
	/// </summary>
	/// <param name='collide'>
	/// Collide.
	/// </param>
	public virtual void  OnTriggerExit ( Collider collide  ){
		// The flag clears on leaving any trigger, but the effect is destroyed only when leaving
		// the transporter.
		effectonoff = false;
		if(collide.tag == TransporterObject.tag)
			Destroy(EffectObject);
	}
	
	/// <summary>
	/// Raises the trigger stay event.
	/// </summary>
	/// <param name='collide'>
	/// Collide.
	/// </param>
	public virtual void  OnTriggerStay ( Collider collide  ){
		if(collide.tag == TransporterObject.tag){
			LiftAttach();
			// The flag allows only one effect object per entry into the beam.
			if(!effectonoff){
				EffectObject = (GameObject)Instantiate(ParticleBeamEffect, transform.position, transform.rotation);
				EffectObject.transform.parent = transform;
				effectonoff = true;
			}
		}
	}
}
