/*
 * Drives menu scene changes, the vote prompt, the medal pop-up and the medal screen through the
 * test host, and asserts on scene objects, statics and saved prefs. Each test seeds a slot with
 * LoadedSlot and builds its scene by hand with Build, Button and Box. Each test that changes
 * scenes sets EngineHost.LevelLoaded to build whatever scene the code under test asks for next.
 * Time passes only through EngineHost.Frame and EngineHost.Run, so each timed step is asserted
 * just before and just after its moment. Taps go straight to objects, except at the end of the
 * medal screen test, where touches pass through the scroll touch handler.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 5 (change scenes), 6 (vote prompt) and 9 (medals).
public class ScenesMedalsTests : GameTest
{
	/// <summary>
	/// Builds a named object, adds a T to it and hands that component to setup, so each caller
	/// fills in only the fields it needs.
	/// </summary>
	static GameObject Button<T>(string name, System.Action<T> setup) where T : MonoBehaviour
	{
		return Build(name, go => setup(go.AddComponent<T>()));
	}

	// A slot in play: tier 1, a sword and a spell book equipped.
	static void LoadedSlot()
	{
		// Sets the statics directly instead of loading a save. The language is set and then loaded
		// with SetLanguage, so translated strings exist before any text is asserted.
		SaveGame.slotChosen = "Slot1";
		MobileStats.currentTier = 1;
		PlayerStats.mainHandWeapon = "melee02";
		PlayerStats.offHandWeapon = "spell01";
		LanguageDictionary.currentLanguage = "en-us";
		LanguageDictionary.SetLanguage("en-us");
	}

	[Fact]
	public void MenuButtonSavesShowsLoadingAndLoadsTheTierMenuOnce()
	{
		LoadedSlot();
		MenuScene();
		// With isGoingToMenu set and tier 1, the request for "0.3 - Menu" ends up loading "0.3 -
		// Menu2", as asserted below.
		GameObject back = Button<SceneChangerCaller>("Back", c => { c.levelToLoad = "0.3 - Menu"; c.isGoingToMenu = true; });
		// The new menu is rebuilt by the same MenuScene helper, so the asserts can tell whether
		// objects kept from the first scene were copied again.
		EngineHost.LevelLoaded = level => MenuScene();
		EngineHost.Frame();
		// Captured before the taps so that Assert.Same can prove the loaded scene reuses these
		// instances.
		WeaponTemplate[] weapons = PlayerStats.weaponList;
		TimerHandler timer = TimerGlobal.timerHandler;

		// Tapped twice in a row; the single entry in LoadedLevels checks that the second tap
		// starts no second load.
		Tap(back);
		Tap(back);
		// After one frame the loading prefab is up and the slot is already saved, but no level has
		// loaded yet; the load itself comes only once time runs.
		EngineHost.Frame();
		Assert.NotNull(GameObject.Find("loadingPrefab(Clone)"));
		Assert.Empty(EngineHost.LoadedLevels);
		Assert.Equal("melee02", PlayerPrefs.GetString("Slot1mainHandWeapon", ""));
		// One second of run time completes the load and clears both the loading flag and the
		// loading prefab.
		EngineHost.Run(1f);

		Assert.Equal(new[] { "0.3 - Menu2" }, EngineHost.LoadedLevels);
		Assert.Null(GameObject.Find("loadingPrefab(Clone)"));
		Assert.Null(GameObject.Find("Back"));
		Assert.False(MobileGlobal.loading);
		// The kept objects carry over and the new menu's starter makes no second copy.
		Assert.Same(weapons, PlayerStats.weaponList);
		Assert.Same(timer, TimerGlobal.timerHandler);
		Assert.NotNull(GameObject.Find("MusicMenu(Clone)"));
		AssertNoErrors();
	}

	[Fact]
	public void SkillAreaAndLevelScenesLoadAndTheLinkOpensWithoutLeaving()
	{
		LoadedSlot();
		MenuScene();
		// The link button sits in the same menu; tapping it must open its address without any
		// scene change.
		GameObject link = Button<SceneLink>("Facebook", l => l.link = "http://www.example.com/game");
		GameObject area = Button<SkillShopAreaSelector>("Area2", a => a.targetArea = 2);
		// Scene names starting with "0." are rebuilt as menus with a Play button; any other name
		// is built as a level with a GUICamera and a StarterGame.
		EngineHost.LevelLoaded = level =>
		{
			if (level.StartsWith("0.")) { MenuScene(); Button<SceneChangerCaller>("Play", c => c.levelToLoad = "1.1 - Level"); }
			else { Build("GUICamera", go => go.AddComponent<Camera>()); Build("Starter", go => go.AddComponent<StarterGame>()); }
		};
		EngineHost.Frame();

		Tap(link);
		EngineHost.Run(1f);
		Assert.Equal(new[] { "http://www.example.com/game" }, EngineHost.OpenedURLs);
		Assert.Empty(EngineHost.LoadedLevels);

		// The area selector both records area 2 and moves to "0.7.5 - Skills Buy", whose rebuilt
		// menu offers the Play button tapped next.
		Tap(area);
		EngineHost.Run(1f);
		Assert.Equal(2, SkillShopGlobal.currentArea);
		Tap(GameObject.Find("Play"));
		EngineHost.Run(1f);
		Assert.Equal(new[] { "0.7.5 - Skills Buy", "1.1 - Level" }, EngineHost.LoadedLevels);
		// A level drops the menu music and keeps the content.
		Assert.Null(GameObject.Find("MusicMenu(Clone)"));
		Assert.NotNull(GameObject.Find("DataStore(Clone)"));
		Assert.False(MobileGlobal.loading);
		AssertNoErrors();
	}

	/// <summary>
	/// Builds the menu model with an Animation and two hand transforms parented under it; the
	/// behaviour fills the hands with weapon models.
	/// </summary>
	static GameObject Sorin()
	{
		return Build("Sorin", go =>
		{
			go.AddComponent<Animation>();
			SorinMenuBehaviour sorin = go.AddComponent<SorinMenuBehaviour>();
			sorin.mainHandTransform = new GameObject("MainHand").transform;
			sorin.offHandTransform = new GameObject("OffHand").transform;
			sorin.mainHandTransform.parent = sorin.offHandTransform.parent = go.transform;
		});
	}

	/// <summary>
	/// Names of a hand's direct children, in order; enumerating a Transform yields only its
	/// immediate children.
	/// </summary>
	static string[] Held(Transform hand) { return hand.Cast<Transform>().Select(t => t.name).ToArray(); }

	[Fact]
	public void MenuModelWearsTheEquippedWeaponsAndPlaysItsIntroInTheShop()
	{
		LoadedSlot();
		MenuScene();
		GameObject camera = Build("MenuCamera", go => go.AddComponent<MenuCameraRotation>());
		SorinMenuBehaviour sorin = Sorin().GetComponent<SorinMenuBehaviour>();
		GameObject shop = Button<SceneChangerCaller>("Shop", c => c.levelToLoad = "0.6 - Shop");
		EngineHost.Frame();
		// The ids melee02 and spell01 from LoadedSlot show up as "-model" clones in the matching
		// hands after one frame.
		Assert.Equal(new[] { "melee02-model(Clone)" }, Held(sorin.mainHandTransform));
		Assert.Equal(new[] { "spell01-model(Clone)" }, Held(sorin.offHandTransform));
		Assert.Equal(WrapMode.Loop, sorin.animation["idle"].wrapMode);
		// One second of run time turns the menu camera by about two degrees around y.
		EngineHost.Run(1f);
		Assert.InRange(camera.transform.eulerAngles.y, 1.9f, 2.1f);

		// Rebuilds the model in the new scene, so the asserts below read the model that the shop
		// scene owns.
		EngineHost.LevelLoaded = level => { MenuScene(); sorin = Sorin().GetComponent<SorinMenuBehaviour>(); };
		Tap(shop);
		// At 0.6 s into the shop the intro animation plays and the loop has not started. By 1.5 s
		// the loop runs on layer 2, and the main hand still holds exactly one weapon.
		EngineHost.Run(0.6f);
		Assert.Equal("0.6 - Shop", Application.loadedLevelName);
		Assert.True(sorin.animation.IsPlaying("menuInitial"));
		Assert.False(sorin.animation.IsPlaying("menuLoop"));
		EngineHost.Run(0.9f);
		Assert.True(sorin.animation.IsPlaying("menuLoop"));
		Assert.Equal(2, sorin.animation["menuLoop"].layer);
		Assert.Single(Held(sorin.mainHandTransform));
		AssertNoErrors();
	}

	// The vote page as the host holds it: a menu with the two buttons.
	static void VotePage()
	{
		MenuScene();
		// Both buttons carry the same TimerVoteButton component and differ only by object name.
		Build("Vote", go => go.AddComponent<TimerVoteButton>());
		Build("Cancel", go => go.AddComponent<TimerVoteButton>());
	}

	[Fact]
	public void AfterPlayTimeTheVotePageComesCancelSnoozesAndGoesOnEvenAfterRetryVoteOpensTheLink()
	{
		LoadedSlot();
		// Starting from 600 s of play, the prompt becomes due between 99 and 100.5 s of further
		// run time, which is between play times 699 and 700.5.
		TimerGlobal.timeSinceStartUp = 600f; // play time read back from the save
		MenuScene();
		// The vote page is rebuilt with VotePage. Any other scene is rebuilt as a menu with an
		// Options button, so the test can keep asking for Options.
		EngineHost.LevelLoaded = level => { if (level == "0.9 - Vote Page") VotePage(); else { MenuScene(); Button<SceneChangerCaller>("Options", c => c.levelToLoad = "0.4 - Options"); } };
		Button<SceneChangerCaller>("Options", c => c.levelToLoad = "0.4 - Options");
		EngineHost.Run(99f);
		Assert.False(TimerGlobal.timeToVote);
		EngineHost.Run(1.5f);
		Assert.True(TimerGlobal.timeToVote);

		// With the vote due, asking for Options lands on the vote page instead; Cancel then goes
		// on to Options, which gives the two loads asserted.
		Tap(GameObject.Find("Options"));
		EngineHost.Run(1f);
		Assert.Equal("0.9 - Vote Page", Application.loadedLevelName);
		Tap(GameObject.Find("Cancel"));
		EngineHost.Run(1f);
		Assert.Equal(new[] { "0.9 - Vote Page", "0.4 - Options" }, EngineHost.LoadedLevels);

		// Snoozed for 180 s: until then a scene change goes straight through.
		EngineHost.Run(178f);
		Assert.False(TimerGlobal.timeToVote);
		// Past the snooze, so the next scene request is diverted again.
		EngineHost.Run(2f);
		// Retry, which asks for the scene by number: Cancel reloads it.
		Build("PauseHolder", go => go.AddComponent<PauseGameHandler>().pauseWindow = new GameObject("PauseWindow")).GetComponent<PauseGameHandler>().Retry();
		// Retry is called directly on a pause handler built with its window, and it too ends on
		// the vote page.
		EngineHost.Run(1f);
		Assert.Equal("0.9 - Vote Page", Application.loadedLevelName);
		Tap(GameObject.Find("Cancel"));
		EngineHost.Run(1f);
		Assert.Equal("0.4 - Options", Application.loadedLevelName);

		// Cancel has snoozed again; after another 180 s the Options request is diverted once more,
		// and this time Vote is tapped.
		EngineHost.Run(180f);
		Tap(GameObject.Find("Options"));
		EngineHost.Run(1f);
		Assert.Equal("0.9 - Vote Page", Application.loadedLevelName);
		// Vote acts at once, without a frame: it sets the flag, stores gameVoted as 1 and opens
		// the vote address.
		Tap(GameObject.Find("Vote"));
		Assert.True(TimerGlobal.voted);
		Assert.Equal(1, PlayerPrefs.GetInt("gameVoted", 0));
		Assert.Equal(new[] { "http://apps.facebook.com/my-polls/j9ffsd" }, EngineHost.OpenedURLs);
		AssertNoErrors();
	}

	static void Unlock(Achievement medal)
	{
		// Starts UnlockAchievement as a coroutine on the handler itself, passing the medal's text,
		// icon and points, so its waits run on the handler's frames.
		MobileStats.achievementHandler.StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(medal.text, medal.icon, medal.points));
	}

	[Fact]
	public void MedalsPopUpOneAtATimeAndPayDiamonds()
	{
		LoadedSlot();
		Build("GUICamera", go => go.AddComponent<Camera>());
		Build("Starter", go => go.AddComponent<StarterGame>());
		EngineHost.Frame();
		// The window kept on MobileStats once the starter has run; both medals show in it in turn.
		AchievementWindowBehaviour window = MobileStats.windowBehaviour;

		// Two unlocks in the same frame: the first shows at once and the second waits its turn.
		Unlock(MobileStats.levelFinished[1]);
		Unlock(MobileStats.hulksKilledAchievements[1]);
		EngineHost.Frame();
		Assert.Equal("1st Level Completed", window.achString.text);
		Assert.Equal("1 diamond earned", window.achPoints.text);
		// Both rewards are counted at once, before the second pop-up shows: the level medal adds 1
		// and the hulk medal adds its points, and achievementPoints holds the same total.
		Assert.Equal(1f + MobileStats.hulksKilledAchievements[1].points, MobileStats.moneyToReceive);
		Assert.Equal(MobileStats.moneyToReceive, MobileStats.achievementPoints);
		// At 0.8 s the first medal still shows; by 2.3 s the second has replaced it, with
		// "diamonds" plural for its points.
		EngineHost.Run(0.8f);
		Assert.Equal("1st Level Completed", window.achString.text);
		EngineHost.Run(1.5f);
		Assert.Equal(LanguageDictionary.stringValues["medals-hulk-kill-50"], window.achString.text);
		Assert.Equal(MobileStats.hulksKilledAchievements[1].points + " diamonds earned", window.achPoints.text);
		AssertNoErrors();
	}

	/// <summary>
	/// Child object for a medal row: it always gets a Renderer, and it also gets a TextMesh when
	/// text is true.
	/// </summary>
	static Transform Part(Transform parent, string name, bool text)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		if (text) go.AddComponent<TextMesh>();
		go.AddComponent<Renderer>();
		return go.transform;
	}

	/// <summary>
	/// Object with a Collider at the given local position and scale, optionally under parent, so
	/// taps and touches can hit it; setup adds its behaviour.
	/// </summary>
	static GameObject Box(string name, Vector3 position, Vector3 scale, Transform parent = null, System.Action<GameObject> setup = null)
	{
		return Build(name, go =>
		{
			go.transform.localPosition = position;
			go.transform.localScale = scale;
			go.AddComponent<Collider>();
			if (setup != null) setup(go);
		}, parent);
	}

	[Fact]
	public void MedalsScreenListsAllWithCountsAndScrollsByPageArrowAndDrag()
	{
		LoadedSlot();
		// The GUICamera also carries the TouchHandlerScroll that the last part of the test drives
		// with touches.
		Build("GUICamera", go => { go.AddComponent<Camera>(); go.AddComponent<TouchHandlerScroll>(); });
		Build("Starter", go => go.AddComponent<StarterMenu>());
		// Two medals are unlocked before the starter runs, so the screen shows exactly these as
		// earned.
		MobileStats.levelFinished[1].unlocked = true;
		MobileStats.bossKilledAchievements["olinad"].unlocked = true;
		// The medal row the screen's list is filled with.
		GameObject row = Build("MedalRow", go =>
		{
			// Row template that the handler copies into the list; each copy exposes its
			// description, points, icon and background.
			go.transform.position = new Vector3(100, 0, 0);
			AchievementItemHandler item = go.AddComponent<AchievementItemHandler>();
			item.description = Part(go.transform, "Description", true).GetComponent<TextMesh>();
			item.points = Part(go.transform, "Points", true).GetComponent<TextMesh>();
			item.icon = Part(go.transform, "Icon", false).gameObject;
			item.background = Part(go.transform, "Background", false).renderer;
		});
		Texture2D off = new Texture2D();
		// On the ScrollDetector layer, with vertical scrolling limited to the list; sensitivity
		// sets how far a drag moves the list.
		ScrollableObject scroll = Box("ScrollArea", new Vector3(0, 0, 10), new Vector3(10, 10, 1), null, go =>
		{
			go.layer = LayerMask.NameToLayer("ScrollDetector");
			ScrollableObject so = go.AddComponent<ScrollableObject>();
			so.verticalScroll = so.hasLimit = true;
			so.sensitivity = 0.05f;
		}).GetComponent<ScrollableObject>();
		// The up arrow is a child of the scroll area and sits in front of it.
		GameObject arrowUp = Box("ArrowUp", new Vector3(0, 0, -1), new Vector3(0.1f, 0.1f, 1), scroll.transform, go => go.AddComponent<ScrollVerticalArrow>());
		GameObject list = Build("List", go =>
		{
			go.transform.position = new Vector3(0, 0, 20);
			AchievementWindowHandler handler = go.AddComponent<AchievementWindowHandler>();
			handler.offsetSides = 1.5f;
			handler.offsetHeight = 1f;
			handler.achievementPrefab = row;
			handler.offBackground = off;
			handler.scroll = scroll;
			handler.diamondsEarned = new GameObject("Diamonds").AddComponent<TextMesh>();
			handler.achievementsEarned = new GameObject("Medals").AddComponent<TextMesh>();
		});
		scroll.targetTransform = list.transform;
		// Pages five rows at a time over the same scroll.
		GameObject pageDown = Build("PageDown", go => { AchievementNextPage page = go.AddComponent<AchievementNextPage>(); page.scroll = scroll; page.objectsPerPage = 5; });
		EngineHost.Frame();

		AchievementWindowHandler screen = list.GetComponent<AchievementWindowHandler>();
		AchievementItemHandler[] rows = list.transform.Cast<Transform>().Select(t => t.GetComponent<AchievementItemHandler>()).ToArray();
		// Sum of points over every medal dictionary the screen lists, used for the "earned/total"
		// line.
		float total = MobileStats.levelFinished.Values.Concat(MobileStats.bossKilledAchievements.Values)
			.Concat(new[] { MobileStats.soldiersKilledAchievements, MobileStats.archersKilledAchievements, MobileStats.lancersKilledAchievements,
				MobileStats.bombersKilledAchievements, MobileStats.beeMagesKilledAchievements, MobileStats.eatersKilledAchievements,
				MobileStats.hulksKilledAchievements }.SelectMany(d => d.Values)).Sum(a => a.points);
		float earned = MobileStats.levelFinished[1].points + MobileStats.bossKilledAchievements["olinad"].points;
		// 60 medals in two columns give 30 rows, which matches the scroll's item count.
		Assert.Equal(60, rows.Length);
		Assert.Equal("2/60 unlocked", screen.achievementsEarned.text);
		Assert.Equal(earned + "/" + total + " earned", screen.diamondsEarned.text);
		Assert.Equal(30, scroll.totalItens);
		// Two columns, row by row; earned medals lit, the others grey on the off background.
		Assert.Equal(new Vector3(1.5f, 0, 0), rows[0].transform.localPosition);
		Assert.Equal(new Vector3(-1.5f, 0, 0), rows[1].transform.localPosition);
		Assert.Equal(new Vector3(1.5f, -1, 0), rows[2].transform.localPosition);
		Assert.Equal("1st Level Completed", rows[0].description.text);
		Assert.Equal("1 diamond earned", rows[0].points.text);
		Assert.True(rows[0].icon.active);
		Assert.Equal("Worth 1 diamond", rows[1].points.text);
		Assert.False(rows[1].icon.active);
		// A locked medal has a hidden icon, dark grey description text, the off background
		// texture, and "Worth" in place of "earned".
		Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 1), rows[1].description.renderer.material.color);
		Assert.Same(off, rows[1].background.material.mainTexture);
		// rows[57] is the olinad medal unlocked above, so it is lit.
		Assert.Equal(LanguageDictionary.stringValues["medals-olinad-kill"], rows[57].description.text);
		Assert.True(rows[57].icon.active);

		// A page down moves five rows; up stops at the top, down at the last page (25 rows).
		Tap(pageDown);
		EngineHost.Run(1f);
		// After a second the list has eased to about 5 units, which is one page of five rows.
		Assert.InRange(list.transform.position.y, 4.9f, 5f);
		Tap(arrowUp);
		Tap(arrowUp);
		EngineHost.Frame();
		// Two up-arrow taps from 5 stop at 0 rather than going negative.
		Assert.Equal(0f, scroll.targetPosition.y);
		// Seven pages would reach 35, but the target stops at 25, which is the 30 rows less one
		// page of 5.
		for (int i = 0; i < 7; i++) Tap(pageDown);
		EngineHost.Frame();
		Assert.Equal(25f, scroll.targetPosition.y);

		// Through the touch handler: a tap presses the arrow, a drag scrolls and presses nothing.
		Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
		// A Began and an Ended at the same point make a tap: it lands on the up arrow and lowers
		// the target from 25 to 20.
		EngineHost.SetTouches(EngineHost.MakeTouch(0, TouchPhase.Began, centre, Vector2.zero));
		EngineHost.Frame();
		EngineHost.SetTouches(EngineHost.MakeTouch(0, TouchPhase.Ended, centre, Vector2.zero));
		EngineHost.Frame();
		Assert.Equal(20f, scroll.targetPosition.y);
		EngineHost.SetTouches(EngineHost.MakeTouch(0, TouchPhase.Began, centre, Vector2.zero));
		EngineHost.Frame();
		for (int i = 1; i <= 2; i++)
		{
			// Two moves of 100 pixels down each. The 200 pixels at sensitivity 0.05 move the
			// target by 10, from 20 to 10, and releasing at the drag's end presses no arrow.
			EngineHost.SetTouches(EngineHost.MakeTouch(0, TouchPhase.Moved, centre - new Vector2(0, 100 * i), new Vector2(0, -100)));
			EngineHost.Frame();
		}
		EngineHost.SetTouches(EngineHost.MakeTouch(0, TouchPhase.Ended, centre - new Vector2(0, 200), Vector2.zero));
		EngineHost.Frame();
		Assert.Equal(10f, scroll.targetPosition.y);
		AssertNoErrors();
	}
}
