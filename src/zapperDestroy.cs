using UnityEngine;

[System.Serializable]
/// <summary>
/// this script is attached to the zapper prefab and it destroys itself when hitting anything.
/// </summary>
public class ZapperDestroy : MonoBehaviour//destroys the zapper beam when it hits anything
{
	/// <summary>
	/// Entering any trigger destroys the beam, whatever it touched.
	/// </summary>
	public virtual void  OnTriggerEnter (){
		Destroy(gameObject);
	}
}
