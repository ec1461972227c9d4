/*
 * A serializable component whose per-frame Update is empty and which holds no state.
 */
using UnityEngine;

[System.Serializable]
public class bitverseGUINormal : MonoBehaviour
{
	public virtual void  Update (){
	}
}
