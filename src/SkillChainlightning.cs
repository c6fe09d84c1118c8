/*
 * Casts a chain lightning bolt toward a target point from a one-object pool. The pooled projectile
 * is given the skill's stats once, in Awake.
 */
using UnityEngine;
using System.Collections;

public class SkillChainlightning : CharacterSkillTemplateRanged{
	private GameObjectProjectilePool projectiles;
	private ChainlightningProjectileBehaviour[] projectileBehaviour;
	
	protected override void Awake(){
		id = "Chainlightning";
		base.Awake();
		projectiles = new GameObjectProjectilePool();
		projectiles.CreatePool(spellPrefab, 1, true);
		projectileBehaviour = new ChainlightningProjectileBehaviour[projectiles.all.Count];
		for(int i = 0; i < projectiles.all.Count; i++){
			projectileBehaviour[i] = projectiles.all[i].GetComponent<ChainlightningProjectileBehaviour>();
			projectileBehaviour[i].damage = damage;
			projectileBehaviour[i].speed = speed;
			projectileBehaviour[i].force = force;
			projectileBehaviour[i].range = range;
			projectileBehaviour[i].ticks = ticks;
		}
	}
	
	public override IEnumerator SpellCast(Vector3 position){
		if(!onCooldown){
			onCooldown = true;
			animation.Play(animationName);
			skillHandler.DestroyRange();
			// Waits until 0.5 s before the animation ends, then fades the animation out over 0.3 s
			// before releasing the bolt.
			yield return new WaitForSeconds(animation[animationName].length - 0.5f);
			animation.Blend(animationName, 0.0f, 0.3f);
			Vector3 tempDir = position - skillHandler.PlaceholderSpellHandPos;
			// Flattening keeps the bolt level: from hand (0,2,0) to target (3,0,4) the vector is
			// (3,-2,4), which flattens to (3,0,4) and normalizes to (0.6,0,0.8).
			tempDir.y = 0.0f;
			// The direction is written to the behaviour at the pool's index before Spawn activates
			// that object.
			projectileBehaviour[projectiles.index].direction = tempDir.normalized;
			projectiles.Spawn(skillHandler.PlaceholderSpellHandPos, Quaternion.identity);
			StartCoroutine(FinishCooldown(cooldown));
			AssignCooldown();
		}
	}
}
