/*
 * Tapping advances the shop tutorial only when it sits on the step just before step.
 */
using UnityEngine;

public class TutorialTapStepShop : MonoBehaviour
{
	public int step;
	
	void OnMouseDown()
	{
		if (TutorialGlobal.currentStep == step - 1)
		{
			TutorialGlobal.tutorialShopHandler.GoToNextStep();
		}
	}
}
