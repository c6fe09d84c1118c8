/*
 * On click, sends the weapon id cached from the parent in Start to the great-grandparent as an
 * equip message.
 */
using UnityEngine;

public class TutorialItemShopEquipWeapon : MonoBehaviour 
{	
	string weapId;
	
	void Start () 
	{
		weapId = transform.parent.GetComponent<TutorialItemShopItemWeaponBehaviour>().weaponId;
	}
	
	void OnMouseDown()
	{
		// Nothing fails if no component there handles EquipWeapon.
		transform.parent.parent.parent.SendMessage	( "EquipWeapon", weapId, SendMessageOptions.DontRequireReceiver );
	}
}
