/*
 * On click, stores targetArea as the current skill shop area, plays a click sound and loads the
 * skill purchase scene.
 */
using UnityEngine;

public class SkillShopAreaSelector : MonoBehaviour {

	public int targetArea;

	void OnMouseDown () {
		SkillShopGlobal.currentArea = targetArea;
		
		SoundManager.PlaySound(SoundManager.clipGenericClick,transform);

		StartCoroutine( SceneChanger.ChangeScene( "0.7.5 - Skills Buy") );
	}
}
