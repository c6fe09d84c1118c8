using UnityEngine;
using System.Collections;

public class SmithsonBashBehaviour : MonoBehaviour {
	[HideInInspector]public float damage;
	[HideInInspector]public float force;
	[HideInInspector]public string bossName;
	
	public Renderer graphicRenderer;
	private Material rendererMaterial;
	private HealthHandler healthHandler;
	private Color alphaColor;
	private float alphaNumber;
	
	// Awake is called when the script instance is being loaded
	private void Awake () {
		// The collider lives only 0.1 s, so the bash hits only what is inside it at once; the
		// object itself is gone 4 s after spawning.
		StartCoroutine(AutoDestroyer(4f));
		rendererMaterial = graphicRenderer.material;
		alphaColor = new Color(0.5f,0.5f,0.5f,0.5f);
		alphaNumber = 1f;
	}

	// Update is called once per frame
	private void Update () {
		// Alpha drops 0.5 per second, from 1 to 0 in 2 s, then goes negative until destroyed.
		alphaNumber -= Time.deltaTime * 0.5f;
		alphaColor.a = alphaNumber;
		rendererMaterial.SetColor("_TintColor",alphaColor);
	}

	// Checks if we've hit anything and sends a message accordingly
	private void OnTriggerEnter (Collider col) {
		// Only layers 10 and 11 are damaged, and the boss named bossName is skipped; the hit
		// object must have a HealthHandler and a rigidbody.
		if (col.gameObject.layer == 11 || col.gameObject.layer == 10)
			if (col.name != bossName) {
				healthHandler = col.gameObject.GetComponent<HealthHandler>();
				healthHandler.TakeDamage(damage);
				col.rigidbody.AddForce((col.transform.position - transform.position).normalized * force, ForceMode.Impulse);
			}
	}

	// De-enables the collider after a certain amount of time and destroys the object after an extra amount of time
	private IEnumerator AutoDestroyer (float waitTime) {
		yield return new WaitForSeconds(0.1f);
		
		Destroy(collider);
		
		yield return new WaitForSeconds(waitTime-0.1f);
		
		Destroy(gameObject);
	}
}
