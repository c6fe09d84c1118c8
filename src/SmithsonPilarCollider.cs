using UnityEngine;

public class SmithsonPilarCollider : MonoBehaviour {
	//Just an auxiliary class to detect when the rigidbody collides with a ground.
	private void OnCollisionEnter (Collision col) {
		// Only hits on the Ground layer play the sound and shake the camera.
		if (col.gameObject.layer == LayerMask.NameToLayer("Ground")) {
			transform.parent.SendMessage("PlayGroundSound", SendMessageOptions.DontRequireReceiver); 
			CameraSmoothFollow.ShakeCamera(2f);
		}
	}
}
