using UnityEngine;

/// <summary>
/// On-screen stick or button drawn by the GUITexture on its object. A press (OnMouseDown from
/// MouseEventDispatcher) holds it: while held, position is the pointer's offset from the texture's
/// centre over half its size, each axis clamped to -1..1, and tapCount is 1. The release puts both
/// back to 0. While activaded is false, presses are ignored and it stays at rest.
/// </summary>
[RequireComponent(typeof(GUITexture))]
public class Joystick : MonoBehaviour {
	public Vector2 position;
	public int tapCount;
	public bool activaded = true;
	
	private bool held;
	
	void OnMouseDown () {
		held = activaded;
		Follow();
	}
	
	void OnMouseUp () {
		held = false;
		Follow();
	}
	
	void Update () {
		if (!activaded)
			held = false;
		Follow();
	}
	
	void Follow () {
		if (!held) {
			position = Vector2.zero;
			tapCount = 0;
			return;
		}
		Rect area = guiTexture.GetScreenRect();
		position.x = Mathf.Clamp((Input.mousePosition.x - area.center.x) / (area.width / 2), -1, 1);
		position.y = Mathf.Clamp((Input.mousePosition.y - area.center.y) / (area.height / 2), -1, 1);
		tapCount = 1;
	}
}
