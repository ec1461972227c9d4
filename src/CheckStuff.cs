/*
 * At Start this finds the level controller object and calls WritePrefrences on its
 * CurrentLevelVars component.
 */
using UnityEngine;

[System.Serializable]
public class CheckStuff : MonoBehaviour {

	private GameObject lc;
	private LevelControler lcs;
	private CurrentLevelVars PrefFix;
	
	public virtual void  Start (){
		lc = GameObject.Find("Level-Controler");
		if (lc){
			lcs= (LevelControler)lc.GetComponent(typeof(LevelControler));
			PrefFix =(CurrentLevelVars) lc.GetComponent(typeof(CurrentLevelVars));	
		}
		
		// This call sits outside the null check. It needs "Level-Controler" to exist and to carry
		// CurrentLevelVars.
		PrefFix.WritePrefrences();
	}
	
	public virtual void  Update (){
		
	}
	
	public virtual void  Main (){}
}
