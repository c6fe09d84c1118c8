/*
 * When clicked, it sends a potion purchase message to the object three levels up, choosing gold or
 * diamond by whether this object's name contains Gold or Diamond.
 */
using UnityEngine;

public class ItemShopItemBuyPotion : MonoBehaviour
{
	void OnMouseDown ()
	{
		if (name.Contains ("Gold")) {
			transform.parent.parent.parent.SendMessage ("BuyPotionGold", SendMessageOptions.DontRequireReceiver);
		} else if (name.Contains ("Diamond")) {
			transform.parent.parent.parent.SendMessage ("BuyPotionDiamond", SendMessageOptions.DontRequireReceiver);
		}
	}
}
