/*
 * Takes hits on a target, adds each hit's full damage to the panel score, and lowers the target
 * once hit points reach zero.
 */
using System;
using UnityEngine;

[Serializable]
public class TargetDamageTaker : MonoBehaviour
{
    public float hitPoints;
    public PanelControler ScoreControl;
    public GameObject ScoreHolder;
    public TargetDamageHandler HandlerScript;

    public TargetDamageTaker()
    {
        hitPoints = 50f;
    }

    public virtual void Start()
    {
        // Start overrides the constructor's 50, so a target begins with 10.
        hitPoints = 10;
    }

    public virtual void ApplyDamage(float damage)
    {
        ScoreHolder = GameObject.FindGameObjectWithTag("Panel");
        ScoreControl = (PanelControler)ScoreHolder.GetComponent("PanelControler");
        if (!(hitPoints < 0))
            hitPoints -= damage;
        ScoreControl.Score = (int)(ScoreControl.Score + damage);

        // Example: 10 hit points and hits of 6 and 6 leave -2, lowering the target; the score
        // rises by 12.
        if (!(hitPoints > 0))
            HandlerScript.StartCoroutine_Auto(HandlerScript.Deactivate());
    }

    public virtual void DelayedDetonate() {}

    public virtual void Detonate() {}
}
