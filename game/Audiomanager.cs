/*
 * Counts sounds in play: CanPlay takes a slot and refuses once nine are counted, and a matching
 * HasPlayed call gives the slot back.
 */
using UnityEngine;
[System.Serializable]
public class Audiomanager : MonoBehaviour {
    public int ConcurrentAudio;

    public bool CanPlay() {
        if (ConcurrentAudio == 9) return false;
        ConcurrentAudio++;
        return true;
    }

    public void HasPlayed() {
        ConcurrentAudio--;
    }
}
