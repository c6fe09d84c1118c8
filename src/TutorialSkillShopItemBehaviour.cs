/*
 * One tappable icon in the tutorial skill shop. Start tints it dark red when the player's level is
 * too low and dark grey otherwise. A tap only counts at tutorial step 4 on the Bladestorm skill.
 */
using UnityEngine;
using System.Collections;

public class TutorialSkillShopItemBehaviour : MonoBehaviour 
{
	[HideInInspector]
	public int itemNumber;
	[HideInInspector]
	public int levelRequired;
	
	[HideInInspector]
	public TutorialSkillAreaHandler areaHandler;
	
	public Renderer spellIcon;
	public TextMesh levelRequiredText;
	
	// Use this for initialization
	void Start () 
	{
		if( levelRequired > PlayerStats.playerLevel )
			spellIcon.material.SetColor("_TintColor", new Color(.25f, 0, 0, .5f));
		else
			spellIcon.material.SetColor("_TintColor", new Color(.25f, .25f, .25f, .5f));
		
		spellIcon.material.mainTexture = PlayerStats.skillList[itemNumber].texture;
		
		levelRequiredText.text = "Lv." + levelRequired;
	}
	
	/// <summary>
	/// Advances the tutorial, fills the details panel and tells every sibling, this item included,
	/// to reset its tint. After the frame ends, this icon is drawn at double brightness, so the
	/// highlight is applied after the reset rather than being undone by it.
	/// </summary>
	IEnumerator OnMouseDown()
	{
		if (TutorialGlobal.currentStep == 4 && PlayerStats.skillList[itemNumber].id == "Bladestorm"){
			TutorialGlobal.tutorialSkillsHandler.GoToNextStep();
			SoundManager.PlaySound( SoundManager.clipGenericClick , transform );
			areaHandler.selectedItem.SelectSkill( itemNumber );
	
			foreach( Transform transf in transform.parent ){
				transf.SendMessage("DeactivateSkill", SendMessageOptions.DontRequireReceiver);
			}
			yield return new WaitForEndOfFrame();
			if( levelRequired > PlayerStats.playerLevel )
				spellIcon.material.SetColor("_TintColor", new Color(.5f, 0, 0, .5f));
			else
				spellIcon.material.SetColor("_TintColor", new Color(.5f, .5f, .5f, .5f));
		}
	}
	
	/// <summary>
	/// Restores the same dim tint that Start applies.
	/// </summary>
	void DeactivateSkill()
	{
		if( levelRequired > PlayerStats.playerLevel )
			spellIcon.material.SetColor("_TintColor", new Color(.25f, 0, 0, .5f));
		else
			spellIcon.material.SetColor("_TintColor", new Color(.25f, .25f, .25f, .5f));
	}
}
