// Stand-in for the Joystick script of Unity's standard assets (outside code, written here from its callers):
// an on-screen stick whose position (-1 to 1 on each axis) follows a touch on its GUITexture's area.
using UnityEngine;

[System.Serializable]
public class Joystick : MonoBehaviour
{
	public Vector2 position;
	private int fingerId = -1;

	public virtual void Update()
	{
		GUITexture gui = GetComponent<GUITexture>();
		if (!gui) return;
		Rect area = gui.GetScreenRect();
		bool held = false;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			bool ended = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
			if (ended || (fingerId != -1 && touch.fingerId != fingerId) || (fingerId == -1 && !gui.HitTest(touch.position))) continue;
			fingerId = touch.fingerId;
			held = true;
			position = new Vector2(Mathf.Clamp((touch.position.x - (area.x + area.width / 2)) / (area.width / 2), -1, 1),
				Mathf.Clamp((touch.position.y - (area.y + area.height / 2)) / (area.height / 2), -1, 1));
		}
		if (!held) { fingerId = -1; position = Vector2.zero; }
	}
}
