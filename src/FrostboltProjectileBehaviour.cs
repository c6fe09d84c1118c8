using UnityEngine;

/// <summary>
/// Pooled bolt: each time the pool switches it on it flies along direction, and it switches itself
/// off on any contact or past range. An enemy or boss it hits takes the damage and a push, and is
/// slowed to slowIntensity of its speed for slowDuration seconds.
/// </summary>
public class FrostboltProjectileBehaviour : MonoBehaviour {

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
	public float slowDuration;
	[HideInInspector]
	public float slowIntensity;
	
	private Transform myTransform;
	private Vector3 initialPos;
	
	private void Awake () {
		myTransform = transform;
	}
	
	private void OnEnable () {
		initialPos = myTransform.position;
		rigidbody.velocity = direction * speed;
	}
	
	private void Update () {
		if ((myTransform.position - initialPos).sqrMagnitude > range*range) {
			gameObject.SetActiveRecursively(false);
		}
	}
	
	private void OnCollisionEnter (Collision col) {
		if (col.gameObject.layer == 11 || col.gameObject.layer == 23) {
			col.gameObject.GetComponent<HealthHandler>().TakeDamage(damage);
			col.rigidbody.AddForce((col.transform.position - myTransform.position).normalized * force, ForceMode.Impulse);
			// Sent after the damage, whose TookHit stops the target's coroutines. Bosses have no
			// SlowEnemy and ignore it.
			col.gameObject.SendMessage("SlowEnemy", new float[] {slowDuration, slowIntensity}, SendMessageOptions.DontRequireReceiver);
		}
		
		gameObject.SetActiveRecursively(false);
	}
}
