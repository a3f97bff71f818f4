using UnityEngine;

/// <summary>
/// Sizes a bottom strip once in Awake. Unlike PanelControler, it does not follow later screen
/// changes.
/// </summary>
public class Place_Panel : MonoBehaviour {
	
//once the preposition of the Texture has been set
//it needs to be adjusted to the screen size
public float guiRatioy;
public float guiRatiox;
public float sWidth;
public float sHeigth;
public Vector3 GuiScale;
public GUISkin SKIN;

//here the pixelinsets can add to the normal position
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

public void Awake () 
{
sWidth = Screen.width;
xposition = sWidth / 12;
sHeigth = Screen.height;
buttonxsize = sWidth / xfactor;
buttonysize = sWidth / yfactor;
// An xdistancefact or ydistancefact of 0 is integer zero, so the float division gives infinity,
// not an exception.
xdistance = sWidth / xdistancefact;
ydistance = sHeigth / ydistancefact;

guiRatioy = sWidth / 1920;
guiRatiox = sHeigth / 1080;

GuiScale = new Vector3 (guiRatiox, guiRatioy, 1); 
float scrDens = AdMobAndroid.getScreenDensity();

// Screen.width is an int, so the halving truncates. For example, a 1081-wide screen gives an
// offset of -540.
var P_posX = -Screen.width / 2;
var inset = guiTexture.pixelInset;
inset.x = P_posX;
guiTexture.pixelInset = inset;

var posY = -Screen.height / 2;
inset = guiTexture.pixelInset;
inset.y = posY;
guiTexture.pixelInset = inset;

var P_width = Screen.width;

inset = guiTexture.pixelInset;

inset.width = P_width;

guiTexture.pixelInset = inset;

// The strip height is 150 reference pixels scaled by GuiScale.x, which follows screen height: 150
// on a 1080-high screen, 100 on a 720-high one.
var P_height = 150 * GuiScale.x;

inset = guiTexture.pixelInset;

inset.height = P_height;

guiTexture.pixelInset = inset;
}
}
