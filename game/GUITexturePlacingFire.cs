/*
 * Places this object's GUITexture once at startup as a fire button near the right edge, scaling
 * offsets laid out for a 1920x1080 screen to the current screen size.
 */
using UnityEngine;

public class GUITexturePlacingFire : MonoBehaviour {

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
		
	// GUIsF.x holds the height ratio and GUIsF.y the width ratio; on a 1024x768 screen they are
	// 0.711 and 0.533.
	GUIsF = new Vector3(guiRatiox,guiRatioy,1);
		
	
			float Fire_PosX = sWidth - 208 * GUIsF.x ;
		// pixelInset is a Rect struct, so each field is changed on a copy that is then assigned
		// back.
		Rect inset = guiTexture.pixelInset;
		inset.x = Fire_PosX;
		guiTexture.pixelInset = inset;
		float Fire_PosY = 185 * GUIsF.y ;
		inset = guiTexture.pixelInset;
		inset.y = Fire_PosY;
		guiTexture.pixelInset = inset;
		float Fire_Width = 200 * GUIsF.x ;
		inset = guiTexture.pixelInset;
		inset.width = Fire_Width;
		guiTexture.pixelInset = inset;
		// Height uses GUIsF.x like the width, so the button stays square: on 1024x768 it is 142
		// px, at x = 1024 - 148 = 876 and y = 99.
		float Fire_Height = 200 * GUIsF.x ;
		inset = guiTexture.pixelInset;
		inset.height = Fire_Height;
		guiTexture.pixelInset = inset;
	}
}
