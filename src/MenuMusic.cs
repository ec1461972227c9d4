/*
 * Marks this object to survive scene loads, so it persists until destroyed explicitly.
 */
using UnityEngine;

[System.Serializable]
public class MenuMusic : MonoBehaviour
{
	public virtual void  Start (){
		DontDestroyOnLoad (gameObject);
	}
	public virtual void  Main (){}
}
