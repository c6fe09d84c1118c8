/*
 * A click uses a potion only at tutorial step 12 while the game is not paused, advancing the
 * tutorial first.
 */
using UnityEngine;

public class TutorialMouseUsePotion : MonoBehaviour {

	void OnMouseDown()
	{
		if(MobileGlobal.pausedGame == false && TutorialGlobal.currentStep == 12)
		{
			// The step advances even when no potions remain, so the click is consumed either way.
			TutorialGlobal.tutorialLevelHandler.GoToNextStep();

			if( MobileStats.potions > 0)
			{
				MobileStats.potions -= 1;
				
				SoundManager.PlaySound(SoundManager.clipGenericPotion, transform);
				
				// Heals half of max health, e.g. 50 when max is 100.
				MobileGlobal.healthHandler.RecoverHealth( MobileGlobal.healthHandler.maxHealth * .5f);
			}
		}
	}
}
