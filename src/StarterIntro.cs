/*
 * Runs first at startup. It clears stored preferences on the first launch, creates the shared
 * DataStore and TimerHandler objects, applies the saved language and screen settings, plays the
 * intro movie, and then loads either the slot-select scene or the language scene.
 */
using UnityEngine;
using System;

public class StarterIntro : MonoBehaviour 
{
	void Start()
	{
		GC.Collect();
		
		// When the flag key is missing, every stored preference is deleted. The flag is then
		// written, so later launches keep their preferences.
		if(PlayerPrefs.GetInt("firstPlayEver20121108", 0) == 0)
		{
			PlayerPrefs.DeleteAll();
		}

		PlayerPrefs.SetInt("firstPlayEver20121108", 1);

		if(!GameObject.Find("DataStore(Clone)"))
		{
			Instantiate(Resources.Load("DataStore"));
		}
		
		if(!GameObject.Find("TimerHandler(Clone)"))
		{
			Instantiate(Resources.Load("TimerHandler"));
		}
		
		if(MobileGlobal.guiCameraTransform == null)
		{
			MobileGlobal.guiCameraTransform = GameObject.Find("GUICamera").transform;
		}
		
		Application.targetFrameRate = 60;
		
		// The language flag is stored as an int, where 1 means chosen; both the language and the
		// dictionary default to "en-us".
		LanguageDictionary.languageSelected = (PlayerPrefs.GetInt("languageSelected", 0) == 1) ? true : false;
		LanguageDictionary.currentLanguage = PlayerPrefs.GetString("language", "en-us");
		LanguageDictionary.SetLanguage(PlayerPrefs.GetString("language", "en-us"));
		
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		
		Handheld.PlayFullScreenMovie("IntroMP4.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		
		// Players who have already chosen a language go straight to slot selection; others are
		// sent to the language scene first.
		if(LanguageDictionary.languageSelected)
			StartCoroutine(SceneChanger.ChangeScene("0.2 - Slot Select"));
		else
			StartCoroutine(SceneChanger.ChangeScene("0.1.5 - Language"));
	}
}
