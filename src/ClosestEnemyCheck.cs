using UnityEngine;
using System.Collections;

/// <summary>
/// The target search of an enemy, on the object of its BasicStateMachine: the nearest object on
/// the player layer (10) within range goes to AggroTarget, or null, which searches again a second
/// later.
/// </summary>
public class ClosestEnemyCheck : MonoBehaviour {
	
	public float range;
	
	private Transform myTransform;
	private BasicStateMachine stateMachine;
	
	private void Awake () {
		myTransform = transform;
		stateMachine = GetComponent<BasicStateMachine>();
	}
	
	public IEnumerator CheckEnemies () {
		Transform closest = null;
		float closestDistance = Mathf.Infinity;
		Collider[] cols = Physics.OverlapSphere(myTransform.position, range, 1 << 10);
		for (int i = 0; i < cols.Length; i++) {
			float distance = (cols[i].transform.position - myTransform.position).sqrMagnitude;
			if (distance < closestDistance) {
				closestDistance = distance;
				closest = cols[i].transform;
			}
		}
		// Run by the state machine, so its StopAllCoroutines also ends a pending search.
		stateMachine.StartCoroutine(stateMachine.AggroTarget(closest));
		yield break;
	}
}
