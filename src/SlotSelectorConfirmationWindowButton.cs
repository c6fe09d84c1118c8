/*
 * Forwards a click to the parent window as CancelSelection if the name contains "Cancel", and as
 * ConfirmSelection otherwise.
 */
using UnityEngine;

public class SlotSelectorConfirmationWindowButton : MonoBehaviour
{
	void OnMouseDown ()
	{
		if (name.Contains("Cancel")) {
			transform.parent.SendMessage("CancelSelection", SendMessageOptions.DontRequireReceiver);
		} else {
			transform.parent.SendMessage("ConfirmSelection", SendMessageOptions.DontRequireReceiver);
		}
	}
}
