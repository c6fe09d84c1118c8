/*
 * Kills any collider entering this trigger that has a HealthHandler by dealing damage equal to its
 * maxHealth.
 */
using UnityEngine;

public class KnockedOutKill : MonoBehaviour {

	void OnTriggerEnter (Collider col) {
		if(col.GetComponent<HealthHandler>()){
			HealthHandler health = col.GetComponent<HealthHandler>();
			health.TakeDamage(health.maxHealth);
		}
	}
}
