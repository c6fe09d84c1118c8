/*
 * Plays a click, then picks a populate message from the first matching name substring and sends it
 * with true to the parent; unmatched names send nothing.
 */
using UnityEngine;

public class ItemShopAreaSelection : MonoBehaviour
{
	void OnMouseDown()
	{
		SoundManager.PlaySound(SoundManager.clipGenericClick, transform);
		string populateMessage = null;
		// Order matters: a name with both Coins and Melee gets only PopulateCoins.
		if(name.Contains("Coins"))
		{
			populateMessage = "PopulateCoins";
		}
		else if(name.Contains("Melee"))
		{
			populateMessage = "PopulateMeleeWeapons";
		}
		else if(name.Contains("Magic"))
		{
			populateMessage = "PopulateMagicWeapons";
		}
		else if(name.Contains("Potions"))
		{
			populateMessage = "PopulatePotions";
		}
		else if(name.Contains("Add"))
		{
			populateMessage = "PopulateAdd";
		}
		if(populateMessage != null)
		{
			transform.parent.SendMessage(populateMessage, true, SendMessageOptions.DontRequireReceiver);
		}
	}
}
