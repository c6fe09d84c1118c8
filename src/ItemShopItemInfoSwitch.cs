/*
 * When clicked, it asks the parent row to open or close its info panel.
 */
using UnityEngine;

public class ItemShopItemInfoSwitch : MonoBehaviour
{
	void OnMouseDown ()
	{
		transform.parent.SendMessage ("ChangeInfos", SendMessageOptions.DontRequireReceiver);
	}
}
