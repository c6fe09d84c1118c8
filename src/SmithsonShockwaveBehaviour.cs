using UnityEngine;
using System.Collections;

public class SmithsonShockwaveBehaviour : MonoBehaviour {
	[HideInInspector]public float damage;
	[HideInInspector]public float force;
	[HideInInspector]public string bossName;
	[HideInInspector]public Vector3 targetPos;
	[HideInInspector]public float speed;
	[HideInInspector]public AudioClip clipBlast;
	
	private HealthHandler healthHandler;
	private Transform myTransform;
	
	// Awake is called when the script instance is being loaded
	private void Awake () {
		StartCoroutine(AutoDestroyer(4f));
		myTransform = transform;
		StartCoroutine(PlayBlast(0f));
	}

	// Starts another blast after a certain amount of time
	private IEnumerator PlayBlast (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		SoundManager.PlaySound(clipBlast, myTransform);
		// Repeats the blast sound every 0.2 s until the object is destroyed at 4 s.
		StartCoroutine(PlayBlast(.2f));
	}

	// Update is called once per frame
	private void Update () {
		// speed is a per-frame lerp fraction, not units per second: 0.1 covers 10% of the
		// remaining distance each frame, so the motion slows near targetPos and depends on frame
		// rate.
		myTransform.position = Vector3.Lerp(myTransform.position, targetPos, speed);
	}

	// Checks if we've hit anything and sends a message accordingly
	private void OnTriggerEnter (Collider col) {
		// Same rule as the bash: layers 10 and 11 only, skipping the boss, and the hit object
		// needs a HealthHandler and a rigidbody.
		if (col.gameObject.layer == 11 || col.gameObject.layer == 10) {
			if (col.name != bossName) {
				healthHandler = col.gameObject.GetComponent<HealthHandler>();
				healthHandler.TakeDamage(damage);
				col.rigidbody.AddForce((col.transform.position - transform.position).normalized * force, ForceMode.Impulse);
			}
		}
	}

	// Destroys the object after waitTime
	private IEnumerator AutoDestroyer (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		Destroy(gameObject);
	}
}
