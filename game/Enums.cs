/// <summary>
/// Serializable enums naming a constraint axis, touch control states, modes of carrying movement
/// over a jump, and which mouse axes rotate.
/// </summary>
[System.Serializable]
public enum
ConstraintAxis
{
	X = 0,
	Y = 1,
	Z = 2
}
[System.Serializable]
public enum
ControlState
{
	WaitingForFirstTouch = 0,
	WaitingForSecondTouch = 1,
	MovingCharacter = 2,
	WaitingForMovement = 3,
	ZoomingCamera = 4,
	RotatingCamera = 5,
	WaitingForNoFingers = 6
}
[System.Serializable]
public enum
MovementTransferOnJump
{
	None = 0,
	InitTransfer = 1,
	PermaTransfer = 2,
	PermaLocked = 3
}
[System.Serializable]
public enum
RotationAxes
{
	MouseXAndY = 0,
	MouseX = 1,
	MouseY = 2
}
