/*
 * Static, app-wide record of the player's save slot, currencies, level, weapons and chosen skills.
 */
using UnityEngine;

public static class PlayerStats 
{
    public static string slotName;
    public static float gold;
    public static float diamond;
    
    public static float playerLevel;
    public static float[] playerLevelList;
    public static float playerExperience;
    
    public static WeaponTemplate[] weaponList;
    public static string mainHandWeapon, offHandWeapon;
    public static float meleeModifier, spellModifier;
    public static float healthModifierMelee, healthModifierSpell;
    
    public static SkillTemplate[] skillList;
    
    /// <summary>
    /// The skill names double as type names: the tutorial adds a component named "Skill" plus
    /// skillBasicName.
    /// </summary>
    public static string skillBasicName, skillSupportName, skillAdvancedName, skillUltimateName;
    /// <summary>
    /// A value of -1 means no skill is selected, and the tutorial waits while it holds -1.
    /// </summary>
    public static int selectedSkillNumber;
    public static float selectedSkillRange;
    
    public static PlayerHealthHandler healthHandler;
}
