/*
 * Static weapon names and melee, spell and health modifiers, readable from any scene.
 */
using UnityEngine;

public static class ItemShopGlobal 
{
    public static string mainHandWeapon, offHandWeapon;
    public static float meleeModifier, spellModifier;
    public static float healthModifierMelee, healthModifierSpell;
}
