/*
 * Routes a click on a child button of the upgrade window to the parent by the button's GameObject
 * name.
 */
using UnityEngine;

public class SkillShopUpgradeConfirmButton : MonoBehaviour
{	
	void OnMouseDown()
	{
		// "Cancel" is checked first, so a name containing both words cancels. DontRequireReceiver
		// means a parent without the method ignores the message silently.
		if(name.Contains("Cancel"))
		{
			transform.parent.SendMessage("CancelPurchase", SendMessageOptions.DontRequireReceiver);
		}
		else if(name.Contains("Upgrade"))
		{
			transform.parent.SendMessage("BuyUpgrade", SendMessageOptions.DontRequireReceiver);
		}
	}
}
