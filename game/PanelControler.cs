/*
 * Drives a full-screen GUITexture backdrop and an immediate-mode OnGUI overlay for a
 * shooting-range game, switching among selection, play, shooting, menu and score screens through
 * public bool flags. Update rescales the designer positions and sizes by GuiScale, picks the
 * backdrop texture from the first true flag in a fixed order, and counts GameTime down while
 * GameStarted is set. OnGUI draws buttons whose clicks rewrite those flags, toggle the Day, Cycle,
 * Night and DOME objects and message the object tagged MANAGER. The PlayTimer coroutine shows a
 * four-step countdown, then sets GameStarted and asks a Target_Randomizer for new targets.
 */
using UnityEngine;
using System.Collections;

public class PanelControler : MonoBehaviour
 {
//once the preposition of the Texture has been set
//it needs to be adjusted to the screen size
public float guiRatioy;
public float guiRatiox;
public float sWidth;
public float sHeigth;
public Vector3 GuiScale;
//here the pixelinsets can add to the normal position
public float xfactor;
public float yfactor;
public float xposition;
public float yposition;
public float xdistance;
public float xspace;
public int xdistancefact;
public int ydistancefact;
public float buttonxsize;
public float buttonysize;
public Texture2D menuPanel;
public Texture2D SelectionPanel;
public Texture2D Panel;
public Texture2D shooting_Panel;
public Texture2D ScoreDisplayTEX;
public Texture2D OKTex;
public Texture2D CANCELTex;
public Texture2D Drei;
public Texture2D Zwei;
public Texture2D Eins;
public Texture2D GO;
/// <summary>
/// Backdrop flags read by Update in the order SPanel, NormalPanel, SHOOT_Panel, MPanel,
/// ScoreDisplay, MenuDisplay; only the first true one picks the texture.
/// </summary>
public bool MPanel;
public bool SPanel;
public bool NormalPanel;
public bool SHOOT_Panel;
public bool StartRange;
public bool RangeReady;
public bool ScoreDisplay;
public bool GameStarted;
public bool MenuDisplay;
/// <summary>
/// True while PlayTimer runs its countdown, which makes OnGUI draw Timeranimation at screen centre.
/// </summary>
public bool countdown;
public Camera CustomCamera;
public float positionX;
public float positionY;
public float SizeX;
public float SizeY;
public float xvalue;
public float yvalue;
public float Xpositionscore;
public float Ypositionscore;
public float Xsizescore;
public float Ysizescore;
public float XpositionscoreDisplay;
public float YpositionscoreDisplay;
public float XsizescoreDisplay;
public float YsizescoreDisplay;
public float Xpositiontime;
public float Ypositiontime;
public float XpositionOK;
public float YpositionOK;
public float XsizeOK;
public float YsizeOK;
public float XpositionCANCEL;
public float YpositionCANCEL;
public float XsizeCANCEL;
public float YsizeCANCEL;

/// <summary>
/// Scaled copies of the public designer values, recomputed every Update by multiplying with
/// GuiScale; OnGUI draws with these copies, so inspector edits show up on the next frame.
/// </summary>
private float xpositionscore;
private float ypositionscore;
private float xsizescore;
private float ysizescore;

private float xpositionscoreDisplay;
private float ypositionscoreDisplay;
private float xsizescoreDisplay;
private float ysizescoreDisplay;

private float xpositiontime;
private float ypositiontime;

private float xpositionOK;
private float ypositionOK;
private float xsizeOK;
private float ysizeOK;

private float xpositionCANCEL;
private float ypositionCANCEL;
private float xsizeCANCEL;
private float ysizeCANCEL;

private float guiRatio;
private float halfwidth;
private float halfheigth;
public int Score;
public GameObject ShootCamera;
public bool paused;
public bool SelectionDone;
public bool Menu;
public GUISkin guiSkin;
public GUISkin ScoreSkin;
public int waitTime;
/// <summary>
/// Seconds left in a round; Update subtracts frame time while GameStarted, each time-of-day button
/// resets it to 180, and OnGUI shows it as mm:ss.
/// </summary>
public float GameTime = 5f;
public Texture2D View;
public Texture2D Shoot;
public Texture2D Select;
public float xsize;
public float ysize;
public GameObject menucam;
public float Panelsizex;
public float Panelsizey;
public float Panelpositionx;
public float Panelpositiony;
private float panelsizex;
private float panelsizey;
private float panelpositionx;
private float panelpositiony;
public Controls_Customize Spawner;
public Controls_Shooting_Range ShootCAM;
public Joystick JoyStick;
public Joystick FireButton;
public Joystick ReloadButton;
public object pauseEnabled;

public Texture2D icon1;
public Texture2D icon2;
public Texture2D icon3;
public Texture2D icon4;

public Texture2D buttonanimation;
public Texture2D Timeranimation;

public bool Pressed;

public float framesPerSecond = 1; 
public float BlinkRate = 0.5f; 
private float nextBlink;

public Texture2D PanelBG;
public float XposPanelBG;
public float YposPanelBG;
private float xposPanelBG;
private float yposPanelBG;
public float XsizePanelBG;
public float YsizePanelBG;
private float xsizePanelBG;
private float ysizePanelBG;

public float Xcountdown;
public float Ycountdown;
public float Xsizecountdown;
public float Ysizecountdown;

private float xcountdown;
private float ycountdown;
private float xsizecountdown;
private float ysizecountdown;

private int roundedRestSeconds;
private int displaySeconds;
private int displayMinutes;
public float sheight;

public GameObject uiCamera;
public Target_Randomizer RandomScript;
public GameObject RandomizeHolder;

public GameObject Day;
public GameObject Cycle;
public GameObject Night;
public Texture2D DayTex;
public Texture2D CycleTex;
public Texture2D NightTex;
/// <summary>
/// Either 0 or 1, set by RandomApp; it picks both the icon shown and the store page OpenStore
/// opens, keeping the two matched.
/// </summary>
public int IconRandom;

public GameObject DOME;

public Texture2D GNDAPP;
public Texture2D GUNSAPP;
public Texture2D AppIcon;

public GameObject FaceBookHolder;

/// <summary>
/// Caches the screen width, sizes the panel to two thirds of the width by a quarter of the height,
/// starts the icon animation and hides all three time-of-day objects until a choice is made.
/// </summary>
public void Awake ()
{
sWidth = Screen.width;
halfwidth = (Screen.width / 2) - 10;
halfheigth = (Screen.height / 4);

guiRatioy = sWidth / 1920;
guiRatiox = sHeigth / 1080;

GuiScale = new Vector3 (guiRatiox, guiRatioy, 1); 

Panelsizex = (sWidth / 3) * 2;
Panelsizey = Screen.height / 4;
// PlayAnim is started only here, so its icon sequence runs once per object's life.
StartCoroutine(PlayAnim());
Day.SetActiveRecursively(false);
Cycle.SetActiveRecursively(false);
Night.SetActiveRecursively(false);
}
/// <summary>
/// Begins on the selection screen with time and audio at normal values, since the menu sets
/// Time.timeScale to zero.
/// </summary>
public void Start () 
{
SPanel = true;
NormalPanel = false;
pauseEnabled = false;
SHOOT_Panel = false;
MPanel = false;
Time.timeScale = 1;
AudioListener.volume = 1;
DOME.SetActiveRecursively(true);
}

public void Update () 
{
//once the prepostion of the icons 
//is to adjusted to the screen size 
xposition = sWidth / 12;
sHeigth = Screen.height;
buttonxsize = sWidth / xfactor;
buttonysize = sWidth / yfactor;
guiRatioy = sWidth / 1920;
guiRatiox = sHeigth / 1080;

GuiScale = new Vector3 (guiRatiox, guiRatioy, 1); 

// pixelInset is a Rect struct returned by value, so each field is changed on a copy and written
// back; the result is a rectangle one screen wide and high centred on the GUITexture's position.
var P_posX = -sWidth / 2;
var inset = guiTexture.pixelInset;
inset.x = P_posX;
guiTexture.pixelInset = inset;

var posY = -sHeigth / 2;
inset = guiTexture.pixelInset;
inset.y = posY;
guiTexture.pixelInset = inset;

var P_width = sWidth;

inset = guiTexture.pixelInset;

inset.width = P_width;

guiTexture.pixelInset = inset;

var P_height = sHeigth;

inset = guiTexture.pixelInset;

inset.height = P_height;

guiTexture.pixelInset = inset;

xpositionscore = Xpositionscore * GuiScale.x;
ypositionscore = Ypositionscore * GuiScale.y;
xsizescore     = Xsizescore * GuiScale.x;
ysizescore     = Xsizescore * GuiScale.y;

xpositionscoreDisplay = XpositionscoreDisplay * GuiScale.x;
ypositionscoreDisplay = YpositionscoreDisplay * GuiScale.y;
xsizescoreDisplay     = XsizescoreDisplay * GuiScale.x;
ysizescoreDisplay     = XsizescoreDisplay * GuiScale.y;

xpositiontime = Xpositiontime * GuiScale.x;
ypositiontime = Ypositiontime * GuiScale.y;

xpositionOK = XpositionOK * GuiScale.x;
ypositionOK = YpositionOK * GuiScale.y;
xsizeOK     = XsizeOK * GuiScale.x;
ysizeOK     = XsizeOK * GuiScale.y;

xpositionCANCEL = XpositionCANCEL * GuiScale.x;
ypositionCANCEL = YpositionCANCEL * GuiScale.y;
xsizeCANCEL     = XsizeCANCEL * GuiScale.x;
ysizeCANCEL     = XsizeCANCEL * GuiScale.y;

//get the cam to reposition the scoreboard
menucam = GameObject.FindGameObjectWithTag("C_CAM");

// sWidth is refreshed here, after the values above were computed from the width stored on the
// previous frame or in Awake.
sWidth = Screen.width;
halfwidth = (Screen.width / 2) - 10;
halfheigth = (Screen.height / 4);

// Overwrites any inspector value every frame; a 1280x720 screen gives 853.33 by 180 before
// scaling.
Panelsizex = (sWidth / 3) * 2;
Panelsizey = Screen.height / 4;
panelpositionx = Panelpositionx * GuiScale.x;
panelpositiony = Panelpositiony * GuiScale.y;
panelsizex = Panelsizex * GuiScale.x;
panelsizey = Panelsizey * GuiScale.y;

xsizePanelBG = XsizePanelBG * GuiScale.x;
ysizePanelBG = YsizePanelBG * GuiScale.y;
xposPanelBG = XposPanelBG * GuiScale.x;
yposPanelBG = YposPanelBG * GuiScale.y;

xcountdown = Xcountdown * GuiScale.x;
ycountdown = Ycountdown * GuiScale.y;
xsizecountdown = Xsizecountdown * GuiScale.x;
ysizecountdown = Ysizecountdown * GuiScale.y;

// Only the first true flag applies; SPanel and NormalPanel also re-enable DOME, and each branch
// shows or hides FaceBookHolder.
if (SPanel)
{
FaceBookHolder.SetActiveRecursively(true);
guiTexture.texture = SelectionPanel;
DOME.SetActiveRecursively(true);
}
else if (NormalPanel)
{
guiTexture.texture = Panel;
ReloadButton.activaded = true;
FireButton.activaded = true;
JoyStick.activaded = true;
DOME.SetActiveRecursively(true);
FaceBookHolder.SetActiveRecursively(false);
}
else if (SHOOT_Panel)
{
guiTexture.texture = shooting_Panel;
FaceBookHolder.SetActiveRecursively(false);
}
else if(MPanel)
{
guiTexture.texture = menuPanel;

FaceBookHolder.SetActiveRecursively(true);
}

 else if(ScoreDisplay)
{
guiTexture.texture = ScoreDisplayTEX;
FaceBookHolder.SetActiveRecursively(true);
}

else if(MenuDisplay)
{
guiTexture.texture = Panel;
FaceBookHolder.SetActiveRecursively(true);
}

// While a round runs, DOME stays hidden and GameTime drops by the frame time; once it reaches zero
// or below (0.01 minus a 0.016 frame gives -0.006) the score screen takes over, and the backdrop
// switches on the next frame because the texture chain has already run.
if(GameStarted)
{
DOME.SetActiveRecursively(false);
if(GameTime > 0)
GameTime -= Time.deltaTime;
if(GameTime <= 0 )
{
ScoreDisplay = true;
GameStarted = false;
SHOOT_Panel = false;
SPanel = false;
}
}
// While Menu is set, MPanel is forced on and the play and selection flags off every frame, so the
// menu backdrop wins over them.
if(Menu)
{
MPanel = true;
SHOOT_Panel = false;
NormalPanel = false;
SPanel = false;
}
// Controls are re-enabled every frame of a round, overriding any click that disabled them.
if(GameStarted)
{
ReloadButton.activaded = true;
FireButton.activaded = true;
JoyStick.activaded = true;
}
}
/// <summary>
/// Called before RandomApp in OnGUI, so the page opened matches the icon that was clicked.
/// </summary>
public void OpenStore()
{
if (IconRandom == 0)
Application.OpenURL("market://details?id=YOUR_FIRST_APP_ID");
else
Application.OpenURL("market://details?id=YOUR_SECOND_APP_ID");
}

/// <summary>
/// Random.Range with integer bounds excludes the upper bound, so IconRandom is 0 or 1.
/// </summary>
public void RandomApp()
{

IconRandom = Random.Range(0, 2);

if (IconRandom == 0)
AppIcon = GUNSAPP;
else
AppIcon = GNDAPP;
}

/// <summary>
/// Unity can call OnGUI several times per frame, once per GUI event, so every flag change below may
/// happen during any of those calls. An object tagged MANAGER must exist when a score or menu
/// button is clicked, since SendMessage is then called on the found object.
/// </summary>
public void OnGUI()
{
GameObject MANAGER = GameObject.FindGameObjectWithTag("MANAGER");
sWidth = Screen.width;
halfwidth = (Screen.width / 2) - 10;
halfheigth = (Screen.height / 4);
guiRatio =  sWidth / 1920;
sheight = Screen.height;

// Rounding up keeps the display from showing zero too early: 179.2 seconds becomes 180, shown as
// 03:00, and 61.5 becomes 62, shown as 01:02; a slightly negative GameTime rounds to 0 and shows
// 00:00.
roundedRestSeconds = Mathf.CeilToInt(GameTime); 
                
displaySeconds = roundedRestSeconds % 60; 
     
displayMinutes = roundedRestSeconds / 60;

string formattedTime = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds);
if(SPanel)
{
// RepeatButton returns true on every event while held, so a press on the left or right full-height
// strip keeps sending toright or toleft to uiCamera; DontRequireReceiver avoids an error when no
// handler exists.
if (GUI.RepeatButton (new Rect(10 * GuiScale.x,0,200 * GuiScale.x,sheight), string.Empty, guiSkin.button))
uiCamera.SendMessage("toright",gameObject,SendMessageOptions.DontRequireReceiver);

if (GUI.RepeatButton (new Rect((Screen.width) - (210 * GuiScale.x),0,200 * GuiScale.x,sheight), string.Empty, guiSkin.button))
uiCamera.SendMessage("toleft",gameObject,SendMessageOptions.DontRequireReceiver);
}
if(!Menu && !SPanel )
{
	if (GUI.Button (new Rect (210 * GuiScale.x, Screen.height - (190 * GuiScale.y), 170 * GuiScale.x, 170 * GuiScale.x), AppIcon, guiSkin.button)) {
OpenStore();
RandomApp();
	}

	// This block only runs while Menu is false, so a click always ends in the branch that opens
	// the menu.
	if (GUI.Button (new Rect (20 * GuiScale.x, Screen.height - (190 * GuiScale.y), 170 * GuiScale.x , 170 * GuiScale.x), buttonanimation, guiSkin.button))
{
	Pressed = true;

	if (Menu)
		Menu = false;
	else if (!Menu)
		Menu = true;
}
}

// Time-of-day chooser: each of the three buttons shows its matching object, sets a 180-second
// round, starts PlayTimer (which clears StartRange before its first wait, hiding this panel on
// later GUI passes) and rerolls the app icon.
if(StartRange && !Menu)
{
GUI.DrawTexture(new Rect (Screen.width / 2 - xposPanelBG,Screen.height / 2 - yposPanelBG,xsizePanelBG,ysizePanelBG),PanelBG);
Cycle.SetActiveRecursively(true);
if(GUI.Button(new Rect (xpositionOK,Screen.height / 2 - ypositionOK,xsizeOK,ysizeOK),DayTex,guiSkin.button))
{
Day.SetActiveRecursively(true);
Cycle.SetActiveRecursively(false);
Night.SetActiveRecursively(false);
GameTime = 180;
countdown = true;
StartCoroutine(PlayTimer());
RandomApp();
}
// Night sits 305 scaled units right of Day, and Cycle is placed the same distance left of the
// Cancel button's position from the right edge.
if(GUI.Button(new Rect (xpositionOK + (305 * GuiScale.x ),Screen.height / 2 - ypositionOK,xsizeOK,ysizeOK),NightTex,guiSkin.button))
{
Day.SetActiveRecursively(false);
Cycle.SetActiveRecursively(false);
Night.SetActiveRecursively(true);
GameTime = 180;
countdown = true;
StartCoroutine(PlayTimer());
RandomApp();
}
if(GUI.Button(new Rect ((Screen.width) - (xpositionCANCEL  + (305 * GuiScale.x)),Screen.height / 2 - ypositionOK,xsizeOK,ysizeOK),CycleTex,guiSkin.button))
{
Day.SetActiveRecursively(false);
Cycle.SetActiveRecursively(true);
Night.SetActiveRecursively(false);
GameTime = 180;
countdown = true;
StartCoroutine(PlayTimer());
RandomApp();
}
// Cancel returns to the menu and shows DOME again without starting a round.
if(GUI.Button(new Rect ((Screen.width) - (xpositionCANCEL),Screen.height / 2 - ypositionCANCEL,xsizeCANCEL,ysizeCANCEL),CANCELTex,guiSkin.button))
{
MenuDisplay = true;
StartRange = false;
Menu = true;
SelectionDone = false;
DOME.SetActiveRecursively(true);
}
}

// In-game HUD: score at the scaled score position and remaining time measured in from the right
// edge.
if(GameStarted)
{
GUI.Label(new Rect(xpositionscore,ypositionscore,xsizescore,ysizescore),Score.ToString(),guiSkin.textArea);
GUI.Label(new Rect((Screen.width) - xpositiontime  ,ypositiontime,xsizescore,ysizescore),formattedTime,guiSkin.textArea);
}
// Score screen with three buttons on one row: Select in the centre sends weaponcabin, Shoot to its
// right sends shootingrange_1, disables the controls and reopens the time-of-day chooser, and View
// to its left sends customize and opens the menu. SelectionDone is cleared on every pass while
// this screen shows.
if(ScoreDisplay)
{
SelectionDone = false;
if (GUI.Button(new Rect((Screen.width/ 2) - (xposition * GuiScale.x), Screen.height - (yposition * GuiScale.y), xsize * GuiScale.x, ysize * GuiScale.y), Select, guiSkin.button))
{
GameStarted = false;
countdown = false;
ScoreDisplay = false;
SelectionDone = false;
Menu = false;
StartRange = false;
MANAGER.SendMessage("weaponcabin", gameObject, SendMessageOptions.DontRequireReceiver);
MenuDisplay = false;
GameStarted = false;
FireButton.activaded = true;
ReloadButton.activaded = true;
JoyStick.activaded = true;
Day.SetActiveRecursively(false);
Cycle.SetActiveRecursively(false);
Night.SetActiveRecursively(false);
DOME.SetActiveRecursively(true);
}
if (GUI.Button(new Rect((Screen.width/ 2) - (xposition * GuiScale.x) + (xdistance * GuiScale.x), Screen.height - (yposition * GuiScale.y), xsize * GuiScale.x, ysize * GuiScale.y), Shoot, guiSkin.button))
{
GameStarted = false;
countdown = false;
ScoreDisplay = false;
SelectionDone = true;
StartRange = true;
GameStarted = false;
MANAGER.SendMessage("shootingrange_1", gameObject, SendMessageOptions.DontRequireReceiver);
MenuDisplay = false;
FireButton.activaded = false;
ReloadButton.activaded = false;
JoyStick.activaded = false;
Day.SetActiveRecursively(false);
Cycle.SetActiveRecursively(true);
Night.SetActiveRecursively(false);
DOME.SetActiveRecursively(false);
}
if (GUI.Button(new Rect((Screen.width/ 2) - (xposition * GuiScale.x) - (xdistance * GuiScale.x), Screen.height - (yposition * GuiScale.y), xsize * GuiScale.x, ysize * GuiScale.y), View, guiSkin.button))
{
GameStarted = false;
countdown = false;
MANAGER.SendMessage("customize", gameObject, SendMessageOptions.DontRequireReceiver);
ScoreDisplay = false;
StartRange = false;
MenuDisplay = true;
Menu = true;
FireButton.activaded = true;
ReloadButton.activaded = true;
JoyStick.activaded = true;
	Day.SetActiveRecursively(false);
	Cycle.SetActiveRecursively(false);
	Night.SetActiveRecursively(false);
DOME.SetActiveRecursively(true);
}
GUI.Label(new Rect((Screen.width / 2) - xpositionscoreDisplay,ypositionscoreDisplay,xsizescoreDisplay,ysizescoreDisplay),Score.ToString(),ScoreSkin.label);
}
// Time.timeScale is set to zero on every pass while the menu shows, which stops GameTime and the
// PlayTimer waits; each of the three buttons restores time and audio before sending its MANAGER
// message.
if(Menu)
{

Time.timeScale = 0;
if (GUI.Button(new Rect((Screen.width/ 2) - (xposition * GuiScale.x), Screen.height - (yposition * GuiScale.y), xsize * GuiScale.x, ysize * GuiScale.y), Select, guiSkin.button))
{
Time.timeScale = 1;
GameStarted = false;
countdown = false;
SelectionDone = false;
Menu = false;
StartRange = false;
MANAGER.SendMessage("weaponcabin", gameObject, SendMessageOptions.DontRequireReceiver);
MenuDisplay = false;
Time.timeScale = 1;
AudioListener.volume = 1;
FireButton.activaded = true;
ReloadButton.activaded = true;
JoyStick.activaded = true;
	RandomApp();
Day.SetActiveRecursively(false);
Cycle.SetActiveRecursively(false);
Night.SetActiveRecursively(false);
DOME.SetActiveRecursively(true);
}
if (GUI.Button(new Rect((Screen.width/ 2) - (xposition * GuiScale.x) + (xdistance * GuiScale.x), Screen.height - (yposition * GuiScale.y), xsize * GuiScale.x, ysize * GuiScale.y), Shoot, guiSkin.button))
{
Time.timeScale = 1;
GameStarted = false;
countdown = false;
SelectionDone = true;
Menu = false;
StartRange = true;
MANAGER.SendMessage("shootingrange_1", gameObject, SendMessageOptions.DontRequireReceiver);
MenuDisplay = false;
Time.timeScale = 1;
AudioListener.volume = 1;
FireButton.activaded = false;
ReloadButton.activaded = false;
JoyStick.activaded = false;
	RandomApp();
Day.SetActiveRecursively(false);
Cycle.SetActiveRecursively(true);
Night.SetActiveRecursively(false);
DOME.SetActiveRecursively(false);
}
if (GUI.Button(new Rect((Screen.width/ 2) - (xposition * GuiScale.x) - (xdistance * GuiScale.x), Screen.height - (yposition * GuiScale.y), xsize * GuiScale.x, ysize * GuiScale.y), View, guiSkin.button))
{
Time.timeScale = 1;
GameStarted = false;
countdown = false;
SelectionDone = true;
Menu = false;
StartRange = false;
GameStarted = false;
MANAGER.SendMessage("customize", gameObject, SendMessageOptions.DontRequireReceiver);
MenuDisplay = false;
Time.timeScale = 1;
AudioListener.volume = 1;
FireButton.activaded = true;
ReloadButton.activaded = true;
JoyStick.activaded = true;
RandomApp();
Day.SetActiveRecursively(false);
Cycle.SetActiveRecursively(false);
Night.SetActiveRecursively(false);
DOME.SetActiveRecursively(true);
}
}

// Drawn last in OnGUI, so the countdown texture appears over everything else.
if(countdown)
GUI.DrawTexture(new Rect (Screen.width / 2 - xcountdown,Screen.height / 2 - ycountdown,xsizecountdown,ysizecountdown),Timeranimation);
}
public void StartGame ()
{
}

/// <summary>
/// Plays icon2, icon3, icon4, icon1 once, with 1/framesPerSecond seconds between frames (four
/// seconds in all at 1 frame per second); if Time.time has not passed nextBlink when it starts, it
/// only shows icon1 and ends.
/// </summary>
public IEnumerator PlayAnim()
{

float waitTime = 1.0f / framesPerSecond; 
if(Time.time > nextBlink)
{

nextBlink = Time.time + BlinkRate;

yield return new WaitForSeconds(waitTime);
buttonanimation = icon2;
yield return new WaitForSeconds(waitTime); 
buttonanimation = icon3;
yield return new WaitForSeconds(waitTime); 
buttonanimation = icon4;
yield return new WaitForSeconds(waitTime); 
buttonanimation = icon1;
yield return new WaitForSeconds(waitTime); 
}
else
buttonanimation = icon1;
}

/// <summary>
/// Clears StartRange at once, then shows Drei, Zwei, Eins and GO for one second each;
/// WaitForSeconds uses scaled time, so an open menu stalls it. The round starts only if no menu,
/// score or selection screen is up by then, and the object tagged Randomizer must have a
/// Target_Randomizer component.
/// </summary>
public IEnumerator  PlayTimer()
{
	StartRange = false;
	 Timeranimation = Drei;
	yield return new WaitForSeconds(1);
	 Timeranimation = Zwei;
	yield return new WaitForSeconds(1);
	 Timeranimation = Eins;
	yield return new WaitForSeconds(1);
	 Timeranimation = GO;
	yield return new WaitForSeconds(1);
	countdown = false;
	if(!Menu && !ScoreDisplay && !SPanel)
	{
		GameStarted = true;
if(GameStarted)
{
RandomizeHolder = GameObject.FindGameObjectWithTag("Randomizer");
RandomScript = RandomizeHolder.GetComponent(typeof(Target_Randomizer)) as Target_Randomizer;
RandomScript.NewRandomize();
}
	}
}
public void DoPause ()
{
}
}
