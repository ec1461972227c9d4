/*
 * As soon as this object starts, it asks the scene's LevelControler to set values for the next
 * level and then loads LevelToLoad.
 */
using UnityEngine;

[System.Serializable]
public class LoadALevelOnSpawn : MonoBehaviour
{
	
	 public string LevelToLoad;
	
	private GameObject lc;
	private LevelControler lcs;
	
	
	public virtual void  Start (){
		
		
		lc = GameObject.Find("Level-Controler");
		lcs = (LevelControler)lc.GetComponent(typeof(LevelControler));
		StageLoad(LevelToLoad);
	}
	
	public virtual void  StageLoad ( string NextLevel  ){
		lcs.SetValuesForNextLevel();
		Application.LoadLevel(NextLevel);
			
		
	}
	
	
	public virtual void  Main (){
		
	}
}
