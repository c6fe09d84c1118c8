/*
 * Clicking loads levelToLoad only while the tutorial's current step matches a listed step; a
 * menu-bound caller appends the next tier number in Awake.
 */
using UnityEngine;

public class TutorialSceneChangeCaller : MonoBehaviour {

	public	string	levelToLoad;
	public 	int[]	tutorialStepRequired;
	public bool isGoingToMenu;

	void Awake()
	{
		if( isGoingToMenu )
			levelToLoad += (MobileStats.currentTier + 1);
	}

	void OnMouseDown()
	{
		// A duplicated step starts the scene change twice; an empty array makes clicks do nothing.
		for( byte i = 0; i < tutorialStepRequired.Length; i++)
		if( TutorialGlobal.currentStep == tutorialStepRequired[i] )
		{
			SoundManager.PlaySound( SoundManager.clipGenericClick, transform );
			
			StartCoroutine( SceneChanger.ChangeScene( levelToLoad ) );
		}
	}
}
