/*
 * A click plays a sound and loads levelToLoad through SceneChanger.
 */
using UnityEngine;

public class SceneChangerCaller : MonoBehaviour {
	
	public string levelToLoad;
	
	public bool isGoingToMenu;

	void Awake () {
		if(isGoingToMenu){
			// This appends currentTier+1 once per instance, in Awake, so tier 0 turns "X" into
			// "X1".
			levelToLoad += (MobileStats.currentTier+1).ToString();
		}
	}

	void OnMouseDown () {
		SoundManager.PlaySound(SoundManager.clipGenericClick,transform);
		
		StartCoroutine(SceneChanger.ChangeScene(levelToLoad));
	}
}
