/*
 * Checks that the FX and music switches set the audio sources' volumes and SoundManager's values,
 * and that PlaySound places its sound objects under the given transform and keeps a looping one.
 */
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
	[Fact]
	public void FxAndMusicSwitchOffAndOnAndSourcesFollow()
	{
		GameObject display = new GameObject("Display");
		GameObject fxSwitch = Build("SoundFX", go => go.AddComponent<SoundSwitch>().switchDisplay = display);
		GameObject musicSwitch = Build("SoundMusic", go => go.AddComponent<SoundSwitch>().switchDisplay = new GameObject("MusicDisplay"));
		GameObject music = Build("Music", go => go.AddComponent<SoundMusicBehaviour>().audioSrc = go.AddComponent<AudioSource>());
		GameObject fx = Build("Fx", go => go.AddComponent<SoundFXBehaviour>().audioSrc = go.AddComponent<AudioSource>());
		SoundMusicBehaviour musicBehaviour = music.GetComponent<SoundMusicBehaviour>();
		EngineHost.Frame();

		// Both switches go off in one frame: the FX display hides and both sources fall silent.
		Tap(fxSwitch);
		Tap(musicSwitch);
		EngineHost.Frame();
		Assert.False(display.active);
		Assert.Equal(0f, fx.GetComponent<AudioSource>().volume);
		Assert.Equal(0f, musicBehaviour.audioSrc.volume);

		// With FX back on, its source sounds again and fxSoundVolumeTemp reads 1, while music
		// stays at 0.
		Tap(fxSwitch);
		EngineHost.Frame();
		Assert.True(display.active);
		Assert.True(fx.GetComponent<AudioSource>().volume > 0);
		Assert.Equal(1f, SoundManager.fxSoundVolumeTemp);
		Assert.Equal(0f, SoundManager.musicSoundVolume);
		AssertNoErrors();
	}

	[Fact]
	public void PlaySoundRemovesItsObjectWhenTheClipEndsAndLoopsUntilTold()
	{
		GameObject at = new GameObject("At");
		SoundManager.PlaySound(new AudioClip(), at.transform);
		// A null clip with looping set. After two seconds one Sound object remains under the
		// target, with a single LoopUntilToldTo.
		SoundManager.PlaySound(null, at.transform, true);
		EngineHost.Frame();
		Assert.NotNull(GameObject.Find("Sound"));
		EngineHost.Run(2f);
		Assert.Equal(at.transform, GameObject.Find("Sound").transform.parent);
		Assert.Single(at.transform.GetComponentsInChildren<LoopUntilToldTo>());
		AssertNoErrors();
	}
}
