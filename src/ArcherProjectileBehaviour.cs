using UnityEngine;
using System.Collections;

/// <summary>
/// Arrow spawned by ArcherStateMachine; fields are filled in right after Instantiate, before Start
/// runs on the next frame.
/// </summary>
public class ArcherProjectileBehaviour : MonoBehaviour
{
	//Damage done from this path
	[HideInInspector]public float 					damage;
	//Speed from this path
	[HideInInspector]public float  					speed;
	//The last position in the world
	[HideInInspector]public Transform  				targetPosition; 
	//The amount of time to wait until this path enables
	[HideInInspector]public float  					waitTime;
	//The amount of force this does
	[HideInInspector]public float					force;
	
	//The collider of the shooter of this path
	[HideInInspector]public Collider				shooterCollider;
	//The trailing effect thats on the arrow
	private TrailRenderer 							trailRenderer;
	//cache
	private Transform								myTransform;
	private Collider								myCollider;
	//Temp vector3 for calculations
	private Vector3									tempDir;

	void Awake()
	{
		myTransform = transform;
		myCollider = collider;
		// Collider stays off until PushForward fires, so the arrow cannot hit anything while it is
		// still parented to the bow.
		myCollider.enabled = false;
	}

	/// <summary>
	/// Start function -- sets up variables and starts Coroutine
	/// </summary>
	void Start()
	{
		//Turns off the trail
		trailRenderer = GetComponentInChildren<TrailRenderer>();
		trailRenderer.enabled = false;
		StartCoroutine(PushForward());
		// Lifetime cap of 4 seconds; a hit starts a second TimedDestruction with zero delay.
		StartCoroutine(TimedDestruction(4.0f));
	}
	
	/// <summary>
	/// Coroutine to calculate the path to push the arrow forward
	/// </summary>
	/// <returns>The forward.</returns>
	private IEnumerator PushForward()
	{
		yield return new WaitForSeconds(waitTime);
		myCollider.enabled = true;
		// Direction is taken from the target's current position when the wait ends, and y is
		// zeroed so the arrow flies level.
		tempDir = targetPosition.position - myTransform.position;
		tempDir.y = 0;
		tempDir.Normalize();
		rigidbody.AddForce((tempDir * speed),ForceMode.Force);
		trailRenderer.enabled = true;
		yield return new WaitForEndOfFrame();
	}
	
	/// <summary>
	/// OnCollisionEnter -- Deals damage and determines how to proceed if the projectile hits a target.
	/// </summary>
	/// <param name="col">Col.</param>
	void OnCollisionEnter(Collision col)
	{
		//Player
		if(col.gameObject.layer == 10)
		{	
			HealthHandler colHealth = col.gameObject.GetComponent<HealthHandler>();
			// A player in bladestorm takes no damage; the arrow is pushed back along its own path
			// instead.
			if(colHealth.abnormalStatus != "bladestorm")
			{
				//Deals damage, launch player, destroy this.
				colHealth.TakeDamage(damage);
				// Knockback uses the target position again, flattened, so the push is horizontal.
				tempDir = targetPosition.position - myTransform.position;
				tempDir.y = 0;
				col.rigidbody.AddForce(tempDir.normalized*force,ForceMode.Impulse);
				StartCoroutine(TimedDestruction(0.0f));
			}
			else
			{
				// tempDir still holds the direction set in PushForward, so this reverses the
				// arrow.
				rigidbody.AddForce(-tempDir*speed,ForceMode.Force);
			}	
		}
	}
	
	/// <summary>
	/// Coroutine to destroy the arrow
	/// </summary>
	/// <returns>The destruction.</returns>
	/// <param name="waitTime">Wait time.</param>
	private IEnumerator TimedDestruction(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		// The trail is detached so it can fade out after the arrow's renderer is gone.
		trailRenderer.transform.parent = null;
		myCollider.enabled = false;
		Destroy(renderer);
		// Waiting the trail's own time lets the trail finish before both objects are removed.
		yield return new WaitForSeconds(trailRenderer.time);
		Destroy(trailRenderer.gameObject);
		Destroy(gameObject);
	}
}
