/*
 * Copies the shared music volume to its audio source at start and on each frame it changes, so
 * pause muting and the switches reach it.
 */
using UnityEngine;

public class SoundMusicBehaviour : MonoBehaviour
{
	public AudioSource audioSrc;
	private float lastMusicVolume;
	
	void Awake ()
	{
		lastMusicVolume = SoundManager.musicSoundVolume;
		ChangeVolume();
	}
	
	void Update ()
	{
		if (SoundManager.musicSoundVolume != lastMusicVolume) {
			ChangeVolume();
		}
		lastMusicVolume = SoundManager.musicSoundVolume;
	}
	
	void ChangeVolume ()
	{
		audioSrc.volume = SoundManager.musicSoundVolume;
	}
}
