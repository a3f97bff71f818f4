/*
 * Switches the scene between a weapon-cabin menu, a customize view and shooting ranges by toggling
 * GameObjects, cameras, on-screen controls and the flags of a PanelControler taken from Balken.
 * Each mode method fetches that PanelControler again, sets one combination of its panel flags, and
 * looks up the weapon, levels and controls by tag when it is called. If any tagged object is
 * missing, that call throws. Awake starts the scene in the cabin state, and PlayMovie returns to
 * that state after the intro movie.
 */
using UnityEngine;

public class INPUT_n_VIEW_MANAGER : MonoBehaviour {
 

	
	public Transform LevelDOCK;
	
	public GameObject menucam;
	public GameObject viewcam;
	
	public string enable;
	public string disable;
	
	public GameObject Menu , DOME ;
	

	public Transform LEVEL_LP_1;
	public Transform LEVEL_HP_1;
	public Transform LEVEL_LP_2;
	public Transform LEVEL_HP_2;
	
	public GameObject Balken;
	public GameObject Controls;
	public GameObject  Manager;
	public GameObject MovieController;
	
	/// <summary>
	/// Overwritten from Balken in Awake and again in each mode method, so any value set in the
	/// inspector is not kept.
	/// </summary>
	public PanelControler FrameControl;	
	
	public GameObject SpotOne;
	public GameObject SpotTwo;

	public Target_Randomizer RandomizeScript;


	
	
	public void Awake () {
			
		
		SpotOne.SetActiveRecursively (true) ;
		SpotTwo.SetActiveRecursively (true) ;
		// A Balken without a PanelControler leaves this null, and the SPanel assignment below then
		// throws.
		FrameControl = (PanelControler)Balken.GetComponent("PanelControler");
		
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Screen.fullScreen = true;
		FrameControl.SPanel = true;
		weaponcabin();	
	}
	
	
	
	public void PlayMovie () {
		Menu.SetActiveRecursively (false) ;
		
		Debug.Log("i am played");
		Controls.SetActiveRecursively (false) ;
		
		viewcam.SetActiveRecursively (true) ;
		
		Balken.SetActiveRecursively (false) ;
		
		
		Controls.SetActiveRecursively (false) ;
		
		
		Destroy(GameObject.FindGameObjectWithTag("WEAPON"));
		
		
		
		// Fill stretches the movie over the whole screen, and Hidden shows no playback controls.
		Handheld.PlayFullScreenMovie("IntroSOLNOTIA.mp4", Color.white, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.Fill); 
		
		Balken.SetActiveRecursively (true) ;
		weaponcabin();
		
	}
	
	public void shootingrange_1 () {
			
			
		SpotOne.SetActiveRecursively (false) ;
		SpotTwo.SetActiveRecursively (false) ;
	
		FrameControl = (PanelControler)Balken.GetComponent("PanelControler");
		// StartRange is set only by this first range; shootingrange_2 leaves it unchanged.
		FrameControl.SHOOT_Panel = true;
		FrameControl.StartRange = true;
		FrameControl.SPanel = false;
		FrameControl.MPanel = false;
		FrameControl.NormalPanel = false;
		
		
		Menu.SetActiveRecursively (false) ;
		
		// SpawnLevel_1 clears old LEVEL objects and sends L1 to the weapon, so a WEAPON-tagged
		// object must already exist at this point.
		SpawnLevel_1();
		
		GameObject Weapon = GameObject.FindGameObjectWithTag("WEAPON");				
		
		disableMENUCam();
		
		enableViewControl();		
		enableFireControl();
		
		disableVIEWCam();
		
		
		// DontRequireReceiver means a weapon with no shooting_enabled handler is accepted, but a
		// missing weapon still throws on the null reference.
		Weapon.SendMessage("shooting_enabled", this.gameObject, SendMessageOptions.DontRequireReceiver);
		
		
	}
	
	/// <summary>
	/// Does the same switch as shootingrange_1 but spawns no level and leaves StartRange unchanged,
	/// so any LEVEL objects already present stay.
	/// </summary>
	public void shootingrange_2() {
		
		SpotOne.SetActiveRecursively (false) ;
		SpotTwo.SetActiveRecursively (false) ;
	
		FrameControl = (PanelControler)Balken.GetComponent("PanelControler");
		FrameControl.SHOOT_Panel = true;
		FrameControl.SPanel = false;
		FrameControl.MPanel = false;
		FrameControl.NormalPanel = false;
		
		
		Menu.SetActiveRecursively (false) ;
		
		GameObject Weapon = GameObject.FindGameObjectWithTag("WEAPON");				
		
		disableMENUCam();
		
		enableViewControl();		
		enableFireControl();
		
		disableVIEWCam();
		
		
		Weapon.SendMessage("shooting_enabled", this.gameObject, SendMessageOptions.DontRequireReceiver);
		
		
	}
	
	
	
	public void customize () {
		
		SpotOne.SetActiveRecursively (true) ;
		SpotTwo.SetActiveRecursively (true) ;
	
		FrameControl = (PanelControler)Balken.GetComponent("PanelControler");
		FrameControl.SHOOT_Panel = false;
		FrameControl.SPanel = false;
		FrameControl.MPanel = false;
		FrameControl.NormalPanel = true;
		
		
		Menu.SetActiveRecursively (false) ;
		
		
		GameObject Weapon = GameObject.FindGameObjectWithTag("WEAPON");				
		
		
		// Levels are cleared and the view joystick is hidden while the fire button stays visible;
		// enableVIEWCam sets NormalPanel again before it activates viewcam.
		DestroyLevel();
		
		
		disableViewControl();		
		
	
		
		enableFireControl();
		
		disableMENUCam();
		
		
		enableVIEWCam();
		
		Weapon.SendMessage("shooting_disabled", this.gameObject, SendMessageOptions.DontRequireReceiver);
		
	}
	
	/// <summary>
	/// Cabin state: destroys levels and the weapon, hides both on-screen controls and viewcam, and
	/// shows menucam and Menu; enableMENUCam applies the same SPanel-only flags again.
	/// </summary>
	public void weaponcabin () {
		SpotOne.SetActiveRecursively (true) ;
		SpotTwo.SetActiveRecursively (true) ;
		
		FrameControl = (PanelControler)Balken.GetComponent("PanelControler");
		FrameControl.SHOOT_Panel = false;
		FrameControl.SPanel = true;
		FrameControl.MPanel = false;
		FrameControl.NormalPanel = false;
		
		
		Controls.SetActiveRecursively (true) ;
		
		DestroyLevel();
		Destroy(GameObject.FindGameObjectWithTag("WEAPON"));
		disableViewControl();			
		disableFireControl();
		
		disableVIEWCam();
		
		
		enableMENUCam();
		
		
		Menu.SetActiveRecursively (true) ;
	}
	
	public void DestroyLevel () {
		
	// Finding no LEVEL objects gives an empty array, and nothing is destroyed.
	GameObject[] levels =	GameObject.FindGameObjectsWithTag("LEVEL");
	
	foreach (GameObject level in levels)
		Destroy(level);	
		
	}
	
	public void enableViewControl () {
		
		
		// Throws if no VIEW_Control object exists or if it lacks a Joystick or a GUITexture; both
		// components are switched together.
		GameObject control = GameObject.FindGameObjectWithTag("VIEW_Control");	
		
		((Joystick)control.GetComponent(typeof(Joystick))).enabled = true;
		((GUITexture)control.GetComponent(typeof(GUITexture))).enabled = true;
		
		
	}
	
	
	public void disableViewControl () {
		
		
		GameObject control = GameObject.FindGameObjectWithTag("VIEW_Control");	
		
		((Joystick)control.GetComponent(typeof(Joystick))).enabled = false;
		((GUITexture)control.GetComponent(typeof(GUITexture))).enabled = false;
		
		
	}
	
	public void enableFireControl () {
		
		
		// Only the GUITexture is switched; a Joystick on the fire control keeps its enabled state.
		GameObject control = GameObject.FindGameObjectWithTag("FIRE_Control");	
		
		
		((GUITexture)control.GetComponent(typeof(GUITexture))).enabled = true;		
		
	}
	
	
	public void disableFireControl () {
		
		
		GameObject control = GameObject.FindGameObjectWithTag("FIRE_Control");	
		
		
		((GUITexture)control.GetComponent(typeof(GUITexture))).enabled = false;		
		
	}
	
	
	public void enableVIEWCam() {
		// enableVIEWCam and enableMENUCam each leave exactly one panel flag set: NormalPanel for
		// the view camera, SPanel for the menu camera.
		FrameControl = (PanelControler)Balken.GetComponent("PanelControler");
		FrameControl.SHOOT_Panel = false;
		FrameControl.SPanel = false;
		FrameControl.MPanel = false;
		FrameControl.NormalPanel = true;
		viewcam.SetActiveRecursively (true) ;
	}
	
	public void disableVIEWCam() {
		viewcam.SetActiveRecursively (false) ;
	}
	
	
	public void enableMENUCam() {
		FrameControl = (PanelControler)Balken.GetComponent("PanelControler");
		FrameControl.SHOOT_Panel = false;
		FrameControl.SPanel = true;
		FrameControl.MPanel = false;
		FrameControl.NormalPanel = false;
		menucam.SetActiveRecursively (true) ;
	}
	
	public void disableMENUCam() {
		menucam.SetActiveRecursively (false) ;
		
	}
	
	public void CoroutineMobileVideoDone()  {
	
		
		
	}
	public void SpawnLevel_1 () {
		
		DestroyLevel();
		
		
		
		
		GameObject Weapon = GameObject.FindGameObjectWithTag("WEAPON");
		
		
		Weapon.SendMessage("L1", this.gameObject, SendMessageOptions.DontRequireReceiver);
		
		
		// The level is placed at LevelDOCK's position and rotation; DestroyLevel removes it later
		// only if the spawned object carries the LEVEL tag.
		Instantiate(LEVEL_HP_1, LevelDOCK.transform.position, LevelDOCK.transform.rotation);
		
		
		
	}
	
	
	public void CAMLOOK () {
		
		// Copies the camdock pose onto C_CAM; both tags must exist or this throws.
		Transform CAM = GameObject.FindGameObjectWithTag("C_CAM").transform;
		Transform DOCK = GameObject.FindGameObjectWithTag("camdock").transform;
		
		CAM.position = DOCK.position;
		CAM.rotation = DOCK.rotation;
		
	}
	
	
}
