/*
 * Shows the skill equipped in one slot, where skillType 1 to 4 selects the basic, support,
 * advanced or ultimate name in PlayerStats. Start resolves that name to its level-0 entry in
 * skillList. EquipSkill moves to the highest bought level of the same skill and fills the panel,
 * and HideSkill shows an empty slot.
 */
using UnityEngine;

public class TutorialSkillEquippedShop : MonoBehaviour
{
	public Texture2D meleeClassTexture;
	public Texture2D spellClassTexture;
	
	public int skillType;
	
	public Renderer skillIcon;
	public TextMesh skillName;
	public Renderer skillClass;
	public GameObject skillNameContainer;
	public TextMesh skillDamage;
	public GameObject skillDamageContainer;
	public TextMesh skillRange;
	public GameObject skillRangeContainer;
	public TextMesh skillCooldown;
	public GameObject skillCooldownContainer;
	public TextMesh skillSpecial;
	public GameObject skillSpecialContainer;
	public GameObject skillUpgradeButton;
	
	/// <summary>
	/// Index into PlayerStats.skillList of the entry on display, or -1 for an empty slot.
	/// </summary>
	[HideInInspector]
	public int skillNumber;
	
	// Use this for initialization
	void Start ()
	{
		// A skillType outside 1 to 4, or a name with no level-0 entry, leaves skillNumber at its
		// previous value (0 by default), so that entry gets shown.
		switch (skillType)
		{
		case 1:
			if (PlayerStats.skillBasicName == "none" || PlayerStats.skillBasicName == null)
			{
				skillNumber = -1;
			}	
			else
			{
				for (int x = 0; x < PlayerStats.skillList.Length; x ++)
				{
					// Only the level-0 entry counts; if several match, the last one wins.
					if (PlayerStats.skillBasicName == PlayerStats.skillList[x].id && PlayerStats.skillList[x].spellLevel == 0)
					{
						skillNumber = x;
					}					
				}
			}
			break;
		case 2:
			if (PlayerStats.skillSupportName == "none" || PlayerStats.skillSupportName == null)
			{
				skillNumber = -1;
			}	
			else
			{
				for (int x = 0; x < PlayerStats.skillList.Length; x ++)
				{
					if (PlayerStats.skillSupportName == PlayerStats.skillList[x].id && PlayerStats.skillList[x].spellLevel == 0)
					{
						skillNumber = x;
					}					
				}
			}
			break;
		case 3:
			if (PlayerStats.skillAdvancedName == "none" || PlayerStats.skillAdvancedName == null)
			{
				skillNumber = -1;
			}	
			else
			{
				for (int x = 0; x < PlayerStats.skillList.Length; x ++)
				{
					if (PlayerStats.skillAdvancedName == PlayerStats.skillList[x].id && PlayerStats.skillList[x].spellLevel == 0)
					{
						skillNumber = x;
					}					
				}
			}
			break;
		case 4:
			if (PlayerStats.skillUltimateName == "none" || PlayerStats.skillUltimateName == null)
			{
				skillNumber = -1;
			}	
			else
			{
				for (int x = 0; x < PlayerStats.skillList.Length; x ++)
				{
					if (PlayerStats.skillUltimateName == PlayerStats.skillList[x].id && PlayerStats.skillList[x].spellLevel == 0)
					{
						skillNumber = x;
					}					
				}
			}
			break;
		}
		
		skillUpgradeButton.SetActiveRecursively(false);
		
		if (skillNumber != -1)
		{
			EquipSkill(skillNumber);
		}
		else
		{
			HideSkill();
		}
	}
	
	/// <summary>
	/// The loop compares each entry against the current best, so number ends on the highest bought
	/// level. For example, with levels 0, 1 and 2 of a skill and levels 1 and 2 bought, it moves
	/// from 0 to 1 and then to 2.
	/// </summary>
	public void EquipSkill(int number)
	{
		for (int x = 0; x < PlayerStats.skillList.Length; x++)
		{
			if (PlayerStats.skillList[x].id == PlayerStats.skillList[number].id &&
				PlayerStats.skillList[x].spellLevel > PlayerStats.skillList[number].spellLevel &&
				PlayerStats.skillList[x].bought)
			{
				number = x;
			}
		}
		
		skillIcon.material.mainTexture = PlayerStats.skillList[number].texture;
		skillName.text = LanguageDictionary.stringValues[PlayerStats.skillList[number].skillName];
		skillClass.material.mainTexture = (PlayerStats.skillList[number].skillClass == "Melee"? meleeClassTexture : spellClassTexture);
		skillDamage.text = PlayerStats.skillList[number].damage.ToString() + " " + PlayerStats.skillList[number].damageModifier;
		skillRange.text = PlayerStats.skillList[number].range.ToString();
		skillCooldown.text = PlayerStats.skillList[number].cooldown.ToString() + "s";
		if (PlayerStats.skillList[number].specialEffects != string.Empty && PlayerStats.skillList[number].specialEffects != null)
		{
			// Splits long text at the last space within the first 22 characters; with no space
			// there it stays whole.
			if (LanguageDictionary.stringValues[PlayerStats.skillList[number].specialEffects].Length > 22 && LanguageDictionary.stringValues[PlayerStats.skillList[number].specialEffects].LastIndexOf(" ", 21) >= 0)
			{
				// E.g. for a 30-character text whose last space within the first 22 characters is
				// at index 15, line one is characters 0 to 14 and line two starts at 16, dropping
				// the space.
				string prefix = LanguageDictionary.stringValues[PlayerStats.skillList[number].specialEffects].Substring(0, 22);
				string finalText = prefix.Substring(0, prefix.LastIndexOf(" "));
				string remaining = LanguageDictionary.stringValues[PlayerStats.skillList[number].specialEffects].Substring(finalText.Length + 1, LanguageDictionary.stringValues[PlayerStats.skillList[number].specialEffects].Length - finalText.Length - 1);
				finalText = finalText + "\n" + remaining;
				skillSpecial.text = finalText;
			}
			else
			{
				skillSpecial.text = LanguageDictionary.stringValues[PlayerStats.skillList[number].specialEffects];
			}
		}
		else
		{
			skillSpecialContainer.SetActiveRecursively(false);
		}
		// Level 3 is treated as the top, so the upgrade button appears only below it.
		if (PlayerStats.skillList[number].spellLevel < 3)
		{
			skillUpgradeButton.SetActiveRecursively(true);
		}
		else
		{
			skillUpgradeButton.SetActiveRecursively(false);
		}
		
		// Stores the resolved, upgraded index, not the one passed in.
		skillNumber = number;
	}
	
	/// <summary>
	/// Only the text blocks are hidden; the icon and class keep what they had, and Start has
	/// already hidden the upgrade button.
	/// </summary>
	void HideSkill()
	{
		skillName.text = "Empty slot";
		skillDamageContainer.SetActiveRecursively(false);
		skillCooldownContainer.SetActiveRecursively(false);
		skillRangeContainer.SetActiveRecursively(false);
		skillSpecialContainer.SetActiveRecursively(false);
	}
}
