/*
 * Moves the object along its forward axis at SpeedMod units per second.
 */
using UnityEngine;

[System.Serializable]
public class ObjectMoveFoward : MonoBehaviour
{
   public float SpeedMod = 10;
    public virtual void  Start (){
    }
   public virtual void  Update(){
   transform.position = transform.position + transform.forward * SpeedMod * Time.deltaTime;
}
public virtual void  Main(){}
}
