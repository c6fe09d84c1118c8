using UnityEngine;

/// <summary>
/// Serializable so Unity shows these public fields in the Inspector and saves their values with
/// whatever object holds the template.
/// </summary>
[System.Serializable]
public class SkillTemplate{
	
	/* These are the non-optional attributes. */
	public string id;
	public float cooldown;
	public float range;
	public float damage;
	public float force;
	public float speed;
	public float radius;
	public float ticks;
	public float timePerTick;
	
	public string animationName;
	
	/// <summary>
	/// These Unity object references stay null unless assigned in the Inspector or by code.
	/// </summary>
	public GameObject spellPrefab;
	public Texture2D texture;
	public AudioClip audio;
	
	/* All the optional INFORMATION attributes, really*/

	/* spellLevel tells which spell this is and can also be used to rank them from weakest to strongest.
	 * Dark Skill -6 (U key)
	 * Zeta Lightning -5 (U key)
	 * Sigma Lightning -4 (U key)
	 * Alpha Lightning -2 (U key)
	 * 
	 * Ember Bolt -3 (I key)
	 * Cinder Bolt -1 (I key)
	 * Magma Bolt 0 (I key)
	 * Lava Bolt 1 (I key)
	 * Fire Blaster 2 (I key)
	 * Fire Warrant 3 (I key)
	 * Fire Storm 4 (I key)
	 * 
	 * Fire Trap 5 (O key)
	 * Frost Trap 6 (O key)
	 * Lightning Trap 7 (O key)
	 * 
	 * Tripple Bolt 8 (P key)
	 * Quad Bolt 9 (P key)
	 * Quintuple Bolt 10 (P key)
	 */
	public int spellLevel;
	
	
	/* The two below are used to calculate many modifyers, even the text display.
	 * Really, if you see the modifyer types and think "no", there is just
	 * one thing. Get to work! */
	
	/* This tells to what kind of skill this spell belong to, and what type of element it is.
	 * WILL FREAK OUT IF INCORRECT NEEDS TO BE ONE OF ONLY:
	 * 
	 * Spells
	 * - Bolt 
	 * - Bolts 
	 * - Trap 
	 * - Lightning
	 * 
	 * Melees
	 * - Melee
	 * - Fire Melee 
	 * - Frost Melee 
	 * - Lightning Melee
	 * 
	 * LONGEST != ONLY SHORTEST ftw!
	 */
	public string skillType;
	/*This is used to give the spell a name. */
	public string skillName;
	/* Class is actually the element, was too troublesome to change and needs to be kept.
	 * This goes into the bonus calculations and complete freak when it fails ending in NullPointerExceptions.
	 * It can only be Fire, Frost, Lightning, Poison, or Atomic element.
	 * Example: Any of the FireBolt's classes would be Fire, including FireTrap, FireBlaster...
	 */
	public string skillClass;
	/* This goes in the end for modifications, like "+10% Area Burn", for example.
	 *  - Damage * 1.05f
	 *  - Damage + 10
	 *  - Area 
	 *  - Burning
	 *  - Damage over Time
	 *  - Tripple Bolt
	 *  - Quad Bolt
	 *  - Quintuple Bolt
	 *  - Cinder Bolt
	 *  - Magma Bolt
	 *  - Lava Bolt
	 *  - Fire Blaster
	 *  - Fire Warrant
	 *  - Fire Storm
	 *  - Ember Bolt
	 *  - Poison Chance*1.05f
	 *  - Burn Chance*1.05f
	 *  - Freeze Chance*1.05f
	 *  - Freeze Speed*1.25f
	 *  - Burn Duration*1.25f
	 *  - Poison Duration*1.25f
	 *  - Stun Duration*1.25f
	 *  - Damage*1.1f Poison
	 *  - Damage*1.1f Burn
	 *  - Damage*1.1f Freeze
	 *  - Damage*1.1f Stun     Areas of effect, weapon modifyers will ignore this, monster specific modifyers will have full effect instead.
	  */
	public string damageModifier;
	/* This goes right after damage modifyers, currently unused. */
	public string specialEffects;
	
	
	/* OPTIONALS: If this spell has the bought implementation, these are required on top of the above. 
	 * 
	 * This one is only required for implementations in the future. The gameobject that represents this spell
	 * will only gain this value if a specific skill template is passed to it (to avoid instantiated objects being skills).
	 * These values are, then, carried to their respectives charHandler spellInfo SkillHUDInfo element.
	 */
	public float priceGold;
	/// <summary>
	/// Gold and money are separate float prices. Nothing in this class ties them to bought,
	/// unlocked or levelRequired.
	/// </summary>
	public float priceMoney;
	public bool bought;
	
	/* This one is also optional, for implementations in the future. The gameobject that represents this spell
	 * will only gain it if specific skill template is passed to it (to avoid instantiated objects being skills).
	 */
	public bool unlocked;
	
	/* In some cases, we will have spells that are bought and not unlocked. They will be locked with the
	 * 	a requirement of position below. Use the following doubles, please.
	 * 1 - 1
	 * 2 - 1.1
	 * 3 - 1.2
	 * 4 - 2
	 * 5 - 2.1
	 * 6 - 2.2
	 * 7 - 3
	 * 8 - 3.1
	 * 9 - 3.2
	 * 10 - 4
	 */
	public int levelRequired;
	
}
