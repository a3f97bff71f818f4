/*
 * Declares a component whose Awake does nothing, so attaching it has no effect.
 */
using UnityEngine;
[System.Serializable]
public class Controls_Shooting_Range : MonoBehaviour {
    void Awake() {
    }
}
