using UnityEngine;

public class RockburstProjectileBehaviour : MonoBehaviour {

	[HideInInspector]
	public float damage;
	[HideInInspector]
	public float speed;
	[HideInInspector]
	public Vector3 direction;
	[HideInInspector]
	public float force;
	[HideInInspector]
	public float range;
	
	public GameObject particleBurst;
	public ParticleSystem particleContinuous;
	public GameObject particleBall;
	
	public AudioClip rockBurstHit;
	
	private Transform myTransform;
	private Vector3 initialPos;
	private bool destroyed;
	
	private void Start () {
		rigidbody.AddForce(direction * speed, ForceMode.VelocityChange);
		myTransform = transform;
		initialPos = myTransform.position;
				
		particleBurst.active = false;
	}
	
	private void Update () {
		// The rock lingers for a second after Destruction, and this flag stops Update from firing
		// it again each frame.
		if (!destroyed) {
			// The distance is compared squared to skip a square root. A range of 10 ends the
			// flight past 100.
			if ((myTransform.position - initialPos).sqrMagnitude > range*range) {
				Destruction();
			}
		}
	}
	
	private void OnCollisionEnter (Collision col) {
		// A rock that has burst, even on another contact in the same step, does nothing more.
		if (destroyed)
			return;
		
		// Only these two layers take damage and a push away from the rock. Any contact still ends
		// the flight.
		if (col.gameObject.layer == 11 || col.gameObject.layer == 23) {
			col.gameObject.GetComponent<HealthHandler>().TakeDamage(damage);
			col.rigidbody.AddForce((col.transform.position - myTransform.position).normalized * force,ForceMode.Impulse);	
		}
		
		Destruction();
	}
	
	private void Destruction () {	
		SoundManager.PlaySound(rockBurstHit, myTransform);
		
		destroyed = true;
		
		GameObject go = (GameObject) Instantiate(particleBurst, myTransform.position, myTransform.rotation);
		// The burst child was switched off in Start, and so is its copy.
		go.active = true;
		
		particleContinuous.transform.parent = null;	// parent particleContinuous to nothing
		particleContinuous.emissionRate = 0.0f;		// stop emitting particles
		
		Destroy(collider);
		
		Destroy(particleBall);
		
		Destroy(go, 1.0f);
		Destroy(particleContinuous.gameObject, 1.0f);
		Destroy(gameObject, 1.0f);
	}
}
