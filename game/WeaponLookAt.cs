using UnityEngine;

[System.Serializable]
public class WeaponLookAt : MonoBehaviour {

	public Transform target;
	void Start () {
		 // Resolved once at start, so an "AIM" object created later is never picked up.
		 target = GameObject.FindGameObjectWithTag("AIM").transform;
	}
	
	// Update is called once per frame
	void Update () {
	transform.LookAt(target);
	}
}
