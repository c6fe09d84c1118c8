/*
 * Burning area effect. Start passes damage and cooldown to its damage collider, loops the burning
 * sound for duration seconds, and schedules a teardown timed to end at duration.
 */
using UnityEngine;
using System.Collections;

public class ColumbusFireBehaviour : MonoBehaviour {
	
	public LastingDamageDealer damageCollider;
	public ParticleSystem[] particles;
	public float damage, cooldown, duration;
	public AudioClip boltLoop;
	
	void Start () {
		damageCollider.damage = damage;
		damageCollider.cooldown = cooldown;
		StartCoroutine(SoundManager.PlaySound(boltLoop, transform, 0, duration));
		StartCoroutine(AutoDestroy(duration));
	}
	
	IEnumerator AutoDestroy (float waitTime) {
		// Emission stops and the particle objects are unparented 2 seconds before duration ends.
		// With duration 6, emission stops at 4 s and everything is destroyed at 6 s.
		yield return new WaitForSeconds (waitTime - 2f);
		for (int i=0; i<particles.Length; i++) {
			particles[i].transform.parent = null;
			particles[i].emissionRate = 0;
		}
		yield return new WaitForSeconds (2f);
		for (int i=0; i<particles.Length; i++) {
			Destroy(particles[i].gameObject);
		}
		Destroy(gameObject);
	}
}
