using UnityEngine;

/// <summary>
/// Turns its object by the mouse: Mouse X times sensitivityX about y, Mouse Y times sensitivityY
/// about x, on the axes that axes picks. Rifle sets the sensitivities for the scope.
/// </summary>
public class MouseLook : MonoBehaviour {
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 5;
	public float sensitivityY = 5;
	
	void Update () {
		Vector3 angles = transform.localEulerAngles;
		if (axes != RotationAxes.MouseY)
			angles.y += Input.GetAxis("Mouse X") * sensitivityX;
		if (axes != RotationAxes.MouseX)
			angles.x -= Input.GetAxis("Mouse Y") * sensitivityY;
		transform.localEulerAngles = angles;
	}
}
