/*
 * Pauses the game when clicked, unless the level is finished, or when the application goes to the
 * background.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour
{
	public PauseGameHandler pauseHandler;
	
	void OnMouseDown ()
	{
		if (!MobileGlobal.levelFinished) {
			pauseHandler.PauseGame();
		}
	}
	
	void OnApplicationPause (bool pause)
	{
		if (pause && !MobileGlobal.pausedGame && !MobileGlobal.levelEnded) {
			pauseHandler.PauseGame();
		}
	}
}
