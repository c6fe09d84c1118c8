using System;
using UnityEngine;

// The host's part of starting the game: the intro scene's objects, then frames until the game
// has asked for its next scene.
public static class Program
{
	public static void Main()
	{
		EngineHost.Reset();
		EngineHost.LevelLoaded = level => Console.WriteLine("Scene loaded: " + level);
		GameObject guiCamera = new GameObject("GUICamera");
		guiCamera.AddComponent<Camera>();
		new GameObject("Intro").AddComponent<StarterIntro>();
		for (int frame = 0; frame < 600 && EngineHost.LoadedLevels.Count == 0; frame++) EngineHost.Frame();
		Console.WriteLine("Language: " + LanguageDictionary.currentLanguage + " (saved: " + PlayerPrefs.GetString("language", "none") + ")");
		Console.WriteLine("First play flag: " + PlayerPrefs.GetInt("firstPlayEver20121108", 0));
		// Unity writes the prefs when the application quits.
		PlayerPrefs.Save();
	}
}
