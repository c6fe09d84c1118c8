/*
 * Launches a spinning projectile roughly toward a target with random sideways scatter. It is
 * removed after four seconds or on its first damaging hit. A layer-10 body with status
 * "bladestorm" takes no damage and pushes the projectile back instead.
 */
using UnityEngine;
using System.Collections;

public class OlinadProjectileBehaviour : MonoBehaviour {
	[HideInInspector]
	public float damage;
	[HideInInspector]
	public float speed;
	[HideInInspector]
	public Transform targetPosition;
	[HideInInspector]
	public float force;
	
	private TrailRenderer trailRenderer;
	
	private Transform myTransform;
	private Vector3 tempDir;
	
	void Awake ()
	{
		myTransform = transform;
	}
	
	void Start ()
	{
		trailRenderer = GetComponentInChildren<TrailRenderer> ();
		PushForward ();
		StartCoroutine (TimedDestruction (4f));
	}
	
	void PushForward ()
	{
		// The aim point is jittered by up to 2 units in x and z. Then y is zeroed so the shot
		// stays level.
		tempDir = targetPosition.position + new Vector3 (Random.Range (-2f, 2f), 0f, Random.Range (-2f, 2f)) - myTransform.position;
		tempDir.y = 0f;
		tempDir.Normalize ();
		rigidbody.AddForce (tempDir * speed, ForceMode.VelocityChange);
		// Torque about world x makes it tumble in flight without changing its heading.
		rigidbody.AddTorque (Vector3.right * 20f, ForceMode.VelocityChange);
		trailRenderer.enabled = true;
	}
	
	void OnCollisionEnter (Collision col)
	{
		// Hits outside layer 10 do nothing here, so the projectile bounces on until its timer
		// ends. On a bladestorm body, tempDir still holds the normalized launch direction from
		// PushForward, so the projectile gains velocity opposite to its launch.
		if (col.gameObject.layer == 10) {
			HealthHandler healthHandler = col.gameObject.GetComponent <HealthHandler> ();
			if (healthHandler.abnormalStatus != "bladestorm") {
				healthHandler.TakeDamage (damage);
				tempDir = targetPosition.position - myTransform.position;
				tempDir.y = 0f;
				col.rigidbody.AddForce (tempDir.normalized * force, ForceMode.Impulse);
				// Only a damaging hit ends the projectile early, in place of the 4-second timer.
				StopAllCoroutines ();
				StartCoroutine (TimedDestruction (0f));
			} else {
				// Reflect
				rigidbody.AddForce (-tempDir * speed, ForceMode.VelocityChange);
			}
		}
	}
	
	IEnumerator TimedDestruction (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		// This runs once, because the damaging-hit path stops the timer before starting it.
		// Removing the collider first ends further hits while the trail fades.
		Destroy (collider);
		trailRenderer.transform.parent = null;
		yield return new WaitForSeconds (trailRenderer.time);
		Destroy (trailRenderer.gameObject);
		Destroy (gameObject);
	}
}
