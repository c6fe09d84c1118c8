/*
 * Links the area's populator, upgrade window and upgrade button back to this handler and gives the
 * button its window. The window and its children start inactive.
 */
using UnityEngine;

public class SkillShopAreaHandler : MonoBehaviour {
	
	public SkillShopEquippedItem equippedItem;
	
	public SkillShopPopulator shopPopulator;
	
	public ScrollableObject scrollableObject;
	
	public SkillShopUpgradeWindowBehaviour upgradeWindow;
	
	public SkillShopUpgradeButton upgradeButton;
	
	void Awake () {
		
		shopPopulator.areaHandler = this;
		upgradeWindow.areaHandler = this;
		upgradeButton.areaHandler = this;
		upgradeButton.upgradeWindow = upgradeWindow;
		
		upgradeWindow.gameObject.SetActiveRecursively(false);
	}
}
