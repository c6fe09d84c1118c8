/*
 * Spawned effect that spins 400 degrees per second around Y for its first second, then stops. It
 * destroys itself 4 seconds after spawning.
 */
using UnityEngine;
using System.Collections;

public class OlinadAuraBehaviour : MonoBehaviour {

	private Transform myTransform;
	private bool moving;
	
	void Awake () {
		myTransform = transform;
		Destroy(gameObject, 4f);
		moving = true;
		StartCoroutine(StopMoving(1f));
	}
	
	void Update () {
		if (moving) {
			myTransform.eulerAngles += new Vector3(0, Time.deltaTime*400f, 0);
		}
	}
	
	IEnumerator StopMoving (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		moving = !moving;
	}
}
