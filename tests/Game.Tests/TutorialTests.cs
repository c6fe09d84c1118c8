/*
 * Drives the tutorial scenes through the engine host with simulated taps, touches, key presses and
 * timed frame runs. After each action the tests check `TutorialGlobal.currentStep`, player stats
 * and the loaded level. Helper builders create each scene's objects. `BuildTutorialLevel` is
 * hooked to the load of level "00" and fills the shared fields `player`, `guiCamera`, `steps`,
 * `spawns` and `status`, which `Touch`, `TapStep` and `KillEnemies` then read. `walkDistance` is
 * read while the player is built, so a test sets it before `StartTutorialLevel`.
 */
using System;
using UnityEngine;
using Xunit;

// Jobs 17 (level tutorial) and 18 (menu, shop and skill tutorials).
public class TutorialTests : GameTest
{
	/// <summary>
	/// Both are filled only when level "00" loads; `Touch` needs `guiCamera` for every HUD touch.
	/// </summary>
	GameObject player, guiCamera;
	/// <summary>
	/// Zero leaves the player without a `TutorialHandlerPlayer`; the second test sets 2 before the
	/// level is built.
	/// </summary>
	float walkDistance;
	/// <summary>
	/// Holds whichever tutorial the test built; `TapStep` indexes it by
	/// `TutorialGlobal.currentStep`, so it must be assigned before the first `TapStep`.
	/// </summary>
	GameObject[] steps;
	/// <summary>
	/// Parent of the three spawn points that `KillEnemies` searches around.
	/// </summary>
	Transform spawns;
	StatusDisplay status;

	/// <summary>
	/// `x` offsets the child along X, as the spawn points use for offsets 0, 10 and 20.
	/// </summary>
	static GameObject Child(string name, Transform parent, int x = 0)
	{
		return LevelScene.Child(name, parent, new Vector3(x, 0, 0));
	}

	/// <summary>
	/// Creates the child with the default offset, then adds component `T` to it.
	/// </summary>
	static T Child<T>(string name, Transform parent) where T : Component { return Child(name, parent).AddComponent<T>(); }

	// The step objects of a tutorial, one shown at a time; those listed in taps carry a button
	// T that leads to the next step.
	static GameObject[] Steps<T>(int count, Transform parent, params int[] taps) where T : Component
	{
		GameObject[] steps = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			steps[i] = Child("Step" + i, parent);
			// Reflection writes `i + 1` into `T`'s public field named "step", so Step0's button
			// leads to step 1; if `T` has no such field, `GetField` returns null and `SetValue`
			// throws.
			if (Array.IndexOf(taps, i) >= 0) typeof(T).GetField("step").SetValue(Child<T>("Tap", steps[i].transform), i + 1);
		}
		return steps;
	}

	// A menu scene's cameras and starter, and the player as the level tutorial leaves them.
	static void MenuScene(float level, float gold)
	{
		// Loads "Slot1" so that the later `PlayerPrefs` checks on keys such as
		// "Slot1FirstTimeMenu" read this slot.
		SaveGame.slotChosen = "Slot1";
		SaveGame.Load();
		// Set after `Load` so the loaded save does not overwrite the test's level and gold.
		PlayerStats.playerLevel = level;
		PlayerStats.gold = gold;
		// The tag lets `Camera.main` find this camera.
		Build("MainCamera", go => { go.tag = "MainCamera"; go.AddComponent<Camera>(); });
		MenuScene();
	}

	// The button that leaves a shop tutorial for the menu at its last step.
	static GameObject Leave(GameObject[] steps)
	{
		return Build("Back", go =>
		{
			TutorialSceneChangeCaller leave = go.AddComponent<TutorialSceneChangeCaller>();
			leave.levelToLoad = "0.3 - Menu";
			leave.isGoingToMenu = true;
			// The only allowed step is the last index, for example 11 for the twelve shop steps.
			leave.tutorialStepRequired = new[] { steps.Length - 1 };
		}, steps[steps.Length - 1].transform);
	}

	// The tutorial level scene "00" as the host builds it: the HUD with its pause window, finish
	// screen and the tutorial's step objects, the cameras, the ground, the player, the spawn areas and
	// "Required-Scripts-Tutorial".
	void BuildTutorialLevel()
	{
		guiCamera = Build("GUICamera", gui =>
		{
			Transform t = gui.transform;
			t.position = new Vector3(0, 500, 0);
			gui.AddComponent<Camera>();
			InterfaceController hud = LevelScene.AddHud(gui);

			Build("PauseHolder", go =>
			{
				// The pause window is created and assigned in one statement; the three buttons
				// become its children.
				GameObject window = go.AddComponent<PauseGameHandler>().pauseWindow = Child("PauseWindow", go.transform);
				foreach (string button in new[] { "Resume", "Retry", "Menu" })
					Child<TutorialPauseResumeButton>(button + "Button", window.transform);
			}, t);

			status = LevelScene.FinishScreen(hud);

			// Of the 19 steps, those with a tap button are 0, 1, 2, 4, 6, 7, 8, 11, 13 and 17; the
			// others advance on tracked actions, such as walking at step 3, skill touches at 5 and
			// 9, the ground touch at 10 and kills at 14 to 16.
			steps = Steps<TutorialTapStep>(19, t, 0, 1, 2, 4, 6, 7, 8, 11, 13, 17);
			// Step 12 has no tap button, but `TapStep` taps every child of the step, so it taps
			// this potion button instead.
			Child<TutorialMouseUsePotion>("Potion", steps[12].transform);
			// At step 18 `TapStep` taps this button, which leaves the level for the menu tutorial.
			Child<TutorialGameNextButton>("Next", steps[18].transform);
		});

		player = LevelScene.CamerasGroundAndPlayer(go =>
		{
			// With the default zero, no movement tracker is added.
			if (walkDistance > 0) go.AddComponent<TutorialHandlerPlayer>().tutorialMovementDistance = walkDistance;
		});

		spawns = Build("Respawn-Areas-Desert", go =>
		{
			// Puts the points at x 0, 10 and 20, then lifts each by 3.35 and moves it 40 along Z.
			for (int i = 0; i < 3; i++) Child("Spawn" + i, go.transform, 10 * i).transform.position += new Vector3(0, 3.35f, 40);
		}).transform;

		Build("Required-Scripts-Tutorial", go =>
		{
			go.AddComponent<LevelHandler>().levelNumber = 0;
			TutorialLevelHandler handler = go.AddComponent<TutorialLevelHandler>();
			handler.tutorialSteps = steps;
			handler.tutorialBasicSoldier = LevelScene.Enemy("Soldier", 30, 0);
			handler.tutorialBasicLancer = LevelScene.Enemy("Lancer", 30, 0);
			go.AddComponent<TutorialCharacterHandler>().playerTransform = player.transform;
			// The level starter is placed under the GUI camera, beside the HUD.
			go.AddComponent<StarterTutorialLevel>().levelStarter = Child("LevelStarter", guiCamera.transform);
		});
	}

	// One frame with a finger on a HUD object, or on a ground point seen through the main camera.
	void Touch(Vector3 world, bool gui, TouchPhase phase = TouchPhase.Began)
	{
		// A HUD touch goes through the GUI camera; a ground touch goes through the camera tagged
		// MainCamera.
		LevelScene.Touch(gui ? guiCamera.GetComponent<Camera>() : Camera.main, world, phase);
	}

	// Taps the button of the step on screen.
	void TapStep() { foreach (Transform button in steps[TutorialGlobal.currentStep].transform) Tap(button.gameObject); }

	// Kills the enemies standing on the spawn points.
	void KillEnemies()
	{
		// Searches a radius of 1 around each spawn point on layer 11 only and deals 1000 damage to
		// each hit; the 1.5 seconds that follow pass before the caller checks the step.
		foreach (Transform spawn in spawns)
			foreach (Collider enemy in Physics.OverlapSphere(spawn.position, 1, 1 << 11)) enemy.GetComponent<HealthHandler>().TakeDamage(1000);
		EngineHost.Run(1.5f);
	}

	// A new slot's "_Tutorial Intro" (the story animation, skipped by a tap) leads to the level.
	void StartTutorialLevel()
	{
		MenuScene(1, 0);
		// Without this hook the load of "00" would build nothing, and the assertions on `steps`
		// would fail.
		EngineHost.LevelLoaded = name => { if (name == "00") BuildTutorialLevel(); };
		GameObject intro = Build("Intro", go => go.AddComponent<Animation>());
		// Tapping Skip under the intro's `Animation` object starts the load of "00".
		Tap(Child<TutorialIntroScript>("Skip", intro.transform).gameObject);
		EngineHost.Run(1f);
		Assert.Equal("00", Application.loadedLevelName);
		// After loading, only step 0 is shown.
		Assert.True(steps[0].active && !steps[1].active);
	}

	[Fact]
	public void LevelTutorialStepsAdvanceOnTapsAndTrackedActionsThenFinishAndGoToTheMenuTutorial()
	{
		StartTutorialLevel();

		// Taps steps 0, 1 and 2, which reaches 3.
		for (int i = 1; i <= 3; i++) TapStep();
		Assert.Equal(3, TutorialGlobal.currentStep);
		Vector3 pad = guiCamera.GetComponent<InterfaceController>().padGuiContainer.position;
		// Holds a finger one unit right of the pad centre; the touch has no Ended phase until the
		// later release, so the player keeps walking for the 8 seconds.
		Touch(pad + new Vector3(1, 0, 0), true);
		EngineHost.Run(8f);
		Assert.Equal(4, TutorialGlobal.currentStep);
		Touch(pad, true, TouchPhase.Ended);

		TapStep();
		Assert.Equal(5, TutorialGlobal.currentStep);
		Transform skill1 = GameObject.Find("Skill1").transform;
		// Touching the HUD button Skill1 moves step 5 to 6.
		Touch(skill1.position, true);
		EngineHost.Run(0.5f);
		Assert.Equal(6, TutorialGlobal.currentStep);

		// Taps steps 6, 7 and 8; two more seconds pass before the Frostbolt skill is checked on
		// the player.
		for (int i = 7; i <= 9; i++) TapStep();
		EngineHost.Run(2f);
		Assert.NotNull(player.GetComponent<SkillFrostbolt>());
		Assert.Equal(9, TutorialGlobal.currentStep);
		Touch(skill1.position, true);
		EngineHost.Run(0.5f);
		Assert.Equal(10, TutorialGlobal.currentStep);
		// A ground point 10 ahead of the player and 3.35 lower, seen through the main camera,
		// moves step 10 to 11.
		Touch(player.transform.position + new Vector3(0, -3.35f, 10), false);
		EngineHost.Run(2f);
		Assert.Equal(11, TutorialGlobal.currentStep);

		// The tap at step 11 lets the player take damage, so the potion at step 12 has something
		// to heal.
		TapStep();
		EngineHost.Run(0.5f);
		Assert.True(MobileGlobal.healthHandler.health < MobileGlobal.healthHandler.maxHealth);
		TapStep();
		Assert.Equal(13, TutorialGlobal.currentStep);
		// Using the potion leaves 4.
		Assert.Equal(4, MobileStats.potions);
		EngineHost.Run(0.5f);

		// The tap at step 13 brings enemies; each round of kills moves one step, from 14 to 17.
		TapStep();
		EngineHost.Run(0.5f);
		KillEnemies();
		Assert.Equal(15, TutorialGlobal.currentStep);
		KillEnemies();
		Assert.Equal(16, TutorialGlobal.currentStep);
		KillEnemies();
		Assert.Equal(17, TutorialGlobal.currentStep);
		Assert.True(MobileGlobal.levelFinished);
		// The default of 1 means a 0 here was written when the level finished.
		Assert.Equal(0, PlayerPrefs.GetInt("Slot1FirstTimePlaying", 1));

		// The tip pops up again, and its tap shows the whole finish screen at once.
		EngineHost.Run(1f);
		TapStep();
		// The tap at step 17 fills the finish screen's level-up and unlock texts.
		Assert.Equal("Level Up!", status.levelUpText.text);
		Assert.NotEqual("", status.unlockText.text);
		// The Next button at step 18 loads the menu tutorial.
		TapStep();
		EngineHost.Run(1f);
		Assert.Equal("_Tutorial Menu", Application.loadedLevelName);
		AssertNoErrors();
	}

	[Fact]
	public void LevelTutorialWaitsBehindThePauseScreenAdvancesOnceOnAWalkRetryStartsOverAndDeathLosesIt()
	{
		// The movement tracker is built with a distance of 2, so the walk marker moves the step on
		// its own.
		walkDistance = 2;
		StartTutorialLevel();
		PauseGameHandler pause = GameObject.Find("PauseHolder").GetComponent<PauseGameHandler>();
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Frame();
		// While paused, a tap on step 0 does not advance it.
		TapStep();
		Assert.True(MobileGlobal.pausedGame && pause.pauseWindow.active);
		Assert.Equal(0, TutorialGlobal.currentStep);
		Tap(GameObject.Find("ResumeButton"));
		Assert.False(MobileGlobal.pausedGame);
		for (int i = 1; i <= 3; i++) TapStep();

		// The walk marker passes the step long before the movement tracker's count ends, which then
		// must not skip the next one.
		Vector3 pad = guiCamera.GetComponent<InterfaceController>().padGuiContainer.position;
		Touch(pad + new Vector3(1, 0, 0), true);
		EngineHost.Run(1.5f);
		Assert.Equal(4, TutorialGlobal.currentStep);
		// Eight more seconds must not move step 4 to 5.
		EngineHost.Run(8f);
		Assert.Equal(4, TutorialGlobal.currentStep);

		// Spends a potion and swaps the basic skill so the retry can be seen restoring both.
		MobileStats.potions = 1;
		PlayerStats.skillBasicName = "Frostbolt";
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Frame();
		Tap(GameObject.Find("RetryButton"));
		Assert.Equal("Slash", PlayerStats.skillBasicName);
		Assert.Equal(5, MobileStats.potions);
		EngineHost.Run(1f);
		// One load of "00" comes from the intro, the second from Retry.
		Assert.Equal(new[] { "00", "00" }, EngineHost.LoadedLevels);
		Assert.Equal(0, TutorialGlobal.currentStep);
		// Retry, pressed while paused, leaves time running at normal speed.
		Assert.Equal(1f, Time.timeScale);

		// Killed in the tutorial, the player loses the level.
		player.GetComponent<HealthHandler>().TakeDamage(1000);
		EngineHost.Run(3f);
		Assert.True(MobileGlobal.levelFinished && MobileGlobal.levelLost);
		Assert.Equal("Level Failed!", status.resultText.text);
		AssertNoErrors();
	}

	[Fact]
	public void MenuTutorialAdvancesOnTapsAndAtItsEndOpensOptionsClearsFirstTimeMenuAndGoesToTheMenu()
	{
		MenuScene(3, 0);
		GameObject options = new GameObject("OptionsWindow");
		// The menu tutorial has 7 steps; steps 0 to 5 carry tap buttons, and the last step has
		// none.
		Build("Tutorial", go => go.AddComponent<TutorialMenuHandler>().tutorialSteps = steps = Steps<TutorialTapStepMenu>(7, go.transform, 0, 1, 2, 3, 4, 5));
		GameObject optionsButton = Build("Options", go => go.AddComponent<TutorialOptionsMenuSelector>().optionsContainer = options);
		GameObject play = Build("Play", go =>
		{
			TutorialSceneChangerCaller caller = go.AddComponent<TutorialSceneChangerCaller>();
			caller.levelToLoad = "0.3 - Menu";
			caller.isGoingToMenu = true;
		});
		EngineHost.Frame();
		Assert.False(options.active);

		// Taps steps 0 to 4, which reaches 5; before the last step, Options and Play below change
		// nothing.
		for (int i = 1; i <= 5; i++) TapStep();
		Tap(optionsButton);
		Tap(play);
		EngineHost.Run(1f);
		Assert.False(options.active);
		Assert.Empty(EngineHost.LoadedLevels);
		Assert.True(MobileStats.firstTimeMenu);
		// Tapping step 5 reaches the last step and clears `firstTimeMenu`, which makes Options and
		// Play work.
		TapStep();
		Assert.True(steps[6].active && !steps[5].active);
		Assert.False(MobileStats.firstTimeMenu);
		Tap(optionsButton);
		Assert.True(options.active);

		Tap(play);
		EngineHost.Run(1f);
		// `levelToLoad` is "0.3 - Menu", but the load is expected to be named "0.3 - Menu1".
		Assert.Equal("0.3 - Menu1", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("Slot1FirstTimeMenu", 1));
		AssertNoErrors();
	}

	[Fact]
	public void ShopTutorialAdvancesOnTapsAndOnTheShownRowBuyEquipAndSpellTab()
	{
		// Gold of 200 pays for both items below, 100 each.
		MenuScene(3, 200);
		Transform items = null;
		GameObject regular = null, pc = null;
		Build("ItemShop", go =>
		{
			TutorialItemShopHandler shop = go.AddComponent<TutorialItemShopHandler>();
			shop.objectsVisible = 3;
			items = shop.shopItens = Child("Items", go.transform).transform;
			shop.mainHandTransform = shop.offHandTransform = Child("Hand", go.transform).transform;
			shop.itemScroll = Child<ScrollableObject>("Scroll", go.transform);
			shop.itemScroll.targetTransform = items;
			shop.currentStatus = Panel<ItemShopPlayerStatus>("Current", null, go.transform);
			shop.equippedStatus = Panel<ItemShopPlayerStatus>("Equipped", null, go.transform);
			shop.meleeSelectedCategory = Child("MeleeSelected", go.transform);
			shop.magicSelectedCategory = Child("MagicSelected", go.transform);
			shop.potionSelectedCategory = Child("PotionSelected", go.transform);
			Child<ItemShopAreaSelection>("Magic", go.transform);
			TutorialItemShopInterfaceChanger changer = go.AddComponent<TutorialItemShopInterfaceChanger>();
			regular = changer.regularInterface = Child("TouchInterface", go.transform);
			pc = changer.PCInterface = Child("PCInterface", go.transform);
		});
		Build("Tutorial", go => go.AddComponent<TutorialShopHandler>().tutorialSteps = steps = Steps<TutorialTapStepShop>(12, go.transform, 0, 1, 3, 4, 8, 10));
		GameObject back = Leave(steps);
		EngineHost.Frame();
		// After one frame the touch interface remains and the PC interface has been destroyed.
		Assert.True(regular != null && pc == null);
		// Finds the child named `button` in the shop row whose `weaponId` matches `id`, or returns
		// null.
		Func<string, string, GameObject> row = (id, button) =>
		{
			foreach (TutorialItemShopItemWeaponBehaviour r in items.GetComponentsInChildren<TutorialItemShopItemWeaponBehaviour>())
				if (r.weaponId == id) foreach (Transform b in r.transform) if (b.name == button) return b.gameObject;
			return null;
		};

		TapStep();
		TapStep();
		// At step 2 the row's info switch advances the step and shows its Info object.
		Tap(row("melee01", "InfoSwitch"));
		Assert.Equal(3, TutorialGlobal.currentStep);
		Assert.True(row("melee01", "Info").active);
		TapStep();
		TapStep();
		// Buying at step 5 costs 100 of the 200 gold and moves to 6; equipping and the Magic tab
		// then reach 8.
		Tap(row("melee01", "BuyGold"));
		EngineHost.Frame();
		Assert.Equal(6, TutorialGlobal.currentStep);
		Assert.Equal(100f, PlayerStats.gold);
		Tap(row("melee01", "Equip"));
		EngineHost.Frame();
		Assert.Equal("melee01", PlayerStats.mainHandWeapon);
		Assert.True(row("melee01", "Equipped").active);
		Tap(GameObject.Find("Magic"));
		EngineHost.Frame();
		Assert.Equal(8, TutorialGlobal.currentStep);
		TapStep();
		// The spell is bought with the last 100 gold and equipped, which reaches step 10.
		Tap(row("spell01", "BuyGold"));
		EngineHost.Frame();
		Tap(row("spell01", "Equip"));
		EngineHost.Frame();
		Assert.Equal(10, TutorialGlobal.currentStep);
		Assert.Equal("spell01", PlayerStats.offHandWeapon);
		Assert.Equal(0f, PlayerStats.gold);

		// The tap at step 10 reaches the last step, 11, where the back button works.
		TapStep();
		Assert.False(MobileStats.firstTimeShopping);
		Tap(back);
		EngineHost.Run(1f);
		Assert.Equal("0.3 - Menu1", Application.loadedLevelName);
		AssertNoErrors();
	}

	[Fact]
	public void SkillTutorialAdvancesOnTapsAndOnOpeningTheSlotPickingBladestormBuyingAndEquipping()
	{
		// Gold of 300 covers the 200 that buying Bladestorm costs.
		MenuScene(3, 300);
		TutorialSkillEquippedShop equipped = null;
		TutorialSkillSelectedShop selected = null;
		TutorialSkillShopItens list = null;
		GameObject slot = null, buy = null, equip = null;
		Build("SupportArea", go =>
		{
			TutorialSkillAreaHandler area = go.AddComponent<TutorialSkillAreaHandler>();
			area.objectsVisible = 4;
			area.statusBar = Child("StatusBar", go.transform);
			equipped = Panel<TutorialSkillEquippedShop>("Equipped", null, go.transform);
			equipped.skillType = 2;
			slot = Child<TutorialSkillTypeSelector>("Slot", equipped.transform).gameObject;
			selected = Panel<TutorialSkillSelectedShop>("Selected", null, go.transform);
			buy = Child<TutorialSkillBuyButton>("BuyGold", selected.skillBuyGold.transform).gameObject;
			equip = Child<TutorialSkillEquipButton>("Equip", selected.skillEquip.transform).gameObject;
			list = Child<TutorialSkillShopItens>("Items", go.transform);
			list.itemType = "support";
			Child<ScrollableObject>("Scroll", go.transform).targetTransform = list.transform;
		});
		Build("Tutorial", go => go.AddComponent<TutorialSkillsHandler>().tutorialSteps = steps = Steps<TutorialTapStepSkill>(11, go.transform, 0, 1, 3, 5, 6));
		GameObject back = Leave(steps);
		EngineHost.Frame();
		Assert.False(list.gameObject.active);

		TapStep();
		TapStep();
		// At step 2, opening the equipped slot shows the skill list and moves to 3.
		Tap(slot);
		EngineHost.Frame();
		Assert.Equal(3, TutorialGlobal.currentStep);
		Assert.True(list.gameObject.active);
		TapStep();
		// Tapping every listed item selects Bladestorm and moves step 4 to 5.
		foreach (TutorialSkillShopItemBehaviour item in list.transform.GetComponentsInChildren<TutorialSkillShopItemBehaviour>())
			Tap(item.gameObject);
		EngineHost.Frame();
		Assert.Equal(5, TutorialGlobal.currentStep);
		Assert.Equal("Bladestorm", selected.skillName.text);
		TapStep();
		TapStep();
		// Taps at steps 5 and 6 led here; buying and then equipping reaches step 9.
		Tap(buy);
		Assert.Equal(100f, PlayerStats.gold);
		Tap(equip);
		Assert.Equal(9, TutorialGlobal.currentStep);
		Assert.Equal("Bladestorm", PlayerStats.skillSupportName);
		Assert.Equal("Bladestorm", equipped.skillName.text);
		Assert.True(selected.skillEquipped.active);

		// Tapping the slot again hides the list before leaving.
		Tap(slot);
		EngineHost.Run(0.5f);
		Assert.False(list.gameObject.active);
		Assert.False(MobileStats.firstTimeSkills);
		Tap(back);
		EngineHost.Run(1f);
		Assert.Equal("0.3 - Menu1", Application.loadedLevelName);
		AssertNoErrors();
	}
}
