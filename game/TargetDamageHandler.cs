/*
 * Raises and lowers a target by playing one clip forward or backward, switching TargetObject on
 * after raising and off after lowering.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TargetDamageHandler : MonoBehaviour
{
    public PanelControler ScoreControl;
    public GameObject ScoreHolder;
    public GameObject AnimationTarget;
    public GameObject TargetObject;

    public virtual void Start()
    {
        // Targets start lowered and hidden.
        StartCoroutine_Auto(Deactivate());
    }

    public virtual IEnumerator Activate()
    {
        AnimationTarget.animation["Target_Clip_Up"].speed = 0.2f;
        AnimationTarget.animation["Target_Clip_Up"].time = 0;
        AnimationTarget.animation.Play("Target_Clip_Up");
        yield return new WaitForSeconds(0.5f);
        // Activates the object together with all its children.
        TargetObject.SetActiveRecursively(true);
    }

    public virtual IEnumerator Deactivate()
    {
        AnimationTarget.animation["Target_Clip_Up"].speed = -0.2f;
        // Negative speed plays backward, so time starts at the clip's end to run from raised to
        // lowered.
        AnimationTarget.animation["Target_Clip_Up"].time = AnimationTarget.animation["Target_Clip_Up"].length;
        AnimationTarget.animation.Play("Target_Clip_Up");
        yield return new WaitForSeconds(0.5f);
        TargetObject.SetActiveRecursively(false);
    }
}
