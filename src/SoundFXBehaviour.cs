/*
 * Copies the shared effects volume to its audio source at start and on each frame it changes, so
 * pause muting and the switches reach it.
 */
using UnityEngine;

public class SoundFXBehaviour : MonoBehaviour
{
	public AudioSource audioSrc;
	private float lastFxVolume;
	
	void Awake ()
	{
		lastFxVolume = SoundManager.fxSoundVolume;
		ChangeVolume();
	}
	
	void Update ()
	{
		if (SoundManager.fxSoundVolume != lastFxVolume) {
			ChangeVolume();
		}
		lastFxVolume = SoundManager.fxSoundVolume;
	}
	
	void ChangeVolume ()
	{
		audioSrc.volume = SoundManager.fxSoundVolume;
	}
}
