/*
 * When clicked, it sends EquipDefaultWeapon to its parent, which shows the equipped weapons again
 * and clears the preview.
 */
using UnityEngine;

public class ItemShopReset : MonoBehaviour
{
	void OnMouseDown ()
	{
		transform.parent.SendMessage ("EquipDefaultWeapon", SendMessageOptions.DontRequireReceiver);
	}
}
