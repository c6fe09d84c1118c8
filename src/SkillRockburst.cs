/*
 * Throws a fan of rock projectiles at a target point, one new object per tick, spread apart by
 * radius degrees.
 */
using UnityEngine;
using System.Collections;

public class SkillRockburst : CharacterSkillTemplateRanged{
	protected override void Awake(){
		id = "Rockburst";
		base.Awake();
	}
	
	public override IEnumerator SpellCast(Vector3 position){
		if(!onCooldown){
			onCooldown = true;
			animation.Play(animationName);
			skillHandler.DestroyRange();
			yield return new WaitForSeconds(animation[animationName].length - 0.5f);
			animation.Blend(animationName, 0.0f, 0.3f);
			int tempMultiplier = 1;
			float tempAngle = 0.0f;
			SoundManager.PlaySound(audioClip, skillHandler.MyTransform);
			for(int i = 0; i < ticks; i++){
				// Every rock is instantiated on each cast rather than drawn from a pool.
				GameObject tempProjectile = (GameObject)Instantiate(spellPrefab, skillHandler.PlaceholderSpellHandPos, Quaternion.identity);
				RockburstProjectileBehaviour projBehaviour = tempProjectile.GetComponent<RockburstProjectileBehaviour>();
				projBehaviour.damage = damage;
				projBehaviour.speed = speed;
				Vector3 tempDir = position - skillHandler.PlaceholderSpellHandPos;
				// Flattened before rotating, so the fan spreads horizontally around the up axis.
				tempDir.y = 0.0f;
				// The sign flips for every projectile, and the angle grows by radius after each
				// positive one. With radius 10 and five ticks, the angles are 0, -10, 10, -20 and
				// 20 degrees.
				tempDir = Quaternion.AngleAxis(tempAngle*tempMultiplier, Vector3.up)*tempDir;
				projBehaviour.direction = tempDir.normalized;
				projBehaviour.force = force;
				projBehaviour.range = range;
				tempMultiplier = -tempMultiplier;
				if (tempMultiplier == -1){
					tempAngle += radius;
				}
			}
			StartCoroutine(FinishCooldown(cooldown));
			AssignCooldown();
		}
	}
}
