/*
 * Replaces this object with debris when hit by anything outside layers 10 and 11, pushes the
 * debris pieces outward, then destroys itself.
 */
using UnityEngine;

public class DestroyableObject : MonoBehaviour {
	public GameObject destroyedPrefab;
	private Transform myTransform;
	
	private void Awake() {
		myTransform = transform;
	}
	
	private void OnCollisionEnter(Collision col) {
		if(col.gameObject.layer != 11 && col.gameObject.layer != 10) {
			PlayDestroy();
		}
	}
	
	private void PlayDestroy() {
		GameObject debris = Instantiate(destroyedPrefab, myTransform.position, myTransform.rotation) as GameObject;
		// Setting a unit local scale under this parent and then unparenting leaves the debris at
		// this object's world scale.
		debris.transform.parent = myTransform;
		debris.transform.localScale = Vector3.one;
		debris.transform.parent = null;
		foreach(Transform child in debris.transform) {
			// Integer Random.Range excludes the max, so each offset runs from -4 to 3.
			if(child.rigidbody) child.rigidbody.AddExplosionForce(1000f, myTransform.position + new Vector3(Random.Range(-4, 4), Random.Range(-4, 4), Random.Range(-4, 4)), 20f);
		}
		Destroy(gameObject);
	}
}
