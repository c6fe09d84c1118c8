/*
 * Runs the tutorial weapon shop: it fills a scrollable column of rows from PlayerStats.weaponList
 * with either main-hand or off-hand weapons, and handles previewing, buying and equipping them,
 * with most actions gated on TutorialGlobal.currentStep. PlayerStats holds what is owned and
 * equipped, while ItemShopGlobal holds the values of the weapon being previewed, and the two
 * status panels show these side by side. Each row keeps a reference back to this handler and calls
 * SelectWeapon to preview. Buying or equipping rewrites PlayerStats and rebuilds the list through
 * the Populate methods, and some of these calls advance the tutorial at set steps.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialItemShopHandler : MonoBehaviour
{
	/// <summary>
	/// Number of rows that fit on screen; it is subtracted from the row count to get how far the
	/// list can scroll.
	/// </summary>
	public int objectsVisible;
		
	public Transform mainHandTransform;
	public Transform offHandTransform;
	
	public Transform shopItens;
	public ScrollableObject itemScroll;
	
	/// <summary>
	/// Captured once in Start so that every rebuild of the list snaps the column back to its top.
	/// </summary>
	private Vector3 shopItensInitialPos;
	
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
	/// Vertical spacing between rows, shared with the scroller so that its steps line up with the
	/// rows.
	/// </summary>
	private float objectDistance;
	
	/// <summary>
	/// Rebuilt by each Populate call; a row's itemNumber indexes this list, so the Buy methods
	/// depend on it matching the rows on screen.
	/// </summary>
	List<WeaponTemplate> possibleWeapons;
	
	GameObject weaponItemPrefab;
	
	/// <summary>
	/// Rows created by the latest Populate call, used to close their info panels.
	/// </summary>
	List<GameObject> activeItens;
	
	// Use this for initialization
	void Start ()
	{
		shopItensInitialPos = shopItens.position;
		
		weaponItemPrefab = (GameObject)Resources.Load("tutorialItemShopItemWeaponPrefab");
		
		objectDistance = 0.725f;
		
		itemScroll.objectDistance = objectDistance;
	
		// Runs before the list is built so that PlayerStats holds the equipped modifiers that
		// FillWeaponStatus compares each row against.
		EquipDefaultWeapon();
		
		// All category highlights start off; PopulateMeleeWeapons turns the melee one back on only
		// when the step is 0, 6 or 7, so at any other step no list is built.
		meleeSelectedCategory.active = false;
		magicSelectedCategory.active = false;
		potionSelectedCategory.active = false;
		PopulateMeleeWeapons();
		
		ItemShopGlobal.meleeModifier = PlayerStats.meleeModifier;
		ItemShopGlobal.spellModifier = PlayerStats.spellModifier;
		ItemShopGlobal.healthModifierMelee = PlayerStats.healthModifierMelee;
		ItemShopGlobal.healthModifierSpell = PlayerStats.healthModifierSpell;
	}
	
	/// <summary>
	/// Health is 50 plus both weapons' health modifiers plus ten per level, e.g. level 3 with
	/// modifiers 20 and 10 gives 50 + 20 + 10 + 30 = 110.
	/// </summary>
	void ChangeCurrentStatus()
	{
		currentStatus.meleeValue.text = "+" + PlayerStats.meleeModifier.ToString("f1") + "%";
		currentStatus.spellValue.text = "+" + PlayerStats.spellModifier.ToString("f1") + "%";
		currentStatus.healthValue.text = (50 + PlayerStats.healthModifierMelee + PlayerStats.healthModifierSpell + (PlayerStats.playerLevel * 10)).ToString();
	}
	
	/// <summary>
	/// Same health formula as ChangeCurrentStatus, but fed from the previewed ItemShopGlobal
	/// values; level still comes from PlayerStats.
	/// </summary>
	void ChangeEquippedStatus()
	{
		equippedStatus.meleeValue.text = "+" + ItemShopGlobal.meleeModifier.ToString("f1") + "%";
		equippedStatus.spellValue.text = "+" + ItemShopGlobal.spellModifier.ToString("f1") + "%";
		equippedStatus.healthValue.text = (50 + ItemShopGlobal.healthModifierMelee + ItemShopGlobal.healthModifierSpell + (PlayerStats.playerLevel * 10)).ToString();
	}
	
	void ResetEquippedStatus()
	{
		equippedStatus.meleeValue.text = "--";
		equippedStatus.spellValue.text = "--";
		equippedStatus.healthValue.text = "--";
		
		// The null check matters because Start reaches this through EquipDefaultWeapon before any
		// list exists.
		if (activeItens != null) {
			for (int x = 0; x < activeItens.Count; x++) {
				activeItens[x].SendMessage("DeactivateInfos", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
		
	void PopulateMeleeWeapons()
	{		
		// Only these tutorial steps may show the melee list; at other steps the call does nothing
		// and the old rows stay.
		if (TutorialGlobal.currentStep == 0 || TutorialGlobal.currentStep == 6 || TutorialGlobal.currentStep == 7)
		{
			meleeSelectedCategory.active = true;
			magicSelectedCategory.active = false;
			potionSelectedCategory.active = false;
					
			shopItens.position = shopItensInitialPos;
			// Resetting the scroll target as well as the position keeps the scroller from sliding
			// back to where it was.
			itemScroll.targetPosition = shopItensInitialPos;
			foreach (Transform child in shopItens)
			{
				if (child != shopItens) {
					// Destroy is deferred to the end of the frame, so the old rows still exist
					// while the new ones are created below.
					Destroy(child.gameObject);
				}
			}
		
			possibleWeapons = new List<WeaponTemplate>();
			
			for (int x = 0; x < PlayerStats.weaponList.Length; x++)
			{
				// Main-hand weapons only, leaving out the "melee00" entry.
				if (PlayerStats.weaponList[x].mainHand && PlayerStats.weaponList[x].weaponId != "melee00")
				{
					possibleWeapons.Add(PlayerStats.weaponList[x]);
				}
			}		
			
			// E.g. 8 weapons with 4 visible gives 4 scroll steps; with fewer weapons than visible
			// slots the value goes negative.
			itemScroll.totalItens = possibleWeapons.Count - objectsVisible;
			
			activeItens = new List<GameObject>();
			
			for (int x = 0; x < possibleWeapons.Count; x++)
			{
				FillWeaponStatus(x);
			}
		}		
	}
	
	void PopulateMagicWeapons()
	{
		// Step 7 is the only step that both lists accept; opening the magic tab there advances the
		// tutorial to 8 before the list is built.
		if (TutorialGlobal.currentStep == 7 || TutorialGlobal.currentStep == 9 || TutorialGlobal.currentStep == 10)
		{
			meleeSelectedCategory.active = false;
			magicSelectedCategory.active = true;
			potionSelectedCategory.active = false;
			
			if (TutorialGlobal.currentStep == 7)
			{
				TutorialGlobal.tutorialShopHandler.GoToNextStep();
			}
						
			shopItens.position = shopItensInitialPos;
			itemScroll.targetPosition = shopItensInitialPos;
			foreach (Transform child in shopItens)
			{
				if (child != shopItens) {
					Destroy(child.gameObject);
				}
			}
		
			possibleWeapons = new List<WeaponTemplate>();
			
			for (int x = 0; x < PlayerStats.weaponList.Length; x++)
			{
				// Off-hand weapons only, leaving out the "spell00" entry.
				if (!PlayerStats.weaponList[x].mainHand && PlayerStats.weaponList[x].weaponId != "spell00")
				{
					possibleWeapons.Add(PlayerStats.weaponList[x]);
				}
			}
			
			itemScroll.totalItens = possibleWeapons.Count - objectsVisible;
			
			activeItens = new List<GameObject>();
			
			for (int x = 0; x < possibleWeapons.Count; x++)
			{
				FillWeaponStatus(x);
			}
		}
	}
	
	/// <summary>
	/// Builds one row for possibleWeapons[index]. It picks the buttons to show, colours the stats
	/// against the equipped ones and places the row at its slot in the column.
	/// </summary>
	void FillWeaponStatus(int index)
	{
		GameObject createdItem;
		createdItem = (GameObject)(Instantiate(weaponItemPrefab));
		TutorialItemShopItemWeaponBehaviour itemBehaviour = createdItem.GetComponent<TutorialItemShopItemWeaponBehaviour>();
		
		itemBehaviour.itemLevelRequired.text = "Lv." + possibleWeapons[index].levelRequired.ToString();
		
		// Level too low: only the low-level panel shows, with both prices, and no buy or equip
		// button.
		if (possibleWeapons[index].levelRequired > PlayerStats.playerLevel)
		{
			itemBehaviour.itemBuyGold.SetActiveRecursively(false);
			itemBehaviour.itemBuyDiamond.SetActiveRecursively(false);
			itemBehaviour.itemEquip.SetActiveRecursively(false);
			itemBehaviour.itemEquipped.SetActiveRecursively(false);
			itemBehaviour.itemLevelTooLow.SetActiveRecursively(true);
			
			itemBehaviour.itemPriceGoldLowLevel.text = possibleWeapons[index].priceGold.ToString();
			itemBehaviour.itemPriceDiamondLowLevel.text = possibleWeapons[index].priceMoney.ToString();
		}
		else
		{
			itemBehaviour.itemLevelTooLow.SetActiveRecursively(false);
			
			if (possibleWeapons[index].bought)
			{
				itemBehaviour.itemBuyGold.SetActiveRecursively(false);
				itemBehaviour.itemBuyDiamond.SetActiveRecursively(false);
				// An owned weapon counts as equipped when its id matches either hand in
				// PlayerStats, so it shows Equipped rather than Equip.
				if (possibleWeapons[index].weaponId == PlayerStats.mainHandWeapon || possibleWeapons[index].weaponId == PlayerStats.offHandWeapon)
				{
					itemBehaviour.itemEquip.SetActiveRecursively(false);
					itemBehaviour.itemEquipped.SetActiveRecursively(true);
				}
				else
				{
					itemBehaviour.itemEquipped.SetActiveRecursively(false);
					itemBehaviour.itemEquip.SetActiveRecursively(true);
				}
			}
			else
			{
				itemBehaviour.itemEquip.SetActiveRecursively(false);
				itemBehaviour.itemEquipped.SetActiveRecursively(false);
				itemBehaviour.itemBuyGold.SetActiveRecursively(true);
				itemBehaviour.itemBuyDiamond.SetActiveRecursively(true);
				
				itemBehaviour.itemPriceGold.text = possibleWeapons[index].priceGold.ToString();
				itemBehaviour.itemPriceDiamond.text = possibleWeapons[index].priceMoney.ToString();
				
				// The red textures are only ever set here; a row that can be afforded keeps the
				// prefab's own button texture, since each row is a fresh instance.
				if (possibleWeapons[index].priceGold > PlayerStats.gold)
				{
					itemBehaviour.itemBuyGoldRenderer.material.mainTexture = redBuyGoldButton;
				}
				
				if (possibleWeapons[index].priceMoney > PlayerStats.diamond)
				{
					itemBehaviour.itemBuyDiamondRenderer.material.mainTexture = redBuyDiamondButton;
				}
			}
		}
		
		
		itemBehaviour.itemInfoContainer.SetActiveRecursively(false);
		
		itemBehaviour.itemTitle.text = LanguageDictionary.stringValues[possibleWeapons[index].weaponId];
		
		// Stat colours compare against the equipped weapon for the same hand: green if higher,
		// white if equal, red if lower. For example, a melee modifier of 12.5 against an equipped
		// 10 shows green.
		if (possibleWeapons[index].mainHand)
		{
			itemBehaviour.itemDamageModifier.text = "+" + possibleWeapons[index].meleeModifier.ToString("f1") + "%";
			
			if (possibleWeapons[index].meleeModifier > PlayerStats.meleeModifier)
			{
				itemBehaviour.itemDamageModifier.renderer.material.color = new Color(0,1,0,1f);
			}
			else if (possibleWeapons[index].meleeModifier == PlayerStats.meleeModifier)
			{
				itemBehaviour.itemDamageModifier.renderer.material.color = new Color(1,1,1,1f);
			}
			else
			{
				itemBehaviour.itemDamageModifier.renderer.material.color = new Color(1,0,0,1f);
			}
			
			if (possibleWeapons[index].healthModifier > PlayerStats.healthModifierMelee)
			{
				itemBehaviour.itemHealthModifier.renderer.material.color = new Color(0,1,0,1f);
			}
			else if (possibleWeapons[index].healthModifier == PlayerStats.healthModifierMelee)
			{
				itemBehaviour.itemHealthModifier.renderer.material.color = new Color(1,1,1,1f);
			}
			else
			{
				itemBehaviour.itemHealthModifier.renderer.material.color = new Color(1,0,0,1f);
			}
		}
		else
		{
			itemBehaviour.itemDamageModifier.text = "+" + possibleWeapons[index].spellModifier.ToString("f1") + "%";
						
			if (possibleWeapons[index].spellModifier > PlayerStats.spellModifier)
			{
				itemBehaviour.itemDamageModifier.renderer.material.color = new Color(0,1,0,1f);
			}
			else if (possibleWeapons[index].spellModifier == PlayerStats.spellModifier)
			{
				itemBehaviour.itemDamageModifier.renderer.material.color = new Color(1,1,1,1f);
			}
			else
			{
				itemBehaviour.itemDamageModifier.renderer.material.color = new Color(1,0,0,1f);
			}
			
			if (possibleWeapons[index].healthModifier > PlayerStats.healthModifierSpell)
			{
				itemBehaviour.itemHealthModifier.renderer.material.color = new Color(0,1,0,1f);
			}
			else if (possibleWeapons[index].healthModifier == PlayerStats.healthModifierSpell)
			{
				itemBehaviour.itemHealthModifier.renderer.material.color = new Color(1,1,1,1f);
			}
			else
			{
				itemBehaviour.itemHealthModifier.renderer.material.color = new Color(1,0,0,1f);
			}
		}
					
		// Health is printed with default formatting, unlike the one-decimal damage value above.
		itemBehaviour.itemHealthModifier.text = "+" + possibleWeapons[index].healthModifier.ToString();
		
		itemBehaviour.itemDisplayImage.material.mainTexture = possibleWeapons[index].weaponIcon;
		itemBehaviour.itemTypeIcon.material.mainTexture = possibleWeapons[index].mainHand ? meleeWeaponIcon :  spellWeaponIcon;
		
		// itemNumber is the index into possibleWeapons, which the row passes back to BuyWeaponGold
		// or BuyWeaponDiamond.
		itemBehaviour.itemNumber = index;
		itemBehaviour.weaponId = possibleWeapons[index].weaponId;
		itemBehaviour.itemHandler = this;
		
		createdItem.transform.parent = shopItens;
		// Row 0 sits at the top, and each later row sits objectDistance lower, e.g. row 2 at y =
		// -1.45.
		createdItem.transform.localPosition = new Vector3(0, objectDistance * -index, 0);
		createdItem.transform.localEulerAngles = new Vector3(0, 180, 0);
		createdItem.transform.localScale = Vector3.one;
		
		activeItens.Add(createdItem);
	}
	
	/// <summary>
	/// Previews a weapon without buying or equipping it. It closes every row's info panel, finds
	/// the id in weaponList (the last match wins) and copies that weapon's values into
	/// ItemShopGlobal for its hand. It then refreshes the previewed status panel and shows the
	/// model. An unknown id only closes the panels.
	/// </summary>
	public void SelectWeapon(string weapId)
	{
		int weapNumber = -1;
			
		for (int x = 0; x < activeItens.Count; x++)
		{
			activeItens[x].SendMessage("DeactivateInfos", SendMessageOptions.DontRequireReceiver);
		}
		
		for (int x = 0; x < PlayerStats.weaponList.Length; x++)
		{
			if (weapId == PlayerStats.weaponList[x].weaponId)
			{
				weapNumber = x;
			}
		}
		
		if (weapNumber != -1)
		{
			if (PlayerStats.weaponList[weapNumber].mainHand)
			{
				ItemShopGlobal.mainHandWeapon = PlayerStats.weaponList[weapNumber].weaponId;
				ItemShopGlobal.healthModifierMelee = PlayerStats.weaponList[weapNumber].healthModifier;
				ItemShopGlobal.meleeModifier = PlayerStats.weaponList[weapNumber].meleeModifier;
			}
			else
			{
				ItemShopGlobal.offHandWeapon = PlayerStats.weaponList[weapNumber].weaponId;
				ItemShopGlobal.healthModifierSpell = PlayerStats.weaponList[weapNumber].healthModifier;
				ItemShopGlobal.spellModifier = PlayerStats.weaponList[weapNumber].spellModifier;
			}
			
			ChangeEquippedStatus();
			ShowWeapon(weapNumber);
		}
	}
	
	public void EquipWeapon(string weapId)
	{
		// Only steps 6 and 9 allow equipping. The step advances first, to 7 or 10, and the
		// Populate guard below accepts those steps, so the list is rebuilt with the new Equipped
		// state.
		if (TutorialGlobal.currentStep == 6 || TutorialGlobal.currentStep == 9)
		{
			TutorialGlobal.tutorialShopHandler.GoToNextStep();
			for (int x = 0; x < PlayerStats.weaponList.Length; x++)
			{
				if (PlayerStats.weaponList[x].weaponId == weapId)
				{
					if (PlayerStats.weaponList[x].mainHand)
					{
						PlayerStats.mainHandWeapon = weapId;
						// Setting the id alone is not enough: EquipDefaultWeapon copies the new
						// weapon's modifiers into PlayerStats and resets the preview to match.
						EquipDefaultWeapon();
						PopulateMeleeWeapons();
					}
					else
					{
						PlayerStats.offHandWeapon = weapId;
						EquipDefaultWeapon();
						PopulateMagicWeapons();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Replaces whatever model hangs on the weapon's hand anchor with a new instance of the
	/// weapon's prefab.
	/// </summary>
	public void ShowWeapon(int number)
	{
		GameObject createdObject = null;
		
		if (PlayerStats.weaponList[number].mainHand)
		{
			foreach (Transform child in mainHandTransform)
			{
				if (child != mainHandTransform) {
					Destroy(child.gameObject);
				}
			}
			
			// The model is created at the world origin and then parented; the local resets below
			// put it exactly on the anchor.
			createdObject = (GameObject)(Instantiate(PlayerStats.weaponList[number].weaponPrefab, Vector3.zero, Quaternion.identity));
			createdObject.transform.parent = mainHandTransform;
		}
		else
		{
			foreach (Transform child in offHandTransform)
			{
				if (child != offHandTransform) {
					Destroy(child.gameObject);
				}
			}
			
			createdObject = (GameObject)(Instantiate(PlayerStats.weaponList[number].weaponPrefab, Vector3.zero, Quaternion.identity));
			createdObject.transform.parent = offHandTransform;
		}
		
		createdObject.transform.localScale = Vector3.one;
		createdObject.transform.localPosition = Vector3.zero;
		createdObject.transform.localEulerAngles = Vector3.zero;
	}
	
	/// <summary>
	/// Applies the weapons named in PlayerStats for each hand: copies their modifiers into
	/// PlayerStats and shows their models. If an id matches nothing, that hand keeps its previous
	/// modifiers.
	/// </summary>
	public void EquipDefaultWeapon()
	{
		for (int x = 0; x < PlayerStats.weaponList.Length; x++)
		{
			if (PlayerStats.weaponList[x].weaponId == PlayerStats.mainHandWeapon)
			{
				PlayerStats.meleeModifier = PlayerStats.weaponList[x].meleeModifier;
				PlayerStats.healthModifierMelee = PlayerStats.weaponList[x].healthModifier;
				ShowWeapon(x);
			}
			if (PlayerStats.weaponList[x].weaponId == PlayerStats.offHandWeapon)
			{
				PlayerStats.spellModifier = PlayerStats.weaponList[x].spellModifier;
				PlayerStats.healthModifierSpell = PlayerStats.weaponList[x].healthModifier;
				ShowWeapon(x);
			}
		}
		
		ChangeCurrentStatus();
		// Syncing ItemShopGlobal to the equipped values means the preview starts out equal to what
		// is worn, until SelectWeapon changes it.
		ItemShopGlobal.meleeModifier = PlayerStats.meleeModifier;
		ItemShopGlobal.spellModifier = PlayerStats.spellModifier;
		ItemShopGlobal.healthModifierMelee = PlayerStats.healthModifierMelee;
		ItemShopGlobal.healthModifierSpell = PlayerStats.healthModifierSpell;
		ResetEquippedStatus();
	}
	
	public void BuyWeaponGold(int itemNumber)
	{
		// Gold purchases work only at steps 5 and 9. Step 5 advances to 6 first, so the melee
		// rebuild below is allowed to run.
		if (TutorialGlobal.currentStep == 5 || TutorialGlobal.currentStep == 9)
		{
			if (TutorialGlobal.currentStep == 5)
			{
				TutorialGlobal.tutorialShopHandler.GoToNextStep();
			}
			
			if (possibleWeapons[itemNumber].priceGold <= PlayerStats.gold)
			{
				SoundManager.PlaySound(SoundManager.clipGenericGold, transform);
				PlayerStats.gold -= possibleWeapons[itemNumber].priceGold;
				// Marks the entry in possibleWeapons as bought, then rebuilds the list so the row
				// switches from buy buttons to Equip.
				possibleWeapons[itemNumber].bought = true;
				if (possibleWeapons[itemNumber].mainHand)
				{
					PopulateMeleeWeapons();
				}
				else
				{
					PopulateMagicWeapons();
				}
			}
			else
			{
				SoundManager.PlaySound(SoundManager.clipGenericClick, transform);
			}
		}
	}
	
	/// <summary>
	/// Unlike the gold purchase, there is no step check here, and the game is saved afterwards. The
	/// list is rebuilt only if the current step passes the Populate guard.
	/// </summary>
	public void BuyWeaponDiamond(int itemNumber)
	{
		if (possibleWeapons[itemNumber].priceMoney <= PlayerStats.diamond)
		{
			SoundManager.PlaySound(SoundManager.clipGenericGold, transform);
			PlayerStats.diamond -= possibleWeapons[itemNumber].priceMoney;
			possibleWeapons[itemNumber].bought = true;
			if (possibleWeapons[itemNumber].mainHand)
			{
				PopulateMeleeWeapons();
			}
			else
			{
				PopulateMagicWeapons();
			}
			SaveGame.Save();
		}
		else
		{
			SoundManager.PlaySound(SoundManager.clipGenericClick, transform);
		}
	}
}
