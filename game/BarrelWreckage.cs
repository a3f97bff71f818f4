/*
 * Gives an object hit points that ApplyDamage messages wear down. When they reach zero, the
 * overshoot is added to the score of the object tagged Panel and a child particle emitter is
 * switched on. After detonationDelay, Detonate is broadcast, which destroys the object and spawns
 * its replacement.
 */
using UnityEngine;
[System.Serializable]
public class BarrelWreckage : MonoBehaviour {
    public float hitPoints = 100f;
    public float detonationDelay;
    public GameObject deadReplacement;
    public PanelControler ScoreControl;
    public GameObject ScoreHolder;

    void ApplyDamage(float damage) {
        // Damage after death is ignored, so scoring and detonation happen once.
        if (hitPoints <= 0) return;
        hitPoints -= damage;
        if (hitPoints <= 0) {
            ScoreHolder = GameObject.FindGameObjectWithTag("Panel");
            ScoreControl = (PanelControler)ScoreHolder.GetComponent("PanelControler");
            // hitPoints is now zero or less, so negating it adds the overshoot. A 100-damage hit
            // at 30 hit points leaves -70 and adds 70, truncated to an int.
            ScoreControl.Score = (int)(ScoreControl.Score + hitPoints * -1);
            ParticleEmitter emitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
            if (emitter) emitter.emit = true;
            Invoke("DelayedDetonate", detonationDelay);
        }
    }

    void DelayedDetonate() {
        BroadcastMessage("Detonate");
    }

    void Detonate() {
        Destroy(gameObject);
        if (deadReplacement) {
            Instantiate(deadReplacement, transform.position, transform.rotation);
        }
    }
}
