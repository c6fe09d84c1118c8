/*
 * Drives the shop tutorial: it registers itself in TutorialGlobal and keeps exactly one step
 * object active. GoToNextStep hides the current step, increments the counter and shows the next
 * one, and reaching the last step clears MobileStats.firstTimeShopping.
 */
using UnityEngine;

public class TutorialShopHandler : MonoBehaviour
{
	public GameObject[] tutorialSteps;
	
	// Use this for initialization
	void Start ()
	{
		TutorialGlobal.currentStep = 0;
		TutorialGlobal.tutorialShopHandler = this;
		tutorialSteps[0].SetActiveRecursively(true);
		for (int x = 1; x < tutorialSteps.Length; x++)
		{
			tutorialSteps[x].SetActiveRecursively(false);
		}
	}
	
	public void GoToNextStep()
	{
		SoundManager.PlaySound(SoundManager.clipGenericTutorial, transform);
		tutorialSteps[TutorialGlobal.currentStep].SetActiveRecursively(false);
		TutorialGlobal.currentStep++;
		// Callers must not advance from the last step, because the incremented index would fall
		// outside tutorialSteps.
		tutorialSteps[TutorialGlobal.currentStep].SetActiveRecursively(true);
		if (TutorialGlobal.currentStep == tutorialSteps.Length - 1)
		{
			MobileStats.firstTimeShopping = false;
		}
	}
}
