using UnityEngine;

/// <summary>
/// A used slot's Delete button, in the slot's info container: asks the SlotSelector two levels up
/// to open its delete confirmation.
/// </summary>
public class SlotSelectorDeleteButton : MonoBehaviour
{
	void OnMouseDown ()
	{
		SoundManager.PlaySound(SoundManager.clipGenericClick, transform);
		transform.parent.parent.SendMessage("DeleteKeys", SendMessageOptions.DontRequireReceiver);
	}
}
