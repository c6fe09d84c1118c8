using UnityEngine;

/// <summary>
/// The player's HealthHandler, on the player object. Its maximum health follows the equipped
/// weapons and the level, and it is the handler that bosses and the tutorial potion find in
/// MobileGlobal and PlayerStats.
/// </summary>
public class PlayerHealthHandler : HealthHandler {
	
	protected override void Awake () {
		// The item shop's formula: 50, plus both weapons' health bonuses, plus 10 per level.
		maxHealth = 50f + PlayerStats.healthModifierMelee + PlayerStats.healthModifierSpell + (PlayerStats.playerLevel * 10f);
		base.Awake();
		MobileGlobal.healthHandler = this;
		PlayerStats.healthHandler = this;
	}
}
