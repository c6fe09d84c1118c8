/*
 * Runs a channelled spin attack: Spell waits for FakeSpell, then, if skills are unlocked and the
 * skill is off cooldown, locks other skills, turns on the blade trail and the "bladestorm" status,
 * and schedules one damage hit per tick. After the whole channel it undoes those changes and
 * starts the cooldown.
 */
using UnityEngine;
using System.Collections;

public class SkillBladestorm : CharacterSkillTemplate
{
	private HealthHandler healthHandler;

	
	private TimedTrailRenderer timedRenderer;

	public SkillBladestorm(){}
	
	protected override void Awake(){
		id = "Bladestorm";
		base.Awake();
		healthHandler = this.GetComponent<HealthHandler>();
		timedRenderer = this.GetComponentInChildren<TimedTrailRenderer>();
	}
	
	public override IEnumerator Spell()
	{
		yield return StartCoroutine(FakeSpell());
			
		if(!skillHandler.SkillLocked && !onCooldown){
			onCooldown = true;
			
			skillHandler.DestroyRange();	
			
			StartCoroutine(SoundManager.PlaySound(audioClip, skillHandler.MyTransform, 0.0f, timePerTick * ticks));
			
			timedRenderer.emit = true;
			healthHandler.abnormalStatus = "bladestorm";
			animation.Blend(animationName, 1, 0.1f);
			PlayerStats.selectedSkillNumber = -1;
			skillHandler.SkillLocked = true;
				
			for(byte i = 0; i < ticks; i++){
				// Every hit is scheduled at once with a growing delay: for example, ticks 4 and
				// timePerTick 0.5 give hits at 0, 0.5, 1.0 and 1.5 seconds.
				StartCoroutine(BladestormDamage(timePerTick * i));
			}
			// Status, lock and trail stay on for ticks * timePerTick seconds, matching the sound's
			// length.
			yield return new WaitForSeconds(timePerTick*ticks);
			timedRenderer.emit = false;
			animation.Stop(animationName);
			skillHandler.SkillLocked = false;
			healthHandler.abnormalStatus = string.Empty;
			
			StartCoroutine(FinishCooldown(cooldown));
			AssignCooldown();
		}
		else{
			skillHandler.PlayOnCooldown();	
		}
	}
	
	private IEnumerator BladestormDamage(float waitTime){
		yield return new WaitForSeconds(waitTime);
		CameraSmoothFollow.ShakeCamera(0.1f);
		// Each hit spawns a new damage collider at the caster's position at that moment.
		GameObject tempCollider = (GameObject) Instantiate(skillHandler.DamageCollider, skillHandler.MyTransformPos, Quaternion.identity);
		DamageDealer dmgDealer = tempCollider.GetComponent<DamageDealer>();
		dmgDealer.damage = damage;
		dmgDealer.position = skillHandler.MyTransformPos;
		dmgDealer.force = force;
		tempCollider.transform.localScale = new Vector3(radius, radius, radius);
	}
}
