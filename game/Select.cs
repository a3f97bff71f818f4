using System;
using UnityEngine;

[Serializable]
public class Select : MonoBehaviour
{
    public Transform Menu;

    public Select() {}

    public virtual void OnGUI()
    {
        // 300 pixels wide, so x = width/2 - 150 centres it horizontally.
        if (GUI.Button(new Rect((float)(Screen.width / 2 - 150), (float)(Screen.height / 2 - 250), (float)300, (float)50), "Select"))
        {
            // Removes the current weapon, then re-enables the Start_Sim menu so a new choice can
            // be made.
            UnityEngine.Object.Destroy(GameObject.FindWithTag("WEAPON"));
            ((Start_Sim)((Component)Menu).GetComponent(typeof(Start_Sim))).enabled = true;
        }
    }

    public virtual void Main() {}
}
