/*
 * Routes a click to the object three levels up. A name containing "Gold" sends BuySkillGold and
 * one containing "Diamond" sends BuySkillDiamond; both are checked, and RequireReceiver reports an
 * error if nothing handles the message.
 */
using UnityEngine;

public class SkillShopBuyButton : MonoBehaviour {

	void OnMouseDown () {
			
		if( name.Contains("Gold") ){
			transform.parent.parent.parent.SendMessage("BuySkillGold",SendMessageOptions.RequireReceiver);		
		}
		if( name.Contains("Diamond") ){
			transform.parent.parent.parent.SendMessage("BuySkillDiamond",SendMessageOptions.RequireReceiver);
		}
	}
}
