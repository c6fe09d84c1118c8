using UnityEngine;
using System.Collections;

/// <summary>
/// Static sound helper; the generic clips load once, when the class is first used. A clip with no
/// resource stays null and still plays, silently.
/// </summary>
public static class SoundManager
{
	//Volumes
	public static float fxSoundVolume = 1;
	public static float fxSoundVolumeTemp = 1;
	public static float musicSoundVolume = 1;
	public static float musicSoundVolumeTemp = 1;

	//Generic Clips
	public static AudioClip clipGenericClick = Resources.Load("clipGenericClick") as AudioClip;
	public static AudioClip clipGenericGold = Resources.Load("clipGenericGold") as AudioClip;
	public static AudioClip clipGenericDiamond = Resources.Load("clipGenericDiamond") as AudioClip;
	public static AudioClip clipGenericPotion = Resources.Load("clipGenericPotion") as AudioClip;
	public static AudioClip clipGenericTutorial = Resources.Load("clipGenericTutorial") as AudioClip;
	public static AudioClip clipEnemyFallingLittle = Resources.Load("clipEnemyFallingLittle") as AudioClip;
	public static AudioClip clipEnemyFallingBig = Resources.Load("clipEnemyFallingBig") as AudioClip;

	//FUNCTIONS

	/// <summary>
	/// Plays the clip once at the fx volume on a temporary object at the transform's position,
	/// removed when the clip ends.
	/// </summary>
	public static void PlaySound(AudioClip clip, Transform at)
	{
		NewSound(clip, at, false);
	}

	/// <summary>
	/// A looping sound on a child of the transform; it plays until someone destroys the child that
	/// carries LoopUntilToldTo.
	/// </summary>
	public static void PlaySound(AudioClip clip, Transform at, bool looping)
	{
		NewSound(clip, at, looping).transform.parent = at;
	}

	/// <summary>
	/// Must be started with StartCoroutine: waits, then plays once.
	/// </summary>
	public static IEnumerator PlaySound(AudioClip clip, Transform at, float delay)
	{
		yield return new WaitForSeconds(delay);
		PlaySound(clip, at);
	}

	/// <summary>
	/// Must be started with StartCoroutine: waits, then plays the clip over and over for duration.
	/// </summary>
	public static IEnumerator PlaySound(AudioClip clip, Transform at, float delay, float duration)
	{
		yield return new WaitForSeconds(delay);
		Object.Destroy(NewSound(clip, at, true).gameObject, duration);
	}

	/// <summary>
	/// Adds count sources with the clip at the fx volume to the transform's object.
	/// </summary>
	public static AudioSource[] AttachAudioSources(AudioClip clip, Transform at, int count)
	{
		AudioSource[] sources = new AudioSource[count];
		for(int i = 0; i < count; i++)
		{
			sources[i] = at.gameObject.AddComponent<AudioSource>();
			sources[i].clip = clip;
			sources[i].volume = fxSoundVolume;
		}
		return sources;
	}

	static LoopUntilToldTo NewSound(AudioClip clip, Transform at, bool looping)
	{
		GameObject sound = new GameObject("Sound");
		sound.transform.position = at.position;
		AudioSource source = sound.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = fxSoundVolume;
		source.Play();
		LoopUntilToldTo loop = sound.AddComponent<LoopUntilToldTo>();
		loop.looping = looping;
		loop.StartCoroutine(KeepPlaying(loop, source));
		return loop;
	}

	// Replays while looping is set; removes the object once the clip has ended and looping is off.
	static IEnumerator KeepPlaying(LoopUntilToldTo loop, AudioSource source)
	{
		while(loop.looping || source.isPlaying)
		{
			if(!source.isPlaying)
				source.Play();
			yield return null;
		}
		Object.Destroy(loop.gameObject);
	}
}
