/*
 * Draws a two-column picker of fourteen weapon buttons and, on a click, swaps the spawned weapon
 * for the chosen prefab. Awake derives button size, spacing and a GUI scale from the screen size
 * once, and OnGUI reuses those values on every GUI pass. Each click destroys one object tagged
 * WEAPON, instantiates the chosen prefab at WEAPONSPAWNPOINT and disables the Start_Sim found on
 * Menu. That hides the picker until something enables it again.
 */
using System;
using UnityEngine;

[Serializable]
public class Start_Sim : MonoBehaviour
{
    public GUISkin guiSkin;
    /// <summary>
    /// Width divided by 1920; becomes the x scale of the GUI matrix.
    /// </summary>
    public float guiRatioy;
    /// <summary>
    /// Height divided by 1080; becomes the y scale of the GUI matrix.
    /// </summary>
    public float guiRatiox;
    public float sWidth;
    public float sHeigth;
    public Vector3 GUIsF;
    /// <summary>
    /// Skin applied at the start of every OnGUI pass.
    /// </summary>
    public GUISkin SKIN;
    /// <summary>
    /// Divisors of the screen width that give button width and height; a zero gives an infinite
    /// float size.
    /// </summary>
    public float xfactor;
    public float yfactor;
    /// <summary>
    /// Left column x, set in Awake to a twelfth of the width; at 1920 pixels this is 160.
    /// </summary>
    public float xposition;
    /// <summary>
    /// Y of the lowest button, set in the inspector; each further button sits ydistance higher.
    /// </summary>
    public float yposition;
    public float xdistance;
    public float ydistance;
    public float xspace;
    /// <summary>
    /// Integer divisors for spacing; the division runs in float, so a zero yields infinity rather
    /// than an exception.
    /// </summary>
    public int xdistancefact;
    public int ydistancefact;
    public float buttonxsize;
    public float buttonysize;
    /// <summary>
    /// Every spawned weapon takes this transform's position and rotation.
    /// </summary>
    public Transform WEAPONSPAWNPOINT;
    /// <summary>
    /// Object whose Start_Sim is disabled after a pick; Select re-enables it the same way.
    /// </summary>
    public Transform Menu;
    public Transform M4;
    public Transform M16;
    public Transform MP5;
    public Transform AK47;
    public Transform FN2000;
    public Transform Steyer;
    public Transform AShotgun;
    public Transform PoliceShotgun;
    public Transform Uzzi;
    public Transform MachinePistol1;
    public Transform MachinePistol2;
    public Transform RPG7;
    public Transform MissileLauncher;
    public Transform Compact;

    /// <summary>
    /// Runs once, so a later change of screen size does not resize or move the buttons.
    /// </summary>
    public virtual void Awake()
    {
        sWidth = Screen.width;
        xposition = sWidth / 12;
        sHeigth = Screen.height;
        buttonxsize = sWidth / xfactor;
        // Height also derives from width, so every button keeps the aspect yfactor to xfactor.
        buttonysize = sWidth / yfactor;
        xdistance = sWidth / xdistancefact;
        ydistance = sHeigth / ydistancefact;
        guiRatioy = sWidth / 1920;
        guiRatiox = sHeigth / 1080;
        // At 1280x720 both ratios are 2/3, so layouts drawn at 1920x1080 coordinates shrink to
        // fit.
        GUIsF = new Vector3(guiRatioy, guiRatiox, 1);
    }

    public virtual void OnGUI()
    {
        GUI.skin = SKIN;
        // Shifts the origin by the scale values themselves, about one pixel, and scales every rect
        // below by GUIsF.
        GUI.matrix = Matrix4x4.TRS(new Vector3(GUIsF.x, GUIsF.y, 0), Quaternion.identity, GUIsF);
        // Left column: button n, from 0 to 6, sits at yposition minus n times ydistance, and
        // because GUI y grows downward the buttons stack upward.
        if (GUI.Button(new Rect(xposition, yposition, buttonxsize, buttonysize), "M4"))
        {
            // FindWithTag returns a single match, so one existing weapon is removed per click.
            Destroy(GameObject.FindWithTag("WEAPON"));
            // Disabling Menu's Start_Sim right after this stops OnGUI from drawing the picker on
            // later passes.
            Instantiate(M4, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
            ((Start_Sim)Menu.GetComponent(typeof(Start_Sim))).enabled = false;
        }

        if (GUI.Button(new Rect(xposition, yposition - ydistance, buttonxsize, buttonysize), "M16"))
        {
            Destroy(GameObject.FindWithTag("WEAPON"));
            Instantiate(M16, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
            ((Start_Sim)Menu.GetComponent(typeof(Start_Sim))).enabled = false;
        }

        if (GUI.Button(new Rect(xposition, yposition - ydistance * 2, buttonxsize, buttonysize), "MP5"))
        {
            Destroy(GameObject.FindWithTag("WEAPON"));
            Instantiate(MP5, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
            ((Start_Sim)Menu.GetComponent(typeof(Start_Sim))).enabled = false;
        }

        // The MAC-10 label spawns the Uzzi prefab; several labels differ from their field names.
        if (GUI.Button(new Rect(xposition, yposition - ydistance * 3, buttonxsize, buttonysize), "MAC-10"))
        {
            Destroy(GameObject.FindWithTag("WEAPON"));
            Instantiate(Uzzi, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
            ((Start_Sim)Menu.GetComponent(typeof(Start_Sim))).enabled = false;
        }

        if (GUI.Button(new Rect(xposition, yposition - ydistance * 4, buttonxsize, buttonysize), "AK-47"))
        {
            Destroy(GameObject.FindWithTag("WEAPON"));
            Instantiate(AK47, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
            ((Start_Sim)Menu.GetComponent(typeof(Start_Sim))).enabled = false;
        }

        if (GUI.Button(new Rect(xposition, yposition - ydistance * 5, buttonxsize, buttonysize), "FN2000"))
        {
            Destroy(GameObject.FindWithTag("WEAPON"));
            Instantiate(FN2000, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
            ((Start_Sim)Menu.GetComponent(typeof(Start_Sim))).enabled = false;
        }

        if (GUI.Button(new Rect(xposition, yposition - ydistance * 6, buttonxsize, buttonysize), "SteyerAug"))
        {
            Destroy(GameObject.FindWithTag("WEAPON"));
            Instantiate(Steyer, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
            ((Start_Sim)Menu.GetComponent(typeof(Start_Sim))).enabled = false;
        }

        // Right column: the origin moves to the screen width minus one scaled button width. At
        // 1920x1080 with scale 1 and xposition 160, a rect x of -160 puts each button's right edge
        // at 1920 - 160 = 1760, mirroring the left column.
        GUI.matrix = Matrix4x4.TRS(new Vector3(Screen.width - buttonxsize * GUIsF.x, GUIsF.y, 0), Quaternion.identity, GUIsF);
        // Negative x places these buttons left of the shifted origin by xposition.
        if (GUI.Button(new Rect(-xposition, yposition, buttonxsize, buttonysize), "FN-Tactica"))
        {
            Destroy(GameObject.FindWithTag("WEAPON"));
            Instantiate(AShotgun, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
            ((Start_Sim)Menu.GetComponent(typeof(Start_Sim))).enabled = false;
        }

        // P-90 and TEC-9 spawn MachinePistol1 and MachinePistol2.
        if (GUI.Button(new Rect(-xposition, yposition - ydistance, buttonxsize, buttonysize), "P-90"))
        {
            Destroy(GameObject.FindWithTag("WEAPON"));
            Instantiate(MachinePistol1, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
            ((Start_Sim)Menu.GetComponent(typeof(Start_Sim))).enabled = false;
        }

        if (GUI.Button(new Rect(-xposition, yposition - ydistance * 2, buttonxsize, buttonysize), "TEC-9"))
        {
            Destroy(GameObject.FindWithTag("WEAPON"));
            Instantiate(MachinePistol2, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
            ((Start_Sim)Menu.GetComponent(typeof(Start_Sim))).enabled = false;
        }

        if (GUI.Button(new Rect(-xposition, yposition - ydistance * 3, buttonxsize, buttonysize), "Police Shotgun"))
        {
            Destroy(GameObject.FindWithTag("WEAPON"));
            Instantiate(PoliceShotgun, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
            ((Start_Sim)Menu.GetComponent(typeof(Start_Sim))).enabled = false;
        }

        if (GUI.Button(new Rect(-xposition, yposition - ydistance * 4, buttonxsize, buttonysize), "RPG-7"))
        {
            Destroy(GameObject.FindWithTag("WEAPON"));
            Instantiate(RPG7, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
            ((Start_Sim)Menu.GetComponent(typeof(Start_Sim))).enabled = false;
        }

        if (GUI.Button(new Rect(-xposition, yposition - ydistance * 5, buttonxsize, buttonysize), "Missile Launcher"))
        {
            Destroy(GameObject.FindWithTag("WEAPON"));
            Instantiate(MissileLauncher, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
            ((Start_Sim)Menu.GetComponent(typeof(Start_Sim))).enabled = false;
        }

        // The remaining checks still run in the pass where a pick happens, but only the clicked
        // button returns true.
        if (GUI.Button(new Rect(-xposition, yposition - ydistance * 6, buttonxsize, buttonysize), "Compact"))
        {
            Destroy(GameObject.FindWithTag("WEAPON"));
            Instantiate(Compact, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
            ((Start_Sim)Menu.GetComponent(typeof(Start_Sim))).enabled = false;
        }
    }
}
