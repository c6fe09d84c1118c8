/*
 * Shows the skill equipped in the current shop area. Start maps the slot's skill name in
 * PlayerStats to the index of a bought entry in skillList, then fills the panel with EquipSkill or
 * blanks it with HideSkill. EquipSkill is public and records the shown index in skillNumber, so it
 * can also be called to switch the displayed skill.
 */
using UnityEngine;

public class SkillShopEquippedItem : MonoBehaviour {

	public Texture meleeClassTexture;
	
	public Texture spellClassTexture;
	
	public Renderer skillIcon;
	
	public TextMesh skillName;
	
	public Renderer skillClass;
	
	public TextMesh skillDamage;
	
	public TextMesh skillRange;
	
	public TextMesh skillCooldown;
	
	public TextMesh skillSpecial;
	
	public GameObject skillUpgradeButtonOn;
	
	public GameObject[] skillLevel;
	
	[HideInInspector]
	public int skillNumber;
	
	void Start () {
		switch(SkillShopGlobal.currentArea){
			case 1:
				if(PlayerStats.skillBasicName == "none" || PlayerStats.skillBasicName == null){
					skillNumber = -1;
				}
				else{
					// A name of "none" or null means an empty slot. The loop keeps the last bought
					// entry whose id matches; with no match, skillNumber keeps its earlier value.
					for(int i=0; i<PlayerStats.skillList.Length; i++){
						if(PlayerStats.skillBasicName == PlayerStats.skillList[i].id && PlayerStats.skillList[i].bought){
							skillNumber = i;
						}
					}
				}
				break;
			case 2:
				if(PlayerStats.skillSupportName == "none" || PlayerStats.skillSupportName == null){
					skillNumber = -1;
				}
				else{
					for(int i=0; i<PlayerStats.skillList.Length; i++){
						if(PlayerStats.skillSupportName == PlayerStats.skillList[i].id && PlayerStats.skillList[i].bought){
							skillNumber = i;
						}
					}
					// Unlike the basic area, index 0 counts as empty here, so skillList entry 0
					// never shows in the support, advanced or ultimate slot.
					if(skillNumber == 0){
						skillNumber = -1;
					}
				}
				break;
			case 3:
				if(PlayerStats.skillAdvancedName == "none" || PlayerStats.skillAdvancedName == null){
					skillNumber = -1;
				}
				else{
					for(int i=0; i<PlayerStats.skillList.Length; i++){
						if(PlayerStats.skillAdvancedName == PlayerStats.skillList[i].id && PlayerStats.skillList[i].bought){
							skillNumber = i;
						}
					}
					if(skillNumber == 0){
						skillNumber = -1;
					}
				}
				break;
			case 4:
				if(PlayerStats.skillUltimateName == "none" || PlayerStats.skillUltimateName == null){
					skillNumber = -1;
				}
				else{
					for(int i=0; i<PlayerStats.skillList.Length; i++){
						if(PlayerStats.skillUltimateName == PlayerStats.skillList[i].id && PlayerStats.skillList[i].bought){
							skillNumber = i;
						}
					}
					if(skillNumber == 0){
						skillNumber = -1;
					}
				}
				break;
		}
		
		if(skillNumber != -1){
			EquipSkill( skillNumber );
		}
		else{
			HideSkill();
		}
	}
	
	public void EquipSkill( int number ) {
		
		skillIcon.material.mainTexture = PlayerStats.skillList[number].texture;
		
		skillName.text = LanguageDictionary.stringValues[ PlayerStats.skillList[number].skillName ];
		
		// Any class other than "Melee" gets the spell icon.
		skillClass.material.mainTexture = ( PlayerStats.skillList[number].skillClass == "Melee" ? meleeClassTexture : spellClassTexture );
		
		skillDamage.text = PlayerStats.skillList[number].damage.ToString() + " " + PlayerStats.skillList[number].damageModifier;
		
		skillRange.text = PlayerStats.skillList[number].range.ToString();
		
		skillCooldown.text = PlayerStats.skillList[number].cooldown.ToString() + "s";
		
		// Long effect text gets a single line break. If it exceeds 30 characters and has a space
		// within the first 30, it splits at the last such space and drops that space. The tail is
		// not wrapped further, and text with no early space stays on one line.
		if(LanguageDictionary.stringValues[ PlayerStats.skillList[number].specialEffects ].Length > 30 && LanguageDictionary.stringValues[ PlayerStats.skillList[number].specialEffects ].LastIndexOf(" ", 29) >= 0){
			string prefix = LanguageDictionary.stringValues[ PlayerStats.skillList[number].specialEffects ].Substring(0,30);
			string finalText = prefix.Substring(0,prefix.LastIndexOf(" "));
			string remaining = LanguageDictionary.stringValues[ PlayerStats.skillList[number].specialEffects ].Substring(finalText.Length+1,LanguageDictionary.stringValues[ PlayerStats.skillList[number].specialEffects ].Length-1-finalText.Length);
			finalText += "\n" + remaining;
			skillSpecial.text = finalText;
		}
		else{
			skillSpecial.text = LanguageDictionary.stringValues[ PlayerStats.skillList[number].specialEffects ];
		}
		
		// At level 4 and above, the upgrade button is hidden.
		if(PlayerStats.skillList[number].spellLevel < 4){
			skillUpgradeButtonOn.SetActiveRecursively(true);
		} 
		else {
			skillUpgradeButtonOn.SetActiveRecursively(false);
		}
		
		// Level bars below spellLevel are turned on and the rest off, so level 2 with 4 bars
		// lights bars 0 and 1. Both loops run, so each call fully replaces the earlier state.
		for(int i = PlayerStats.skillList[number].spellLevel; i<skillLevel.Length; i++){
			skillLevel[i].SetActiveRecursively(false);
		}
		
		for(int i = 0; i<PlayerStats.skillList[number].spellLevel; i++){
			skillLevel[i].SetActiveRecursively(true);
		}
		
		skillNumber = number;
	}
	
	private void HideSkill(){
		// For an empty slot, the panel shows localized placeholder texts, dashes for stats, no
		// upgrade button and no level bars; the icon and class textures are left as they were.
		skillName.text = LanguageDictionary.stringValues[ "skill-shop-buy-empty-slot" ];
		skillDamage.text = "--";
		skillRange.text = "--";
		skillCooldown.text = "--";
		skillSpecial.text = LanguageDictionary.stringValues[ "skill-shop-buy-empty-slot-description" ];
		skillUpgradeButtonOn.SetActiveRecursively(false);
		for(int i=0 ; i<skillLevel.Length ; i++){
			skillLevel[i].SetActiveRecursively(false);
		}
	}
}
