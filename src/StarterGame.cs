/*
 * Prepares global state when a gameplay scene loads. It removes the menu music, makes sure the
 * DataStore and TimerHandler objects exist, normalises the sound volumes, and resets the per-level
 * counters and flags in MobileGlobal, PlayerStats and MobileStats. Awake is protected and virtual
 * so derived starters can extend it.
 */
using UnityEngine;
using System;

public class StarterGame : MonoBehaviour 
{
	protected virtual void Awake()
	{
		GC.Collect();
		
		// Instantiate names copies with a "(Clone)" suffix, so these lookups find objects created
		// by any of the starter scripts. DataStore and TimerHandler are created only when missing,
		// while menu music is removed.
		if(GameObject.Find("MusicMenu(Clone)"))
		{
			Destroy(GameObject.Find("MusicMenu(Clone)"));
		}
		
		if(!GameObject.Find("DataStore(Clone)"))
		{
			Instantiate(Resources.Load("DataStore"));
		}
		
		if(!GameObject.Find("TimerHandler(Clone)"))
		{
			Instantiate(Resources.Load("TimerHandler"));
		}
		
		// Any nonzero volume becomes full volume and zero stays muted. For example, 0.3 becomes
		// 1.0 and 0 stays 0.
		if(SoundManager.musicSoundVolume > 0) SoundManager.musicSoundVolume = 1.0f;
		if(SoundManager.fxSoundVolume > 0) SoundManager.fxSoundVolume = 1.0f;
		
		// Requires an object named "GUICamera" in the scene; the lookup is repeated on every load,
		// unlike the menu and intro starters.
		MobileGlobal.guiCameraTransform = GameObject.Find("GUICamera").transform;
		
		// Each level starts unpaused, with no monsters counted, a limit of 10, no pending rewards
		// and no selected skill.
		MobileGlobal.pausedGame = false;
		MobileGlobal.monstersAlive = 0;
		MobileGlobal.monstersKilled = 0;
		MobileGlobal.monstersLimit = 10;
		MobileGlobal.loading = false;
		MobileGlobal.levelLost = false;
		MobileGlobal.levelFinished = false;
		MobileGlobal.levelEnded = false;
		
		PlayerStats.selectedSkillNumber = -1;

		MobileStats.goldToReceive = 0;
		MobileStats.moneyToReceive = 0;
		MobileStats.experienceToReceive = 0;
		
		Shader.WarmupAllShaders();
	}
}
