/*
 * Performs a melee slash: a trail is shown for the whole animation, and a damage collider appears
 * in front of the character 0.2 s in.
 */
using UnityEngine;
using System.Collections;

public class SkillSlash : CharacterSkillTemplate {
	private TimedTrailRenderer timedRenderer;
	
	protected override void Awake(){
		id = "Slash";
		base.Awake();
		timedRenderer = GetComponentInChildren<TimedTrailRenderer>();
	}
	
	public override IEnumerator Spell(){
		yield return StartCoroutine(FakeSpell());
		if(!skillHandler.SkillLocked && !onCooldown){
			onCooldown = true;
			SoundManager.PlaySound(audioClip, skillHandler.MyTransform);
			timedRenderer.emit = true;
			skillHandler.DestroyRange();
			animation.Blend(animationName, 1.0f, 0.1f);
			PlayerStats.selectedSkillNumber = -1;
			// Other skills stay locked until the animation finishes, and the cooldown timer starts
			// only after that.
			skillHandler.SkillLocked = true;
			StartCoroutine(SlashDamage(0.2f));
			yield return new WaitForSeconds(animation[animationName].length);
			timedRenderer.emit = false;
			skillHandler.SkillLocked = false;
			StartCoroutine(FinishCooldown(cooldown));
			AssignCooldown();
		}
	}
	
	private IEnumerator SlashDamage(float waitTime){
		yield return new WaitForSeconds(waitTime);
		// Positioned and rotated from the character as it stands 0.2 s after the cast, not at cast
		// time.
		GameObject tempCollider = (GameObject)Instantiate(skillHandler.DamageCollider, skillHandler.PlaceholderDamageFrontPos, skillHandler.MyTransform.rotation);
		DamageDealer dmgDealer = tempCollider.GetComponent<DamageDealer>();
		dmgDealer.damage = damage;
		dmgDealer.position = skillHandler.PlaceholderDamageFrontPos;
		dmgDealer.force = force;
		// A new collider is made for each slash, scaled uniformly to radius.
		tempCollider.transform.localScale = new Vector3(radius, radius, radius);
	}
}
