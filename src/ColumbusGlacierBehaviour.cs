/*
 * Projectile that hits once. Its first collision spawns a damage collider scaled by radius at its
 * position, then plays a crash sound, shakes the camera and spawns a particle burst while the body
 * lingers briefly before being destroyed.
 */
using UnityEngine;

public class ColumbusGlacierBehaviour : MonoBehaviour {
	
	[HideInInspector]
	public float damage, speed;
	[HideInInspector]
	public Vector3 direction;
	[HideInInspector]
	public float force;
	[HideInInspector]
	public float radius;
	[HideInInspector]
	public AudioClip glacierCrash;
	public GameObject particleBurst;
	public TrailRenderer trailRenderer;
	private bool destroyed;
	private Transform myTransform;
	
	void Start () {
		// A single velocity change, so direction and speed must already be set by the spawner when
		// Start runs; nothing reapplies it later.
		rigidbody.AddForce(direction*speed, ForceMode.VelocityChange);
		myTransform = transform;
	}
	
	/// <summary>
	/// Only the first collision spawns a damage collider; later ones, while the projectile lingers,
	/// do nothing.
	/// </summary>
	void OnCollisionEnter(Collision col) {
		if (destroyed)
			return;
		GameObject dmgCol = (GameObject)Instantiate(MobileGlobal.damageColliderNPC, myTransform.position, myTransform.rotation);
		DamageDealer dmgScript = dmgCol.GetComponent<DamageDealer>();
		dmgScript.damage = damage;
		dmgScript.force = force;
		dmgScript.position = myTransform.position;
		// Scales the spawned collider by radius on every axis, so radius sets the size of the hit
		// area.
		dmgCol.transform.localScale = new Vector3(radius, radius, radius);
		Destruction();
	}
	
	private void Destruction () {
		if (!destroyed) {
			// The flag is set first, so the guard in OnCollisionEnter turns any later contact
			// during the 4-second linger into a no-op.
			destroyed = true;
			SoundManager.PlaySound(glacierCrash, myTransform);
			CameraSmoothFollow.ShakeCamera(0.5f);
			GameObject burstInstance = (GameObject)Instantiate(particleBurst, myTransform.position, myTransform.rotation);
			trailRenderer.transform.parent = null;
			// The detached trail and the burst are destroyed after 1 second; the projectile itself
			// goes after 4.
			Destroy(burstInstance, 1f);
			Destroy(trailRenderer.gameObject, 1f);
			Destroy(gameObject, 4f);
		}
	}
}
