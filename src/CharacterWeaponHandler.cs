using UnityEngine;

public class CharacterWeaponHandler : MonoBehaviour
{
	private Transform mainHandTransform;
	private Transform offHandTransform;
	
	public Transform MainHandTransform {
		set { mainHandTransform = value; }
	}

	public Transform OffHandTransform {
		set { offHandTransform = value; }
	}

	/// <summary>
	/// Looks up both equipped weapons by id, copies their bonuses into PlayerStats, then fits the
	/// models.
	/// </summary>
	private void Start() {
		GameObject mainHandWeaponPrefab = null;
		GameObject offHandWeaponPrefab = null;
		// The whole list is scanned with no break, so for a repeated id the last match wins. One
		// entry can fill both hands.
		for (int i = 0; i < PlayerStats.weaponList.Length; i++) {
			if (PlayerStats.weaponList[i].weaponId == PlayerStats.mainHandWeapon) {
				mainHandWeaponPrefab = PlayerStats.weaponList[i].weaponPrefab;
				// Update the main hand weapon modifier for the character (this allows it to go wheter specific weapon is in hand or not)
				PlayerStats.meleeModifier = PlayerStats.weaponList[i].meleeModifier;
				PlayerStats.healthModifierMelee = PlayerStats.weaponList[i].healthModifier;
			}
			
			if (PlayerStats.weaponList[i].weaponId == PlayerStats.offHandWeapon) {
				offHandWeaponPrefab = PlayerStats.weaponList[i].weaponPrefab;
				// Update the off hand weapon modifier for the character (this allows it to go wheter specific weapon is in hand or not)
				PlayerStats.spellModifier = PlayerStats.weaponList[i].spellModifier;
				PlayerStats.healthModifierSpell = PlayerStats.weaponList[i].healthModifier;
			}
		}

		GameObject mainHandWeaponInstance = (GameObject) Instantiate(mainHandWeaponPrefab, Vector3.zero, Quaternion.identity);
		// Parenting keeps the world pose, so local scale, position and rotation are reset
		// afterwards to sit exactly on the hand.
		mainHandWeaponInstance.transform.parent = mainHandTransform;
		mainHandWeaponInstance.transform.localScale = Vector3.one;
		mainHandWeaponInstance.transform.localPosition = Vector3.zero;
		mainHandWeaponInstance.transform.localEulerAngles = Vector3.zero;
		
		GameObject offHandWeaponInstance = (GameObject) Instantiate(offHandWeaponPrefab, Vector3.zero, Quaternion.identity);
		offHandWeaponInstance.transform.parent = offHandTransform;
		offHandWeaponInstance.transform.localScale = Vector3.one;
		offHandWeaponInstance.transform.localPosition  = Vector3.zero;
		offHandWeaponInstance.transform.localEulerAngles = Vector3.zero;
	}
}
