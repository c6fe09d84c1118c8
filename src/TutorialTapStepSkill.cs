/*
 * Advances the tutorial when tapped, but only while the current step is the one just before the
 * configured step.
 */
using UnityEngine;

public class TutorialTapStepSkill : MonoBehaviour {
	public int step;
	
	void OnMouseDown () 
	{
		if (TutorialGlobal.currentStep == step - 1){
			TutorialGlobal.tutorialSkillsHandler.GoToNextStep();
		}
	}
}
