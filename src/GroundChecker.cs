/*
 * Reports whether anything is inside this trigger, as a grounded flag.
 */
using UnityEngine;

public class GroundChecker : MonoBehaviour {
	
	[HideInInspector]
	public bool grounded;
	
	void OnTriggerStay (Collider col) {
		grounded = true;
	}
	
	void OnTriggerExit (Collider col) {
		grounded = false;
	}
}
