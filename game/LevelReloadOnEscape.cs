/*
 * Reloads the first scene in the build whenever Escape is released.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelReloadOnEscape : MonoBehaviour
{
    public virtual void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.LoadLevel(0);
        }
    }
}
