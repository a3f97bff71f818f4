/*
 * On its first collision, spawns an explosion effect aligned to the first contact's normal and
 * plays the sound. It then pushes every rigidbody within radius and sends ApplyDamage up the
 * hierarchy of each collider found, and finally destroys itself.
 */
using UnityEngine;
[System.Serializable]
public class Explosive : MonoBehaviour {
    public AudioClip explosion_SFX;
    public Transform explosionPrefab;
    public float force = 10f;
    public float damage = 100f;
    public float radius = 5f;
    public float power = 10f;

    void OnCollisionEnter(Collision collision) {
        ContactPoint contact = collision.contacts[0];
        Vector3 explosionPos = transform.position;
        // The sphere, and the explosion force below, are centred on this object's position, not on
        // the contact point.
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
        Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
        Vector3 position = contact.point;
        Instantiate(explosionPrefab, position, rotation);
        audio.PlayOneShot(explosion_SFX);
        foreach (Collider hit in colliders) {
            if (!hit) continue;
            // The upwards modifier of 3 lifts pushed bodies as well as driving them outward.
            if (hit.rigidbody) hit.rigidbody.AddExplosionForce(power, explosionPos, radius, 3f);
            // DontRequireReceiver lets colliders without an ApplyDamage handler be skipped without
            // error.
            hit.collider.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
        }
        Destroy(gameObject);
    }
}
