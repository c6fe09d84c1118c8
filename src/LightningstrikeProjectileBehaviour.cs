using UnityEngine;

/// <summary>
/// The strike at the spot SkillLightningstrike aims at: on its first frame, once the skill has set
/// the fields, it sounds audioClip and leaves a damage collider of radius size there, as the meteor
/// does where it lands, and it is removed a second later.
/// </summary>
public class LightningstrikeProjectileBehaviour : MonoBehaviour {

	[HideInInspector]
	public float damage;
	[HideInInspector]
	public float force;
	[HideInInspector]
	public float radius;
	[HideInInspector]
	public AudioClip audioClip;
	
	private void Start () {
		Transform myTransform = transform;
		SoundManager.PlaySound(audioClip, myTransform);
		
		GameObject go = (GameObject) Instantiate(MobileGlobal.damageCollider, myTransform.position, myTransform.rotation);
		DamageDealer dmgDealer = go.GetComponent<DamageDealer>();
		dmgDealer.damage = damage;
		dmgDealer.force = force;
		dmgDealer.position = myTransform.position;
		go.transform.localScale = new Vector3(radius, radius, radius);
		
		Destroy(gameObject, 1.0f);
	}
}
