/*
 * Strikes a target point with a newly instantiated lightning effect after a wind-up, and shakes
 * the camera.
 */
using UnityEngine;
using System.Collections;

public class SkillLightningstrike : CharacterSkillTemplateRanged {
	protected override void Awake(){
		id = "Lightningstrike";
		base.Awake();
	}
	public override IEnumerator SpellCast(Vector3 position){
		if(!skillHandler.SkillLocked && !onCooldown){
			animation.Blend(animationName, 1.0f, 0.1f);
			// SkillLocked is held through the wind-up. onCooldown is set only afterwards, so the
			// lock is what blocks a second cast in the meantime.
			skillHandler.SkillLocked = true;
			// The strike lands 0.8 s before the animation ends.
			yield return new WaitForSeconds(animation[animationName].length - 0.8f);
			skillHandler.DestroyRange();
			LightningstrikeBurst(position);
			skillHandler.SkillLocked = false;
			onCooldown = true;
			StartCoroutine(FinishCooldown(cooldown));
			AssignCooldown();
		}
	}

	private void LightningstrikeBurst(Vector3 position){
		CameraSmoothFollow.ShakeCamera(2.0f);
		GameObject tempProjectile = (GameObject)Instantiate(spellPrefab, position, Quaternion.identity);
		LightningstrikeProjectileBehaviour projBehaviour = tempProjectile.GetComponent<LightningstrikeProjectileBehaviour>();
		projBehaviour.damage = damage;
		projBehaviour.force = force;
		projBehaviour.radius = radius;
		projBehaviour.audioClip = audioClip;
	}
}
