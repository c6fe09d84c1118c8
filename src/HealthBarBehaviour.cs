/*
 * Holds a health bar's world rotation at its starting value every frame, whatever its parent does.
 */
using UnityEngine;

public class HealthBarBehaviour : MonoBehaviour {

	private Transform myTransform;
	private Vector3 initRotation;
	
	private void Awake () {
		myTransform = transform;
		initRotation = myTransform.eulerAngles;
	}

	public void Update () {
        myTransform.eulerAngles = initRotation;
	}
}
