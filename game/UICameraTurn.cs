using UnityEngine;

/// <summary>
/// Receives "toright" and "toleft", which PanelControler sends every frame that a side strip of the
/// selection panel is held, and turns this camera about its y axis at speed degrees per second.
/// </summary>
public class UICameraTurn : MonoBehaviour {
	public float speed = 30;
	
	void toright () {
		transform.Rotate(0, speed * Time.deltaTime, 0);
	}
	
	void toleft () {
		transform.Rotate(0, -speed * Time.deltaTime, 0);
	}
}
