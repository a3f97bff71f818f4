/*
 * Pushes the rigidbody toward its own left with bulletforce on every physics step.
 */
using UnityEngine;
[System.Serializable]
public class LeftBullet : MonoBehaviour {
    public int bulletforce;

    void FixedUpdate() {
        rigidbody.AddForce(transform.TransformDirection(Vector3.left) * bulletforce);
    }
}
