using UnityEngine;

/// <summary>
/// Tells the parent list which shop category to show, chosen by the button's name.
/// </summary>
public class ItemShopAreaSelection : MonoBehaviour
{
	void OnMouseDown()
	{
		SoundManager.PlaySound(SoundManager.clipGenericClick, transform);
		string listCenter = null;
		// Checked in this order, so a name holding several keywords takes the first match.
		if(name.Contains("Coins"))
		{
			listCenter = "PopulateCoins";
		}
		else if(name.Contains("Melee"))
		{
			listCenter = "PopulateMeleeWeapons";
		}
		else if(name.Contains("Magic"))
		{
			listCenter = "PopulateMagicWeapons";
		}
		else if(name.Contains("Potions"))
		{
			listCenter = "PopulatePotions";
		}
		else if(name.Contains("Add"))
		{
			listCenter = "PopulateAdd";
		}
		if(listCenter != null)
		{
			// True is passed as the single argument of the populate message.
			transform.parent.SendMessage(listCenter, true, SendMessageOptions.DontRequireReceiver);
		}
	}
}
