/*
 * Draws AIMTexture 32 pixels square with its top-left corner at screen centre, or logs an error
 * each GUI pass if unassigned.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchpadPLACING : MonoBehaviour
{
    public Texture AIMTexture;

    public virtual void OnGUI()
    {
        if (!(AIMTexture))
            Debug.LogError("Assign a Texture in the inspector.");
        else
            GUI.DrawTexture(new Rect(Screen.width / 2, Screen.height / 2, 32, 32), AIMTexture);
    }
}
