/*
 * Shows the average frame rate, to two decimals, in the attached GUIText every updateInterval
 * seconds. It disables itself at Start if no GUIText is attached.
 */
using UnityEngine;
[System.Serializable]
public class FPS : MonoBehaviour {
    public float updateInterval = 0.5f;
    private float accum;
    private int frames;
    private float timeleft;

    void Start() {
        if (!guiText) {
            print("FramesPerSecond needs a GUIText component!");
            enabled = false;
        } else {
            timeleft = updateInterval;
        }
    }

    void Update() {
        timeleft -= Time.deltaTime;
        // Sums frame rates scaled by timeScale; a paused frame, whose deltaTime is 0, adds zero.
        if (Time.deltaTime > 0) accum += Time.timeScale / Time.deltaTime;
        frames++;
        if (timeleft <= 0) {
            // This is the mean of the per-frame rates, not frames divided by time. Frames of 0.01
            // and 0.03 seconds give (100 + 33.33) / 2 = 66.67. Paused frames still count in frames
            // and pull the mean down.
            guiText.text = (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0;
            frames = 0;
        }
    }
}
