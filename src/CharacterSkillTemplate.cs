/*
 * Base for one equipped skill. On wake it copies the stats of the player's bought skill whose id
 * matches, sends cooldown and icon to the interface slot whose configured name equals that id, and
 * scales damage by the weapon modifier. Subclasses set id, call base.Awake and override Spell and
 * SpellCast. FakeSpell repeats Spell's body under a non-virtual name so an override can still run
 * the shared display step, as the ranged template does. Casts are skipped while the handler is
 * locked or onCooldown is set, and FinishCooldown clears the flag and may cast again.
 */
using UnityEngine;
using System.Collections;

public class CharacterSkillTemplate : MonoBehaviour
{
	/// <summary>
	/// Slot index 0–3 given by the skill handler when it adds this component; FinishCooldown
	/// compares it with the selected skill number to decide on an automatic recast.
	/// </summary>
	protected int skillNumber;
	
	// Default skill attributes (for skills)
	protected string id;
	protected float damage;
	protected float radius;
	protected float force;
	protected float range;
	protected float speed;
	
	// Default skill attributes (for effects)
	protected float ticks;
	protected float timePerTick;
		
	// Default skill attributes (for png and sound)
	protected string animationName;
	protected GameObject spellPrefab;
	protected float cooldown;
	/// <summary>
	/// This class never sets it; FinishCooldown clears it, and Spell and FakeSpell skip their work
	/// while it is true.
	/// </summary>
	[HideInInspector] public bool onCooldown;
	protected Texture2D texture;
	protected AudioClip audioClip;
	
	
	protected CharacterSkillHandler skillHandler;
	
	// ########################################################################
	
	// Only skills that require manually casting set this to false (e.g. pushprojectile set to false by default, set to true on awake)
	protected bool autocast;
	
	// ########################################################################
	
	public int SkillNumber {
		set { skillNumber = value; }
	}
	
	protected virtual void Awake() {
		// Awake runs inside AddComponent, so the handler and its intController must already be on
		// this object and assigned.
		skillHandler = GetComponent<CharacterSkillHandler>();
		
		// ########################################################################
		
		int skillIndex = -1;
		// id must be set before this runs. It needs a bought entry with a matching id: with
		// several matches the last one wins, and with none skillIndex stays -1.
		for (byte i = 0; i < PlayerStats.skillList.Length; i++) {
			if (PlayerStats.skillList[i].id == id && PlayerStats.skillList[i].bought) {
				skillIndex = i;	
			}
		}
		
		SkillTemplate skillTemplate = PlayerStats.skillList[skillIndex];
		
		// ########################################################################
		
		damage = skillTemplate.damage;
		radius = skillTemplate.radius;
		force = skillTemplate.force;
		range = skillTemplate.range;
		speed = skillTemplate.speed;
		ticks = skillTemplate.ticks;
		timePerTick = skillTemplate.timePerTick;
		animationName = skillTemplate.animationName;
		spellPrefab = skillTemplate.spellPrefab;
		cooldown = skillTemplate.cooldown;
		texture = skillTemplate.texture;
		audioClip = skillTemplate.audio;
		
		// An id that equals more than one slot name fills each of those slots.
		if (id ==  PlayerStats.skillBasicName) {
			skillHandler.intController.skillInfo[0].cooldown = cooldown;
			skillHandler.intController.skillInfo[0].iconTexture = texture;
		}
		if (id ==  PlayerStats.skillSupportName) {
			skillHandler.intController.skillInfo[1].cooldown = cooldown;
			skillHandler.intController.skillInfo[1].iconTexture = texture;
		}
		if (id ==  PlayerStats.skillAdvancedName) {
			skillHandler.intController.skillInfo[2].cooldown = cooldown;
			skillHandler.intController.skillInfo[2].iconTexture = texture;
		}
		if (id ==  PlayerStats.skillUltimateName) {
			skillHandler.intController.skillInfo[3].cooldown = cooldown;
			skillHandler.intController.skillInfo[3].iconTexture = texture;
		}
		
		// Modifiers are percentages: damage 50 with a modifier of 20 becomes 50 × (1 + 0.2) = 60.
		// Any class other than melee, in any letter case, uses the spell modifier.
		if (skillTemplate.skillClass.ToLower() == "melee") {
			damage *= 1 + PlayerStats.meleeModifier * 0.01f;
		}
		else {
			damage *= 1 + PlayerStats.spellModifier * 0.01f;
		}
	}
	
	// Called when the skill is casted /////////////
	public virtual IEnumerator Spell() {
		// Waiting for end of frame defers the checks until the current frame has been drawn.
		yield return new WaitForEndOfFrame();
		if (!skillHandler.SkillLocked && !onCooldown) {
			if (autocast) {
				if (id == PlayerStats.skillBasicName) {
					// Puts the autocast marker just in front (z −0.2) of this skill's slot holder;
					// a cast without autocast moves it to the origin instead.
					skillHandler.intController.autocastDisplay.position = skillHandler.intController.skillHolders[0].position + new Vector3(0, 0, -0.2f);
				}
				if (id == PlayerStats.skillSupportName) {
					skillHandler.intController.autocastDisplay.position = skillHandler.intController.skillHolders[1].position + new Vector3(0, 0, -0.2f);
				}
				if (id == PlayerStats.skillAdvancedName) {
					skillHandler.intController.autocastDisplay.position = skillHandler.intController.skillHolders[2].position + new Vector3(0, 0, -0.2f);
				}
				if (id == PlayerStats.skillUltimateName) {
					skillHandler.intController.autocastDisplay.position = skillHandler.intController.skillHolders[3].position + new Vector3(0, 0, -0.2f);
				}
			}
			else {
				skillHandler.intController.autocastDisplay.position = Vector3.zero;
			}
		}
	}
	
	protected IEnumerator FakeSpell() {
		yield return new WaitForEndOfFrame();
		
		if (!skillHandler.SkillLocked && !onCooldown) {
			if (autocast) {
				if (id == PlayerStats.skillBasicName) {
					skillHandler.intController.autocastDisplay.position = skillHandler.intController.skillHolders[0].position + new Vector3(0, 0, -0.2f);
				}
				if (id == PlayerStats.skillSupportName) {
					skillHandler.intController.autocastDisplay.position = skillHandler.intController.skillHolders[1].position + new Vector3(0, 0, -0.2f);
				}
				if (id == PlayerStats.skillAdvancedName) {
					skillHandler.intController.autocastDisplay.position = skillHandler.intController.skillHolders[2].position + new Vector3(0, 0, -0.2f);
				}
				if (id == PlayerStats.skillUltimateName) {
					skillHandler.intController.autocastDisplay.position = skillHandler.intController.skillHolders[3].position + new Vector3(0, 0, -0.2f);
				}
			}
			else {
				skillHandler.intController.autocastDisplay.position = Vector3.zero;
			}
		}
	}
	
	// Called when cast button is released, the target is where the the cast was released ///////
	public virtual IEnumerator SpellCast(Vector3 position) {
		// The default does nothing after the frame wait; skills cast on release override it.
		yield return new WaitForEndOfFrame();
	}
	
	// A skill on cooldown will not be casted ////////
	// This is mainly to prevent double casting (accidentily) and cheating
	protected IEnumerator FinishCooldown(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		onCooldown = false;
		
		// While the level runs, an autocast skill that is still the selected one casts itself
		// again. Once the level has ended, the selection is cleared to -1 instead.
		if (!MobileGlobal.levelEnded) {
			if (autocast && PlayerStats.selectedSkillNumber == skillNumber) {
				StartCoroutine(Spell());
			}
		}
		else {
			PlayerStats.selectedSkillNumber = -1;
		}
	}
	
	/// <summary>
	/// Starts the interface countdown for this skill's slot by filling its timer with the full
	/// cooldown.
	/// </summary>
	protected void AssignCooldown() {
		if (id == PlayerStats.skillBasicName) {
			skillHandler.intController.skillInfo[0].cooldownTimer = cooldown;
		}
		if (id == PlayerStats.skillSupportName) {
			skillHandler.intController.skillInfo[1].cooldownTimer = cooldown;
		}
		if (id == PlayerStats.skillAdvancedName) {
			skillHandler.intController.skillInfo[2].cooldownTimer = cooldown;
		}
		if (id == PlayerStats.skillUltimateName) {
			skillHandler.intController.skillInfo[3].cooldownTimer = cooldown;
		}
	}
}
