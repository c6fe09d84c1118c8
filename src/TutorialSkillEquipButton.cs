/*
 * At tutorial step 8 only, advances the skills tutorial and tells the grandparent to equip.
 */
using UnityEngine;

public class TutorialSkillEquipButton : MonoBehaviour
{
	void OnMouseDown()
	{
		if (TutorialGlobal.currentStep == 8)
		{
			TutorialGlobal.tutorialSkillsHandler.GoToNextStep();
			transform.parent.parent.SendMessage("EquipSkill", SendMessageOptions.DontRequireReceiver);
		}
	}
}
