/*
 * Each frame this lowers its own material's alpha by one step out of 255. Every 60 frames, up to
 * TimeToFade times, it also lowers the shared currenta by alphacolorsteps for each child that has
 * a renderer. Because currenta is shared, children later in the loop end up more transparent, and
 * the parent's own alpha drops with them.
 */
using UnityEngine;

[System.Serializable]
public class ChildObjectFadeOut : MonoBehaviour {
	
	private int currenta=255;
    	
	private int loopshottimer =60;
 	private int loopcountmax;
	private int loopcountcur;
	private int alphacolorsteps=0;
	public int TimeToFade =10;
	
	public virtual void  Start (){
		loopcountmax = TimeToFade;
		// TimeToFade must be nonzero. With the default of 10, integer division gives 255 / 10 =
		// 25.
		alphacolorsteps= currenta/TimeToFade;
		
	}
	
	public virtual void  Update (){
			// Only the child step clamps currenta at zero. This per-frame decrease keeps going
			// below zero.
			currenta-=1;
			Color ownColor = transform.renderer.material.color;
			// Dividing by 255f maps the 0 to 255 counter onto the 0 to 1 alpha range.
			ownColor.a=currenta/255f;
			transform.renderer.material.color = ownColor;
			loopshottimer-=1;
			// Every 60th frame the child fade step runs, at most TimeToFade times.
			// Each child with a renderer lowers currenta again.
			if (loopshottimer==0 && loopcountmax>loopcountcur) {
					loopcountcur+=1;
					loopshottimer=60;
						foreach(Transform child in transform) {
							  if (child.renderer){
							  		currenta-=alphacolorsteps;
							  		// For example, currenta 20 minus a step of 25 gives -5, which
							  		// is clamped to 0.
							  		if (currenta<0) currenta=0;
							  		Color childColor = child.renderer.material.color;
							  		childColor.a=currenta/255f;
							  		child.renderer.material.color = childColor;
							  }
						}
			}
			// This prints the alpha counter to the console every frame.
			print(currenta);
	}
	
	public virtual void  Main (){}
}
