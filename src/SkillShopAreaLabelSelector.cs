/*
 * At Start, shows the label image for the current skill shop area. Areas 1 to 4 map to basic,
 * support, advanced and ultimate, and any other value leaves the material untouched.
 */
using UnityEngine;

public class SkillShopAreaLabelSelector : MonoBehaviour {
		
	void Start () {
		switch(SkillShopGlobal.currentArea) {
			case 1:
				renderer.material.mainTexture = LanguageDictionary.stringImages["skill-shop-area-label-basic"];
				break;
			case 2:
				renderer.material.mainTexture = LanguageDictionary.stringImages["skill-shop-area-label-support"];
				break;
			case 3:
				renderer.material.mainTexture = LanguageDictionary.stringImages["skill-shop-area-label-advanced"];
				break;
			case 4:
				renderer.material.mainTexture = LanguageDictionary.stringImages["skill-shop-area-label-ultimate"];
				break;
		}
	}
}
