/*
 * Fires a frost bolt toward a target point from a pool of four, with three audio sources. Each
 * pooled bolt gets its stats once, in Awake.
 */
using UnityEngine;
using System.Collections;

public class SkillFrostbolt : CharacterSkillTemplateRanged{
	private GameObjectProjectilePool projectiles;
	private FrostboltProjectileBehaviour[] projectileBehaviour;
	private AudioSource[] audioSources;

	protected override void Awake(){
		id = "Frostbolt";
		base.Awake();
		projectiles = new GameObjectProjectilePool();
		projectiles.CreatePool(spellPrefab, 4, true);
		projectileBehaviour = new FrostboltProjectileBehaviour[projectiles.all.Count];
		for(int i = 0; i < projectiles.all.Count; i++){
			projectileBehaviour[i] = projectiles.all[i].GetComponent<FrostboltProjectileBehaviour>();
			projectileBehaviour[i].damage = damage;
			projectileBehaviour[i].speed = speed;
			projectileBehaviour[i].force = force;
			projectileBehaviour[i].range = range;
			// The generic tick fields carry the slow: timePerTick becomes its duration and ticks
			// becomes its intensity.
			projectileBehaviour[i].slowDuration = timePerTick;
			projectileBehaviour[i].slowIntensity = ticks;
		}
		audioSources = SoundManager.AttachAudioSources(audioClip, skillHandler.MyTransform, 3);
	}
	public override IEnumerator SpellCast(Vector3 position){
		yield return new WaitForEndOfFrame();
		if(!onCooldown){
			onCooldown = true;
			animation.Play(animationName);
			skillHandler.DestroyRange();
			// Releases the bolt 0.5 s before the animation ends, and the animation fades out over
			// 0.3 s.
			yield return new WaitForSeconds(animation[animationName].length - 0.5f);
			animation.Blend(animationName, 0.0f, 0.3f);
			for(int i = 0; i < audioSources.Length; i++){
				if(!audioSources[i].isPlaying){
					audioSources[i].Play();
					break;
				}
			}
			// The direction is horizontal from the hand: from hand (1,2,1) to target (4,0,5) it
			// flattens to (3,0,4) and normalizes to (0.6,0,0.8).
			Vector3 tempDir = position - skillHandler.PlaceholderSpellHandPos;
			tempDir.y = 0.0f;
			// Set on the behaviour at the pool's index before Spawn activates that object.
			projectileBehaviour[projectiles.index].direction = tempDir.normalized;
			projectiles.Spawn(skillHandler.PlaceholderSpellHandPos, Quaternion.identity);
			StartCoroutine(FinishCooldown(cooldown));
			AssignCooldown();
		}
	}
}
