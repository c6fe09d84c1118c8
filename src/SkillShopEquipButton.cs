/*
 * A click sends EquipSkill to the object three levels up and requires a receiver.
 */
using UnityEngine;

public class SkillShopEquipButton : MonoBehaviour {

	void OnMouseDown () {
		transform.parent.parent.parent.SendMessage("EquipSkill",SendMessageOptions.RequireReceiver);
	}
}
