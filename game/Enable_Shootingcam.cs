/*
 * Keeps the cam object and its children inactive from Start until a shooting_enabled message
 * activates them; a shooting_disabled message deactivates them again.
 */
using UnityEngine;
[System.Serializable]
public class Enable_Shootingcam : MonoBehaviour {
    public GameObject cam;

    void Start() {
        cam.SetActiveRecursively(false);
    }

    void shooting_enabled() {
        cam.SetActiveRecursively(true);
    }

    void shooting_disabled() {
        cam.SetActiveRecursively(false);
    }
}
