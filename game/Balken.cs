/*
 * Draws a bar texture across the full screen width at the bottom edge, with its height scaled to
 * the screen height.
 */
using UnityEngine;
[System.Serializable]
public class Balken : MonoBehaviour {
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
    public Texture balken;

    /// <summary>
    /// The ratios are taken once here, so a later resolution change does not resize the bar.
    /// </summary>
    void Awake() {
        sWidth = Screen.width;
        xposition = sWidth / 12;
        sHeigth = Screen.height;
        buttonxsize = sWidth / xfactor;
        buttonysize = sWidth / yfactor;
        xdistance = sWidth / xdistancefact;
        ydistance = sHeigth / ydistancefact;
        guiRatioy = sWidth / 1920;
        guiRatiox = sHeigth / 1080;
        GUIsF = new Vector3(guiRatiox, guiRatioy, 1f);
    }

    void OnGUI() {
        // The bar is 128 units tall, placed 130 units above the bottom and scaled by height/1080.
        // On a 1080-pixel-high screen it spans y 950 to 1078.
        GUI.DrawTexture(new Rect(0f, Screen.height - 130 * GUIsF.x, Screen.width, 128 * GUIsF.x), balken);
    }
}
