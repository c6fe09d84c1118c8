/*
 * Shows the details panel of the tutorial skill shop for one entry of PlayerStats.skillList: icon,
 * localized name, class icon, damage, range, cooldown and a wrapped special-effects line. It also
 * chooses which buy, equip or locked panel to show. SelectSkill(-1) resets the panel to a prompt.
 * The equip and buy actions change PlayerStats and then call SelectSkill again, so the panel
 * reflects the new state. selectedSkillNumber ties those actions to the last skill chosen.
 */
using UnityEngine;

public class TutorialSkillSelectedShop : MonoBehaviour 
{
	public Texture2D meleeClassTexture;
	public Texture2D spellClassTexture;
	public Texture2D placeholderClassTexture;
	public Renderer skillIcon;
	public TextMesh skillName;
	public Renderer skillClass;
	public TextMesh skillDamage;
	public TextMesh skillRange;
	public TextMesh skillCooldown;
	public TextMesh skillSpecial;
	public GameObject skillSpecialContainer;
	public TextMesh skillGoldPrice;
	public TextMesh skillMoneyPrice;
	public TextMesh skillGoldPriceLowLevel;
	public TextMesh skillMoneyPriceLowLevel;
	public TextMesh skillMoneyPriceOnly;
	public TextMesh skillMoneyPriceOnlyLowLevel;
	public GameObject skillBuyGold;
	public GameObject skillBuyMoney;
	public GameObject skillBuyMoneyOnly;
	public GameObject skillEquip;
	public GameObject skillEquipped;
	public GameObject skillLevelLow;
	public GameObject skillLevelLowOnlyMoney;
	
	private int selectedSkillNumber;
	/// <summary>
	/// The icon's original texture, kept so the reset state can restore it.
	/// </summary>
	private Texture2D initialTexture;
	
	[HideInInspector]
	public TutorialSkillAreaHandler areaHandler;
	
	// Use this for initialization
	void Start () 
	{
		// This is captured before SelectSkill(-1), because the reset writes this texture back onto
		// the icon.
		initialTexture = (Texture2D)skillIcon.material.mainTexture;
		
		SelectSkill(-1);
	}
	
	/// <summary>
	/// -1 clears the panel and hides every action panel. Any other value indexes
	/// PlayerStats.skillList and is stored for the equip and buy actions.
	/// </summary>
	public void SelectSkill(int skillNumber)
	{
		if( skillNumber == -1)
		{
			skillName.text = "Select a skill";
			skillClass.material.mainTexture = placeholderClassTexture;
			skillDamage.text = "--";
			skillRange.text = "--";
			skillCooldown.text = "--";
			skillSpecial.text = string.Empty;
			
			skillBuyGold.SetActiveRecursively(false);
			skillBuyMoney.SetActiveRecursively(false);
			skillEquipped.SetActiveRecursively(false);
			skillEquip.SetActiveRecursively(false);
			skillLevelLow.SetActiveRecursively(false);
			skillBuyMoneyOnly.SetActiveRecursively(false);
			skillLevelLowOnlyMoney.SetActiveRecursively(false);
			
			skillIcon.material.mainTexture = initialTexture;
		}
		else
		{
			// The click sound plays only for a real selection, not for the reset in Start.
			SoundManager.PlaySound( SoundManager.clipGenericClick , transform );
			
			selectedSkillNumber = skillNumber;
			
			skillIcon.material.mainTexture = PlayerStats.skillList[skillNumber].texture;
			skillName.text = LanguageDictionary.stringValues[PlayerStats.skillList[skillNumber].skillName];
			
			// Any class other than the exact string "Melee" shows the spell icon.
			if( PlayerStats.skillList[skillNumber].skillClass == "Melee" )
				skillClass.material.mainTexture = meleeClassTexture;
			else
				skillClass.material.mainTexture = spellClassTexture;
			
			skillDamage.text = PlayerStats.skillList[skillNumber].damage.ToString() + " " + PlayerStats.skillList[skillNumber].damageModifier;
			skillRange.text = PlayerStats.skillList[skillNumber].range.ToString() ;
			skillCooldown.text = PlayerStats.skillList[skillNumber].cooldown.ToString() + "s";
			
			// When the special-effects key is absent, the whole special container is hidden.
			// Otherwise the key is resolved through LanguageDictionary.
			if( PlayerStats.skillList[skillNumber].specialEffects != string.Empty && PlayerStats.skillList[skillNumber].specialEffects != null )
			{
				skillSpecialContainer.SetActiveRecursively(true);
				// The text wraps onto two lines when it is longer than 22 characters and has a
				// space within its first 22 characters, breaking at the last such space. For
				// "Slows target for three seconds", the last space before index 22 is at 16. That
				// gives "Slows target for" and "three seconds".
				if( LanguageDictionary.stringValues[PlayerStats.skillList[skillNumber].specialEffects].Length > 22 && LanguageDictionary.stringValues[PlayerStats.skillList[skillNumber].specialEffects].LastIndexOf(" ", 21) >= 0 )
				{
					string prefix = LanguageDictionary.stringValues[PlayerStats.skillList[skillNumber].specialEffects].Substring(0, 22);
					string finalText = prefix.Substring(0, prefix.LastIndexOf(" "));
					string remaining = LanguageDictionary.stringValues[PlayerStats.skillList[skillNumber].specialEffects].Substring( finalText.Length + 1, LanguageDictionary.stringValues[PlayerStats.skillList[skillNumber].specialEffects].Length - finalText.Length - 1 );
					finalText = finalText + "\n" + remaining;
					skillSpecial.text = finalText;
				}
				else
					skillSpecial.text = LanguageDictionary.stringValues[PlayerStats.skillList[skillNumber].specialEffects];
			}
			else
			{
				skillSpecialContainer.SetActiveRecursively(false);
			}
			
			// When the skill's required level is above the player's level, only a locked panel
			// shows. A gold price of 0 or less picks the money-only locked variant.
			if( PlayerStats.skillList[ skillNumber ].levelRequired > PlayerStats.playerLevel )
			{
				skillBuyGold.SetActiveRecursively(false);
				skillBuyMoney.SetActiveRecursively(false);
				skillEquipped.SetActiveRecursively(false);
				skillEquip.SetActiveRecursively(false);
				skillBuyMoneyOnly.SetActiveRecursively(false);
				
				if( PlayerStats.skillList[ skillNumber ].priceGold <= 0 )
				{
					skillLevelLow.SetActiveRecursively(false);
					skillLevelLowOnlyMoney.SetActiveRecursively(true);
					skillMoneyPriceOnlyLowLevel.text = PlayerStats.skillList[ skillNumber ].priceMoney.ToString();
				}
				else
				{
					skillLevelLow.SetActiveRecursively(true);
					skillLevelLowOnlyMoney.SetActiveRecursively(false);
					skillGoldPriceLowLevel.text = PlayerStats.skillList[ skillNumber ].priceGold.ToString();
					skillMoneyPriceLowLevel.text = PlayerStats.skillList[ skillNumber ].priceMoney.ToString();
				}
			}
			else
			{
				skillLevelLow.SetActiveRecursively(false);
				skillLevelLowOnlyMoney.SetActiveRecursively(false);
				// A bought skill shows "equipped" when its id matches any of the four slot names
				// in PlayerStats, and "equip" otherwise.
				if( PlayerStats.skillList[ skillNumber ].bought )
				{
					skillBuyGold.SetActiveRecursively(false);
					skillBuyMoney.SetActiveRecursively(false);
					skillBuyMoneyOnly.SetActiveRecursively(false);
					if( PlayerStats.skillList[ skillNumber ].id == PlayerStats.skillBasicName || PlayerStats.skillList[ skillNumber ].id == PlayerStats.skillSupportName ||
						PlayerStats.skillList[ skillNumber ].id == PlayerStats.skillAdvancedName || PlayerStats.skillList[ skillNumber ].id == PlayerStats.skillUltimateName )
					{
						skillEquip.SetActiveRecursively(false);
						skillEquipped.SetActiveRecursively(true);
					}
					else
					{
						skillEquip.SetActiveRecursively(true);
						skillEquipped.SetActiveRecursively(false);
					}
				}
				else
				{
					skillEquipped.SetActiveRecursively(false);
					skillEquip.SetActiveRecursively(false);
					// An unbought skill with a gold price offers both gold and money buttons;
					// otherwise it offers money only.
					if( PlayerStats.skillList[ skillNumber ].priceGold > 0 )
					{
						skillBuyGold.SetActiveRecursively(true);
						skillBuyMoney.SetActiveRecursively(true);
						skillBuyMoneyOnly.SetActiveRecursively(false);
						skillGoldPrice.text = PlayerStats.skillList[ skillNumber ].priceGold.ToString();
						skillMoneyPrice.text = PlayerStats.skillList[ skillNumber ].priceMoney.ToString();
					}
					else
					{
						skillBuyGold.SetActiveRecursively(false);
						skillBuyMoney.SetActiveRecursively(false);
						skillBuyMoneyOnly.SetActiveRecursively(true);
						skillMoneyPriceOnly.text = PlayerStats.skillList[ skillNumber ].priceMoney.ToString();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Writes the selected skill's id into the slot named by its skillType. A type other than the
	/// four listed changes no slot. The equipped-item display is then activated and the panel is
	/// redrawn.
	/// </summary>
	public void EquipSkill()
	{
		SoundManager.PlaySound( SoundManager.clipGenericClick , transform );
		
		if( PlayerStats.skillList[ selectedSkillNumber ].skillType == "basic" )
			PlayerStats.skillBasicName = PlayerStats.skillList[ selectedSkillNumber ].id;
		if( PlayerStats.skillList[ selectedSkillNumber ].skillType == "support" )
			PlayerStats.skillSupportName = PlayerStats.skillList[ selectedSkillNumber ].id;
		if( PlayerStats.skillList[ selectedSkillNumber ].skillType == "advanced" )
			PlayerStats.skillAdvancedName = PlayerStats.skillList[ selectedSkillNumber ].id;
		if( PlayerStats.skillList[ selectedSkillNumber ].skillType == "ultimate" )
			PlayerStats.skillUltimateName = PlayerStats.skillList[ selectedSkillNumber ].id;
		
		areaHandler.equippedItem.gameObject.SetActiveRecursively(true);
		areaHandler.equippedItem.EquipSkill( selectedSkillNumber );
		
		SelectSkill( selectedSkillNumber );
	}
	
	/// <summary>
	/// Pays priceGold from PlayerStats.gold when the player has at least that much; having exactly
	/// the price is enough. It then marks the skill bought and redraws the panel. When the player
	/// cannot afford it, only a click sound plays.
	/// </summary>
	public void BuySkillGold()
	{
		if( PlayerStats.skillList[ selectedSkillNumber ].priceGold <= PlayerStats.gold )
		{
			SoundManager.PlaySound( SoundManager.clipGenericGold , transform );
			
			PlayerStats.gold -= PlayerStats.skillList[ selectedSkillNumber ].priceGold;
			PlayerStats.skillList[ selectedSkillNumber ].bought = true;
			
			SelectSkill( selectedSkillNumber );
		}
		else
			SoundManager.PlaySound( SoundManager.clipGenericClick , transform );
	}
	
	/// <summary>
	/// Same flow as BuySkillGold, but priceMoney is paid from PlayerStats.diamond.
	/// </summary>
	public void BuySkillMoney()
	{
		if( PlayerStats.skillList[ selectedSkillNumber ].priceMoney <= PlayerStats.diamond )
		{
			SoundManager.PlaySound( SoundManager.clipGenericDiamond , transform );
			
			PlayerStats.diamond -= PlayerStats.skillList[ selectedSkillNumber ].priceMoney;
			PlayerStats.skillList[ selectedSkillNumber ].bought = true;
			
			SelectSkill( selectedSkillNumber );
		}
		else
			SoundManager.PlaySound( SoundManager.clipGenericClick , transform );
	}
}
