/*
 * Every GUI event, it places an achievement icon and its text in screen pixels, left of centre.
 */
using UnityEngine;

public class SetAchivementIconSize : MonoBehaviour 
{
	public float IconX;
	public float IconY;
	
	public float IconWidth;
	public float IconHeight;
	
	public Texture IconTexture;
	public string AchievementText;
	
	public void Start () 
	{
		
	}
	
	public void Update () 
	{
	
	}
	
	public void OnGUI()
	{
		transform.position = Vector3.zero;
		transform.localScale = Vector3.zero;

		gameObject.guiTexture.texture = IconTexture;
		
		// Position and scale are zeroed so the inset acts as plain pixels. On an 800-wide screen
		// with a 64-wide icon, x is 400 - (32 + 200) = 168.
		gameObject.guiTexture.pixelInset = new Rect(Screen.width / 2 - (IconWidth / 2 + 200), 	0 + IconY, IconWidth, IconHeight);
		
		gameObject.guiText.text = AchievementText;
		gameObject.guiText.pixelOffset = new Vector2(Screen.width / 2 - 200 + IconWidth, 20);
		
	}
}
