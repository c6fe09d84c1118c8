/*
 * Reads the weapon id from the parent's item behaviour at start and, on tap, sends EquipWeapon
 * with it three parents up.
 */
using UnityEngine;

public class ItemShopEquipWeapon : MonoBehaviour
{
	//Weapon to deal with
	string weapId;
	
	void Start()
	{
		weapId = transform.parent.GetComponent<ItemShopItemWeaponBehaviour>().weaponId;
	}
	
	void OnMouseDown()
	{
		transform.parent.parent.parent.SendMessage("EquipWeapon", weapId, SendMessageOptions.DontRequireReceiver);
	}
}
