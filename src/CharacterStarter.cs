/*
 * Makes the main camera's follow script track this object as soon as it wakes.
 */
using UnityEngine;

public class CharacterStarter : MonoBehaviour
{
	private void Awake() {
		Camera.main.GetComponent<CameraSmoothFollow>().TargetTransform = transform;
	}
}
