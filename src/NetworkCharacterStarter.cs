/*
 * On network spawn, the owner's copy gets the camera and turns off interpolation. A remote copy
 * turns interpolation on, adds "Remote" to its name and drops its local control and animation
 * components.
 */
using UnityEngine;

public class NetworkCharacterStarter : MonoBehaviour
{
	public void OnNetworkInstantiate(NetworkMessageInfo info) {
		if (networkView.isMine) {
			Camera.main.GetComponent<CameraSmoothFollow>().TargetTransform = transform;
			gameObject.GetComponent<NetworkInterpolatedTransform>().enabled = false;
		}
		else {
			name += "Remote";
			gameObject.GetComponent<NetworkInterpolatedTransform>().enabled = true;
			Destroy(gameObject.GetComponent<CharacterHandler>());
			Destroy(gameObject.GetComponent<CharacterMover>());
			Destroy(gameObject.GetComponent<CharacterAnimator>());
			Destroy(gameObject.GetComponent<CharacterInputController>());
		}
	}
}
