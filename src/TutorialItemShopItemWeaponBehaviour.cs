/*
 * Holds the parts of one weapon row that TutorialItemShopHandler fills in, and toggles the row
 * between its picture and its info panel. The handler closes every row through DeactivateInfos,
 * and ChangeInfos opens this one by asking the handler to preview the weapon.
 */
using UnityEngine;

public class TutorialItemShopItemWeaponBehaviour : MonoBehaviour 
{
	[HideInInspector]
	public int itemNumber;
	
	[HideInInspector]
	public string weaponId;
	
	public TextMesh itemLevelRequired;
	public TextMesh itemTitle;
	public TextMesh itemPriceGold;
	public TextMesh itemPriceDiamond;
	public TextMesh itemDamageModifier;
	public TextMesh itemHealthModifier;
	
	public Renderer itemTypeIcon;
	public Renderer itemDisplayImage;
	
	public TextMesh itemPriceGoldLowLevel;
	public TextMesh itemPriceDiamondLowLevel;
	
	public GameObject itemBuyGold;
	public GameObject itemBuyDiamond;
	public GameObject itemEquip;
	public GameObject itemEquipped;
	public GameObject itemLevelTooLow;
	public GameObject itemInfoContainer;
	public GameObject itemPictureContainer;
	
	[HideInInspector]
	public TutorialItemShopHandler itemHandler;
	
	public Renderer itemBuyGoldRenderer;
	public Renderer itemBuyDiamondRenderer;
	
	void ChangeInfos()
	{
		// Reacts only at tutorial step 2 and only for the "melee01" row; it advances the step
		// before toggling the panel.
		if (TutorialGlobal.currentStep == 2 && weaponId == "melee01")
		{
			TutorialGlobal.tutorialShopHandler.GoToNextStep();
			if (!itemInfoContainer.active)
			{
				// SelectWeapon closes every row's info panel first, so this row's panel must be
				// opened after the call returns.
				itemHandler.SelectWeapon(weaponId);
				itemInfoContainer.SetActiveRecursively(true);
				itemPictureContainer.SetActiveRecursively(false);
			}
			else
			{	
				DeactivateInfos();
			}
		}
	}
	
	public void DeactivateInfos()
	{
		itemInfoContainer.SetActiveRecursively(false);
		itemPictureContainer.SetActiveRecursively(true);
	}
}
