/*
 * Runs an endless cycle, started by NewRandomize, that raises a random entry of Targets and lowers
 * it again 6 or 7 seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Target_Randomizer : MonoBehaviour
{
    public GameObject[] Targets;
    public GameObject TargetToActivate;
    public int RandomINT;
    public TargetDamageHandler HandlerScript;
    public bool ActivateSome;

    public Target_Randomizer()
    {
        ActivateSome = true;
    }

    public virtual void NewRandomize()
    {
        StartCoroutine_Auto(Randomize());
    }

    public virtual IEnumerator Activate()
    {
        TargetToActivate = Targets[RandomINT];
        HandlerScript = (TargetDamageHandler)TargetToActivate.GetComponent("TargetDamageHandler");
        // Kept locally because a later cycle can overwrite HandlerScript before this wait ends.
        TargetDamageHandler raisedHandler = HandlerScript;
        HandlerScript.StartCoroutine_Auto(HandlerScript.Activate());
        yield return new WaitForSeconds(UnityEngine.Random.Range(6, 8));
        raisedHandler.StartCoroutine_Auto(raisedHandler.Deactivate());
    }

    public virtual IEnumerator Randomize()
    {
        // Integer Range excludes the maximum, so the index runs from 0 to 7 and Targets needs at
        // least eight entries.
        RandomINT = UnityEngine.Random.Range(0, 8);
        StartCoroutine_Auto(Activate());
        yield return new WaitForSeconds(UnityEngine.Random.Range(6, 8));
        NewRandomize();
    }
}
