/*
 * Rewrites the player's level, gold, diamonds and melee and spell modifiers on every frame, so
 * balances changed by purchases appear without an explicit refresh.
 */
using UnityEngine;

public class SkillShopStatusDisplay : MonoBehaviour 
{
	public TextMesh levelText;
	public TextMesh goldText;
	public TextMesh moneyText;
	
	public TextMesh meleeModText;
	public TextMesh spellModText;
	
	void Update () 
	{
		levelText.text = PlayerStats.playerLevel.ToString();
		
		goldText.text = PlayerStats.gold.ToString();
		moneyText.text = PlayerStats.diamond.ToString();
		
		meleeModText.text = "+" + PlayerStats.meleeModifier + "%";
		spellModText.text = "+" + PlayerStats.spellModifier + "%";
	}
}
