/*
 * Covers the start of the game and the save format: the intro on a first run and on later runs,
 * the language choice and translated text, the slot select screen, and a save that must come back
 * field for field. StartSceneTest builds the intro and the language flags, and counts same-named
 * objects so start-up can be checked for duplicate kept objects. NewRun starts another run, and
 * prefs saved before it are read back after it; the tests use this to prove what survives between
 * runs. SaveGameTests compares one long string of every saved static, taken before a save and
 * again after a load.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

// Scenes of the start of the game as the host builds them: the intro, and the menu-like scenes
// (language, slot select) that hold a GUICamera and a StarterMenu.
public abstract class StartSceneTest : GameTest
{
	protected static void IntroScene()
	{
		Build("GUICamera", go => go.AddComponent<Camera>());
		Build("Intro", go => go.AddComponent<StarterIntro>());
	}

	protected static GameObject LanguageFlag(string code)
	{
		return Build("Flag-" + code, go => go.AddComponent<LanguageSelector>().language = code);
	}

	// How many active scene objects carry this name.
	protected static int Count(string name)
	{
		// GameObject.Find returns one object at a time, so each object found is renamed to
		// "counted" until Find comes up empty, and then every one gets its name back; Find sees
		// only active objects.
		List<GameObject> found = new List<GameObject>();
		for (GameObject go; (go = GameObject.Find(name)) != null; go.name = "counted") found.Add(go);
		foreach (GameObject go in found) go.name = name;
		return found.Count;
	}
}

public class StartTests : StartSceneTest
{
	[Fact]
	public void FirstRunWipesPrefsAndAsksTheLanguageLaterRunsKeepItAndGoToSlotSelect()
	{
		// A stale value saved before the first run, which the first run must wipe.
		PlayerPrefs.SetFloat("1currency", 999);
		PlayerPrefs.Save();
		NewRun();
		GameObject spanish = null;
		// On a first run the intro loads the language scene, rebuilt here as a menu with a Spanish
		// flag.
		EngineHost.LevelLoaded = level => { MenuScene(); spanish = LanguageFlag("es"); };
		IntroScene();
		EngineHost.Run(1f);
		Assert.Equal(new[] { "0.1.5 - Language" }, EngineHost.LoadedLevels);
		// The wiped key now reads as missing, giving -1.
		Assert.Equal(-1f, PlayerPrefs.GetFloat("1currency", -1));
		Assert.Equal("Empty Slot", LanguageDictionary.stringValues["slot-select-scene-empty-slot"]);
		// Each kept object exists exactly once after the intro.
		Assert.Equal(1, Count("DataStore(Clone)"));
		Assert.Equal(1, Count("TimerHandler(Clone)"));
		Tap(spanish);
		EngineHost.Run(1f);
		Assert.Equal("0.2 - Slot Select", Application.loadedLevelName);

		// On the second run, the prefs from the first run, with Spanish chosen, are read back.
		NewRun();
		IntroScene();
		GameObject skip = Build("Skip", go => go.AddComponent<WebIntroSkip>());
		EngineHost.Frame();
		// Tapped twice, yet only one Slot Select load follows.
		Tap(skip);
		Tap(skip);
		EngineHost.Run(1f);
		Assert.Equal(new[] { "0.2 - Slot Select" }, EngineHost.LoadedLevels);
		// The intro marks the first play as done in prefs.
		Assert.Equal(1, PlayerPrefs.GetInt("firstPlayEver20121108", 0));
		Assert.Equal("es", LanguageDictionary.currentLanguage);
		// The Spanish strings are loaded without passing through the language scene.
		Assert.Equal("Casilla Vacía", LanguageDictionary.stringValues["slot-select-scene-empty-slot"]);
		Assert.Equal(1, Count("DataStore(Clone)"));
		Assert.Equal(1, Count("TimerHandler(Clone)"));
		Assert.Equal(1, Count("MusicMenu(Clone)"));
		AssertNoErrors();
	}
}

public class LanguageTests : StartSceneTest
{
	const string Question = "slot-select-scene-delete-slot-confirmation";

	/// <summary>
	/// A TextMesh with a translator for the key; charsBeforeLineBreak sets the wrap width, as the
	/// asserts below show.
	/// </summary>
	static TextMesh Translated(string name, string key, int charsBeforeLineBreak)
	{
		return Build(name, go =>
		{
			go.AddComponent<TextMesh>();
			LanguageStringTranslator translator = go.AddComponent<LanguageStringTranslator>();
			translator.stringKey = key;
			translator.charsBeforeLineBreak = charsBeforeLineBreak;
		}).GetComponent<TextMesh>();
	}

	[Fact]
	public void ChosenLanguageFillsStringsAndImagesThatTheNextSceneShowsWrapped()
	{
		TextMesh wrapped = null, cut = null, whole = null;
		Renderer window = null;
		// The next scene holds three texts of different widths and an image translated by key.
		EngineHost.LevelLoaded = level =>
		{
			MenuScene();
			wrapped = Translated("Question", Question, 20);
			cut = Translated("Title", "slot-select-scene-empty-slot", 3);
			whole = Translated("Delete", Question, 0);
			window = Build("Window", go => { go.AddComponent<Renderer>(); go.AddComponent<LanguageImageTranslator>().keyString = Question + "-window"; }).GetComponent<Renderer>();
		};
		MenuScene();
		// Flags for all three languages; index 1 is pt-br.
		GameObject portuguese = new[] { "en-us", "pt-br", "es" }.Select(LanguageFlag).ToArray()[1];
		EngineHost.Frame();
		Tap(portuguese);
		EngineHost.Run(1f);
		// An extra frame after the load, so the new scene's translators have run before the
		// asserts.
		EngineHost.Frame();

		Assert.Equal(new[] { "0.2 - Slot Select" }, EngineHost.LoadedLevels);
		string question = "Você tem certeza que deseja remover todo o progresso deste slot?";
		Assert.Equal(question, LanguageDictionary.stringValues[Question]);
		// Width 0 leaves the text unwrapped.
		Assert.Equal(question, whole.text);
		// Width 20 breaks between words: "Você tem certeza" is 16 characters and adding " que"
		// would reach 20, so "que" starts the next line.
		Assert.Equal("Você tem certeza\nque deseja remover\ntodo o progresso\ndeste slot?", wrapped.text);
		// Width 3 also cuts words, so "Slot Vazio" becomes "Slo", "t", "Vaz", "io".
		Assert.Equal("Slo\nt\nVaz\nio", cut.text);
		// The image key with "-window" gives a texture whose name ends in the chosen language.
		Assert.Equal("slotSelectSceneDeleteSlotConfirmationWindow-pt-br", window.material.mainTexture.name);
		Assert.Equal("mainMenuPlay-pt-br", LanguageDictionary.stringImages["main-menu-play"].name);
		// The choice is stored under "language".
		Assert.Equal("pt-br", PlayerPrefs.GetString("language", ""));

		// Every language holds every English key.
		LanguageDictionary.SetLanguage("en-us");
		string[] keys = LanguageDictionary.stringValues.Keys.ToArray();
		foreach (string code in new[] { "pt-br", "es" })
		{
			LanguageDictionary.SetLanguage(code);
			Assert.Empty(keys.Except(LanguageDictionary.stringValues.Keys));
		}
		AssertNoErrors();
	}
}

public class SlotTests : StartSceneTest
{
	/// <summary>
	/// A TextMesh on a new child of parent.
	/// </summary>
	static TextMesh Text(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<TextMesh>();
	}

	/// <summary>
	/// Set by SlotScene each time it builds the window, so the tests use the buttons of the latest
	/// scene.
	/// </summary>
	static GameObject cancel, confirm;

	// The slot select scene: three slots sharing one delete confirmation window.
	static SlotSelector[] SlotScene()
	{
		MenuScene();
		GameObject window = Build("ConfirmationWindow", go => go.AddComponent<SlotSelectorConfirmationWindow>());
		// Cancel and Confirm share one component and differ only by name.
		cancel = Build("Cancel", go => go.AddComponent<SlotSelectorConfirmationWindowButton>(), window.transform);
		confirm = Build("Confirm", go => go.AddComponent<SlotSelectorConfirmationWindowButton>(), window.transform);
		// Slots are named Slot1 to Slot3, each with title, info and empty containers; the value
		// texts and the Delete button sit inside the info container.
		return Enumerable.Range(1, 3).Select(n => Build("Slot" + n, go =>
		{
			SlotSelector slot = go.AddComponent<SlotSelector>();
			slot.confirmationWindow = window.GetComponent<SlotSelectorConfirmationWindow>();
			slot.slotTitle = Text("Title", go);
			slot.infoContainer = Text("Info", go).gameObject;
			slot.emptyContainer = Text("Empty", go).gameObject;
			slot.levelValue = Text("Level", slot.infoContainer);
			slot.meleeValue = Text("Melee", slot.infoContainer);
			slot.spellValue = Text("Spell", slot.infoContainer);
			slot.goldValue = Text("Gold", slot.infoContainer);
			slot.diamondValue = Text("Diamond", slot.infoContainer);
			Build("Delete", b => b.AddComponent<SlotSelectorDeleteButton>(), slot.infoContainer.transform);
		}).GetComponent<SlotSelector>()).ToArray();
	}

	static GameObject Delete(SlotSelector slot) { return slot.GetComponentInChildren<SlotSelectorDeleteButton>().gameObject; }

	/// <summary>
	/// Writes the prefs a used slot has: its name, the two first-time flags and a finished mark for
	/// one level. All keys carry the slot prefix, so slot "2" gives keys such as "2slotName".
	/// </summary>
	static void SavedSlot(string slot, int lastLevelFinished, int firstTimePlaying = 0, int firstTimeMenu = 0)
	{
		PlayerPrefs.SetString(slot + "slotName", "Slot " + slot);
		PlayerPrefs.SetInt(slot + "FirstTimePlaying", firstTimePlaying);
		PlayerPrefs.SetInt(slot + "FirstTimeMenu", firstTimeMenu);
		PlayerPrefs.SetInt(slot + "levelFinished" + lastLevelFinished, 1);
	}

	static string Shown(SlotSelector slot)
	{
		// One string per slot: the six texts, then whether the info and empty containers are
		// active, joined with "|".
		return string.Join("|", slot.slotTitle.text, slot.levelValue.text, slot.meleeValue.text, slot.spellValue.text, slot.goldValue.text, slot.diamondValue.text,
			slot.infoContainer.active, slot.emptyContainer.active);
	}

	[Fact]
	public void SlotsShowTheirSaveCreateLoadIntoTheMenuTierAndDeleteAfterConfirming()
	{
		// Slot 2 carries full stats, while slot 3 carries only gold, which the delete later
		// removes.
		SavedSlot("2", 6);
		PlayerPrefs.SetFloat("2playerLevel", 7);
		PlayerPrefs.SetFloat("2meleeModifier", 15);
		PlayerPrefs.SetFloat("2spellModifier", 5);
		PlayerPrefs.SetFloat("2currency", 1234);
		PlayerPrefs.SetFloat("2currencyMoney", 12);
		SavedSlot("3", 1);
		PlayerPrefs.SetFloat("3currency", 50);
		LanguageDictionary.SetLanguage("en-us");
		SlotSelector[] slots = SlotScene();
		GameObject window = slots[0].confirmationWindow.gameObject;
		EngineHost.Frame();
		// Slot 1 has no save: empty title, blank values, and only the empty container shown.
		Assert.Equal("Empty Slot||||||False|True", Shown(slots[0]));
		Assert.Equal("Slot 2|7|+15%|+5%|1234|12|True|False", Shown(slots[1]));
		Assert.False(window.active);

		// Tapping an empty slot creates it with starting values but loads no scene, as the empty
		// LoadedLevels further down confirms.
		Tap(slots[0].gameObject);
		EngineHost.Frame();
		Assert.Equal("Slot 1|1|+0%|+0%|0|0|True|False", Shown(slots[0]));

		// Delete opens the shared window at once, without a frame; Cancel closes it and leaves
		// slot 2 untouched.
		Tap(Delete(slots[1]));
		Assert.True(window.active);
		Tap(cancel);
		Assert.False(window.active);
		// Confirm closes the window and wipes slot 3's prefs, while slot 2's gold stays.
		Tap(Delete(slots[2]));
		Tap(confirm);
		Assert.False(window.active);
		Assert.StartsWith("Empty Slot|", Shown(slots[2]));
		Assert.Equal(-1f, PlayerPrefs.GetFloat("3currency", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("3levelFinished1", 0));
		Assert.Equal(1234f, PlayerPrefs.GetFloat("2currency", 0));
		Assert.Empty(EngineHost.LoadedLevels);

		// Tapping a used slot loads its data and the menu for its tier.
		Tap(slots[1].gameObject);
		EngineHost.Run(1f);
		Assert.Equal(new[] { "0.3 - Menu2" }, EngineHost.LoadedLevels);
		Assert.Equal("2", SaveGame.slotChosen);
		Assert.Equal(1234f, PlayerStats.gold);
		Assert.Equal(7f, PlayerStats.playerLevel);
		AssertNoErrors();
	}

	[Fact]
	public void AUsedSlotGoesToTheTutorialsFirstThenToTheMenuOfItsHighestLevelTier()
	{
		// Slot 2 has played but has not seen the menu; slot 3 has level 10 finished and both
		// first-time flags cleared.
		SavedSlot("2", 1, 0, 1);
		SavedSlot("3", 10);
		LanguageDictionary.SetLanguage("en-us");
		// Each pass rebuilds the slot scene; slot 1 is tapped twice, once to create it and once to
		// enter it.
		foreach (int n in new[] { 1, 2, 3 })
		{
			SlotScene();
			EngineHost.Frame();
			if (n == 1) Tap(GameObject.Find("Slot1"));
			Tap(GameObject.Find("Slot" + n));
			EngineHost.Run(1f);
		}
		// Slot 3, with level 10 finished, reaches "0.3 - Menu3", whereas slot 2 with level 6
		// finished reached "0.3 - Menu2" in the test above.
		Assert.Equal(new[] { "_Tutorial Intro", "_Tutorial Menu", "0.3 - Menu3" }, EngineHost.LoadedLevels);
		AssertNoErrors();
	}
}

public class SaveGameTests : GameTest
{
	static string Saved()
	{
		// A snapshot of every saved static as one "|"-joined string, so a single Assert.Equal
		// compares them all and shows what differs.
		return string.Join("|", TimerGlobal.voted, TimerGlobal.timeSinceStartUp, LanguageDictionary.languageSelected, LanguageDictionary.currentLanguage,
			MobileStats.currentTier, MobileStats.firstTimePlaying, MobileStats.firstTimeMenu, PlayerStats.gold, PlayerStats.diamond,
			PlayerStats.playerLevel, PlayerStats.playerExperience, MobileStats.potions, MobileStats.potionsBought,
			SoundManager.fxSoundVolume, SoundManager.fxSoundVolumeTemp, SoundManager.musicSoundVolume, SoundManager.musicSoundVolumeTemp,
			PlayerStats.skillBasicName, PlayerStats.skillSupportName, PlayerStats.skillAdvancedName, PlayerStats.skillUltimateName,
			PlayerStats.mainHandWeapon, PlayerStats.offHandWeapon, PlayerStats.meleeModifier, PlayerStats.spellModifier,
			PlayerStats.healthModifierMelee, PlayerStats.healthModifierSpell, MobileStats.achievementPoints,
			MobileStats.bombersKilled, MobileStats.lancersKilled, MobileStats.soldiersKilled, MobileStats.archersKilled,
			MobileStats.beeMagesKilled, MobileStats.eatersKilled, MobileStats.hulksKilled, MobileStats.eliteSoldiersKilled,
			MobileStats.eliteArchersKilled, MobileStats.eliteBeeMagesKilled, MobileStats.eliteEatersKilled, MobileStats.eliteHulksKilled,
			Flags(PlayerStats.weaponList.Select(w => w.bought)), Flags(PlayerStats.skillList.Select(s => s.bought)),
			Flags(PlayerStats.skillList.Select(s => s.unlocked)), Flags(Medals().Select(a => a.unlocked)),
			MobileStats.experienceLevel10, MobileStats.experienceLevel20, MobileStats.experienceLevel30);
	}

	/// <summary>
	/// One character per flag, "1" or "0", in list order.
	/// </summary>
	static string Flags(IEnumerable<bool> flags) { return string.Concat(flags.Select(f => f ? "1" : "0")); }

	static IEnumerable<Achievement> Medals()
	{
		// Each dictionary is sorted by key so the order stays the same between runs; the three
		// boss medals follow by name.
		return new[] { MobileStats.levelFinished, MobileStats.bombersKilledAchievements, MobileStats.lancersKilledAchievements,
			MobileStats.soldiersKilledAchievements, MobileStats.archersKilledAchievements, MobileStats.beeMagesKilledAchievements,
			MobileStats.eatersKilledAchievements, MobileStats.hulksKilledAchievements }
			.SelectMany(list => list.OrderBy(e => e.Key).Select(e => e.Value))
			.Concat(new[] { "olinad", "smithson", "columbus" }.Select(boss => MobileStats.bossKilledAchievements[boss]));
	}

	// A slot played for a while: every saved field away from its default.
	static void Play(string slot)
	{
		SaveGame.slotChosen = slot;
		TimerGlobal.voted = true;
		TimerGlobal.timeSinceStartUp = 321;
		LanguageDictionary.languageSelected = true;
		LanguageDictionary.currentLanguage = "es";
		MobileStats.currentTier = 2;
		MobileStats.firstTimePlaying = MobileStats.firstTimeMenu = false;
		PlayerStats.gold = 1500.5f;
		PlayerStats.diamond = 25;
		PlayerStats.playerLevel = 12;
		PlayerStats.playerExperience = 340;
		MobileStats.potions = 3;
		MobileStats.potionsBought = 7;
		SoundManager.fxSoundVolume = SoundManager.musicSoundVolume = 0;
		SoundManager.fxSoundVolumeTemp = 0.5f;
		SoundManager.musicSoundVolumeTemp = 0.25f;
		PlayerStats.skillBasicName = "Frostbolt";
		PlayerStats.skillSupportName = "Healing";
		PlayerStats.skillAdvancedName = "Meteor";
		PlayerStats.skillUltimateName = "Timelapse";
		PlayerStats.mainHandWeapon = "melee03";
		PlayerStats.offHandWeapon = "spell02";
		PlayerStats.meleeModifier = 15;
		PlayerStats.spellModifier = 10;
		PlayerStats.healthModifierMelee = 30;
		PlayerStats.healthModifierSpell = 20;
		MobileStats.achievementPoints = 42;
		MobileStats.bombersKilled = 1; MobileStats.lancersKilled = 2; MobileStats.soldiersKilled = 3; MobileStats.archersKilled = 4;
		MobileStats.beeMagesKilled = 5; MobileStats.eatersKilled = 6; MobileStats.hulksKilled = 7;
		MobileStats.eliteSoldiersKilled = 8; MobileStats.eliteArchersKilled = 9; MobileStats.eliteBeeMagesKilled = 10;
		MobileStats.eliteEatersKilled = 11; MobileStats.eliteHulksKilled = 12;
		PlayerStats.weaponList.First(w => w.weaponId == "melee03").bought = true;
		PlayerStats.weaponList.Last().bought = true;
		// Bought and unlocked flags are set on different skills, so a flag saved under the wrong
		// skill or field shows up.
		PlayerStats.skillList[6].bought = PlayerStats.skillList[7].unlocked = PlayerStats.skillList.Last().unlocked = true;
		// Three medals in every four are unlocked, so a shifted or missing flag changes the
		// snapshot.
		foreach (Achievement medal in Medals().Where((a, i) => i % 4 != 1)) medal.unlocked = true;
		MobileStats.experienceLevel10 = MobileStats.experienceLevel30 = true;
	}

	[Fact]
	public void EveryFieldRoundTripsThroughThePrefsFile()
	{
		// The DataStore prefab is created by hand, since no starter runs in these tests.
		Object.Instantiate(Resources.Load("DataStore"));
		Play("2");
		string played = Saved();
		SaveGame.Save();
		// NewRun comes before Load, so the compared values can only come from the prefs file.
		NewRun();
		SaveGame.slotChosen = "2";
		SaveGame.Load();
		Assert.Equal(played, Saved());
		AssertNoErrors();
	}

	[Fact]
	public void DeleteKeysErasesEveryKeyOfOneSlotSoItLoadsAsANewGame()
	{
		Object.Instantiate(Resources.Load("DataStore"));
		Play("1");
		// slotName is set by hand, so slot 1 has the key that a used slot carries.
		PlayerPrefs.SetString("1slotName", "Slot 1");
		SaveGame.Save();
		// Play sets the same values for both slots, so this snapshot also describes slot 2.
		string played = Saved();
		Play("2");
		SaveGame.Save();
		NewRun();
		Object.Instantiate(Resources.Load("DataStore"));
		SaveGame.DeleteKeys("1");
		PlayerPrefs.Save();
		// The prefs file is read as JSON, so the test sees the keys on disk and not only what
		// PlayerPrefs returns.
		string[] keys = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(PrefsFile)).Keys.ToArray();
		// No key with slot 1's prefix is left, while slot 2's keys remain.
		Assert.Empty(keys.Where(k => k.StartsWith("1")));
		Assert.Contains("2currency", keys);

		SaveGame.slotChosen = "1";
		SaveGame.Load();
		// Loading the wiped slot gives a new game's defaults: 5 potions, first time playing, Slash
		// as the basic skill and no medals.
		Assert.Equal("Empty Slot", PlayerStats.slotName);
		Assert.Equal(0f, PlayerStats.gold);
		Assert.Equal(5, MobileStats.potions);
		Assert.True(MobileStats.firstTimePlaying);
		Assert.Equal("Slash", PlayerStats.skillBasicName);
		// The language stays "es" after this load.
		Assert.Equal("es", LanguageDictionary.currentLanguage);
		Assert.DoesNotContain(Medals(), a => a.unlocked);
		SaveGame.slotChosen = "2";
		// Slot 2 still loads to the same snapshot.
		SaveGame.Load();
		Assert.Equal(played, Saved());
	}
}
