/*
 * Destroys its own GameObject when a collider whose tag equals KillTag enters its trigger.
 */
using UnityEngine;

[System.Serializable]
public class DeathOnTriggerByTag : MonoBehaviour {

 public string KillTag = "death";


 public virtual void OnTriggerEnter(Collider other) {
   if (other.tag == KillTag)
    Destroy(gameObject);
 }
 public virtual void Update () {
 }

 public virtual void Main () {}	 		
}
