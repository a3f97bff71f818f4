/*
 * Places this object's GUITexture once at startup as the joystick pad near the lower left, scaling
 * positions laid out for a 1920x1080 screen to the current screen.
 */
using UnityEngine;

public class GUITexturePlacingJoystick : MonoBehaviour {



		//gui texture placement
	public float guiRatioy;
	public float guiRatiox;
	public float sWidth;
	public float sHeigth;
	public Vector3 GUIsF;
	public GUISkin SKIN;
	
	public float xfactor;
	public float yfactor;
	public float xposition;
	public float yposition;
	public float xdistance;
	public float ydistance;
	public float xspace;
	public int xdistancefact;
	public int ydistancefact;	
	
	public float buttonxsize;
	public float buttonysize;
	
	
	

	
	public void Awake()
	{		
	sWidth = Screen.width;
	xposition  = sWidth/12;
		
	sHeigth = Screen.height ;
	buttonxsize = sWidth/xfactor;
	buttonysize = sWidth/yfactor;		
	
	xdistance = sWidth/xdistancefact;
	ydistance  = sHeigth/ydistancefact;
		
	guiRatioy = sWidth / 1920;
	guiRatiox = sHeigth / 1080;
		
	// The width ratio lands in GUIsF.y and the height ratio in GUIsF.x, the opposite of their
	// names.
	GUIsF = new Vector3(guiRatiox,guiRatioy,1);
		
	
	float scrDens = AdMobAndroid.getScreenDensity();	
		
		// Position uses the width ratio and size the height ratio: on 1024x768 the pad sits at
		// (117, 144) and is 178 px square.
		float Joystick_PosX = 220 * GUIsF.y ;
		// Rect is a struct, so the inset is copied, edited and assigned back for each field.
		Rect inset = guiTexture.pixelInset;
		inset.x = Joystick_PosX;
		guiTexture.pixelInset = inset;
		
		float Joystick_PosY= 270 * GUIsF.y ;
		inset = guiTexture.pixelInset;
		inset.y =  Joystick_PosY;
		guiTexture.pixelInset = inset;
		float Joystick_Width = 250 * GUIsF.x ;
		inset = guiTexture.pixelInset;
		inset.width = Joystick_Width;
		guiTexture.pixelInset = inset;
		float Joystick_Height = 250 * GUIsF.x ;
		inset = guiTexture.pixelInset;
		inset.height = Joystick_Height;
		guiTexture.pixelInset = inset;
		
	}
}
