/*
 * Performs a ground slam: a damage effect appears under the character 0.8 s into the animation,
 * alongside a sound and a camera shake that run as coroutines. Other skills stay locked for the
 * whole animation.
 */
using UnityEngine;
using System.Collections;

public class SkillThunderclap : CharacterSkillTemplate{
	private TimedTrailRenderer timedRenderer;
	
	protected override void Awake(){
		id = "Thunderclap";
		base.Awake();
		timedRenderer = GetComponentInChildren<TimedTrailRenderer>();
	}
	
	public override IEnumerator Spell(){
		yield return StartCoroutine(FakeSpell());
		if(!skillHandler.SkillLocked && !onCooldown){
			onCooldown = true;
			StartCoroutine(SoundManager.PlaySound(audioClip, skillHandler.MyTransform, 0.8f));
			timedRenderer.emit = true;
			skillHandler.DestroyRange();
			animation.Blend(animationName, 1.0f, 0.1f);
			PlayerStats.selectedSkillNumber = -1;
			skillHandler.SkillLocked = true;
			StartCoroutine(ThunderclapDamage(0.8f));
			StartCoroutine(CameraSmoothFollow.ShakeCamera(0.8f, 0.8f));
			// The lock and the trail last the full animation, and the cooldown starts only
			// afterwards.
			yield return new WaitForSeconds(animation[animationName].length);
			timedRenderer.emit = false;
			skillHandler.SkillLocked = false;
			StartCoroutine(FinishCooldown(cooldown));
			AssignCooldown();
		}
		else{
			// Reached when skills are locked or this skill is cooling down.
			skillHandler.PlayOnCooldown();
		}
	}
	
	private IEnumerator ThunderclapDamage(float waitTime){
		yield return new WaitForSeconds(waitTime);
		// Placed 3.35 units below the origin like the other ground effects, and rotated to match
		// the character.
		GameObject tempCollider = (GameObject)Instantiate(spellPrefab, skillHandler.MyTransformPos+new Vector3(0.0f, -3.35f, 0.0f), skillHandler.MyTransform.rotation);
		ThunderclapProjectileBehaviour projBehaviour = tempCollider.GetComponent<ThunderclapProjectileBehaviour>();
		projBehaviour.damage = damage;
		projBehaviour.force = force;
		projBehaviour.radius = radius;
	}
}
