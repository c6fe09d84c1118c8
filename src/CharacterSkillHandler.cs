using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the up to four equipped skill components for this character, the single reusable range
/// marker and the throttle for the on-cooldown sound.
/// </summary>
public class CharacterSkillHandler : MonoBehaviour
{	// Transform of the GameObject this component is attached e.g a player/enemy (cached for performance)
	private Transform myTransform;
	
	// Prefab storing the prefab for the skill's area e.g. projectile/radius (set in the Inspector/Editor)
	private GameObject skillAreaPrefab;
	
	// Transform of where the skill's area is placed instantiated at (needed for skills e.g. projectile)
	private Transform skillRangeInstance;
	
	// Damage collider used for NPC spells after they have been instantiated
	private GameObject damageCollider;
	
	// Damage collider used to instantiate a collider for All skillTypes
	// Once instantiated the damage collider script sets the parent of the damage collider to be this GameObject
	// Therefore, damage can be passed on by targeting the parent
	private GameObject damageColliderNew;
	
	// A placeholder for where the damage collider will be placed on the z axis e.g. for a melee attack
	private Transform placeholderDamageFront;
	
	// A placeholder for where the damage collider will be placed on the x axis e.g. for a ranged attack
	private Transform placeholderSpellHand;
	
	// Audioclip that is played when a spell is casted but it's on cooldown
	private AudioClip clipOnCooldown;
	
	// Is some audio already playing for a spell being casted on cooldown
	private bool audioOnCooldown;
	
	// Can spells be casted e.g. when moving spells are locked
	private bool skillLocked;
	
	// ########################################################################
	
	[HideInInspector] public InterfaceController intController;
	[HideInInspector] public CharacterSkillTemplate[] skillTemplates;
	
	// ########################################################################
	
	public Transform MyTransform {
		get { return myTransform; }
		set { myTransform = value; }
	}
	
	public Vector3 MyTransformPos {
		get { return myTransform.position; }
		set { myTransform.position = value; }
	}
	
	public GameObject SkillAreaPrefab {
		set { skillAreaPrefab = value; }
	}
	
	public GameObject DamageCollider {
		get { return damageCollider; }
		set { damageCollider = value; }
	}
	
	public GameObject DamageColliderNew {
		get { return damageColliderNew; }
		set { damageColliderNew = value; }
	}
	
	public Transform PlaceholderDamageFront {
		set { placeholderDamageFront = value; }
	}
	
	public Vector3 PlaceholderDamageFrontPos {
		get { return placeholderDamageFront.position; }
	}
	
	public Transform PlaceholderSpellHand {
		set { placeholderSpellHand = value; }
	}
	
	public Vector3 PlaceholderSpellHandPos {
		get { return placeholderSpellHand.position; }
	}
	
	public AudioClip ClipOnCooldown {
		set { clipOnCooldown = value; }
	}
	
	public bool SkillLocked {
		get { return skillLocked; }
		set { skillLocked = value; }
	}
	
	private void Start() {
		// Fixed slot order: 0 basic, 1 support, 2 advanced, 3 ultimate. A slot whose name is
		// "none" or null stays null.
		skillTemplates = new CharacterSkillTemplate[4];
		if (PlayerStats.skillBasicName != "none" && PlayerStats.skillBasicName != null) {
			// The type is found by name, so a skill named X needs a class "SkillX" deriving from
			// CharacterSkillTemplate. AddComponent runs the skill's Awake at once, and that Awake
			// reads intController, so intController must be assigned before Start.
			skillTemplates[0] = (CharacterSkillTemplate) gameObject.AddComponent("Skill" + PlayerStats.skillBasicName);
			// This is set only after AddComponent returns, so the skill's Awake cannot rely on its
			// slot number.
			skillTemplates[0].SkillNumber = 0;
		}
		if (PlayerStats.skillSupportName != "none" && PlayerStats.skillSupportName != null) {
			skillTemplates[1] = (CharacterSkillTemplate) gameObject.AddComponent("Skill" + PlayerStats.skillSupportName);
			skillTemplates[1].SkillNumber = 1;
		}		
		if (PlayerStats.skillAdvancedName != "none" && PlayerStats.skillAdvancedName != null) {
			skillTemplates[2] = (CharacterSkillTemplate) gameObject.AddComponent("Skill" + PlayerStats.skillAdvancedName);
			skillTemplates[2].SkillNumber = 2;
		}
		if (PlayerStats.skillUltimateName != "none" && PlayerStats.skillUltimateName != null) {
			skillTemplates[3] = (CharacterSkillTemplate) gameObject.AddComponent("Skill" + PlayerStats.skillUltimateName);
			skillTemplates[3].SkillNumber = 3;
		}
		
		// Runs after every slot is filled, so each skill's Awake has already written its cooldown
		// and icon into skillInfo.
		intController.SkillHandlerSet = this;
		intController.AssignCooldowns();
		
		// One marker is made and reused. As a child it follows the character, and it stays hidden
		// until CreateRange.
		GameObject newSkillRange = (GameObject) Instantiate(skillAreaPrefab, myTransform.position, Quaternion.identity);
		skillRangeInstance = newSkillRange.transform;
		skillRangeInstance.parent = myTransform;
		skillRangeInstance.localPosition = new Vector3(0, -3.35f, 0);
		skillRangeInstance.gameObject.active = false;
	}
	
	public void CreateRange(float range) {
		skillRangeInstance.gameObject.active = true;
		// Only x and z scale. For example, range 10 gives an 11 x 1 x 11 marker.
		skillRangeInstance.localScale = new Vector3(range * 1.1f, 1, range * 1.1f);
	}
	
	public void DestroyRange() {
		if (skillRangeInstance.gameObject.active) {
			skillRangeInstance.gameObject.active = false;
		}
	}
	
	/// <summary>
	/// Plays at most once per 0.4 s, however often a cast on cooldown is tried.
	/// </summary>
	public void PlayOnCooldown() {
		if (!audioOnCooldown) {
			SoundManager.PlaySound(clipOnCooldown, myTransform);
			audioOnCooldown = true;
			StartCoroutine(FinishSoundCooldown());
		}
	}
	
	public IEnumerator FinishSoundCooldown() {
		yield return new WaitForSeconds(0.4f);
		audioOnCooldown = false;
	}
}
