/*
 * Draws a horizontally centred Select button that destroys one object tagged WEAPON and re-enables
 * the Start_Sim picker on Menu.
 */
using System;
using UnityEngine;

[Serializable]
public class Select : MonoBehaviour
{
    public Transform Menu;

    public virtual void OnGUI()
    {
        if (GUI.Button(new Rect(Screen.width / 2 - 150, Screen.height / 2 - 250, 300, 50), "Select"))
        {
            Destroy(GameObject.FindWithTag("WEAPON"));
            ((Start_Sim)Menu.GetComponent(typeof(Start_Sim))).enabled = true;
        }
    }
}
