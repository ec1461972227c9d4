/*
 * Start and Update are both empty, so this component has no effect at runtime.
 */
using UnityEngine;

[System.Serializable]
public class BobUpDown : MonoBehaviour {

		
	public virtual void  Start (){
	}
	
	public virtual void  Update (){

	}
	
	public virtual void  Main (){}
}
