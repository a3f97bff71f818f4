/*
 * Draws a toggle button that switches the attached camera between normal rendering and a
 * night-vision replacement shader, which is looked up by name at startup. Awake scales the
 * button's layout from a 1920x1080 design to the real screen. In OnGUI, a press flips OnOff and
 * then calls DoNV or NVOff.
 */
using UnityEngine;

public class NightVision : MonoBehaviour {


		public Shader nightvisionShader;
		public Shader nightvisionShaderTransparent;

		public float sHeigth;
		public float sWidth;
		
		public float guiRatiox; 
		public float guiRatioy;
		
		public Vector3 GUIsF;
			
		public  float NVBtnX = 590;
		public  float NVBtnY = 360;
		
		public  float NVBtnSX = 300;
		public  float NVBtnSY = 159;
	
		public bool bright=true;
		public float brightness=2;
		
		public Texture2D NigthVisionButton;
		public Texture2D NigthVisionButtonActive;
		public Texture2D NigthVisionButtonTex;
		
		public GUISkin guiSkin;

		public bool OnOff = false;

		
	void Awake(){
		
		NigthVisionButtonTex = NigthVisionButton;
		
		sWidth= Screen.width;
		sHeigth=Screen.height;
		
		//-----render for designe
		guiRatiox=sWidth/1920;
		// At 1280x720 both ratios are about 0.667.
		guiRatioy=sHeigth/1080;		
		
		GUIsF=new Vector3(guiRatiox,guiRatioy, 1);
		
		nightvisionShader = Shader.Find("UnityFree/NightVision");
		nightvisionShaderTransparent = Shader.Find("UnityFree/NightVision/Transparent");

	}
		
	void OnGUI () {
		
		// The button is hidden whenever time is paused or scaled.
		if(Time.timeScale == 1){		
			// The button is offset from the right and bottom edges. At 1920x1080 it sits at (1330,
			// 720) and is 300x159 in size.
			if (GUI.Button (new Rect(sWidth-NVBtnX*GUIsF.x, Screen.height-NVBtnY*GUIsF.y,NVBtnSX*GUIsF.x, NVBtnSY*GUIsF.y), NigthVisionButtonTex,guiSkin.button)) {			
				OnOff=!OnOff;
				if(OnOff){
				DoNV();
				}else{
				NVOff();
				}
			}
		}

	}
		
	void Update(){


	}
	
	public void DoNV(){
		
		 NigthVisionButtonTex = NigthVisionButtonActive;

		  if (bright)

		  {

		   Shader.SetGlobalFloat("_Brightness", brightness);

		   Shader.SetGlobalFloat("_Bright", 1f);

		  }

		 else

		  {

		   Shader.SetGlobalFloat("_Bright", 0f);

		  }
		// If the shader lookup failed, only the globals and the texture change.
		if (nightvisionShader)

		   GetComponent<Camera>().SetReplacementShader(nightvisionShader, "RenderType");
	}
	public void NVOff(){
		GetComponent<Camera>().ResetReplacementShader();
		NigthVisionButtonTex = NigthVisionButton;
	}
	
}
