/*
 * A fired projectile launches itself on Start, damages and knocks back whatever it hits on layer
 * 10, and removes itself with a particle burst after a hit or after 2 s. The launcher must set
 * damage, speed, direction and force before Start runs, because the launch reads them only once.
 */
using UnityEngine;
using System.Collections;

public class EaterProjectileBehaviour : MonoBehaviour
{
	[HideInInspector] public float damage;
	[HideInInspector] public float speed;
	[HideInInspector] public Vector3 direction;
	[HideInInspector] public  float force;
	public GameObject particleBurst;
	public TrailRenderer trailRenderer;
	private Rigidbody myRigidbody;
	
	private void Start ()
	{
		myRigidbody = rigidbody;
		myRigidbody.AddForce(direction*speed,ForceMode.VelocityChange);
		
		StartCoroutine(TimedDestruction(2));
	}
	
	private void OnCollisionEnter (Collision col)
	{
		if(col.gameObject.layer == 10)
		{
			HealthHandler targetHealthHandler = col.gameObject.GetComponent<HealthHandler>();
			// A target whose abnormal status is bladestorm takes no damage; instead the projectile
			// is pushed back along its launch direction by its launch speed.
			if(targetHealthHandler.abnormalStatus != "bladestorm")
			{
				targetHealthHandler.TakeDamage(damage);
				col.rigidbody.AddForce((col.transform.position - transform.position).normalized*force, ForceMode.Impulse);
				// Stopping the pending 2 s timer first keeps the burst and destruction from
				// running twice.
				StopAllCoroutines();
				StartCoroutine(TimedDestruction(0));
			}
			else
			{
				myRigidbody.AddForce(-direction*speed,ForceMode.VelocityChange);
			}
		}
	}
	
	private IEnumerator TimedDestruction(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		GameObject tempBurst = (GameObject)Instantiate(particleBurst, transform.position, transform.rotation);
		// The trail is detached so it stays in place for its last second, while the collider is
		// removed at once so no further hits register.
		trailRenderer.transform.parent = null;
		Destroy(collider);
		Destroy(tempBurst,1);
		Destroy(trailRenderer.gameObject,1);
		Destroy(gameObject,1);
	}
}
