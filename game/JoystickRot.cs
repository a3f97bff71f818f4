using UnityEngine;

/// <summary>
/// Rotates the tagged weapon toward an angle set by rotateJoystick; full deflection gives 30
/// degrees each way by default.
/// </summary>
public class JoystickRot : MonoBehaviour 
{
	public Joystick rotateJoystick;
	//tiltAngle will control the angle in which our Object will twist.
	public float tiltAngleX = 30;
	public float tiltAngleY = 30;
	
	//Smooth variable makes the transition of our Character from one place to another becomes smooth.
	
	public float smooth = 2;
	void Update()
	{
		// Looked up every frame; throws if no object carries the WEAPON tag.
		Transform weapon = GameObject.FindGameObjectWithTag("WEAPON").transform;


		float rotationAngleY = rotateJoystick.position.x * tiltAngleX;
		// Pushing the stick up gives a negative X rotation, which tilts the weapon upward.
		float rotationAngleX = -rotateJoystick.position.y * tiltAngleY;
		
		Quaternion rotation = Quaternion.Euler(rotationAngleX, rotationAngleY, 0);		
		weapon.rotation = Quaternion.Slerp(weapon.rotation, rotation, Time.deltaTime * smooth);	
	}
}
