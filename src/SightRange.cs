/*
 * Sets the first collider on layer 10 that enters this trigger as the target of the boss on its
 * parent, if the boss has none yet.
 */
using UnityEngine;

public class SightRange : MonoBehaviour {

	private BossStateMachine bossSM;
	private Transform myTransform;
	
	private void Awake () {
		myTransform = transform;
		bossSM = myTransform.parent.GetComponent<BossStateMachine>();
	}
	
	private void OnTriggerEnter (Collider col) {
		if(bossSM.targetTransform == null) {
			if(col.gameObject.layer == 10) {
				bossSM.targetTransform = col.transform;
				bossSM.targetHealthHandler = col.GetComponent<HealthHandler>();
			}
		}
	}
}
