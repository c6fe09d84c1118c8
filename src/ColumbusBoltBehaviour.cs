/*
 * Drives a bolt launched at a target. Start pushes it once and arms a four-second timeout. The
 * first collision damages a layer-10 body and knocks it back, unless that body's status is
 * "bladestorm". It then spawns ground fire and starts the same teardown at once. Teardown leaves
 * the trail to fade before the bolt is removed.
 */
using UnityEngine;
using System.Collections;

public class ColumbusBoltBehaviour : MonoBehaviour {
	[HideInInspector]
	public float damage;
	[HideInInspector]
	public float speed;
	[HideInInspector]
	public Transform targetPosition;
	[HideInInspector]
	public float force;
	[HideInInspector]
	public GameObject firePrefab;
	[HideInInspector]
	public float fireDuration;	// Duration of the fire spread by the skill; passed on to the spawned fire.
	[HideInInspector]
	public AudioClip boltBurst;
	[HideInInspector]
	public AudioClip boltLoop;
	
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
		// Aims 3.3 units below the target's position. VelocityChange ignores mass, so the bolt
		// gains exactly speed units per second along that line.
		tempDir = targetPosition.position - new Vector3 (0f, 3.3f, 0f) - myTransform.position;
		tempDir.Normalize ();
		rigidbody.AddForce (tempDir * speed, ForceMode.VelocityChange);
		trailRenderer.enabled = true;
	}
	
	void OnCollisionEnter (Collision col)
	{
		if (col.gameObject.layer == 10) {
			HealthHandler healthHandler = col.gameObject.GetComponent <HealthHandler> ();
			if (healthHandler.abnormalStatus != "bladestorm") {
				healthHandler.TakeDamage (damage);
				// Knockback runs from the bolt toward the target with y zeroed, so the push is
				// horizontal.
				tempDir = targetPosition.position - myTransform.position;
				tempDir.y = 0f;
				col.rigidbody.AddForce (tempDir.normalized * force, ForceMode.Impulse);
			}
		}

		// Fire spawns on every collision, whatever was hit, at the bolt's x and z but at ground
		// height y = 0. It deals a tenth of the bolt's damage, so 40 becomes 4.
		GameObject fireObj = (GameObject)Instantiate (firePrefab, new Vector3 (myTransform.position.x, 0f, myTransform.position.z), Quaternion.identity);
		ColumbusFireBehaviour fireBehaviour = fireObj.GetComponent <ColumbusFireBehaviour> ();
		fireBehaviour.damage = damage * 0.1f;
		fireBehaviour.duration = fireDuration;
		fireBehaviour.cooldown = 0.1f;
		fireBehaviour.boltLoop = boltLoop;
		
		StartCoroutine (TimedDestruction (0f));
	}
	
	IEnumerator TimedDestruction (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		// Both the four-second timer and the collision start this coroutine, and the timer is
		// never stopped. Only the run that still finds the collider does the teardown.
		if (collider) {
			SoundManager.PlaySound (boltBurst, myTransform);
			Destroy (collider);	// Prevent retrigger.
			// Detaching lets the trail finish fading in place. The trail is destroyed after its
			// own time, and the bolt two seconds after that.
			trailRenderer.transform.parent = null;
			yield return new WaitForSeconds (trailRenderer.time);
			Destroy (trailRenderer.gameObject);
			Destroy (gameObject, 2f);
		}
	}
}
