/*
 * Runs a shop screen that lists weapons or potions, previews a weapon on the character's hands and
 * sells items for gold or diamonds. Start records where the list begins, loads the row prefabs,
 * applies the equipped weapons and fills the melee list. Each Populate method rebuilds the rows
 * under shopItens, and FillWeaponStatus builds one weapon row and adds it to activeItens. Row
 * clicks come back through SelectWeapon, EquipWeapon and the Buy methods, which change PlayerStats
 * or ItemShopGlobal and then rebuild the list. PlayerStats holds the equipped values, and
 * ItemShopGlobal holds the values being previewed.
 */
using UnityEngine;

public class ItemShopHandler : MonoBehaviour
{
	/// <summary>
	/// Copied to itemScroll in Start.
	/// </summary>
	public int objectsVisible;
	public Transform mainHandTransform;
	public Transform offHandTransform;
	public Transform shopItens;
	/// <summary>
	/// Saved in Start so a list refresh can move the rows back to their first position.
	/// </summary>
	private Vector3 shopItensInitialPos;
	public ScrollableObject itemScroll;
	public ItemShopPlayerStatus currentStatus;
	public ItemShopPlayerStatus equippedStatus;
	public Texture2D meleeWeaponIcon;
	public Texture2D spellWeaponIcon;
	public GameObject meleeSelectedCategory;
	public GameObject magicSelectedCategory;
	public GameObject potionSelectedCategory;
	public Texture2D redBuyGoldButton;
	public Texture2D redBuyDiamondButton;
		
	/// <summary>
	/// Vertical spacing between weapon rows in shopItens local space; the scroller is given the
	/// same value.
	/// </summary>
	private float objectDistance;
	/// <summary>
	/// Weapons shown in the current list; a row's itemNumber and the Buy methods' argument are
	/// indexes into it.
	/// </summary>
	private System.Collections.Generic.List<WeaponTemplate> possibleWeapons;
	private GameObject weaponItemPrefab;
	private GameObject potionItemPrefab;
	/// <summary>
	/// Set only by PopulatePotions(true); a later PopulatePotions(false) reuses this row and only
	/// updates its texts.
	/// </summary>
	private ItemShopItemPotionBehaviour potionBehaviour;
	/// <summary>
	/// Weapon rows built by the last refresh, used to close every row's info panel at once.
	/// </summary>
	private System.Collections.Generic.List<GameObject> activeItens;
		
	void Start ()
	{
		// This must be captured before PopulateMeleeWeapons(true) moves shopItens back to it.
		shopItensInitialPos = shopItens.position;
		weaponItemPrefab = (GameObject) Resources.Load ("itemShopItemWeaponPrefab");
		potionItemPrefab = (GameObject) Resources.Load ("itemShopItemPotionPrefab");
		
		objectDistance = 1.2f;
		itemScroll.objectDistance = objectDistance;
		
		// This sets the PlayerStats modifiers before the rows are built, so FillWeaponStatus
		// compares against the equipped weapons. activeItens is still null here, which
		// ResetEquippedStatus allows for.
		EquipDefaultWeapon ();

		meleeSelectedCategory.active = false; magicSelectedCategory.active = false; potionSelectedCategory.active = false;
		// true moves the list back to its first position.
		PopulateMeleeWeapons (true);
		
		ItemShopGlobal.meleeModifier = PlayerStats.meleeModifier;
		ItemShopGlobal.spellModifier = PlayerStats.spellModifier;
		ItemShopGlobal.healthModifierMelee = PlayerStats.healthModifierMelee;
		ItemShopGlobal.healthModifierSpell = PlayerStats.healthModifierSpell;
		
		itemScroll.objectsVisible = this.objectsVisible;
	}
	
	void ChangeCurrentStatus ()
	{
		currentStatus.meleeValue.text = "+" + PlayerStats.meleeModifier.ToString () + "%";
		currentStatus.spellValue.text = "+" + PlayerStats.spellModifier.ToString () + "%";
		// Health is 50 plus both weapon health modifiers plus ten per level; for example level 3
		// with modifiers 20 and 10 gives 50 + 20 + 10 + 30 = 110.
		currentStatus.healthValue.text = (50f + PlayerStats.healthModifierMelee + PlayerStats.healthModifierSpell + (PlayerStats.playerLevel * 10f)).ToString ();
	}
	
	/// <summary>
	/// Same layout as ChangeCurrentStatus, but it reads the previewed ItemShopGlobal values.
	/// </summary>
	void ChangeEquippedStatus ()
	{
		equippedStatus.meleeValue.text = "+" + ItemShopGlobal.meleeModifier.ToString () + "%";
		equippedStatus.spellValue.text = "+" + ItemShopGlobal.spellModifier.ToString () + "%";
		equippedStatus.healthValue.text = (50f + ItemShopGlobal.healthModifierMelee + ItemShopGlobal.healthModifierSpell + (PlayerStats.playerLevel * 10f)).ToString ();
	}
	
	/// <summary>
	/// Clears the preview panel and closes the info view on every row.
	/// </summary>
	void ResetEquippedStatus ()
	{
		equippedStatus.meleeValue.text = "--";
		equippedStatus.spellValue.text = "--";
		equippedStatus.healthValue.text = "--";
		
		if (activeItens != null) {
			for (int i = 0; i < activeItens.Count; i++) {
				activeItens [i].SendMessage ("DeactivateInfos", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
		
	/// <summary>
	/// Rebuilds the list with main-hand weapons. When section is true the list also scrolls back to
	/// the top; purchases and equips pass false so the view stays where it is.
	/// </summary>
	private void PopulateMeleeWeapons (bool section)
	{
		meleeSelectedCategory.active = true; magicSelectedCategory.active = false; potionSelectedCategory.active = false;
		
		if (section) {
			shopItens.position = shopItensInitialPos;
			itemScroll.targetPosition = shopItensInitialPos;
		}
		
		// Destroy takes effect at the end of the frame, so the old rows stay until then while the
		// new ones are added.
		foreach (Transform child in shopItens) {
			if (child != shopItens)
				GameObject.Destroy (child.gameObject);
		}
		
		possibleWeapons = new System.Collections.Generic.List<WeaponTemplate> ();
		
		for (int i = 0; i < PlayerStats.weaponList.Length; i++) {
			// Keeps main-hand weapons, except the one with id melee00 and the one already equipped
			// in the main hand.
			if (PlayerStats.weaponList [i].mainHand && PlayerStats.weaponList [i].weaponId != "melee00" && PlayerStats.weaponList [i].weaponId != PlayerStats.mainHandWeapon) {
				possibleWeapons.Add (PlayerStats.weaponList [i]);
			}
		}
		
		// The scroller's item count follows the filtered list.
		itemScroll.totalItens = possibleWeapons.Count;
		activeItens = new System.Collections.Generic.List<GameObject> ();
		
		for (int i = 0; i < possibleWeapons.Count; i++) {
			FillWeaponStatus (i);
		}
	}
		
	/// <summary>
	/// Same steps as PopulateMeleeWeapons, for off-hand weapons. It leaves out spell00 and the
	/// weapon already equipped in the off hand.
	/// </summary>
	private void PopulateMagicWeapons (bool section)
	{
		meleeSelectedCategory.active = false; magicSelectedCategory.active = true; potionSelectedCategory.active = false;
		
		if (section) {
			shopItens.position = shopItensInitialPos;
			itemScroll.targetPosition = shopItensInitialPos;
		}
		
		foreach (Transform child in shopItens) {
			if (child != shopItens)
				GameObject.Destroy (child.gameObject);
		}
		
		possibleWeapons = new System.Collections.Generic.List<WeaponTemplate> ();
		
		for (int i = 0; i < PlayerStats.weaponList.Length; i++) {
			if (!PlayerStats.weaponList [i].mainHand && PlayerStats.weaponList [i].weaponId != "spell00" && PlayerStats.weaponList [i].weaponId != PlayerStats.offHandWeapon) {
				possibleWeapons.Add (PlayerStats.weaponList [i]);
			}
		}
		
		itemScroll.totalItens = possibleWeapons.Count;
		activeItens = new System.Collections.Generic.List<GameObject> ();
		
		for (int i = 0; i < possibleWeapons.Count; i++) {
			FillWeaponStatus (i);
		}
	}
	
	/// <summary>
	/// With section true it replaces the list with a single potion row. With false it only
	/// refreshes prices, stock and button colours on the row made earlier, so the first call must
	/// pass true.
	/// </summary>
	void PopulatePotions (bool section)
	{
		meleeSelectedCategory.active = false; magicSelectedCategory.active = false; potionSelectedCategory.active = true;
		
		if (section) {
			shopItens.position = shopItensInitialPos;
			itemScroll.targetPosition = shopItensInitialPos;

			foreach (Transform child in shopItens) {
				if (child != shopItens)
					GameObject.Destroy (child.gameObject);
			}

			itemScroll.totalItens = -10;
		
			GameObject potion = (GameObject)Instantiate (potionItemPrefab);
			
			potion.transform.parent = shopItens;
			potion.transform.localPosition = new Vector3 (0f, 0f, 0f);
			potion.transform.localEulerAngles = new Vector3 (0f, 180f, 0f);
			potion.transform.localScale = Vector3.one;
			
			potionBehaviour = potion.GetComponent<ItemShopItemPotionBehaviour> ();
		}
		
		// The gold price is round((5 + bought) * (1 + bought * 0.1)): 0 bought costs 5, 10 bought
		// costs 15 * 2 = 30, and 20 bought costs 25 * 3 = 75.
		potionBehaviour.itemPriceGold.text = Mathf.RoundToInt ((5 + MobileStats.potionsBought) * (1 + MobileStats.potionsBought * 0.1f)).ToString ();
		// The diamond price is the gold price divided by 50 and rounded up: 5 or 30 gold gives 1,
		// and 75 gold gives 2.
		potionBehaviour.itemPriceDiamond.text = Mathf.CeilToInt (Mathf.RoundToInt ((5 + MobileStats.potionsBought) * (1 + MobileStats.potionsBought * 0.1f)) / 50f).ToString ();
		
		potionBehaviour.itemPotionQuantity.text = MobileStats.potions.ToString ();
		
		// Marks a buy button red when the player can't afford that price.
		if (Mathf.RoundToInt ((5 + MobileStats.potionsBought) * (1 + MobileStats.potionsBought * 0.1f)) > PlayerStats.gold) {
			potionBehaviour.itemBuyGoldRenderer.material.mainTexture = redBuyGoldButton;
		}
		
		if (Mathf.CeilToInt (Mathf.RoundToInt ((5 + MobileStats.potionsBought) * (1 + MobileStats.potionsBought * 0.1f)) / 50f) > PlayerStats.diamond) {
			potionBehaviour.itemBuyDiamondRenderer.material.mainTexture = redBuyDiamondButton;
		}
	}
	
	/// <summary>
	/// Charges the current gold price, adds one potion and raises potionsBought, which makes the
	/// next potion cost more. A click the player can't pay for only plays a sound.
	/// </summary>
	void BuyPotionGold ()
	{
		if (Mathf.RoundToInt ((5 + MobileStats.potionsBought) * (1 + MobileStats.potionsBought * 0.1f)) <= PlayerStats.gold) {
			SoundManager.PlaySound (SoundManager.clipGenericGold, transform);
			PlayerStats.gold -= Mathf.RoundToInt ((5 + MobileStats.potionsBought) * (1 + MobileStats.potionsBought * 0.1f));
			MobileStats.potions++;
			MobileStats.potionsBought++;
			PopulatePotions (false);
		} else {
			SoundManager.PlaySound (SoundManager.clipGenericClick, transform);
		}
	}
	
	/// <summary>
	/// Same as BuyPotionGold, but it charges diamonds using the diamond price.
	/// </summary>
	void BuyPotionDiamond ()
	{
		if (Mathf.CeilToInt (Mathf.RoundToInt ((5 + MobileStats.potionsBought) * (1 + MobileStats.potionsBought * 0.1f)) / 50f) <= PlayerStats.diamond) {
			SoundManager.PlaySound (SoundManager.clipGenericDiamond, transform);
			PlayerStats.diamond -= Mathf.CeilToInt (Mathf.RoundToInt ((5 + MobileStats.potionsBought) * (1 + MobileStats.potionsBought * 0.1f)) / 50f);
			MobileStats.potions++;
			MobileStats.potionsBought++;
			PopulatePotions (false);		
		} else {
			SoundManager.PlaySound (SoundManager.clipGenericClick, transform);
		}
	}
	
	/// <summary>
	/// Builds the row for possibleWeapons[index] and places it in the list. Only one group of
	/// buttons is shown: level too low, equip or equipped for owned weapons, or the two buy buttons
	/// for weapons not yet bought.
	/// </summary>
	private void FillWeaponStatus (int index)
	{
		GameObject weaponItem = (GameObject)Instantiate (weaponItemPrefab);
		
		ItemShopItemWeaponBehaviour weaponBehav = weaponItem.GetComponent<ItemShopItemWeaponBehaviour> ();
		
		weaponBehav.itemLevelRequired.text = "Lv." + possibleWeapons [index].levelRequired.ToString ();
		
		// A locked weapon still shows its prices, using the low-level text fields.
		if (possibleWeapons [index].levelRequired > PlayerStats.playerLevel) {
			weaponBehav.itemBuyGold.SetActiveRecursively (false);
			weaponBehav.itemBuyDiamond.SetActiveRecursively (false);
			weaponBehav.itemEquip.SetActiveRecursively (false);
			weaponBehav.itemEquipped.SetActiveRecursively (false);
			weaponBehav.itemLevelTooLow.SetActiveRecursively (true);
			
			weaponBehav.itemPriceGoldLowLevel.text = possibleWeapons [index].priceGold.ToString ();
			weaponBehav.itemPriceDiamondLowLevel.text = possibleWeapons [index].priceMoney.ToString ();
		} else {
			weaponBehav.itemLevelTooLow.SetActiveRecursively (false);
				
			if (possibleWeapons [index].bought) {
				weaponBehav.itemBuyGold.SetActiveRecursively (false);
				weaponBehav.itemBuyDiamond.SetActiveRecursively (false);
				
				if (possibleWeapons [index].weaponId == PlayerStats.mainHandWeapon || possibleWeapons [index].weaponId == PlayerStats.offHandWeapon) {
					weaponBehav.itemEquip.SetActiveRecursively (false);
					weaponBehav.itemEquipped.SetActiveRecursively (true);
				} else {
					weaponBehav.itemEquipped.SetActiveRecursively (false);
					weaponBehav.itemEquip.SetActiveRecursively (true);
				}
			} else {
				weaponBehav.itemEquip.SetActiveRecursively (false);
				weaponBehav.itemEquipped.SetActiveRecursively (false);
				weaponBehav.itemBuyGold.SetActiveRecursively (true);
				weaponBehav.itemBuyDiamond.SetActiveRecursively (true);
				
				// A buy button turns red when its price is more than the currency the player has.
				weaponBehav.itemPriceGold.text = possibleWeapons [index].priceGold.ToString ();
				weaponBehav.itemPriceDiamond.text = possibleWeapons [index].priceMoney.ToString ();
					if (possibleWeapons [index].priceGold > PlayerStats.gold) {
						weaponBehav.itemBuyGoldRenderer.material.mainTexture = redBuyGoldButton;
					}
					if (possibleWeapons [index].priceMoney > PlayerStats.diamond) {
						weaponBehav.itemBuyDiamondRenderer.material.mainTexture = redBuyDiamondButton;
					}
			}
		}
		
		weaponBehav.itemInfoContainer.SetActiveRecursively (false);
		
		weaponBehav.itemTitle.text = LanguageDictionary.stringValues [possibleWeapons [index].weaponId];
		
		// Main-hand weapons are compared on melee damage and off-hand weapons on spell damage.
		// Health is compared with the equipped weapon's health in the same hand. Green means
		// higher, white means equal and red means lower.
		if (possibleWeapons [index].mainHand) {
			weaponBehav.itemDamageModifier.text = "+" + possibleWeapons [index].meleeModifier.ToString () + "%";
			if (possibleWeapons [index].meleeModifier > PlayerStats.meleeModifier) {
				weaponBehav.itemDamageModifier.renderer.material.color = new Color (0f, 1f, 0f, 1);
			} else if (possibleWeapons [index].meleeModifier == PlayerStats.meleeModifier) {
				weaponBehav.itemDamageModifier.renderer.material.color = new Color (1f, 1f, 1f, 1);
			} else {
				weaponBehav.itemDamageModifier.renderer.material.color = new Color (1f, 0f, 0f, 1);
			}
			
			if (possibleWeapons [index].healthModifier > PlayerStats.healthModifierMelee) {
				weaponBehav.itemHealthModifier.renderer.material.color = new Color (0f, 1f, 0f, 1);
			} else if (possibleWeapons [index].healthModifier == PlayerStats.healthModifierMelee) {
				weaponBehav.itemHealthModifier.renderer.material.color = new Color (1f, 1f, 1f, 1);
			} else {
				weaponBehav.itemHealthModifier.renderer.material.color = new Color (1f, 0f, 0f, 1);
			}
		} else {
			weaponBehav.itemDamageModifier.text = "+" + possibleWeapons [index].spellModifier.ToString () + "%";
			if (possibleWeapons [index].spellModifier > PlayerStats.spellModifier) {
				weaponBehav.itemDamageModifier.renderer.material.color = new Color (0f, 1f, 0f, 1);
			} else if (possibleWeapons [index].spellModifier == PlayerStats.spellModifier) {
				weaponBehav.itemDamageModifier.renderer.material.color = new Color (1f, 1f, 1f, 1);
			} else {
				weaponBehav.itemDamageModifier.renderer.material.color = new Color (1f, 0f, 0f, 1);
			}
			
			if (possibleWeapons [index].healthModifier > PlayerStats.healthModifierSpell) {
				weaponBehav.itemHealthModifier.renderer.material.color = new Color (0f, 1f, 0f, 1);
			} else if (possibleWeapons [index].healthModifier == PlayerStats.healthModifierSpell) {
				weaponBehav.itemHealthModifier.renderer.material.color = new Color (1f, 1f, 1f, 1);
			} else {
				weaponBehav.itemHealthModifier.renderer.material.color = new Color (1f, 0f, 0f, 1);
			}
		}
		
		weaponBehav.itemHealthModifier.text = "+" + possibleWeapons [index].healthModifier.ToString ();
		
		weaponBehav.itemDisplayImage.material.mainTexture = possibleWeapons [index].weaponIcon;
		weaponBehav.itemTypeIcon.material.mainTexture = possibleWeapons [index].mainHand ? meleeWeaponIcon : spellWeaponIcon;

		// ItemShopItemWeaponBehaviour returns these values to SelectWeapon when its row is
		// clicked.
		weaponBehav.itemNumber = index;
		weaponBehav.weaponId = possibleWeapons [index].weaponId;
		weaponBehav.itemHandler = this;
		// The parent is set first so the local position, rotation and scale below are measured
		// from shopItens.
		weaponItem.transform.parent = shopItens;
		// Rows are stacked downward: index 3 sits at y = 1.2 * -3 = -3.6.
		weaponItem.transform.localPosition = new Vector3 (0f, objectDistance * -index, 0f);
		weaponItem.transform.localEulerAngles = new Vector3 (0f, 180f, 0f);
		weaponItem.transform.localScale = Vector3.one;

		activeItens.Add (weaponItem);
	}
		
	/// <summary>
	/// Previews a weapon without equipping it. It closes every row's info panel, finds the weapon
	/// in PlayerStats.weaponList, stores that hand's modifiers in ItemShopGlobal, updates the
	/// preview panel and shows the model. An unknown id does nothing after the panels are closed.
	/// </summary>
	public void SelectWeapon (string weapId)
	{
		int number = -1;
			
		for (int i = 0; i < activeItens.Count; i++) {
			activeItens [i].SendMessage ("DeactivateInfos", SendMessageOptions.DontRequireReceiver);
		}
		
		// The loop doesn't stop at a match, so if an id appears twice the last one is used.
		for (int i = 0; i < PlayerStats.weaponList.Length; i++) {
			if (weapId == PlayerStats.weaponList [i].weaponId) {
				number = i;
			}
		}
			

		if (number != -1) {
			if (PlayerStats.weaponList [number].mainHand) {
				ItemShopGlobal.mainHandWeapon = PlayerStats.weaponList [number].weaponId;
				ItemShopGlobal.healthModifierMelee = PlayerStats.weaponList [number].healthModifier;
				ItemShopGlobal.meleeModifier = PlayerStats.weaponList [number].meleeModifier;
			} else {
				ItemShopGlobal.offHandWeapon = PlayerStats.weaponList [number].weaponId;
				ItemShopGlobal.healthModifierSpell = PlayerStats.weaponList [number].healthModifier;
				ItemShopGlobal.spellModifier = PlayerStats.weaponList [number].spellModifier;
			}
			
			ChangeEquippedStatus ();
			ShowWeapon (number);
		}
	}

	/// <summary>
	/// Makes the weapon the equipped one for its hand. EquipDefaultWeapon then applies its
	/// modifiers and resets the preview, and the list is rebuilt without scrolling; because the
	/// equipped weapon is filtered out, its row leaves the list.
	/// </summary>
	public void EquipWeapon (string weapId)
	{
		for (int i = 0; i < PlayerStats.weaponList.Length; i++) {
			if (PlayerStats.weaponList [i].weaponId == weapId) {				
				if (PlayerStats.weaponList [i].mainHand) {
					PlayerStats.mainHandWeapon = weapId;
					EquipDefaultWeapon ();
					PopulateMeleeWeapons (false);
				} else {
					PlayerStats.offHandWeapon = weapId;
					EquipDefaultWeapon ();
					PopulateMagicWeapons (false);
				}
			}
		}
	}
		
	/// <summary>
	/// Replaces the model held in the weapon's hand with a new copy of its prefab.
	/// </summary>
	public void ShowWeapon (int number)
	{
		GameObject newWeap = null;
		
		if (PlayerStats.weaponList [number].mainHand) {
			foreach (Transform child in mainHandTransform) {
				if (child != mainHandTransform)
					GameObject.Destroy (child.gameObject);
			}
			// The parent is set after creation, so the local values set below place the model on
			// the hand transform.
			newWeap = (GameObject)Instantiate (PlayerStats.weaponList [number].weaponPrefab, Vector3.zero, Quaternion.identity);	
			newWeap.transform.parent = mainHandTransform;
		} else {
			foreach (Transform child in offHandTransform) {
				if (child != offHandTransform)
					GameObject.Destroy (child.gameObject);
			}
			newWeap = (GameObject)Instantiate (PlayerStats.weaponList [number].weaponPrefab, Vector3.zero, Quaternion.identity);
			newWeap.transform.parent = offHandTransform;
		}
		
		newWeap.transform.localScale = Vector3.one;
		newWeap.transform.localPosition = Vector3.zero;
		newWeap.transform.localEulerAngles = Vector3.zero;
	}
	
	/// <summary>
	/// Makes PlayerStats match the weapons in mainHandWeapon and offHandWeapon and shows their
	/// models. It then copies the same values into ItemShopGlobal and clears the preview, so any
	/// weapon being previewed is dropped.
	/// </summary>
	public void EquipDefaultWeapon ()
	{
		for (int i = 0; i < PlayerStats.weaponList.Length; i++) {
			
			if (PlayerStats.weaponList [i].weaponId == PlayerStats.mainHandWeapon) {
				PlayerStats.meleeModifier = PlayerStats.weaponList [i].meleeModifier;
				PlayerStats.healthModifierMelee = PlayerStats.weaponList [i].healthModifier;
				ShowWeapon (i);
			}
			
			if (PlayerStats.weaponList [i].weaponId == PlayerStats.offHandWeapon) {
				PlayerStats.spellModifier = PlayerStats.weaponList [i].spellModifier;
				PlayerStats.healthModifierSpell = PlayerStats.weaponList [i].healthModifier;
				ShowWeapon (i);
			}
		}
		
		ChangeCurrentStatus ();
		ItemShopGlobal.meleeModifier = PlayerStats.meleeModifier;
		ItemShopGlobal.spellModifier = PlayerStats.spellModifier;
		ItemShopGlobal.healthModifierMelee = PlayerStats.healthModifierMelee;
		ItemShopGlobal.healthModifierSpell = PlayerStats.healthModifierSpell;
		ResetEquippedStatus ();
	}
			
	/// <summary>
	/// itemNumber indexes possibleWeapons. If the player can pay, the price is taken, the weapon is
	/// marked bought and its hand's list is rebuilt so the row shows Equip; if not, only a click
	/// sound plays.
	/// </summary>
	public void BuyWeaponGold (int itemNumber)
	{
		if (possibleWeapons [itemNumber].priceGold <= PlayerStats.gold) {
			SoundManager.PlaySound (SoundManager.clipGenericGold, transform);
			PlayerStats.gold -= possibleWeapons [itemNumber].priceGold;
			possibleWeapons [itemNumber].bought = true;
			if (possibleWeapons [itemNumber].mainHand) {
				PopulateMeleeWeapons (false);
			} else {
				PopulateMagicWeapons (false);
			}
		} else {
			SoundManager.PlaySound (SoundManager.clipGenericClick, transform);
		}
	}
	
	/// <summary>
	/// Same flow as BuyWeaponGold, but it checks and charges priceMoney against diamonds.
	/// </summary>
	public void BuyWeaponDiamond (int itemNumber)
	{
		if (possibleWeapons [itemNumber].priceMoney <= PlayerStats.diamond) {
			SoundManager.PlaySound (SoundManager.clipGenericGold, transform);
			PlayerStats.diamond -= possibleWeapons [itemNumber].priceMoney;
			possibleWeapons [itemNumber].bought = true;
			if (possibleWeapons [itemNumber].mainHand) {
				PopulateMeleeWeapons (false);
			} else {
				PopulateMagicWeapons (false);
			}
		} else {
			SoundManager.PlaySound (SoundManager.clipGenericClick, transform);
		}
	}
}
