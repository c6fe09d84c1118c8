/*
 * Launches a projectile once on Start and, on its first contact, leaves a damage area in its place
 * and tears itself down. OnCollisionEnter hands damage, force and the impact point to a
 * DamageDealer on a spawned MobileGlobal.damageCollider copy, then Destruction plays the effects
 * and removes the parts in stages.
 */
using UnityEngine;

public class MeteorProjectileBehaviour : MonoBehaviour {

	[HideInInspector]
	public float damage;	
	[HideInInspector]
	public float speed;
	[HideInInspector]
	public Vector3 direction;
	[HideInInspector]
	public float force;
	[HideInInspector]
	public float radius;
	
	public AudioClip meteorCrash;
	
	public GameObject particleBurst;
	public ParticleSystem particleContinuous;
	public GameObject particleBall;
	
	private Transform myTransform;

	private void Start () {
		rigidbody.AddForce(direction * speed, ForceMode.VelocityChange);
		myTransform = transform;
	}
	
	private void OnCollisionEnter (Collision col) {
		GameObject go = (GameObject) Instantiate(MobileGlobal.damageCollider, myTransform.position, myTransform.rotation);
		DamageDealer dmgDealer = go.GetComponent<DamageDealer>();
		dmgDealer.damage = damage;
		dmgDealer.force = force;
		dmgDealer.position = myTransform.position;
		// The spawned collider is scaled evenly, so radius 3 scales the prefab three times on each
		// axis around the impact point.
		go.transform.localScale = new Vector3(radius, radius, radius);
		
		Destruction();
	}
	
	private void Destruction () {
		SoundManager.PlaySound(meteorCrash, myTransform);
		CameraSmoothFollow.ShakeCamera(4.0f);
		
		GameObject go = (GameObject) Instantiate(particleBurst, myTransform.position, myTransform.rotation);
		
		particleContinuous.transform.parent = null;	// parent particleContinuous to nothing
		particleContinuous.emissionRate = 0.0f;		// stop emitting particles
		
		// Removing the collider stops further contacts while the rest of the body lingers for
		// three seconds.
		Destroy(collider);
		
		Destroy(particleBall);
		
		Destroy(go, 1.0f);
		Destroy(particleContinuous.gameObject, 1.0f);
		Destroy(gameObject, 3.0f);
	}

}
