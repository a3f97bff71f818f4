/*
 * Draws one button labelled STOCKROOM, offset from the screen centre by xpos and ypos, that loads
 * the Main_Menu scene when clicked.
 */
using UnityEngine;
[System.Serializable]
public class BACK2WS : MonoBehaviour {
    public int xpos;
    public int ypos;
    public int xsize;
    public int ysize;
    public GUISkin SKIN;

    void OnGUI() {
        GUI.skin = SKIN;
        if (GUI.Button(new Rect(Screen.width / 2 - xpos, Screen.height / 2 - ypos, xsize, ysize), "STOCKROOM")) {
            Application.LoadLevel("Main_Menu");
        }
    }
}
