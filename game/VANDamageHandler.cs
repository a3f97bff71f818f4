/*
 * Counts damage down from hitPoints; on reaching zero it scores the overkill, starts a child
 * emitter and after detonationDelay seconds broadcasts Detonate, which destroys the object and
 * spawns deadReplacement in its place.
 */
using System;
using UnityEngine;

[Serializable]
public class VANDamageHandler : MonoBehaviour
{
    public float hitPoints;
    public float detonationDelay;
    public GameObject deadReplacement;
    public PanelControler ScoreControl;
    public GameObject ScoreHolder;

    public VANDamageHandler()
    {
        hitPoints = 100f;
    }

    public virtual void ApplyDamage(float damage)
    {
        // Damage after death is ignored, so scoring and the delayed detonation happen once.
        if (!(hitPoints > 0))
            return;
        hitPoints -= damage;
        if (!(hitPoints > 0))
        {
            ScoreHolder = GameObject.FindGameObjectWithTag("Panel");
            ScoreControl = (PanelControler)ScoreHolder.GetComponent("PanelControler");
            // Example: 100 hit points and hits of 30 and 80 leave -10, adding 10 to the score.
            ScoreControl.Score = (int)(ScoreControl.Score + hitPoints * -1);
            ParticleEmitter emitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));

            if (emitter)
                emitter.emit = true;
            Invoke("DelayedDetonate", detonationDelay);
        }
    }

    public virtual void DelayedDetonate()
    {
        BroadcastMessage("Detonate");
    }

    public virtual void Detonate()
    {
        Destroy(gameObject);
        if (deadReplacement)
        {
            Instantiate(deadReplacement, transform.position, transform.rotation);
        }
    }
}
