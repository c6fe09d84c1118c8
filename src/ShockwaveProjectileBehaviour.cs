/*
 * Shows a randomly textured ring that fades out each time it is enabled, and hits layer 11 or 23
 * objects that touch it within its first 0.1 seconds. Awake caches components and deactivates the
 * object. OnEnable resets the collider and alpha and starts both coroutines, and AutoDestroyer
 * stops them and deactivates the object again after five seconds.
 */
using UnityEngine;
using System.Collections;

public class ShockwaveProjectileBehaviour : MonoBehaviour {
	
	[HideInInspector]
	public float damage;
	[HideInInspector]		
	public float force;
	
	public Texture2D[] textures;
	
	private HealthHandler healthHandler;
	
	private Color alphaColor;
	private Color initialAlphaColor;
	private float alphaNumber;
	private float initialAlphaNumber;
	
	public Renderer rendererMaterial;
	
	private Collider myCollider;
	private GameObject myGameObject;
	private Transform myTransform;
	
	private void Awake () {		
		myTransform = transform;
		myCollider = collider;
		myGameObject = gameObject;
				
		initialAlphaColor = new Color(0.5f,0.5f,0.5f,0.5f);
		initialAlphaNumber = 1.0f;
		
		rendererMaterial.material.mainTexture = textures[Random.Range(0,textures.Length)];
		
		myGameObject.SetActiveRecursively(false);
	}
	
	private void OnEnable () {
		myCollider.enabled = true;
		alphaColor = initialAlphaColor;
		alphaNumber = initialAlphaNumber;
		
		StartCoroutine( AutoDestroyer(5.0f) ); 
		StartCoroutine( ChangeColor() );		   
	}
	
	private IEnumerator ChangeColor () {
		while (alphaNumber > 0.0f) {
			// Alpha runs from 1.0 down by 0.025 every 0.05 seconds, about 40 steps or two seconds,
			// so the first shown value is already 0.975.
			alphaNumber -= 0.025f;
			alphaColor.a = alphaNumber;
			rendererMaterial.material.SetColor ("_TintColor", alphaColor);
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	private void OnTriggerEnter (Collider col) {
		if (col.gameObject.layer == 11 || col.gameObject.layer == 23) {
			col.rigidbody.AddForce((col.transform.position - myTransform.position).normalized * force,ForceMode.Impulse);
			col.gameObject.GetComponent<HealthHandler>().TakeDamage(damage);
		}
	}
	
	private IEnumerator AutoDestroyer (float waitTime) {
		yield return new WaitForSeconds(0.1f);
		
		myCollider.enabled = false;
		
		// The total lifetime is waitTime: 0.1 seconds with the collider on, plus 4.9 more.
		yield return new WaitForSeconds(waitTime-0.1f);
		
		StopAllCoroutines();
		myGameObject.SetActiveRecursively(false);
	}
}
