/*
 * A shop button that, on click, passes its parent's item number to the great-grandparent as a gold
 * or a diamond purchase, chosen by this object's name.
 */
using UnityEngine;

public class TutorialItemShopBuyWeapon : MonoBehaviour
{	
	int itemNumber;

	void Start ()
	{
		// Copied once in Start, so later changes to the parent's number are not seen.
		itemNumber = transform.parent.GetComponent<TutorialItemShopItemWeaponBehaviour>().itemNumber;
	}

	void OnMouseDown()
	{
		// Gold is tested first, so a name containing both words sends only the gold purchase, and
		// one containing neither sends nothing.
		if( this.name.Contains("Gold") )
			transform.parent.parent.parent.SendMessage("BuyWeaponGold", itemNumber, SendMessageOptions.DontRequireReceiver);
		else if ( this.name.Contains("Diamond") )
			transform.parent.parent.parent.SendMessage("BuyWeaponDiamond", itemNumber, SendMessageOptions.DontRequireReceiver);
	}
}
