/*
 * Autocasting ranged skill: after the shared display step, a cast shows the range circle and
 * becomes the selected skill, or plays the cooldown sound.
 */
using UnityEngine;
using System.Collections;

public class CharacterSkillTemplateRanged : CharacterSkillTemplate
{
	protected override void Awake() {
		base.Awake();
		autocast = true;
	}
				
	public override IEnumerator Spell() {
		yield return StartCoroutine(FakeSpell());
		if (!skillHandler.SkillLocked && !onCooldown) {
			skillHandler.DestroyRange();
			// Range 10 gives the circle a local scale of 10 × 0.2 × 1.1 = 2.2 on x and z.
			skillHandler.CreateRange(range * 0.2f);
			
			PlayerStats.selectedSkillNumber = skillNumber;
			PlayerStats.selectedSkillRange = range;
			
		}
		else {
			skillHandler.PlayOnCooldown();	
		}
	}
}
