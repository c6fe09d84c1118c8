/*
 * Sends a line of pooled shockwave bursts from under the character toward the target point. Each
 * tick fires one burst, spaced timePerTick apart. Other skills stay locked until the last burst
 * has fired.
 */
using UnityEngine;
using System.Collections;

public class SkillShockwave : CharacterSkillTemplateRanged{
	private GameObjectProjectilePool projectiles;
	private ShockwaveProjectileBehaviour[] projectileBehaviour;
	private AudioSource[] audioSources;
	
	private void Awake(){
		id = "Shockwave";
		base.Awake();
		projectiles = new GameObjectProjectilePool();
		projectiles.CreatePool(spellPrefab, Mathf.CeilToInt(ticks), true);
		projectileBehaviour = new ShockwaveProjectileBehaviour[projectiles.all.Count];
		for(int i = 0; i < projectiles.all.Count; i++){
			projectileBehaviour[i] = projectiles.all[i].GetComponent<ShockwaveProjectileBehaviour>();
			projectileBehaviour[i].damage = damage;
			projectileBehaviour[i].force = force;
			projectiles.all[i].transform.localScale = new Vector3(radius, radius, radius);
		}
		audioSources = SoundManager.AttachAudioSources(audioClip, skillHandler.MyTransform, 1);
	}
	
	public override IEnumerator SpellCast(Vector3 position){
		if(!onCooldown){
			onCooldown = true;
			skillHandler.DestroyRange();
			animation.Blend(animationName, 1.0f, 0.1f);
			skillHandler.SkillLocked = true;
			yield return new WaitForSeconds(animation[animationName].length - 0.8f);
			for(int i = 0; i < audioSources.Length; i++){
				if(!audioSources[i].isPlaying){
					audioSources[i].Play();
					break;
				}
			}
			// Tick i fires after i*timePerTick seconds at fraction i/ticks of the line. With 4
			// ticks and a timePerTick of 0.25, bursts fire at 0.25, 0.5, 0.75 and 1.0 s, at 25,
			// 50, 75 and 100 percent of the line.
			for(byte i = 1; i <= ticks; i++){
				StartCoroutine(ShockwaveBurst(i*timePerTick, i/ticks, position, skillHandler.MyTransformPos+new Vector3(0.0f, -3.35f, 0.0f)));
			}
			// Waits for the last burst's delay before unlocking and starting the cooldown.
			yield return new WaitForSeconds(ticks*timePerTick);
			skillHandler.SkillLocked = false;
			StartCoroutine(FinishCooldown(cooldown));
			AssignCooldown();
		}
	}
	
	private IEnumerator ShockwaveBurst(float waitTime, float percent, Vector3 targetPosition, Vector3 initialPosition){
		yield return new WaitForSeconds(waitTime);
		CameraSmoothFollow.ShakeCamera(2.0f);
		// The line end is set 25 units from the start along the target direction. Its y is held at
		// the start height so all bursts stay on one level.
		targetPosition = initialPosition + (targetPosition - initialPosition).normalized*25.0f;
		targetPosition.y = initialPosition.y; 
		projectiles.Spawn(initialPosition + (targetPosition - initialPosition)*percent, Quaternion.identity);
	}
}
