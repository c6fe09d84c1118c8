/*
 * Holds the slot and selector passed in by SlotSelector.DeleteKeys. Confirming deletes that slot's
 * saved keys and refreshes the selector; cancelling clears both and hides the window.
 */
using UnityEngine;

public class SlotSelectorConfirmationWindow : MonoBehaviour
{
	[HideInInspector] public string tempSlot;
	[HideInInspector] public SlotSelector tempSelector;
	
	void CancelSelection ()
	{
		SoundManager.PlaySound(SoundManager.clipGenericClick, transform);
		tempSlot = string.Empty;
		tempSelector = null;
		gameObject.SetActiveRecursively(false);
	}
	
	void ConfirmSelection ()
	{
		// The loading flag ignores a confirm while another load or delete is running.
		if(!MobileGlobal.loading) {
			MobileGlobal.loading = true;
			SoundManager.PlaySound(SoundManager.clipGenericClick, transform);
			SaveGame.DeleteKeys(tempSlot);
			tempSelector.FillInfos();
			tempSelector = null;
			tempSlot = string.Empty;
			gameObject.SetActiveRecursively(false);
			MobileGlobal.loading = false;
		}
	}
}
