using UnityEngine;

/// <summary>
/// Serializable so a weapon list can be edited in the Inspector and saved with its holder.
/// </summary>
[System.Serializable]
public class WeaponTemplate{
	
	/* No optionals for Weapons, you want it? Pay for it. */
	/* This one is the only not optional one, unique for all weapons.      Item ID.*/
	public string weaponId;
	/* Modifyers that will makes the weapons good, and give variety in the end. 
	 * You assign the values and the handler will load it.
	 * Generally, values go from 0 to 1.
	 * 
	 * Excluding healthModifyers, which range from 0 - 1000.
	 */
	public float meleeModifier;
	public float spellModifier;
	public float healthModifier;
	/* The weapon's prefab*/
	public GameObject weaponPrefab;
	
	/// <summary>
	/// Only one flag, so a weapon is either main-hand or it is not.
	/// </summary>
	public bool mainHand;
	
	public Texture2D weaponIcon;
	
	public float priceGold;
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
