/*
 * On click, unless a load is already flagged, stops the parent's animation and changes scene.
 */
using UnityEngine;

public class TutorialIntroScript : MonoBehaviour {

	void OnMouseDown()
	{
		if(MobileGlobal.loading == false)
		{
			this.transform.parent.GetComponent<Animation>().Stop();
			StartCoroutine(SceneChanger.ChangeScene("00"));
		}
	}
}
