/*
 * Routes a click by the object's name: Resume toggles pause, Retry reloads the level, and Menu
 * unfreezes time and opens the menu for the current tier.
 */
using UnityEngine;

public class PauseResumeButton : MonoBehaviour
{
	public PauseGameHandler pauseHandler;
	
	void OnMouseDown ()
	{
		SoundManager.PlaySound(SoundManager.clipGenericClick, transform);
		if (name.Contains("Resume")) {
			pauseHandler.PauseGame();
		} else if (name.Contains("Retry")) {
			pauseHandler.Retry();
		} else if (name.Contains("Menu")) {
			Time.timeScale = 1;
			StartCoroutine(SceneChanger.ChangeScene("0.3 - Menu" + (MobileStats.currentTier + 1).ToString()));
		}
	}
}
