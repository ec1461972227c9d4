/*
 * Draws the night name held by the scene's LevelControler as a full-screen GUI label. ScreenOffSet
 * shrinks the label from the right and bottom edges.
 */
using UnityEngine;

[System.Serializable]
public class LevelIndicator : MonoBehaviour
{
	public TextMesh GUILevelIndicatorText;
	
	public GUIStyle cguistyle;
	
	public Vector2 ScreenOffSet = new Vector2(0,0);
	
	private GameObject lc;
	private LevelControler lcs;
	
	public virtual void  Start (){
		lc = GameObject.Find("Level-Controler");
		// OnGUI reads lcs every frame, so this lookup must succeed first; a scene without a
		// Level-Controler object leaves lc null here.
		lcs = (LevelControler)lc.GetComponent(typeof(LevelControler));
	}
	
	
	public virtual void  Update (){
		
	}

public virtual void OnGUI(){

	GUI.Label(new Rect(0,0,Screen.width - ScreenOffSet.x,Screen.height - ScreenOffSet.y),lcs.nightname, cguistyle);

}
	
	
public virtual void  Main (){
		
	}
}
