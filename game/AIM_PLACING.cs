/*
 * Draws a crosshair texture centred on the screen on every GUI pass while time runs at normal
 * speed, and logs an error instead when no texture is assigned.
 */
using UnityEngine;
[System.Serializable]
public class AIM_PLACING : MonoBehaviour {
    public Texture AIMTexture;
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

    void OnGUI() {
        sWidth = Screen.width;
        xposition = sWidth / 12;
        sHeigth = Screen.height;
        buttonxsize = sWidth / xfactor;
        buttonysize = sWidth / yfactor;
        xdistance = sWidth / xdistancefact;
        ydistance = sHeigth / ydistancefact;
        // The width is divided by 1920 and the height by 1080, and GUIsF puts the height ratio in
        // x, so sizes below follow the screen height.
        guiRatioy = sWidth / 1920;
        guiRatiox = sHeigth / 1080;
        GUIsF = new Vector3(guiRatiox, guiRatioy, 1f);
        if (!AIMTexture) {
            Debug.LogError("Assign a Texture in the inspector.");
        } else if (Time.timeScale == 1f) {
            // The crosshair is a 100-unit square scaled by GUIsF.x. On a 1920x540 screen GUIsF.x
            // is 0.5, giving a 50-pixel square with its top-left corner at (935, 245).
            GUI.DrawTexture(new Rect(Screen.width / 2 - 50 * GUIsF.x, Screen.height / 2 - 50 * GUIsF.x, 100 * GUIsF.x, 100 * GUIsF.x), AIMTexture);
        }
    }
}
