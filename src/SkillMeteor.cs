/*
 * Drops a new meteor from 20 units above the character toward the target point.
 */
using UnityEngine;
using System.Collections;

public class SkillMeteor : CharacterSkillTemplateRanged{
	protected override void Awake(){
		id = "Meteor";
		base.Awake();
	}
	
	public override IEnumerator SpellCast(Vector3 position){
		if(!onCooldown){
			onCooldown = true;
			SoundManager.PlaySound(audioClip, skillHandler.MyTransform);
			animation.Blend(animationName, 1.0f, 0.1f);
			skillHandler.DestroyRange();
			// The cooldown timer starts before the wind-up, so the wait counts toward the
			// cooldown.
			StartCoroutine(FinishCooldown(cooldown));
			yield return new WaitForSeconds(animation[animationName].length - 0.8f);
			GameObject tempProjectile = (GameObject)Instantiate(spellPrefab, skillHandler.MyTransformPos+new Vector3(0.0f, 20.0f, 0.0f), Quaternion.identity);
			MeteorProjectileBehaviour projBehaviour = tempProjectile.GetComponent<MeteorProjectileBehaviour>();
			projBehaviour.damage = damage;
			projBehaviour.speed = speed;
			// Aimed from the spawn point, so the meteor flies diagonally down: from (0,20,0) to
			// (15,0,0) the direction is (0.6,-0.8,0).
			projBehaviour.direction = (position - tempProjectile.transform.position).normalized;
			projBehaviour.force = force;
			projBehaviour.radius = radius;
			AssignCooldown();
		}
	}
}
