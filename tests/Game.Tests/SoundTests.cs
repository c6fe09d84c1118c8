using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
	[Fact]
	public void FxAndMusicSwitchOffAndOnAndSourcesFollow()
	{
		GameObject fxSwitch = new GameObject("SoundFX"), display = new GameObject("Display");
		fxSwitch.active = false;
		fxSwitch.AddComponent<SoundSwitch>().switchDisplay = display;
		fxSwitch.active = true;
		GameObject musicSwitch = new GameObject("SoundMusic");
		musicSwitch.active = false;
		musicSwitch.AddComponent<SoundSwitch>().switchDisplay = new GameObject("MusicDisplay");
		musicSwitch.active = true;
		GameObject music = new GameObject("Music");
		music.active = false;
		SoundMusicBehaviour musicBehaviour = music.AddComponent<SoundMusicBehaviour>();
		musicBehaviour.audioSrc = music.AddComponent<AudioSource>();
		music.active = true;
		GameObject fx = new GameObject("Fx");
		fx.active = false;
		fx.AddComponent<SoundFXBehaviour>().audioSrc = fx.AddComponent<AudioSource>();
		fx.active = true;
		EngineHost.Frame();

		Tap(fxSwitch);
		Tap(musicSwitch);
		EngineHost.Frame();
		Assert.False(display.active);
		Assert.Equal(0f, fx.GetComponent<AudioSource>().volume);
		Assert.Equal(0f, musicBehaviour.audioSrc.volume);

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
		SoundManager.PlaySound(null, at.transform, true);
		EngineHost.Frame();
		Assert.NotNull(GameObject.Find("Sound"));
		EngineHost.Run(2f);
		Assert.Equal(at.transform, GameObject.Find("Sound").transform.parent);
		Assert.Single(at.transform.GetComponentsInChildren<LoopUntilToldTo>());
		AssertNoErrors();
	}
}
