/*
 * Holds the parts of one weapon row and switches that row between its picture and its info panel.
 * ItemShopHandler fills the public fields, and the hidden ones let a click report the weapon back
 * to it.
 */
using UnityEngine;

public class ItemShopItemWeaponBehaviour : MonoBehaviour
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
	public ItemShopHandler itemHandler;
	
	public Renderer itemBuyGoldRenderer;
	public Renderer itemBuyDiamondRenderer;
	
	/// <summary>
	/// SelectWeapon runs before the panel opens because it closes every row's panel, this row
	/// included; opening first would close it again.
	/// </summary>
	void ChangeInfos ()
	{
		if (!itemInfoContainer.active) {
			itemHandler.SelectWeapon (weaponId);
			itemInfoContainer.SetActiveRecursively (true);
			itemPictureContainer.SetActiveRecursively (false);
		} else {
			DeactivateInfos ();
		}
	}
	
	public void DeactivateInfos ()
	{
		itemInfoContainer.SetActiveRecursively (false);
		itemPictureContainer.SetActiveRecursively (true);
	}
}
