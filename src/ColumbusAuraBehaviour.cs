/*
 * Spawned effect that rises 2 units per second and spins 400 degrees per second around Y for its
 * first second. It then holds still until it destroys itself 4 seconds after spawning.
 */
using UnityEngine;
using System.Collections;

public class ColumbusAuraBehaviour : MonoBehaviour {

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
			myTransform.position += new Vector3(0, Time.deltaTime*2f, 0);
			myTransform.eulerAngles += new Vector3(0, Time.deltaTime*400f, 0);
		}
	}
	
	IEnumerator StopMoving (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		// StopMoving runs once, so moving flips from true to false and stays false.
		moving = !moving;
	}
}
