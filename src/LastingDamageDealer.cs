/*
 * Trigger area that damages colliders on layers 10 or 11 at most once per cooldown, and removes
 * itself after duration seconds when duration is positive.
 */
using UnityEngine;
using System.Collections;

public class LastingDamageDealer : MonoBehaviour {
	
	public float damage;
	public float duration;
	public float cooldown;
	
	HealthHandler healthHandler;
	
	private bool onCooldown;
	
	// A duration of 0 leaves the area to its owner, which removes it.
	void Start () {
		if(duration > 0)
			StartCoroutine(AutoDestroyer(duration));
	}
	
	void OnTriggerStay (Collider col) {
		if(!onCooldown){
			if(col.gameObject.layer == 11 || col.gameObject.layer == 10){
				healthHandler = col.gameObject.GetComponent<HealthHandler>();
				
				healthHandler.TakeDamage(damage);
			}
			
			// The gate closes for every staying collider, so at most one hit lands per cooldown
			// across all targets.
			onCooldown = true;
			StartCoroutine(RunCooldown(cooldown));
		}
	}
	
	IEnumerator RunCooldown(float waitTime){
		yield return new WaitForSeconds(waitTime);
		onCooldown = false;
	}
	
	IEnumerator AutoDestroyer(float waitTime){
		yield return new WaitForSeconds(waitTime);
		Destroy(gameObject);
	}
}
