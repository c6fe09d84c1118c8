/*
 * Prepares a menu scene: it creates the shared DataStore, TimerHandler and menu music objects if
 * they are missing, finds the GUI camera when none is stored, and clears the loading flag.
 */
using UnityEngine;
using System;

public class StarterMenu : MonoBehaviour 
{
	void Awake () 
	{
		GC.Collect();
		if(!GameObject.Find("DataStore(Clone)"))
		{
			Instantiate(Resources.Load("DataStore"));
		}

		if(!GameObject.Find("TimerHandler(Clone)"))
		{
			Instantiate(Resources.Load("TimerHandler"));
		}
		
		// The menu music created here is what StarterGame destroys when a gameplay scene loads.
		if(!GameObject.Find("MusicMenu(Clone)"))
		{
			Instantiate(Resources.Load("MusicMenu"));
		}
		
		if(MobileGlobal.guiCameraTransform == null)
		{
			MobileGlobal.guiCameraTransform = GameObject.Find("GUICamera").transform;
		}
		
		// Only the music volume is set to full when it is nonzero; the effects volume is left as
		// is.
		if(SoundManager.musicSoundVolume > 0) SoundManager.musicSoundVolume = 1.0f;
			
		MobileGlobal.loading = false;
		
	}
	
}
