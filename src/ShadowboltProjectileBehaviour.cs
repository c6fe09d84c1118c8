/*
 * Flies straight until it hits something or passes range from its launch point, then bursts. A hit
 * on layer 11 or 23 damages that object and pulls every other Enemy or Boss collider within radius
 * toward the bolt. The destroyed flag keeps Update from starting Destruction a second time.
 */
using UnityEngine;

public class ShadowboltProjectileBehaviour : MonoBehaviour {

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
	[HideInInspector]
	public float radius;
	
	public ParticleSystem particleBall;
	public ParticleEmitter particleSmoke;
	
	public AudioClip shadowboltHit;
	
	private Transform myTransform;
	private Vector3 initialPos;
	private bool destroyed;
	
	private LayerMask layerEnemyBoss;
	
	private void Start () {
		rigidbody.AddForce(direction * speed, ForceMode.VelocityChange);
		myTransform = transform;
		initialPos = myTransform.position;
		
		layerEnemyBoss = (1 << LayerMask.NameToLayer("Enemy")) |
						 (1 << LayerMask.NameToLayer("Boss"));
	}
	
	private void Update () {
		if (!destroyed) {
			// Squared distances avoid a square root: with range 10, this fires once the bolt is
			// more than 100 squared units from its start.
			if ((myTransform.position - initialPos).sqrMagnitude > range*range) {
				Destruction();
			}
		}
	}
	
	private void OnCollisionEnter (Collision col) {
		if (col.gameObject.layer == 11 || col.gameObject.layer == 23) {
			col.gameObject.GetComponent<HealthHandler>().TakeDamage(damage);
			
			Collider[] cols = Physics.OverlapSphere(myTransform.position,radius,layerEnemyBoss);
			
			for (int i = 0; i < cols.Length; i++) {
				if (cols[i].gameObject != col.gameObject) {
					cols[i].rigidbody.AddForce((myTransform.position - cols[i].transform.position).normalized * force,ForceMode.Impulse);
				}
			}
		}
		Destruction();
	}
	
	private void Destruction () {	
		SoundManager.PlaySound(shadowboltHit, myTransform);
		
		destroyed = true;
		
		// Detached and stopped, the ball lets its live particles fade for 1.9 seconds, just before
		// the root object goes at 2.0.
		particleBall.transform.parent = null;	// parent particle ball to nothing
		particleBall.emissionRate = 0.0f;		// stop emitting particles
		
		particleSmoke.emit = false;
		
		Destroy(particleBall.gameObject, 1.9f);
		Destroy(collider);
		Destroy(gameObject, 2.0f);
	}
}
