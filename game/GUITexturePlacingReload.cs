/*
 * Places this object's GUITexture once at startup as the reload button, measuring its x back from
 * the screen width and scaling a 1920x1080 layout to the current screen.
 */
using UnityEngine;

public class GUITexturePlacingReload : MonoBehaviour {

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
	public int xdist ;
	public int ypos ;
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
		
	GUIsF = new Vector3(guiRatiox,guiRatioy,1);
		
	float scrDens = AdMobAndroid.getScreenDensity();	
		
	
	// The 680 offset is scaled by GUIsF.x, the height ratio, and then doubled: on 1024x768, x =
	// 1024 - 680 * 0.711 * 2 = 57.
	float Reload_PosX = Screen.width - 680 * GUIsF.x * 2  ;
		// Rect is a struct, so each field change is made on a copy and written back.
		Rect inset = guiTexture.pixelInset;
		inset.x = Reload_PosX;
		guiTexture.pixelInset = inset;
	// Every size here uses the height ratio: on 1024x768 the button is 182 by 50 px at y = 23.
	float Reload_PosY = 33 * GUIsF.x ;
		inset = guiTexture.pixelInset;
		inset.y = Reload_PosY;
		guiTexture.pixelInset = inset;
	float Reload_Width = 256 * GUIsF.x ;
		inset = guiTexture.pixelInset;
		inset.width = Reload_Width;
		guiTexture.pixelInset = inset;
	float Reload_Height = 70 * GUIsF.x ;
		inset = guiTexture.pixelInset;
		inset.height = Reload_Height;
		guiTexture.pixelInset = inset;
	}
}
