/*
 * Moves this object to a fixed world position once, on Start.
 */
using UnityEngine;

[System.Serializable]
public class camposition : MonoBehaviour {

	void Start () {
	transform.position = new Vector3(-0.55f,0.1f,0);	
	}
}
