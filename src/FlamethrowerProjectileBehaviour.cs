using UnityEngine;

/// <summary>
/// Pooled flame: each time the pool switches it on it moves along its forward, the way it was
/// spawned, hurts and pushes every enemy or boss it passes through, and switches itself off past
/// range.
/// </summary>
public class FlamethrowerProjectileBehaviour : MonoBehaviour {

	[HideInInspector]
	public float damage;
	[HideInInspector]
	public float speed;
	[HideInInspector]
	public float force;
	[HideInInspector]
	public float range;
	
	private Transform myTransform;
	private Vector3 initialPos;
	
	private void Awake () {
		myTransform = transform;
	}
	
	private void OnEnable () {
		initialPos = myTransform.position;
		rigidbody.velocity = myTransform.forward * speed;
	}
	
	private void Update () {
		if ((myTransform.position - initialPos).sqrMagnitude > range*range) {
			gameObject.SetActiveRecursively(false);
		}
	}
	
	private void OnTriggerEnter (Collider col) {
		if (col.gameObject.layer == 11 || col.gameObject.layer == 23) {
			col.rigidbody.AddForce((col.transform.position - myTransform.position).normalized * force, ForceMode.Impulse);
			col.gameObject.GetComponent<HealthHandler>().TakeDamage(damage);
		}
	}
}
