/*
 * At Start this picks a random texture from CloudShadowTexture and sets it as the projector's
 * _ShadowTex. It does nothing when no Projector is attached.
 */
using UnityEngine;

[System.Serializable]
public class CloudShadow : MonoBehaviour {
	
	private Projector projector;

	public Texture[] CloudShadowTexture;
	
	public virtual void  Start (){	
		
		projector = GetComponent(typeof( Projector ) ) as Projector;
		if (!projector) return;
		
		// The integer Random.Range excludes its maximum, so with 3 textures it returns 0, 1 or 2.
		var CloudShadowToUse=  Random.Range(0,CloudShadowTexture.Length);
		if (CloudShadowToUse==CloudShadowTexture.Length) CloudShadowToUse=CloudShadowTexture.Length-1;
		
		
		projector.material.SetTexture("_ShadowTex", CloudShadowTexture[CloudShadowToUse]);
	}
	
	public virtual void  Main (){}
}
