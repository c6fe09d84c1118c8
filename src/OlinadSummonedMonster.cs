using UnityEngine;
using System.Collections;

public class OlinadSummonedMonster : MonoBehaviour {
	private Transform myTransform;
	private bool moving;

	// Awake is called when the script instance is being loaded
	private void Awake () {
		myTransform = transform;
		// Lives 5 s in total: rises and spins for the first 2 s, then stays still.
		Destroy(gameObject, 5f);
		
		moving = true;
		StartCoroutine (StopMoving(2f));
	}

	// Update is called once per frame
	private void Update () {
		if (moving) {
			myTransform.position += new Vector3(0f, Time.deltaTime * 5f, 0f);
			myTransform.eulerAngles += new Vector3(0f, Time.deltaTime * (600f), 0f);
		}
	}

	// Waits a certain amount of time, then detaches from the parent and stops moving
	private IEnumerator StopMoving (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		// Detaches so the effect stays in place instead of following a parent after it stops.
		myTransform.parent = null;
		// Toggles rather than sets false; this runs only once, so moving ends false.
		moving = !moving;
	}
}
