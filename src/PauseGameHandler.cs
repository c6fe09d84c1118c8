/*
 * Toggles pause through PauseGame, which is fired by Escape, by the application going to the
 * background, or by buttons that hold this handler. Each call either shows the pause window,
 * near-mutes sound and freezes time, or undoes all of that.
 */
using UnityEngine;

public class PauseGameHandler : MonoBehaviour
{
	public GameObject pauseWindow;
	
	void Awake ()
	{
		pauseWindow.SetActiveRecursively(false);
	}
	
	void OnApplicationPause (bool pause)
	{
		if (pause && !MobileGlobal.pausedGame && !MobileGlobal.levelEnded) {
			PauseGame();
		}
	}
	
	void Update ()
	{
		if (!MobileGlobal.levelEnded && Input.GetKeyDown(KeyCode.Escape)) {
			PauseGame();
		}
	}
	
	public void PauseGame ()
	{
		SoundManager.PlaySound(SoundManager.clipGenericClick, transform);
		
		MobileGlobal.pausedGame = !MobileGlobal.pausedGame;
		if (MobileGlobal.pausedGame) {
			pauseWindow.SetActiveRecursively(true);
			SoundManager.musicSoundVolumeTemp = SoundManager.musicSoundVolume;
			if (SoundManager.musicSoundVolume > 0) {
				// A tiny positive volume, rather than 0, keeps the sound counted as on, so
				// resuming knows to restore the saved level; a sound switched off reads 0 and
				// stays off.
				SoundManager.musicSoundVolume = 0.000000001f;
			}
			SoundManager.fxSoundVolumeTemp = SoundManager.fxSoundVolume;
			if (SoundManager.fxSoundVolume > 0) {
				SoundManager.fxSoundVolume = 0.000000001f;
			}
			Time.timeScale = 0;
		} else {
			pauseWindow.SetActiveRecursively(false);
			if (SoundManager.musicSoundVolume > 0) {
				SoundManager.musicSoundVolume = SoundManager.musicSoundVolumeTemp;
			}
			if (SoundManager.fxSoundVolume > 0) {
				SoundManager.fxSoundVolume = SoundManager.fxSoundVolumeTemp;
			}
			Time.timeScale = 1;
		}
	}
	
	public void Retry ()
	{
		SoundManager.PlaySound(SoundManager.clipGenericClick, transform);
		Time.timeScale = 1;
		StartCoroutine(SceneChanger.ChangeScene(Application.loadedLevel));
	}
}
