using UnityEngine;
using System.Collections;

public class SmithsonAuraBehaviour : MonoBehaviour {
	private Transform myTransform;
	private bool moving;

	// Awake is called when the script instance is being loaded
	private void Awake () {
		myTransform = transform;
		// Rises and spins for the first 1 s, then stays still until destroyed at 4 s.
		Destroy(gameObject, 4f);
		
		moving = true;
		StartCoroutine (StopMoving(1f));
	}

	// Update is called once per frame
	private void Update () {
		if (moving) {
			myTransform.position += new Vector3(0f, Time.deltaTime * 8f, 0f);
			myTransform.eulerAngles += new Vector3(0f, Time.deltaTime * (400f), 0f);
		}
	}

	// Waits a certain amount of time and then stops moving
	private IEnumerator StopMoving (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		moving = !moving;
	}
}
