/*
 * Shows the skill held in one of the four equip slots of the shop's main area, with the slot
 * chosen by skillArea. Start turns the slot's stored id into the index of a bought entry in
 * PlayerStats.skillList, then fills the panel with EquipSkill or clears it with HideSkill. Shop
 * rows and the upgrade window also call EquipSkill when a skill is equipped or upgraded. It
 * records the index in skillNumber, which the upgrade button reads.
 */
using UnityEngine;

public class SkillShopMainAreaItem : MonoBehaviour
{
	public int skillArea; //1 == basic, 2 == support, 3 == advanced, 4 == ultimate
	
	public Texture meleeClassTexture;
	public Texture spellClassTexture;
	public Renderer skillIcon;
	public TextMesh skillName;
	public Renderer skillClass;
	public TextMesh skillDamage;
	public TextMesh skillRange;
	public TextMesh skillCooldown;
	public TextMesh skillSpecial;
	public GameObject[] skillLevel;
	public GameObject[] skillIcons;
			
	[HideInInspector]
	public int skillNumber;
	
	void Start () 
	{
		switch(skillArea)
		{
			case 1: //Basic Skill
				
				if(PlayerStats.skillBasicName == "none" || PlayerStats.skillBasicName == null)
				{
					skillNumber = -1;	
				}
				else
				{
					// Each later bought match overwrites the earlier one, so the last matching
					// index wins. With no match, skillNumber keeps whatever it held before.
					for(int i=0; i<PlayerStats.skillList.Length; i++)
					{
						if(PlayerStats.skillBasicName == PlayerStats.skillList[i].id && PlayerStats.skillList[i].bought)
						{
							skillNumber = i;
						}
					}
				}
				
			break;
			
			case 2: //Support Skill
				
				if(PlayerStats.skillSupportName == "none" || PlayerStats.skillSupportName == null)
				{
					skillNumber = -1;	
				}
				else
				{	
					for(int i=0; i<PlayerStats.skillList.Length; i++)
					{
						if(PlayerStats.skillSupportName == PlayerStats.skillList[i].id && PlayerStats.skillList[i].bought)
						{
							skillNumber = i;
						}
					}
					
					// For the support, advanced and ultimate slots, index 0 is treated as an empty
					// slot. The basic slot has no such check, so for it index 0 is shown as a
					// skill.
					if(skillNumber == 0) skillNumber = -1; 
				}
				
			break;
			
			case 3: //Advanced Skill
				
				if(PlayerStats.skillAdvancedName == "none" || PlayerStats.skillAdvancedName == null)
				{
					skillNumber = -1;	
				}
				else
				{
					for(int i=0; i<PlayerStats.skillList.Length; i++)
					{
						if(PlayerStats.skillAdvancedName == PlayerStats.skillList[i].id && PlayerStats.skillList[i].bought)
						{
							skillNumber = i;
						}
					}
					
					if(skillNumber == 0) skillNumber = -1;
				}
				
			break;
			
			case 4: //Ultimate Skill
				
				if(PlayerStats.skillUltimateName == "none" || PlayerStats.skillUltimateName == null)
				{
					skillNumber = -1;	
				}
				else
				{
					for(int i=0; i<PlayerStats.skillList.Length; i++)
					{
						if(PlayerStats.skillUltimateName == PlayerStats.skillList[i].id && PlayerStats.skillList[i].bought)
						{
							skillNumber = i;
						}
					}
					
					if(skillNumber == 0) skillNumber = -1;
				}
				
			break;
		}
		
		if(skillNumber != -1)
		{
			EquipSkill(skillNumber);
		}
		else
		{
			HideSkill();
		}
	}

	public void EquipSkill(int number)
	{
		// The icon objects may have been hidden by HideSkill, so they are turned back on before
		// the panel is filled.
		for(int i=0; i<skillIcons.Length; i++)
		{
			skillIcons[i].active = true;
		}
		
		skillIcon.material.mainTexture = PlayerStats.skillList[number].texture;
		skillName.text = LanguageDictionary.stringValues[PlayerStats.skillList[number].skillName];
		
		skillClass.material.mainTexture = (PlayerStats.skillList[number].skillClass == "Melee") ? meleeClassTexture : spellClassTexture;
		
		skillDamage.text = PlayerStats.skillList[number].damage.ToString() + " " + 
			PlayerStats.skillList[number].damageModifier;
		skillRange.text = PlayerStats.skillList[number].range.ToString();
		skillCooldown.text = PlayerStats.skillList[number].cooldown.ToString() + "s";
		
		// Same line split as the shop rows but at 22 characters. For example, a 30 character text
		// whose last space within the first 22 is at index 18 becomes 18 characters, a newline,
		// then the remaining 11.
		if(LanguageDictionary.stringValues[PlayerStats.skillList[number].specialEffects].Length > 22 && LanguageDictionary.stringValues[PlayerStats.skillList[number].specialEffects].LastIndexOf(" ", 21) >= 0)
		{
			string prefix = LanguageDictionary.stringValues[PlayerStats.skillList[number].specialEffects].Substring(0, 22);
			string finalText = prefix.Substring(0, prefix.LastIndexOf(" "));
			string remaining = LanguageDictionary.stringValues[PlayerStats.skillList[number].specialEffects].Substring(finalText.Length + 1, LanguageDictionary.stringValues[PlayerStats.skillList[number].specialEffects].Length - finalText.Length - 1);
			
			finalText += "\n" + remaining;
			
			skillSpecial.text = finalText;
		}
		else
		{
			skillSpecial.text = LanguageDictionary.stringValues[PlayerStats.skillList[number].specialEffects];
		}
		
		int spellLevel = PlayerStats.skillList[number].spellLevel;
		// Markers at or above spellLevel are hidden, and the ones below are shown. For example,
		// spellLevel 3 with five markers lights indices 0 to 2.
		for(int i=spellLevel; i<skillLevel.Length; i++)
		{
			skillLevel[i].SetActiveRecursively(false);
		}
		
		for(int i=0; i<spellLevel; i++)
		{
			skillLevel[i].SetActiveRecursively(true);
		}
		
		// Kept so the upgrade button can open the upgrade window for the skill shown here.
		skillNumber = number;
	}
	
	/// <summary>
	/// skillNumber stays -1 here as set by Start. The class texture and icon renderer are not
	/// reset; only the icon objects are hidden.
	/// </summary>
	private void HideSkill()
	{
		skillName.text = LanguageDictionary.stringValues["skill-shop-main-empty-slot"];
		skillDamage.text = string.Empty;
		skillRange.text = string.Empty;
		skillCooldown.text = string.Empty;
		skillSpecial.text = LanguageDictionary.stringValues["skill-shop-main-empty-slot-description"];
		
		for(int i=0; i<skillIcons.Length; i++)
		{
			skillIcons[i].active = false;
		}
		
		for(int i=0; i<skillLevel.Length; i++)
		{
			skillLevel[i].SetActiveRecursively(false);
		}
	}
}
