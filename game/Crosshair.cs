/*
 * Draws a 32-pixel aim texture each GUI pass with its top-left corner at screen centre, or logs an
 * error if none is set.
 */
using UnityEngine;

public class Crosshair : MonoBehaviour {
	
	public Texture AIMTexture;
	
	void OnGUI()
	{
		//Draw crosshair/reticle
		if( AIMTexture == null ) 
			Debug.LogError("Assign a Texture in the inspector.");
		else		
			GUI.DrawTexture(new Rect(Screen.width/2,Screen.height/2, 32, 32), AIMTexture);
	}
}
