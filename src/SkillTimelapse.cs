/*
 * Rewinds the character's position and health to the values they had range seconds earlier, with
 * an effect shown at both ends.
 */
using UnityEngine;
using System.Collections;

public class SkillTimelapse : CharacterSkillTemplate {
	private float oldHealth;
	private Vector3 oldPosition;
	private HealthHandler healthHandler;
	
	protected override void Awake(){
		id = "Timelapse";
		healthHandler = GetComponent<HealthHandler>();
		// healthHandler is fetched before base.Awake. Both snapshots are seeded here, so a cast
		// made before the first delay ends still has values to return to.
		base.Awake();
		oldHealth = healthHandler.health;
		oldPosition = skillHandler.MyTransformPos;
	}
	
	private void Update(){
		// A new snapshot coroutine starts every frame, so the old values trail the present by
		// range seconds. With a range of 3, a cast at 10 s restores the values captured near 7 s.
		StartCoroutine(SaveOldVariables());
	}
	
	private IEnumerator SaveOldVariables(){
		float tempHealth = healthHandler.health;
		Vector3 tempPos = skillHandler.MyTransformPos;
		yield return new WaitForSeconds(range);
		oldHealth = tempHealth;
		oldPosition = tempPos;
	}
	
	public override IEnumerator Spell(){
		yield return StartCoroutine(FakeSpell());
		if(!skillHandler.SkillLocked && !onCooldown){
			onCooldown = true;
			skillHandler.DestroyRange();
			// The first effect marks the spot being left, and the second marks the restored
			// position.
			Instantiate(spellPrefab, skillHandler.MyTransformPos, Quaternion.identity);
			skillHandler.MyTransformPos = oldPosition;
			healthHandler.health = oldHealth;
			Instantiate(spellPrefab, skillHandler.MyTransformPos, Quaternion.identity);
			SoundManager.PlaySound(audioClip, skillHandler.MyTransform);
			StartCoroutine(FinishCooldown(cooldown));
			AssignCooldown();
			PlayerStats.selectedSkillNumber = -1;
		}
		else{
			skillHandler.PlayOnCooldown();
		}
	}
}
