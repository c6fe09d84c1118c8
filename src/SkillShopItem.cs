/*
 * Drives one row of the skill shop list, showing PlayerStats.skillList[itemNumber].
 * SkillShopPopulator creates the row and sets itemNumber and areaHandler; Unity then runs Start,
 * which fills the labels and picks which button groups to show from the player's level, the bought
 * flag and whether the skill sits in an equip slot. The equip and buy methods change PlayerStats,
 * ask the populator to rebuild the list, and save. Rebuilding destroys this row along with every
 * other child of the populator and creates fresh rows.
 */
using UnityEngine;

public class SkillShopItem : MonoBehaviour
{
	/// <summary>
	/// Start picks one of these two by the skill's class: an exact, case-sensitive "Melee" gets the
	/// melee texture and any other value gets the spell texture.
	/// </summary>
	public Texture meleeClassTexture;
	public Texture spellClassTexture;
	public Renderer itemIcon;
	public TextMesh itemName;
	public Renderer itemClass;
	public TextMesh itemDamage;
	public TextMesh itemRange;
	public TextMesh itemCooldown;
	public TextMesh itemSpecial;
	public TextMesh itemGoldPrice;
	public TextMesh itemMoneyPrice;
	public TextMesh itemGoldPriceLowLevel;
	public TextMesh itemMoneyPriceLowLevel;
	public TextMesh itemMoneyPriceOnly;
	public TextMesh itemMoneyPriceOnlyLowLevel;
	public GameObject itemBuyGold;
	public GameObject itemBuyMoney;
	public GameObject itemBuyMoneyOnly;
	public GameObject itemEquip;
	public GameObject itemEquipped;
	public GameObject itemLevelLow;
	public GameObject itemLevelLowOnlyMoney;
	public TextMesh itemLevelRequired;
	/// <summary>
	/// Upgrade-level markers, one per level, hidden in Start from index spellLevel upward.
	/// </summary>
	public GameObject[] itemUpgradeLevel;
	[HideInInspector]
	public int itemNumber;
	[HideInInspector]
	public SkillShopAreaHandler areaHandler;
	
	void Start () 
	{
		//Create the appropriate Skill
		itemIcon.material.mainTexture = PlayerStats.skillList[itemNumber].texture;
		
		itemName.text = LanguageDictionary.stringValues[PlayerStats.skillList[itemNumber].skillName];
		itemClass.material.mainTexture = (PlayerStats.skillList[itemNumber].skillClass == "Melee") ? meleeClassTexture : spellClassTexture;
		
		itemDamage.text = PlayerStats.skillList[itemNumber].damage.ToString() + " " + 
			PlayerStats.skillList[itemNumber].damageModifier;
		itemRange.text = PlayerStats.skillList[itemNumber].range.ToString();
		itemCooldown.text = PlayerStats.skillList[itemNumber].cooldown.ToString() + "s";
		
		itemLevelRequired.text = "Lv. " + PlayerStats.skillList[itemNumber].levelRequired;
		
		// Text over 30 characters is split at the last space in the first 30 and continued on a
		// second line. For example, a 40 character text with its last early space at index 25
		// gives 25 characters, a newline, then the remaining 14. With no space there it stays whole.
		if(LanguageDictionary.stringValues[PlayerStats.skillList[itemNumber].specialEffects].Length > 30 && LanguageDictionary.stringValues[PlayerStats.skillList[itemNumber].specialEffects].LastIndexOf(" ", 29) >= 0)
		{
			string prefix = LanguageDictionary.stringValues[PlayerStats.skillList[itemNumber].specialEffects].Substring(0, 30);
			// The prefix is the first 30 characters, so its last space is the same one the
			// condition found. The remaining part starts one past that space, so the space is
			// dropped rather than carried onto the second line.
			string finalText = prefix.Substring(0, prefix.LastIndexOf(" "));
			string remaining = LanguageDictionary.stringValues[PlayerStats.skillList[itemNumber].specialEffects].Substring(finalText.Length + 1, LanguageDictionary.stringValues[PlayerStats.skillList[itemNumber].specialEffects].Length - finalText.Length - 1);
			
			finalText += "\n" + remaining;
			
			itemSpecial.text = finalText;
		}
		else
		{
			itemSpecial.text = LanguageDictionary.stringValues[PlayerStats.skillList[itemNumber].specialEffects];
		}
		
		// Markers below spellLevel are left as they are in the prefab. For example, with
		// spellLevel 2 and four markers, indices 2 and 3 are hidden and 0 and 1 stay.
		int j = PlayerStats.skillList[itemNumber].spellLevel;
		
		while(j < itemUpgradeLevel.Length)
		{
			itemUpgradeLevel[j].SetActiveRecursively(false);
			
			j++;
		}
		
		// A skill above the player's level shows only the low-level panel with its prices. Every
		// buy and equip button is turned off, whatever the bought flag says.
		if(PlayerStats.skillList[itemNumber].levelRequired > PlayerStats.playerLevel)
		{
			itemBuyGold.SetActiveRecursively(false);
			itemBuyMoney.SetActiveRecursively(false);
			itemEquipped.SetActiveRecursively(false);
			itemEquip.SetActiveRecursively(false);
			itemBuyMoneyOnly.SetActiveRecursively(false);
			
			// A gold price of zero or less marks a skill sold for money only, so the money-only
			// variant of the panel is used.
			if(PlayerStats.skillList[itemNumber].priceGold <= 0)
			{
				itemLevelLow.SetActiveRecursively(false);
				itemLevelLowOnlyMoney.SetActiveRecursively(true);
				
				itemMoneyPriceOnlyLowLevel.text = PlayerStats.skillList[itemNumber].priceMoney.ToString();	
			}
			else
			{
				itemLevelLow.SetActiveRecursively(true);
				itemLevelLowOnlyMoney.SetActiveRecursively(false);
				
				itemGoldPriceLowLevel.text = PlayerStats.skillList[itemNumber].priceGold.ToString();
				itemMoneyPriceLowLevel.text = PlayerStats.skillList[itemNumber].priceMoney.ToString();
			}
		}
		else
		{
			itemLevelLow.SetActiveRecursively(false);
			
			if(PlayerStats.skillList[itemNumber].bought)
			{
				itemBuyGold.SetActiveRecursively(false);
				itemBuyMoney.SetActiveRecursively(false);
				itemBuyMoneyOnly.SetActiveRecursively(false);
				
				// A bought skill whose id fills any of the four equip slots shows as equipped;
				// otherwise it offers the Equip button.
				if(
					PlayerStats.skillList[itemNumber].id==PlayerStats.skillBasicName || 
					PlayerStats.skillList[itemNumber].id==PlayerStats.skillSupportName || 
					PlayerStats.skillList[itemNumber].id==PlayerStats.skillAdvancedName || 
					PlayerStats.skillList[itemNumber].id==PlayerStats.skillUltimateName
					) 
				{
					itemEquip.SetActiveRecursively(false);
					itemEquipped.SetActiveRecursively(true);
				}
				else
				{
					itemEquip.SetActiveRecursively(true);
					itemEquipped.SetActiveRecursively(false);
				}			
			}
			else
			{
				itemEquipped.SetActiveRecursively(false);
				itemEquip.SetActiveRecursively(false);
				
				// Unbought skills offer both currencies when a gold price exists, and money alone
				// otherwise.
				if(PlayerStats.skillList[itemNumber].priceGold > 0)
				{
					itemBuyGold.SetActiveRecursively(true);
					itemBuyMoney.SetActiveRecursively(true);
					itemBuyMoneyOnly.SetActiveRecursively(false);
					
					itemGoldPrice.text = PlayerStats.skillList[itemNumber].priceGold.ToString();
					itemMoneyPrice.text = PlayerStats.skillList[itemNumber].priceMoney.ToString();
				}
				else
				{
					itemBuyGold.SetActiveRecursively(false);
					itemBuyMoney.SetActiveRecursively(false);
					itemBuyMoneyOnly.SetActiveRecursively(true);
					
					itemMoneyPriceOnly.text = PlayerStats.skillList[itemNumber].priceMoney.ToString();
				}
			}	
		}
	}
	
	/// <summary>
	/// The save runs after the slot is changed, so the save written here holds the new slot.
	/// </summary>
	public void	EquipSkill()
	{
		// skillType picks the slot that receives the id. A type other than the four listed leaves
		// every slot unchanged, but the main panel is still updated below.
		SoundManager.PlaySound(SoundManager.clipGenericClick, this.transform);
		
		if(PlayerStats.skillList[itemNumber].skillType == "basic")
			PlayerStats.skillBasicName = PlayerStats.skillList[itemNumber].id;
		
		if(PlayerStats.skillList[itemNumber].skillType == "support")
			PlayerStats.skillSupportName = PlayerStats.skillList[itemNumber].id;
		
		if(PlayerStats.skillList[itemNumber].skillType == "advanced")
			PlayerStats.skillAdvancedName = PlayerStats.skillList[itemNumber].id;
		
		if(PlayerStats.skillList[itemNumber].skillType == "ultimate")
			PlayerStats.skillUltimateName = PlayerStats.skillList[itemNumber].id;
		
		// After the slot changes, the populator leaves out every id that fills a slot, so the
		// rebuilt list no longer contains this skill.
		areaHandler.equippedItem.EquipSkill(itemNumber);
		
		areaHandler.shopPopulator.PopulateItens();
		
		SaveGame.Save();
	}
	
	public void BuySkillGold()
	{
		// A price equal to the current gold is accepted. When gold is short, only the click sound
		// plays and nothing changes.
		if(PlayerStats.skillList[itemNumber].priceGold <= PlayerStats.gold)
		{
			SoundManager.PlaySound(SoundManager.clipGenericGold, this.transform);

			PlayerStats.gold -= PlayerStats.skillList[itemNumber].priceGold;
			// Rebuilding the list then redraws this skill with its Equip button in place of the
			// buy buttons.
			PlayerStats.skillList[itemNumber].bought = true;
			
			areaHandler.shopPopulator.PopulateItens();
			
			SaveGame.Save();
		}
		else
		{
			SoundManager.PlaySound(SoundManager.clipGenericClick, this.transform);
		}
	}
	
	public void BuySkillDiamond()
	{
		// Same flow as the gold purchase, but priceMoney is checked against and taken from the
		// diamond balance.
		if(PlayerStats.skillList[itemNumber].priceMoney <= PlayerStats.diamond)
		{
			SoundManager.PlaySound(SoundManager.clipGenericDiamond, this.transform);

			PlayerStats.diamond -= PlayerStats.skillList[itemNumber].priceMoney;
			PlayerStats.skillList[itemNumber].bought = true;
			
			areaHandler.shopPopulator.PopulateItens();
			
			SaveGame.Save();
		}
		else
		{
			SoundManager.PlaySound(SoundManager.clipGenericClick, this.transform);
		}
	}
}
