using System;
using UnityEngine;

[Serializable]
public class TouchpadPLACING : MonoBehaviour
{
    public Texture AIMTexture;

    public TouchpadPLACING() {}

    public virtual void OnGUI()
    {
        // Logs an error on every GUI event while no texture is assigned.
        if (!(AIMTexture))
            Debug.LogError("Assign a Texture in the inspector.");
        else
            GUI.DrawTexture(new Rect((float)(Screen.width / 2), (float)(Screen.height / 2), (float)32, (float)32), AIMTexture);
    }

    public virtual void Main() {}
}
