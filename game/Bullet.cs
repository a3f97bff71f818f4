/*
 * Pushes the rigidbody along its own forward axis with bulletforce on every physics step, so it
 * keeps accelerating.
 */
using UnityEngine;
[System.Serializable]
public class Bullet : MonoBehaviour {
    public int bulletforce;

    void FixedUpdate() {
        rigidbody.AddForce(transform.TransformDirection(Vector3.forward) * bulletforce);
    }
}
