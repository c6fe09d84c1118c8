/*
 * Fires one shadow bolt per cast, as a new instance travelling from the hand toward the target.
 */
using UnityEngine;
using System.Collections;

public class SkillShadowbolt : CharacterSkillTemplateRanged {
	protected override void Awake(){
		id = "Shadowbolt";
		base.Awake();
	}
	
	public override IEnumerator SpellCast(Vector3 position){
		if(!onCooldown){
			onCooldown = true;
			SoundManager.PlaySound(audioClip, skillHandler.MyTransform);
			animation.Play(animationName);
			skillHandler.DestroyRange();
			// The bolt is released 0.5 s before the animation ends, and the animation then fades
			// out over 0.3 s.
			yield return new WaitForSeconds(animation[animationName].length - 0.5f);
			animation.Blend(animationName, 0.0f, 0.3f);
			GameObject tempProjectile = (GameObject)Instantiate(spellPrefab, skillHandler.PlaceholderSpellHandPos, Quaternion.identity);
			ShadowboltProjectileBehaviour projBehaviour = tempProjectile.GetComponent<ShadowboltProjectileBehaviour>();
			projBehaviour.damage = damage;
			projBehaviour.speed = speed;
			Vector3 tempDir = position - skillHandler.PlaceholderSpellHandPos;
			// Zeroing y keeps the bolt level: from hand (0,2,0) to target (6,0,8) the vector
			// flattens to (6,0,8) and normalizes to (0.6,0,0.8).
			tempDir.y = 0.0f;
			projBehaviour.direction = tempDir.normalized;
			projBehaviour.force = force;
			projBehaviour.range = range;
			projBehaviour.radius = radius;
			StartCoroutine(FinishCooldown(cooldown));
			AssignCooldown();
		}
	}
}
