using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pooled bolt: each time the pool switches it on it flies along direction. Each enemy or boss it
/// reaches takes the damage and a push, and the bolt leaps on to the nearest one within range that
/// it has not hit yet, up to ticks hits. It switches itself off after the last hit, when no one is
/// left in range, or when it has flown past range.
/// </summary>
public class ChainlightningProjectileBehaviour : MonoBehaviour {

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
	public float ticks;
	
	private Transform myTransform;
	private Vector3 initialPos;
	private List<Transform> struck = new List<Transform>();
	
	private LayerMask layerEnemyBoss;
	
	private void Awake () {
		myTransform = transform;
		layerEnemyBoss = (1 << LayerMask.NameToLayer("Enemy")) |
						 (1 << LayerMask.NameToLayer("Boss"));
	}
	
	private void OnEnable () {
		initialPos = myTransform.position;
		struck.Clear();
		rigidbody.velocity = direction * speed;
	}
	
	private void Update () {
		if ((myTransform.position - initialPos).sqrMagnitude > range*range) {
			gameObject.SetActiveRecursively(false);
		}
	}
	
	private void OnTriggerEnter (Collider col) {
		if ((col.gameObject.layer == 11 || col.gameObject.layer == 23) && !struck.Contains(col.transform)) {
			col.rigidbody.AddForce((col.transform.position - myTransform.position).normalized * force, ForceMode.Impulse);
			col.gameObject.GetComponent<HealthHandler>().TakeDamage(damage);
			struck.Add(col.transform);
			
			Transform next = null;
			float nextDistance = Mathf.Infinity;
			Collider[] cols = Physics.OverlapSphere(myTransform.position, range, layerEnemyBoss);
			for (int i = 0; i < cols.Length; i++) {
				float distance = (cols[i].transform.position - myTransform.position).sqrMagnitude;
				if (!struck.Contains(cols[i].transform) && distance < nextDistance) {
					nextDistance = distance;
					next = cols[i].transform;
				}
			}
			
			if (struck.Count >= ticks || next == null) {
				gameObject.SetActiveRecursively(false);
			}
			else {
				// Each leap may fly range again.
				initialPos = myTransform.position;
				rigidbody.velocity = (next.position - myTransform.position).normalized * speed;
			}
		}
	}
}
