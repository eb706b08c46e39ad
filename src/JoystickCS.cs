/*
 * An on-screen touch pad shown by this object's GUITexture. Every frame a touch that lies on the
 * pad's screen rect sets tapCount (the touch's tap count) and position (-1 to 1 across the pad from
 * its centre). With no touch on the pad, or while it is hidden, both are zero.
 */
using UnityEngine;

public class JoystickCS : MonoBehaviour {
	public int tapCount;
	public Vector2 position;
	private GUITexture gui;

	void Start () {
		gui = GetComponent<GUITexture>();
	}
	
	void Update () {
		tapCount = 0;
		position = Vector2.zero;
		Rect r = gui.GetScreenRect();
		foreach(Touch touch in Input.touches) {
			if(r.Contains(touch.position)) {
				tapCount = touch.tapCount;
				position = new Vector2((touch.position.x - r.x) / r.width * 2 - 1, (touch.position.y - r.y) / r.height * 2 - 1);
			}
		}
	}

	void OnDisable () {
		tapCount = 0;
		position = Vector2.zero;
	}
}
