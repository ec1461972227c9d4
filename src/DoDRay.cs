/*
 * At Start, casts a ray along its local down axis against BlockViewLayers and places DODObject at
 * the first hit point with the level controller's rotation. It then destroys itself whether or not
 * the ray hit.
 */
using UnityEngine;

[System.Serializable]
public class DoDRay : MonoBehaviour {

 public GameObject DODObject;

 public LayerMask BlockViewLayers = new LayerMask();

 public virtual void Start () {

RaycastHit HitPosition = new RaycastHit();

  GameObject lc = GameObject.Find("Level-Controler");

  if(Physics.Raycast(transform.position, transform.TransformDirection(-Vector3.up), out HitPosition, Mathf.Infinity, BlockViewLayers)){
   Instantiate(DODObject, HitPosition.point, lc.transform.rotation);
  }

  Destroy(gameObject);
 
 
 }
virtual public void Update () {
 }
public virtual void Main () {}
}
