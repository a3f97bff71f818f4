/*
 * Sends OnMouseOver, OnMouseExit, OnMouseDown and OnMouseUp to the GUIElement under the pointer,
 * found by a hit test on the main camera's GUILayer. The three public fields carry state between
 * frames: whether an element is hovered, whether the left button was pressed, and which element
 * received the last event. With detectOnMouseOver off, only presses and releases are tracked.
 */
using UnityEngine;

public class MouseEventDispatcher : MonoBehaviour
{
	//invokes function from tap script on object
	public bool detectOnMouseOver;
	
	public bool wasMouseDownInPrevFrame;
	public bool wasMouseOverInPrevFrame;
	public GUIElement prevFrameElement;
	
	
	/// <summary>
	/// Returns null if the point lies outside the camera's pixel rect or the camera has no
	/// GUILayer; otherwise returns the layer's hit-test result.
	/// </summary>
	public GUIElement FindGUIElement(Camera camera, Vector3 mousePosition)
	{
		return ( !camera.pixelRect.Contains(mousePosition) ? null :
		camera.GetComponent(typeof(GUILayer)) == null ? null :
		(( GUILayer )camera.GetComponent( typeof( GUILayer ) ) ).HitTest( mousePosition ) );
	}

	#region update
	void Update()
	{
		GUIElement currentGUIElement;
				
		
		if(detectOnMouseOver)
		{
			currentGUIElement = FindGUIElement(Camera.main, Input.mousePosition);
 
 
			//Mouse over
			if(currentGUIElement)
			{	
				// Moving straight onto another element exits the one left behind first.
				if(wasMouseOverInPrevFrame && currentGUIElement != prevFrameElement)
				{
					prevFrameElement.SendMessage("OnMouseExit", null, SendMessageOptions.DontRequireReceiver);
					wasMouseOverInPrevFrame = false;
				}
				// OnMouseOver is sent once on entering an element, not every frame while the
				// pointer stays on it.
				if(wasMouseOverInPrevFrame == false)
				{
					{//send message
						wasMouseOverInPrevFrame = true;

					currentGUIElement.SendMessage("OnMouseOver", null, SendMessageOptions.DontRequireReceiver);	
					}									
				}
				//Mouse Down
				
				if(Input.GetMouseButtonDown(0))
				{
					if(wasMouseDownInPrevFrame == false)
					{//send message
						wasMouseDownInPrevFrame = true;

						currentGUIElement.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);	
					}
				}
				else if(wasMouseDownInPrevFrame && !Input.GetMouseButton(0))
				{
					//send up message
					{
					// A release is a frame where a press was recorded and button 0 is no longer
					// held; in this mode OnMouseUp goes to the element now under the pointer,
					// which may not be the one pressed.
					currentGUIElement.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
					wasMouseDownInPrevFrame = false;
					}
				}
				
				prevFrameElement = currentGUIElement;
			}
			else
			{
				if(wasMouseOverInPrevFrame)
				{
					prevFrameElement.SendMessage("OnMouseExit", null, SendMessageOptions.DontRequireReceiver);
					wasMouseOverInPrevFrame = false;
				}
				// A release off every element goes to the element the pointer left.
				if(wasMouseDownInPrevFrame && !Input.GetMouseButton(0))
				{
					prevFrameElement.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
					wasMouseDownInPrevFrame = false;
				}
			}
		}
		else// up and down event				
		{
			if(Input.GetMouseButtonDown(0))
			{			
				currentGUIElement = FindGUIElement(Camera.main, Input.mousePosition);
				
				// A press that hits no element is ignored and leaves the state unchanged.
				if(currentGUIElement)
				{
					if(wasMouseDownInPrevFrame == false)
					{
						wasMouseDownInPrevFrame = true;
						

					currentGUIElement.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
						
						prevFrameElement = currentGUIElement;
					}					
				}				
			}
			else if(wasMouseDownInPrevFrame && !Input.GetMouseButton(0))
			{
				{//send up message
					// The release goes to the pressed element wherever the pointer is now: press
					// on A, hold, move off and release, and A receives OnMouseUp.
					prevFrameElement.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
					wasMouseDownInPrevFrame = false;
				}
			}
		}
	}
	#endregion
}
