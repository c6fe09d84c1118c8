/*
 * Upgrade dialog comparing the skill in the main-area slot with its next level.
 * SkillShopUpgradeButton activates it and calls SelectSkills, which fills both halves and
 * remembers the next-level index. The confirm buttons then call BuyUpgrade or CancelPurchase by
 * message. All levels of a skill share one id, so buying the next level needs no change to the
 * PlayerStats slot names.
 */
using UnityEngine;

public class SkillShopUpgradeWindowBehaviour : MonoBehaviour 
{
	public Texture meleeIcon;
	public Texture spellIcon;
	
	public Renderer currentSkillIcon;
	public TextMesh currentSkillName;
	public Renderer currentSkillClass;
	public TextMesh currentSkillDamage;
	public TextMesh currentSkillRange;
	public TextMesh currentSkillCooldown;
	public TextMesh currentSkillSpecial;
	public TextMesh currentSkillLevelRequired;
	
	public Renderer upgradedSkillIcon;
	public TextMesh upgradedSkillName;
	public Renderer upgradedSkillClass;
	public TextMesh upgradedSkillDamage;
	public TextMesh upgradedSkillRange;
	public TextMesh upgradedSkillCooldown;
	public TextMesh upgradedSkillSpecial;
	public TextMesh upgradedSkillLevelRequired;
	
	public TextMesh upgradePrice;
	
	public GameObject upgradeButton;
	public GameObject levelTooLowButton;
	
	/// <summary>
	/// Set by SelectSkills and read by BuyUpgrade. If no next level exists, it keeps the value from
	/// the previous call, or 0 on the first call.
	/// </summary>
	private int upgradedSkillNumber;
	
	[HideInInspector]
	public SkillShopAreaHandler areaHandler;
	
	public void SelectSkills(int skillNumber)
	{
		currentSkillName.text = LanguageDictionary.stringValues[PlayerStats.skillList[skillNumber].skillName];
		
		// Unlike the shop rows, the class here is compared case-insensitively.
		currentSkillClass.material.mainTexture = (PlayerStats.skillList[skillNumber].skillClass.ToLower() == "melee") ? meleeIcon : spellIcon;
		
		currentSkillDamage.text = PlayerStats.skillList[skillNumber].damage.ToString();
		currentSkillRange.text = PlayerStats.skillList[skillNumber].range.ToString();
		currentSkillCooldown.text = PlayerStats.skillList[skillNumber].cooldown.ToString();
		
		if(LanguageDictionary.stringValues[PlayerStats.skillList[skillNumber].specialEffects].Length > 22 && LanguageDictionary.stringValues[PlayerStats.skillList[skillNumber].specialEffects].LastIndexOf(" ", 21) >= 0)
		{
			string prefix = LanguageDictionary.stringValues[PlayerStats.skillList[skillNumber].specialEffects].Substring(0, 22);
			string finalText = prefix.Substring(0, prefix.LastIndexOf(" "));
			string remaining = LanguageDictionary.stringValues[PlayerStats.skillList[skillNumber].specialEffects].Substring(finalText.Length + 1, LanguageDictionary.stringValues[PlayerStats.skillList[skillNumber].specialEffects].Length - finalText.Length - 1);
			
			finalText += "\n" + remaining;
			
			currentSkillSpecial.text = finalText;
		}
		else
		{
			currentSkillSpecial.text = LanguageDictionary.stringValues[PlayerStats.skillList[skillNumber].specialEffects];
		}
		
		currentSkillIcon.material.mainTexture = PlayerStats.skillList[skillNumber].texture;
		currentSkillLevelRequired.text = "Lv." + PlayerStats.skillList[skillNumber].levelRequired.ToString();
		
		// The next level is the entry with the same id and spellLevel exactly one higher, and the
		// last such match wins. For example, a level 2 skill looks for level 3.
		for(int i=0; i<PlayerStats.skillList.Length; i++)
		{
			if(PlayerStats.skillList[i].id == PlayerStats.skillList[skillNumber].id && PlayerStats.skillList[i].spellLevel == PlayerStats.skillList[skillNumber].spellLevel + 1)
			{
				upgradedSkillNumber = i;
			}
		}
		
		upgradedSkillName.text = LanguageDictionary.stringValues[PlayerStats.skillList[upgradedSkillNumber].skillName];
		
		upgradedSkillClass.material.mainTexture = (PlayerStats.skillList[upgradedSkillNumber].skillClass.ToLower() == "melee") ? meleeIcon : spellIcon;
		
		upgradedSkillDamage.text = PlayerStats.skillList[upgradedSkillNumber].damage.ToString();
		upgradedSkillRange.text = PlayerStats.skillList[upgradedSkillNumber].range.ToString();
		upgradedSkillCooldown.text = PlayerStats.skillList[upgradedSkillNumber].cooldown.ToString();
		
		if(LanguageDictionary.stringValues[PlayerStats.skillList[upgradedSkillNumber].specialEffects].Length > 22 && LanguageDictionary.stringValues[PlayerStats.skillList[upgradedSkillNumber].specialEffects].LastIndexOf(" ", 21) >= 0)
		{
			string prefix = LanguageDictionary.stringValues[PlayerStats.skillList[upgradedSkillNumber].specialEffects].Substring(0, 22);
			string finalText = prefix.Substring(0, prefix.LastIndexOf(" "));
			string remaining = LanguageDictionary.stringValues[PlayerStats.skillList[upgradedSkillNumber].specialEffects].Substring(finalText.Length + 1, LanguageDictionary.stringValues[PlayerStats.skillList[upgradedSkillNumber].specialEffects].Length - finalText.Length - 1);
			
			finalText += "\n" + remaining;
			
			upgradedSkillSpecial.text = finalText;
		}
		else
		{
			upgradedSkillSpecial.text = LanguageDictionary.stringValues[PlayerStats.skillList[upgradedSkillNumber].specialEffects];
		}
		
		upgradedSkillIcon.material.mainTexture = PlayerStats.skillList[upgradedSkillNumber].texture;
		upgradedSkillLevelRequired.text = "Lv." + PlayerStats.skillList[upgradedSkillNumber].levelRequired.ToString();
		
		upgradePrice.text = PlayerStats.skillList[upgradedSkillNumber].priceMoney.ToString();
		
		// Only one button is turned off in each branch, which relies on the window having just
		// been activated with both buttons on. A level-locked upgrade also tints its icon red, and
		// an allowed one grey.
		if(PlayerStats.skillList[upgradedSkillNumber].levelRequired > PlayerStats.playerLevel)
		{
			upgradeButton.SetActiveRecursively(false);
			upgradedSkillIcon.material.SetColor("_TintColor", new Color(0.5F, 0, 0, 0.5F));
		}
		else
		{
			levelTooLowButton.SetActiveRecursively(false);
			upgradedSkillIcon.material.SetColor("_TintColor", new Color(0.5F, 0.5F, 0.5F, 0.5F));
		}
	}
	
	public void BuyUpgrade()
	{	
		// Upgrades are paid only in diamonds, using the next level's priceMoney.
		if(PlayerStats.diamond >= PlayerStats.skillList[upgradedSkillNumber].priceMoney)
		{
			// Save is called before the diamonds are taken and the entry is marked bought; nothing
			// later in this method saves again.
			SaveGame.Save();
			
			SoundManager.PlaySound(SoundManager.clipGenericDiamond, this.transform.parent);
			
			PlayerStats.diamond -= PlayerStats.skillList[upgradedSkillNumber].priceMoney;
			PlayerStats.skillList[upgradedSkillNumber].bought = true;
			// Shows the upgraded level in the main-area slot and stores its index there, before
			// the list is rebuilt and the window is closed.
			areaHandler.equippedItem.EquipSkill(upgradedSkillNumber);
			
			areaHandler.shopPopulator.PopulateItens();
			
			gameObject.SetActiveRecursively(false);
		}
		else
		{
			SoundManager.PlaySound(SoundManager.clipGenericClick, this.transform.parent);
		}
	}
	
	public void CancelPurchase()
	{	
		// Hides the window and its buttons without changing any stats.
		SoundManager.PlaySound(SoundManager.clipGenericClick, this.transform.parent);
		
		gameObject.SetActiveRecursively(false);
	}
}
