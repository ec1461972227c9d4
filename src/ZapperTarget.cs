using UnityEngine;

[System.Serializable]
/// <summary>
/// Zapper target used to find a shield.
/// </summary>
public class ZapperTarget : MonoBehaviour//Passes the target the zapper beam is pointing at to the zapper scirpt
{
	public GameObject target;//the reticule so you can see where you are aiming at while playing
	public GameObject HitEffect;//the object to instantiate if nothing else is hit other than the ground or air
	public bool hashit;//has it hit anything, used for raycast
	public string[] hitableobjecttags;// the object types that can be hit with the raycast
	public string ShieldTag;// tag name for the shield
	public int ShieldHitPoints;//hit points of the shield {if 20, will shield for 20 hits, or until it is hit for enough damage then destroys}
	
	public LayerMask BlockViewLayers;//Certain objects block the raycast, they should be on a specific layer

	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	public virtual void  Update (){
		// Once something has been hit, raycasting stops for the rest of this object's life.
		if(!hashit)
		{
			RaycastHit targetcoordinates = new RaycastHit();
			
			// Only colliders on BlockViewLayers are seen, and the first one hit decides the
			// outcome.
			if(Physics.Raycast (transform.transform.position, transform.TransformDirection (Vector3.forward), out targetcoordinates,Mathf.Infinity, BlockViewLayers))
			{
				for(int y = 0; y < hitableobjecttags.Length; y++){
					if(targetcoordinates.collider.tag == hitableobjecttags[y]){
						hashit = true;
						target.transform.position = targetcoordinates.point;
						// A shield is reached only if ShieldTag is also listed in
						// hitableobjecttags. The shield object needs a Shield component.
						if(targetcoordinates.collider.tag == ShieldTag){
							Shield shieldScript = null;
							shieldScript = (Shield)targetcoordinates.transform.gameObject.GetComponent(typeof(Shield));
							shieldScript.OnHitShield(targetcoordinates.point,ShieldHitPoints);
							// Setting y past the end stops the loop after the first matching tag.
							y = hitableobjecttags.Length;
						}else{
							Instantiate(HitEffect, targetcoordinates.point ,transform.rotation);
							y = hitableobjecttags.Length;
						}
					}
				}
			}
		}
	}
}
