/*
 * Fires one flame projectile per cast from a pool of twenty. Twenty attached audio sources let
 * overlapping casts each play a sound.
 */
using UnityEngine;
using System.Collections;

public class SkillFlamethrower : CharacterSkillTemplate {
	private GameObjectProjectilePool projectiles;
	private FlamethrowerProjectileBehaviour[] projectileBehaviour;
	private AudioSource[] audioSources;

	protected override void Awake(){
		id = "Flamethrower";
		base.Awake();
		projectiles = new GameObjectProjectilePool();
		projectiles.CreatePool(spellPrefab, 20, true);
		projectileBehaviour = new FlamethrowerProjectileBehaviour[projectiles.all.Count];
		for(int i = 0; i < projectiles.all.Count; i++){
			projectileBehaviour[i] = projectiles.all[i].GetComponent<FlamethrowerProjectileBehaviour>();
			projectileBehaviour[i].damage = damage;
			projectileBehaviour[i].speed = speed;
			projectileBehaviour[i].force = force;
			projectileBehaviour[i].range = range;
		}
		audioSources = SoundManager.AttachAudioSources(audioClip, skillHandler.MyTransform, 20);
	}
	
	public override IEnumerator Spell(){
		// FakeSpell runs to completion before the lock and cooldown are checked.
		yield return StartCoroutine(FakeSpell());
		if(!skillHandler.SkillLocked && !onCooldown){
			onCooldown = true;
			skillHandler.DestroyRange();
			animation.Blend(animationName, 1.0f, 0.2f);
			// Plays the first idle source and stops; if all twenty sources are busy, the cast is
			// silent.
			for(int i = 0; i < audioSources.Length; i++){
				if(!audioSources[i].isPlaying){
					audioSources[i].Play();
					break;
				}
			}
			// Spawned at the hand with the character's rotation; unlike the ranged skills, this
			// skill uses no target point.
			projectiles.Spawn(skillHandler.PlaceholderSpellHandPos, skillHandler.MyTransform.rotation);
			if(PlayerStats.selectedSkillNumber!=-1){
				PlayerStats.selectedSkillNumber = -1;
			}
			StartCoroutine(FinishCooldown(cooldown));
			AssignCooldown();
			// The cast animation stays at full weight for the cooldown time, then fades out over
			// 0.6 s.
			yield return new WaitForSeconds(cooldown);
			animation.Blend(animationName, 0.0f, 0.6f);
		}
	}
}
