using UnityEngine;
using System.Collections;

public class SmithsonPilarBehaviour : MonoBehaviour {
	public AudioClip stalactiteBegin;
	public AudioClip stalactiteGround;
	public AudioClip stalactiteCrash;
	
	public float damage;
	public float force;
	public Transform shadowTransf;
	public GameObject destroyedPrefab;
	public Transform pilarTransform;
	public GameObject smokeParticles;
	private Vector3 initialShadowScale;
	private bool beingDestroyed;
	private Vector3 initialLocalPilarPosition;
	private Collider pilarCollider;

	private void Awake () {
		// Parks the pooled pillar far away and inactive until it's enabled again.
		transform.position = new Vector3(1000f, 1000f, 1000f);
		initialShadowScale = shadowTransf.localScale;
		// The starting local position and collider are stored once, so each reuse in OnEnable can
		// reset the pillar.
		initialLocalPilarPosition = pilarTransform.parent.localPosition;
		pilarCollider = pilarTransform.parent.collider;
		
		gameObject.SetActiveRecursively(false);
	}

	// Initializes all vars
	private void OnEnable () {
		audio.clip = stalactiteBegin;
		audio.Play();
		shadowTransf.localScale = Vector3.zero;
		smokeParticles.active = true;
		beingDestroyed = false;
		pilarCollider.enabled = true;
		pilarCollider.rigidbody.velocity = Vector3.zero;
		pilarTransform.gameObject.active = true;
		pilarTransform.parent.localPosition = initialLocalPilarPosition;
		// Without a break, the pillar stops colliding 10 s after enabling and is pooled 5 s later.
		StartCoroutine(PlayDestroy(10f));
	}
	
	// Update is called once per frame
	private void Update () {
		float speed = Time.deltaTime * 10f;
		if (!beingDestroyed) {
			// Shadow grows 10 units per second until it reaches its starting size, and shrinks
			// four times faster while being destroyed.
			if (shadowTransf.localScale.x < initialShadowScale.x)
				shadowTransf.localScale += new Vector3(speed, speed, speed);
		}
		else {
			if (shadowTransf.localScale.x > 0)
				shadowTransf.localScale -= new Vector3(speed * 4f, speed * 4f, speed * 4f);
		}
	}

	// Damages the player if we hit it, and sends the player backwards
	private void DealDamage (Collider col) {
		HealthHandler healthHandler = col.gameObject.GetComponent<HealthHandler>();
		healthHandler.TakeDamage(damage);
		col.rigidbody.AddForce((col.transform.position - transform.position).normalized * force, ForceMode.Impulse);
	}

	// Starts destroying the pilar after a certain amount of time, so we stop colliding
	private IEnumerator PlayDestroy (float waitTime) {
		yield return new WaitForSeconds (waitTime);
		
		// The beingDestroyed check lets only one of PlayDestroy or PlayDestroyBrake run its
		// teardown.
		if (!beingDestroyed) {
			beingDestroyed = true;
			pilarCollider.enabled = false;
			StartCoroutine(ChangeEnabledStatus(5f));
		}
	}
	
	// Changes the state of the prefab back to normal
	private IEnumerator ChangeEnabledStatus (float waitTime) {
		yield return new WaitForSeconds (waitTime);
		transform.position = new Vector3(1000f, 1000f, 1000f);
		gameObject.SetActiveRecursively(false);
	}
	
	// Breaks the pilar after a certain amount of time, so we stop colliding, spawn its broken pieces and play the crash sound
	private IEnumerator PlayDestroyBrake (float waitTime) {
		yield return new WaitForSeconds (waitTime);
		
		if (!beingDestroyed) {
			beingDestroyed = true;
			pilarCollider.enabled = false;
			pilarTransform.gameObject.active = false;
			GameObject tempObject = (GameObject)Instantiate(destroyedPrefab, pilarTransform.position, Quaternion.Euler(pilarTransform.eulerAngles.x + 90f, pilarTransform.eulerAngles.y, pilarTransform.eulerAngles.z));
			// Parents to the pillar for one step so the pieces take its scale, then detaches them.
			tempObject.transform.parent = pilarTransform;
			tempObject.transform.localScale = Vector3.one;
			tempObject.transform.parent = null;
			audio.clip = stalactiteCrash;
			audio.Play();
			StartCoroutine(ChangeEnabledStatus(5f));
		}
	}
	
	// Plays a ground sound when we hit the floor
	private void PlayGroundSound () {
		audio.clip = stalactiteGround;
		audio.Play();
	}
}
