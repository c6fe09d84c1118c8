/*
 * Opens the upgrade window for the skill shown in the main-area slot when its collider is clicked.
 */
using UnityEngine;

public class SkillShopUpgradeButton : MonoBehaviour
{
	[HideInInspector]
	public SkillShopUpgradeWindowBehaviour upgradeWindow;
	
	[HideInInspector]
	public SkillShopAreaHandler areaHandler;
	
	void OnMouseDown()
	{
		SoundManager.PlaySound(SoundManager.clipGenericClick, this.transform);
		
		// Activating the window recursively turns on both of its buttons first; SelectSkills then
		// hides whichever one does not apply.
		upgradeWindow.gameObject.SetActiveRecursively(true);
		
		upgradeWindow.SelectSkills(areaHandler.equippedItem.skillNumber);	
	}
}
