using UnityEngine;

/// <summary>
/// Buy button whose currency is chosen by its name and which reports the weapon number to the shop
/// three levels up.
/// </summary>
public class ItemShopBuyWeapon : MonoBehaviour
{
	//Weapon to deal with
	int itemNumber;
	
	void Start()
	{
		// Read once at start, so the parent must carry the weapon behaviour before this runs.
		itemNumber = transform.parent.GetComponent<ItemShopItemWeaponBehaviour>().itemNumber;
	}
	
	void OnMouseDown()
	{
		if(name.Contains("Gold"))
		{
			//Ask the shop to buy the weapon with gold
			transform.parent.parent.parent.SendMessage("BuyWeaponGold", itemNumber, SendMessageOptions.DontRequireReceiver);
		}
		else if(name.Contains("Diamond"))
		{
			//Ask the shop to buy the weapon with diamonds
			transform.parent.parent.parent.SendMessage("BuyWeaponDiamond", itemNumber, SendMessageOptions.DontRequireReceiver);
		}
	}
}
