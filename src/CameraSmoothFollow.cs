/*
 * Keeps the camera at a fixed offset from a target every frame and adds shakes that fade back to
 * that offset. The shake offset is static, so the static ShakeCamera methods reach it without an
 * instance. TargetTransform must be set before the first LateUpdate.
 */
using UnityEngine;
using System.Collections;

public class CameraSmoothFollow : MonoBehaviour {

private Transform targetTransform;
public Transform TargetTransform
{
	set { targetTransform = value; }
}

private Transform myTransform;

private Vector3 initialOffset;
private static Vector3 shakeOffset;

// Use this for initialization
void Start () {
	myTransform = transform;
	initialOffset = new Vector3(0.0f, -20.0f, 20.0f);
	shakeOffset = initialOffset;
}

// Update is called once per frame
void LateUpdate () {
	myTransform.position = targetTransform.position - shakeOffset;
	if (shakeOffset != initialOffset)
	{
		// Halves the remaining shake each frame, e.g. a 4-unit displacement becomes 2, then 1,
		// then 0.5. It stops once Unity's Vector3 equality tolerance is reached.
		shakeOffset = Vector3.Lerp(shakeOffset, initialOffset, 0.5f);
	}
}

public static void ShakeCamera(float intensity)
{
	shakeOffset += new Vector3(Random.Range(-intensity, intensity), Random.Range(-intensity, intensity), Random.Range(-intensity, intensity));
}

/// <summary>
/// Run as a coroutine to delay the shake by waitTime seconds.
/// </summary>
public static IEnumerator ShakeCamera(float waitTime, float intensity)
{
	yield return new WaitForSeconds(waitTime);
	shakeOffset += new Vector3(Random.Range(-intensity, intensity), Random.Range(-intensity, intensity), Random.Range(-intensity, intensity));
}
}
