/*
 * lasttag records the tag of a collider inside this trigger and clears it when a collider leaves.
 */
using UnityEngine;

[System.Serializable]
public class BumperScript : MonoBehaviour {
	
	public string lasttag;
	
	public virtual void  Update (){
	}
	
	
	public virtual void  OnTriggerStay ( Collider other  ){
		
		lasttag = other.tag;
	}
	
	public virtual void  OnTriggerEnter ( Collider other  ){
		
		lasttag = other.tag;
	}
	
	public virtual void  OnTriggerExit ( Collider other  ){
		// Any exit clears the tag, even while another collider is still inside. The next
		// OnTriggerStay call sets it again.
		lasttag ="";
	}
	
	public virtual void  Main (){}
}
