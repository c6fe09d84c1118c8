/*
 * Toggles effects or music, chosen by the object's name, and shows the switch display only while
 * that volume is above 0.
 */
using UnityEngine;

public class SoundSwitch : MonoBehaviour
{
	public GameObject switchDisplay;
	
	void OnEnable ()
	{
		if (name.Contains("FX")) {
			switchDisplay.active = SoundManager.fxSoundVolume > 0 ? true : false;
		}
		if (name.Contains("Music")) {
			switchDisplay.active = SoundManager.musicSoundVolume > 0 ? true : false;
		}
	}
	
	void OnMouseDown ()
	{
		SoundManager.PlaySound(SoundManager.clipGenericClick, transform);
		if (name.Contains("FX")) {
			if (SoundManager.fxSoundVolume > 0) {
				SoundManager.fxSoundVolume = 0;
				SoundManager.fxSoundVolumeTemp = 0;
			} else {
				// Switching on sets a tiny volume and a saved level of 1; when PauseGame resumes
				// and sees a volume above 0, it restores the volume to 1.
				SoundManager.fxSoundVolume = 0.000000001f;
				SoundManager.fxSoundVolumeTemp = 1;
			}
			switchDisplay.active = SoundManager.fxSoundVolume > 0 ? true : false;
		} else if (name.Contains("Music")) {
			if (SoundManager.musicSoundVolume > 0) {
				SoundManager.musicSoundVolume = 0;
				SoundManager.musicSoundVolumeTemp = 0;
			} else {
				SoundManager.musicSoundVolume = 0.000000001f;
				SoundManager.musicSoundVolumeTemp = 1;
			}
			switchDisplay.active = SoundManager.musicSoundVolume > 0 ? true : false;
		}
	}
}
