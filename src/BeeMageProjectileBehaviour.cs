using UnityEngine;
using System.Collections;

/// <summary>
/// Fireball spawned by BeeMageStateMachine; direction is expected to be normalized, so speed sets
/// the force.
/// </summary>
public class BeeMageProjectileBehaviour : MonoBehaviour
{
	//Damage done from this path
	[HideInInspector]public float 					damage;
	//Speed from this path
	[HideInInspector]public float  					speed;
	//Direction to move in
	[HideInInspector]public Vector3  				direction; 
	//The amount of force this does
	[HideInInspector]public float					force;
	
	//Particle for explosion
	public GameObject 								particleBurst;
	//Particle for main body
	public ParticleSystem							particleContinuous;	
	//Particle for the fireball, wrapping around the main body
	public GameObject								particleBall;
	
	/// <summary>
	/// Start function -- Adds forces to this gameObject
	/// </summary>
	void Start()
	{
		// A single force applied in Start; after that the rigidbody carries the projectile.
		rigidbody.AddForce(direction*speed,ForceMode.Force);
		StartCoroutine(TimedDestruction(4.0f));
	}
	
	/// <summary>
	/// OnCollisionEnter-- When this projectile hits a target, deal damage, or reflect the projectile
	/// </summary>
	/// <param name="col">Col.</param>
	void OnCollisionEnter(Collision col)
	{
		//Player
		if(col.gameObject.layer == 10)
		{	
			HealthHandler colHealth = col.gameObject.GetComponent<HealthHandler>();
			// Bladestorm reflects the fireball instead of taking damage.
			if(colHealth.abnormalStatus != "bladestorm")
			{
				//Deals damage, launch player, destroy this.
				colHealth.TakeDamage(damage);
				// Knockback points from the fireball to the player.
				col.rigidbody.AddForce((col.transform.position - transform.position).normalized*force,ForceMode.Impulse);
				StopAllCoroutines();
				StartCoroutine(TimedDestruction(0.0f));
			}
			else
			{
				rigidbody.AddForce(-direction*speed,ForceMode.Force);
			}
			
		}
	}

	/// <summary>
	/// Coroutine to destroy the projectile after a certain amount of time.
	/// </summary>
	/// <returns>The destruction.</returns>
	/// <param name="waitTime">Wait time.</param>
	private IEnumerator TimedDestruction(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		//Creates the visuals for the burst of the fireball.
		GameObject tempBurst = (GameObject)Instantiate(particleBurst,transform.position,transform.rotation);
		// The continuous particles are detached and stop emitting, so existing particles fade out
		// instead of vanishing.
		particleContinuous.transform.parent = null;
		particleContinuous.emissionRate = 0f;
		Destroy(particleBall);
		Destroy(collider);
		Destroy(tempBurst, 1f);
		Destroy(particleContinuous.gameObject, 1f);
		// The one second delay gives the burst and trail time to play before everything is
		// removed.
		Destroy(gameObject,1f);
	}
}
