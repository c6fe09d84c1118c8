/*
 * Heals the character by the skill's damage value and shows a healing effect attached to the
 * character.
 */
using UnityEngine;
using System.Collections;

public class SkillHealing : CharacterSkillTemplate {
	protected override void Awake(){
		id = "Healing";
		base.Awake();
	}
	
	public override IEnumerator Spell(){
		yield return StartCoroutine(FakeSpell());
		if(!skillHandler.SkillLocked && !onCooldown){
			onCooldown = true;
			SoundManager.PlaySound(audioClip, skillHandler.MyTransform);
			skillHandler.DestroyRange();
			animation.Play(animationName);
			// A new effect is created on each cast. It is placed 3.35 units below the origin and
			// parented so it follows the character.
			GameObject tempObject = (GameObject)Instantiate(spellPrefab, skillHandler.MyTransformPos+new Vector3(0.0f, -3.35f, 0.0f), Quaternion.identity);
			tempObject.transform.parent = skillHandler.MyTransform;
			PlayerStats.selectedSkillNumber = -1;
			GetComponent<HealthHandler>().RecoverHealth(damage);
			StartCoroutine(FinishCooldown(cooldown));
			AssignCooldown();
		}
		else{
			skillHandler.PlayOnCooldown();
		}
	}
}
