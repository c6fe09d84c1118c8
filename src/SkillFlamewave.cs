/*
 * Sends a ring of flame projectiles out from the character, one per tick. They come from a pool
 * sized to the rounded tick count.
 */
using UnityEngine;
using System.Collections;

public class SkillFlamewave : CharacterSkillTemplate{
	private GameObjectProjectilePool projectiles;
	private FlamewaveProjectileBehaviour[] projectileBehaviour;
	private AudioSource[] audioSources;

	protected override void Awake(){
		id = "Flamewave";
		base.Awake();
		projectiles = new GameObjectProjectilePool();
		projectiles.CreatePool(spellPrefab, Mathf.RoundToInt(ticks), true);
		projectileBehaviour = new FlamewaveProjectileBehaviour[projectiles.all.Count];
		for(int i = 0; i < projectiles.all.Count; i++){
			projectileBehaviour[i] = projectiles.all[i].GetComponent<FlamewaveProjectileBehaviour>();
			projectileBehaviour[i].damage = damage;
			projectileBehaviour[i].speed = speed;
			projectileBehaviour[i].force = force;
			projectileBehaviour[i].range = range;
		}
		audioSources = SoundManager.AttachAudioSources(audioClip, skillHandler.MyTransform, 1);
	}
	
	public override IEnumerator Spell(){
		yield return StartCoroutine(FakeSpell());
		if(!skillHandler.SkillLocked && !onCooldown){
			onCooldown = true;
			skillHandler.DestroyRange();
			animation.Blend(animationName, 1.0f, 0.1f);
			if(!audioSources[0].isPlaying){
				audioSources[0].Play();
			}
			// Projectiles are spaced 360/ticks degrees apart, starting at the character's facing.
			// With 8 ticks facing 90, the yaws are 90, 135, 180 and so on up to 405, which is the
			// same as 45.
			for(int i = 0; i < ticks; i++){
				projectiles.Spawn(skillHandler.MyTransformPos, Quaternion.Euler(0.0f, skillHandler.MyTransform.eulerAngles.y+i*(360.0f/ticks), 0.0f));
			}
			// Unlike the flamethrower, this skill clears the selected slot without checking it
			// first.
			PlayerStats.selectedSkillNumber = -1;
			StartCoroutine(FinishCooldown(cooldown));
			AssignCooldown();
		}
		else{
			// Reached when skills are locked or this skill is cooling down.
			skillHandler.PlayOnCooldown();
		}
	}
}
