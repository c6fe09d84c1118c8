/*
 * Drives the level scene through a win, a loss and pausing, and checks level props, each test
 * starting from the fresh run GameTest sets up. The level tests call StartLevel, then deal damage,
 * tap objects, press keys or send application pause, and run frames through EngineHost. They then
 * check MobileGlobal flags, player stats, PlayerPrefs keys and the finish window's texts. The prop
 * tests skip StartLevel and build their own objects with Build, checking timings, texture offsets
 * and one-shot behaviours frame by frame. Every test ends with AssertNoErrors, so a logged
 * exception fails it even when the asserts hold.
 */
using UnityEngine;
using Xunit;

// Jobs 15 (finish a level) and 16 (pause) on the level scene of LevelScene, and 20 (level props
// and effects).
public class LevelEndPropsTests : GameTest
{
	/// <summary>
	/// Set only by StartLevel, so it stays null in the prop tests.
	/// </summary>
	GameObject enemy;

	/// <summary>
	/// A getter, so it reads LevelScene.Hud anew on each use instead of keeping the first one.
	/// </summary>
	StatusDisplay status { get { return LevelScene.Hud.levelFinisher; } }

	// The slot chosen on the slot screen, then the level loaded with one wave of one enemy worth
	// 40 gold and 450 experience; the intro played and the enemy spawned.
	void StartLevel()
	{
		// Chosen before SaveGame.Load; the PlayerPrefs keys checked later carry the same "Slot1"
		// prefix.
		SaveGame.slotChosen = "Slot1";
		SaveGame.Load();
		LevelScene.Load(1, () =>
		{
			GameObject soldier = LevelScene.Enemy("Soldier", 30, 0);
			soldier.GetComponent<BasicStateMachine>().experienceValue = 450;
			return new[] { soldier };
		}, new Vector3(0, 3.35f, 30));
		EngineHost.Run(3f);
		// Found by the name Instantiate gives a copy, so the 3 s run must cover the spawn or this
		// is null.
		enemy = GameObject.Find("Soldier(Clone)");
	}

	// A button of the pause window, two levels under the handler, hidden with the window.
	static GameObject PauseWindowButton(string name)
	{
		// Walks only the window's direct children, since GameObject.Find skips inactive objects; a
		// missing name gives null, and Tap on null throws.
		foreach (Transform button in LevelScene.Pause.pauseWindow.transform) if (button.name == name) return button.gameObject;
		return null;
	}

	[Fact]
	public void WonLevelCreditsRewardsLevelsUpUnlocksTheMedalSavesAndGoesToTheMenu()
	{
		StartLevel();
		// Clearing the only wave is what the asserts below count as winning.
		enemy.GetComponent<HealthHandler>().TakeDamage(30);
		// Five seconds of frames let the finish sequence credit, save and fill the window before
		// anything is checked.
		EngineHost.Run(5f);

		Assert.True(MobileGlobal.levelFinished && MobileGlobal.levelEnded && !MobileGlobal.levelLost);
		Assert.True(MobileStats.levelFinished[1].unlocked);
		Assert.False(MobileStats.firstTimePlaying);
		Assert.Equal(40f, PlayerStats.gold);
		Assert.Equal(1f, PlayerStats.diamond);
		// 450 experience: 100 takes level 1 to 2, 300 level 2 to 3, 50 is left over.
		Assert.Equal(3f, PlayerStats.playerLevel);
		Assert.Equal(50f, PlayerStats.playerExperience);
		// The win is written to PlayerPrefs at once under slot-prefixed keys, not only kept in the
		// statics.
		Assert.Equal(1, PlayerPrefs.GetInt("Slot1levelFinished1", 0));
		Assert.Equal(3f, PlayerPrefs.GetFloat("Slot1playerLevel", 0));

		Assert.True(status.window.active);
		// Order of both arrays: result, gold, diamond, experience, level-up text.
		Assert.Equal(new[] { "Level Cleared!", "40", "1", "450", "Level Up!" },
			new[] { status.resultText.text, status.goldText.text, status.diamondText.text, status.experienceText.text, status.levelUpText.text });
		Assert.Contains("New skill unlocked! Bladestorm - Support skill, Melee", status.unlockText.text);
		Assert.Contains("New upgrade unlocked! Slash - Basic skill, Melee", status.unlockText.text);

		// Find can see the Menu button only because the finish window is active.
		Tap(GameObject.Find("Menu"));
		EngineHost.Run(1f);
		Assert.Equal("0.3 - Menu1", Application.loadedLevelName);
		AssertNoErrors();
	}

	[Fact]
	public void LostLevelWhenThePlayerDiesEndsOnceWithoutTheMedalAndRefusesPause()
	{
		StartLevel();
		HealthHandler health = LevelScene.Player.GetComponent<HealthHandler>();
		// Damage equal to maxHealth, so the death does not rest on the player's health value.
		health.TakeDamage(health.maxHealth);
		// One frame for the death to register before the skip message is sent.
		EngineHost.Frame();
		// The tutorial's way: the whole screen at once.
		GameObject.Find("LevelFinishHolder").SendMessage("OnSkip", SendMessageOptions.DontRequireReceiver);
		// The skip shows the whole window, so no frames are run before checking it.
		Assert.True(status.window.active);
		Assert.Equal("Level Failed!", status.resultText.text);
		Assert.Equal("", status.levelUpText.text);
		// A loss shows what the next level unlocks instead of a level-up.
		Assert.Equal("On level 2 you will unlock:\nBladestorm - Support skill, Melee\n", status.unlockText.text);

		// The last wave cleared after the death does not end the level again.
		enemy.GetComponent<HealthHandler>().TakeDamage(30);
		// After the loss, the pause button, Escape and an application pause are all tried; the
		// assert below expects none of them to pause.
		Tap(GameObject.Find("PauseButton"));
		EngineHost.Run(3f);
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.SendApplicationPause(true);
		EngineHost.Frame();
		Assert.True(MobileGlobal.levelLost && MobileGlobal.levelEnded && !MobileGlobal.pausedGame);
		Assert.False(MobileStats.levelFinished[1].unlocked);
		Assert.True(MobileStats.firstTimePlaying);
		Assert.Equal(0f, PlayerStats.gold);
		// Nothing is saved: the slot's level in PlayerPrefs stays at 1.
		Assert.Equal(1f, PlayerPrefs.GetFloat("Slot1playerLevel", 0));
		AssertNoErrors();
	}

	[Fact]
	public void PauseResumeEscapeBackgroundRetryAndMenu()
	{
		StartLevel();
		PauseGameHandler pause = LevelScene.Pause;
		Assert.False(pause.pauseWindow.active);
		Tap(GameObject.Find("PauseButton"));
		// The tap is handled on the following frame, hence the Frame before checking.
		EngineHost.Frame();
		Assert.True(MobileGlobal.pausedGame && pause.pauseWindow.active);
		Assert.Equal(0f, Time.timeScale);
		// Music is turned down to a tiny nonzero volume while paused, not to 0.
		Assert.InRange(SoundManager.musicSoundVolume, 1e-12f, 1e-6f);
		Tap(PauseWindowButton("ResumeButton"));
		EngineHost.Frame();
		Assert.False(MobileGlobal.pausedGame || pause.pauseWindow.active);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, SoundManager.musicSoundVolume);

		// One toggle a press, though the Resume button updates before the handler.
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Frame();
		Assert.True(MobileGlobal.pausedGame && pause.pauseWindow.active);
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Frame();
		Assert.False(MobileGlobal.pausedGame || pause.pauseWindow.active);
		// Two pause messages in a row leave the game paused; a repeat does not toggle it back.
		EngineHost.SendApplicationPause(true);
		EngineHost.SendApplicationPause(true);
		Assert.True(MobileGlobal.pausedGame && pause.pauseWindow.active);

		Tap(PauseWindowButton("RetryButton"));
		EngineHost.Run(1f);
		// Two loads of the level scene: StartLevel's and the retry's.
		Assert.Equal(new[] { LevelScene.Name, LevelScene.Name }, EngineHost.LoadedLevels);
		Assert.False(MobileGlobal.pausedGame);
		Assert.Equal(1f, Time.timeScale);
		Tap(GameObject.Find("PauseButton"));
		Tap(PauseWindowButton("MenuButton"));
		EngineHost.Run(1f);
		Assert.Equal("0.3 - Menu1", Application.loadedLevelName);
		// Leaving for the menu from a paused game puts the time scale back to 1.
		Assert.Equal(1f, Time.timeScale);
		AssertNoErrors();
	}

	// Job 20: a crate standing on the ground stays whole until anything but the player or an enemy
	// hits it, a skill's bolt here; it breaks into debris, whose pieces fly off, stop colliding at
	// 6 s, go at 8 s, and whose holder goes at 9 s.
	[Fact]
	public void CrateOnTheGroundStaysWholeUntilABoltBreaksItIntoDebrisThatClearsAway()
	{
		GameObject broken = new GameObject("crate-broken");
		// Kept off, like its pieces, so nothing on it runs before a copy is made from the asset.
		broken.active = false;
		broken.AddComponent<DebrisContainerBehaviour>().autoDestroy = true;
		for (int i = 0; i < 2; i++)
		{
			// The pieces sit at x -1 and 1 (i * 2 - 1 for i of 0 and 1).
			GameObject piece = LevelScene.Child("Piece" + i, broken.transform, new Vector3(i * 2 - 1, 0, 0));
			piece.active = false;
			piece.AddComponent<Rigidbody>();
			piece.AddComponent<Collider>();
			piece.AddComponent<DebrisBehaviour>().autoDestroy = true;
		}
		EngineHost.MakeAsset(broken);
		GameObject crate = Build("Crate", go =>
		{
			go.transform.position = new Vector3(0, 0, 10);
			go.transform.localScale = new Vector3(2, 2, 2);
			go.AddComponent<Collider>();
			go.AddComponent<DestroyableObject>().destroyedPrefab = broken;
		});
		Build("Ground", go =>
		{
			go.transform.position = new Vector3(0, -1.5f, 10);
			go.transform.localScale = new Vector3(20, 1, 20);
			go.AddComponent<Collider>();
		});
		GameObject player = Build("Sorin", go => { go.layer = 10; go.AddComponent<Rigidbody>(); go.AddComponent<Collider>(); go.transform.position = new Vector3(0, 0, 9); });
		// With the player touching the crate, half a second passes and the crate is still there.
		EngineHost.Run(0.5f);
		Assert.NotNull(GameObject.Find("Crate"));

		// Switched off so the bolt's path from the origin meets only the crate.
		player.active = false;
		// Settings go on the loaded asset's component before Instantiate, so the copy carries
		// them.
		FrostboltProjectileBehaviour bolt = ((GameObject)Resources.Load("FrostboltProjectile")).GetComponent<FrostboltProjectileBehaviour>();
		bolt.direction = new Vector3(0, 0, 1);
		bolt.speed = 20;
		bolt.range = 50;
		Object.Instantiate(bolt.gameObject, Vector3.zero, Quaternion.identity);
		// At 20 units a second the bolt covers the 10 units to the crate's centre in 0.5 s.
		EngineHost.Run(0.5f);
		Assert.Null(GameObject.Find("Crate"));
		GameObject debris = GameObject.Find("crate-broken(Clone)");
		// The debris takes the crate's position and scale.
		Assert.Equal(new Vector3(0, 0, 10), debris.transform.position);
		Assert.Equal(new Vector3(2, 2, 2), debris.transform.localScale);
		Rigidbody piece0 = debris.transform.GetComponentInChildren<Rigidbody>();
		Assert.NotEqual(Vector3.zero, piece0.velocity);

		// The runs add up to about 6, 8 and 9 s after the break, give or take the part of the
		// earlier 0.5 s run after the hit.
		EngineHost.Run(6f);
		Assert.NotNull(GameObject.Find("Piece0"));
		Assert.Null(GameObject.Find("Piece0").GetComponent<Collider>());
		EngineHost.Run(2f);
		Assert.Null(GameObject.Find("Piece0"));
		Assert.NotNull(GameObject.Find("crate-broken(Clone)"));
		EngineHost.Run(1f);
		Assert.Null(GameObject.Find("crate-broken(Clone)"));
		AssertNoErrors();
	}

	[Fact]
	public void LavaAndWaterScrollAndSpritesPlay()
	{
		// Unlike the others, Lava gets its Renderer only after Build has switched it on.
		Renderer lava = Build("Lava", go => go.AddComponent<LavaBehaviour>()).AddComponent<Renderer>();
		Renderer fall = Build("LavaFall", go => { go.AddComponent<Renderer>(); go.AddComponent<LavaFallingBehaviour>(); }).GetComponent<Renderer>();
		Renderer water = Build("Water", go => { go.AddComponent<Renderer>(); go.AddComponent<WaterBehaviour>(); }).GetComponent<Renderer>();
		Renderer blast = Build("Blast", go =>
		{
			go.AddComponent<Renderer>().material.mainTexture = new Texture2D();
			SpriteAnimation sprite = go.AddComponent<SpriteAnimation>();
			sprite.fps = 10;
			// Two columns and two lines make each cell half the texture: scale (0.5, 0.5).
			sprite.columns = sprite.lines = 2;
		}).GetComponent<Renderer>();
		Texture2D[] frames = { new Texture2D(), new Texture2D(), new Texture2D() };
		Renderer torch = Build("Torch", go =>
		{
			go.AddComponent<Renderer>();
			SpriteSheet sheet = go.AddComponent<SpriteSheet>();
			sheet.textures = frames;
			sheet.fps = 10;
			sheet.loop = true;
		}).GetComponent<Renderer>();
		EngineHost.Frame();
		EngineHost.Frame();
		// A 2 x 2 sheet plays top row first: the top left cell is offset (0, 0.5).
		Assert.Equal(new Vector2(0.5f, 0.5f), blast.material.mainTextureScale);
		Assert.Equal(new Vector2(0, 0.5f), blast.material.mainTextureOffset);
		// Two frames plus 0.35 s is about 0.383 s; at 10 fps that is cell 3, the bottom right, at
		// (0.5, 0). The torch's three looping frames give 3 mod 3 = 0.
		EngineHost.Run(0.35f);
		Assert.Equal(new Vector2(0.5f, 0), blast.material.mainTextureOffset);
		Assert.Same(frames[0], torch.material.mainTexture);
		Assert.True(blast.enabled);
		// At about 0.483 s the sheet is past its four cells and, not looping, switches its
		// renderer off.
		EngineHost.Run(0.1f);
		Assert.False(blast.enabled);

		// 10 s in all: 600 frames.
		EngineHost.Run(571f / 60);
		Assert.Equal(0.3f, lava.material.mainTextureOffset.x, 3);
		Assert.Equal(-5f, fall.material.mainTextureOffset.y, 3);
		Assert.Equal(0.6f, water.material.mainTextureOffset.y, 3);
		AssertNoErrors();
	}

	[Fact]
	public void PitKillsTimedPropsSwitchOffButtonsSwapOneShotsGo()
	{
		Build("MainCamera", go => { go.tag = "MainCamera"; go.AddComponent<Camera>(); });
		Build("Pit", go =>
		{
			go.transform.position = new Vector3(0, -10, 0);
			EngineHost.SetCollider(go.AddComponent<Collider>(), new Vector3(20, 2, 20), true);
			go.AddComponent<KnockedOutKill>();
		});
		GameObject victim = Build("Lancer", go => { go.AddComponent<Collider>(); go.AddComponent<HealthHandler>().maxHealth = 80; });
		GameObject rock = Build("Rock", go => go.AddComponent<Collider>());
		// Only the Lancer has a HealthHandler; the rock checks that a falling object without one
		// logs no error.
		foreach (GameObject falling in new[] { victim, rock }) falling.AddComponent<Rigidbody>().velocity = new Vector3(0, -20, 0);
		GameObject spark = Build("Spark", go => go.AddComponent<deactivateThisTimed>().time = 1);
		Texture2D pressed = new Texture2D();
		GameObject button = Build("Button", go => { go.AddComponent<Renderer>(); go.AddComponent<ButtonTextureChanger>().alternativeTexture = pressed; });
		Build("Movie", go => go.AddComponent<MovieTexturePlay>());
		NavMeshAgent agent = Build("Walker", go => { go.AddComponent<NavMeshAgent>(); go.AddComponent<Temp>(); }).GetComponent<NavMeshAgent>();
		AudioSettings.speakerMode = AudioSpeakerMode.Raw;
		// Built while the mode is Raw, so the first frame can switch it to Mono.
		Build("StarterSlotSelect", go => go.AddComponent<StarterSlotSelect>());
		EngineHost.Frame();

		// MovieTexturePlay's object is gone after the first frame.
		Assert.Null(GameObject.Find("Movie"));
		Assert.Equal(new Vector3(16.21f, -39.65417f, -24.31476f), agent.destination);
		Assert.Equal(AudioSpeakerMode.Mono, AudioSettings.speakerMode);
		EngineHost.Run(0.5f);
		// Falling at 20 units a second from the origin, the Lancer covers 10 units in the half
		// second and reaches the pit at y -10.
		Assert.Equal(0f, victim.GetComponent<HealthHandler>().health);
		Tap(button);
		Assert.Same(pressed, button.GetComponent<Renderer>().material.mainTexture);
		// Once per run: the slot screen loaded again leaves the mode alone.
		AudioSettings.speakerMode = AudioSpeakerMode.Raw;
		Build("StarterSlotSelect", go => go.AddComponent<StarterSlotSelect>());

		EngineHost.Run(0.5f);
		Assert.False(spark.active);
		spark.active = true;
		// The timer restarts when the object is switched back on: still active 0.5 s later, off by
		// 1.1 s.
		EngineHost.Run(0.5f);
		Assert.True(spark.active);
		EngineHost.Run(0.6f);
		Assert.False(spark.active);
		Assert.Equal(AudioSpeakerMode.Raw, AudioSettings.speakerMode);
		AssertNoErrors();
	}
}
