/*
 * Runs the tutorial as an ordered list of step objects, with only the current step active. Start
 * resets the shared step counter and registers this handler, and the tap scripts then call
 * GoToNextStep. Reaching the final step clears the first-time flag for the skills tutorial.
 */
using UnityEngine;

public class TutorialSkillsHandler : MonoBehaviour
{
	public GameObject[] tutorialSteps;
	
	// Use this for initialization
	void Start () 
	{
		// Other scripts compare TutorialGlobal.currentStep against fixed numbers and call this
		// handler through the static field, so both are set here.
		TutorialGlobal.currentStep = 0;
		TutorialGlobal.tutorialSkillsHandler = this;
		
		tutorialSteps[0].SetActiveRecursively( true );
		for( int count = 1; count < tutorialSteps.Length; count++)
			tutorialSteps[ count ].SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Hides the current step, advances the counter and shows the next one. Arriving at the last
	/// index, Length - 1, marks the tutorial as seen.
	/// </summary>
	public void GoToNextStep()
	{
		SoundManager.PlaySound(SoundManager.clipGenericTutorial, transform);
		tutorialSteps[ TutorialGlobal.currentStep ].SetActiveRecursively(false);
		TutorialGlobal.currentStep++;
		tutorialSteps[ TutorialGlobal.currentStep ].SetActiveRecursively(true);
		if (TutorialGlobal.currentStep == tutorialSteps.Length - 1)
		    MobileStats.firstTimeSkills = false;
	}
}
