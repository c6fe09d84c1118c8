/*
 * Rotating area-damage effect. Start hands its damage to a lasting damage dealer that ticks every
 * 0.1 seconds. Once duration has passed, the emitter stops, the dealer is removed so damage ends,
 * and the object lingers 2 more seconds.
 */
using UnityEngine;
using System.Collections;

public class ColumbusBlizzardBehaviour : MonoBehaviour {
	
	/// <summary>
	/// The spawner assigns these right after Instantiate; they must be set before Start copies
	/// damage into the dealer.
	/// </summary>
	[HideInInspector]
	public float damage, duration, rotationSpeed;
	public LastingDamageDealer dmgDealer;
	public ParticleSystem particleSystem;
	private Transform myTransform;

	void Start () {
		myTransform = transform;
		StartCoroutine(FinishBlizzard());
		dmgDealer.damage = damage;
		dmgDealer.cooldown = 0.1f;
	}
	
	IEnumerator FinishBlizzard () {
		yield return new WaitForSeconds(duration);
		particleSystem.emissionRate = 0;
		Destroy(dmgDealer);
		Destroy(gameObject, 2f);
	}
	
	void Update () {
		myTransform.eulerAngles += new Vector3(0, Time.deltaTime*rotationSpeed, 0);
	}
}
