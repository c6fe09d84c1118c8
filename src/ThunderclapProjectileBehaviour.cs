/*
 * Fades a flash out over time and sets up a DamageDealer on it one frame after creation, then
 * destroys itself.
 */
using UnityEngine;
using System.Collections;

public class ThunderclapProjectileBehaviour : MonoBehaviour {
	
	[HideInInspector]
	public float damage;
	[HideInInspector]
	public float force;
	[HideInInspector]
	public float radius;
	
	private HealthHandler healthHandler;
	
	private Color alphaColor;
	private float alphaNumber;
	
	public Renderer rendererMaterial;
	
	public Collider myCollider;
	
	public DamageDealer dmgDealer;
	
	private void Awake () {		
		
		StartCoroutine( AutoDestroyer(5.0f) ); 
		
		alphaColor = new Color(0.5f,0.5f,0.5f,0.5f);
		alphaNumber = 1.5f;
	}
	
	private void Update () {
		// Alpha starts at 1.5 and drops 0.5 per second, so it reaches zero after three seconds.
		alphaNumber -= Time.deltaTime * 0.5f;
		alphaColor.a = alphaNumber;
		rendererMaterial.material.SetColor ("_TintColor", alphaColor);
	}
	
	private IEnumerator AutoDestroyer (float waitTime) {
		// Waiting for the end of the frame lets damage, force and radius assigned after
		// instantiation in that frame reach the DamageDealer.
		yield return new WaitForEndOfFrame();
		
		dmgDealer.damage = damage;
		dmgDealer.force = force;
		dmgDealer.position = dmgDealer.transform.position;
		myCollider.transform.localScale = new Vector3(radius, radius, radius);
		
		yield return new WaitForSeconds(waitTime-0.1f);
		
		Destroy(gameObject);
	}
}
