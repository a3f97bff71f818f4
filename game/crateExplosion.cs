/*
 * Runs once on start: pushes and damages every rigidbody within explosionRadius, emits particles
 * for half a second if an emitter is attached, then destroys itself explosionTime seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class crateExplosion : MonoBehaviour {
	public float explosionRadius = 5.0f;
	public float explosionPower = 10.0f;
	public float explosionDamage = 100.0f;
	
	public AudioClip AudioSource;
	public float explosionTime = 1.0f;
	
	IEnumerator Start () {
		
		Vector3 explosionPosition=transform.position;
		
		Collider[] colliders=Physics.OverlapSphere( explosionPosition, explosionRadius);
		
		foreach(Collider hit in colliders){
			if (!hit)
				continue;
			
			if (hit.rigidbody){
				
				hit.rigidbody.AddExplosionForce( explosionPower, explosionPosition, explosionRadius, 3.0f);
				audio.Play();
				
				Vector3 closestPoint=hit.rigidbody.ClosestPointOnBounds(explosionPosition);
				float distance=Vector3.Distance(closestPoint, explosionPosition);
				
				// Damage falls off linearly with distance: 2.5 units away in a 5-unit radius gives
				// 0.5 × 100 = 50.
				float damage=1.0f - Mathf.Clamp01(distance / explosionRadius);
				damage *= explosionDamage;
				
				hit.rigidbody.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                }
		}
		
		if (particleEmitter)
		{
			particleEmitter.emit = true;
			yield return new WaitForSeconds (0.5f);
			particleEmitter.emit = false;
		}
		
		Destroy( gameObject, explosionTime );

	}
}
