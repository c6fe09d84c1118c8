/*
 * Spins this object about the Y axis at two degrees per second, scaled by frame time.
 */
using UnityEngine;

public class MenuCameraRotation : MonoBehaviour {
	private Transform myTransform;
	
	private void Start() {
		myTransform = transform;
	}
	
	private void Update() {
		myTransform.eulerAngles += new Vector3(0f, Time.deltaTime * 2f, 0f);
	}
}
