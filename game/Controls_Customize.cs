/*
 * Declares a component whose Start does nothing, so attaching it has no effect.
 */
using UnityEngine;
[System.Serializable]
public class Controls_Customize : MonoBehaviour {
    void Start() {
    }
}
