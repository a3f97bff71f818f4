/*
 * Removes a rigidbody projectile after timeOut seconds or on its first collision, where it spawns
 * explosion turned to match the hit surface.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class Projectile : MonoBehaviour
{
    public GameObject explosion;
    public float timeOut;

    public Projectile()
    {
        timeOut = 3f;
    }

    public virtual void Start()
    {
        Invoke("Rubbish", timeOut);
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        ContactPoint contactPoint = collision.contacts[0];
        // Turns the explosion's up axis onto the surface normal at the first contact.
        Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contactPoint.normal);
        Instantiate(explosion, contactPoint.point, rotation);
        Rubbish();
    }

    public virtual void Rubbish()
    {
        ParticleEmitter emitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));

        if (emitter)
            emitter.emit = false;
        // Detaching lets child effects outlive the projectile, and the stopped emitter keeps
        // particles already emitted.
        transform.DetachChildren();
        Destroy(gameObject);
    }
}
