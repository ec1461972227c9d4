/*
 * On start, spawns one MiniMapIcon at this object's position and rotation and parents it here so
 * it follows.
 */
using UnityEngine;

[System.Serializable]
public class MiniMapAttachment : MonoBehaviour
{
	public GameObject MiniMapIcon;
	
	public virtual void  Start (){
		GameObject icon = (GameObject)Instantiate(MiniMapIcon,transform.position,transform.rotation);
		icon.transform.parent = transform;
	}
	
	
	public virtual void  Main (){
		
	}
}
