/*
 * Gives a crate hit points that are worn down two ways. A collision faster than 4 units per second
 * costs a fixed damage, and ApplyDamage messages subtract their amount and add any overshoot below
 * zero to the score. Both paths schedule DelayedDetonate, which broadcasts Detonate to destroy the
 * crate and spawn its replacement.
 */
using UnityEngine;
[System.Serializable]
public class CrateDamageHandler : MonoBehaviour {
    public float hitPoints = 100f;
    public float detonationDelay;
    public GameObject deadReplacement;
    public int damage = 10;
    public bool impactDamage;
    public PanelControler ScoreControl;
    public GameObject ScoreHolder;

    void OnCollisionEnter(Collision collision) {
        // relativeVelocity is the speed at which the two bodies meet, so either body moving fast
        // counts.
        if (collision.relativeVelocity.magnitude > 4) impactDamage = true;
        if (impactDamage) hitPoints -= damage;
        // At 10 or fewer hit points the crate detonates after the delay: from 100 that takes nine
        // hard hits.
        if (hitPoints <= 10) {
            Invoke("DelayedDetonate", detonationDelay);
            GameObject.FindWithTag("crates");
        } else {
            // The flag is cleared so that a later slow collision takes no damage.
            impactDamage = false;
        }
    }

    void ApplyDamage(float damage) {
        // This guard uses zero, unlike the collision path's threshold of 10, so a crate at 5 hit
        // points still scores when hit here.
        if (hitPoints <= 0) return;
        hitPoints -= damage;
        if (hitPoints <= 0) {
            ScoreHolder = GameObject.FindGameObjectWithTag("Panel");
            ScoreControl = (PanelControler)ScoreHolder.GetComponent("PanelControler");
            // This adds the overshoot: a 40-damage hit at 5 hit points leaves -35 and adds 35.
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
