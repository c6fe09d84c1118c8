/*
 * At tutorial step 7 only, advances the skills tutorial and sends a buy message to the
 * grandparent. The object's name chooses gold or money, and a name containing both sends both.
 */
using UnityEngine;

public class TutorialSkillBuyButton : MonoBehaviour
{
	void OnMouseDown()
	{
		if (TutorialGlobal.currentStep == 7)
		{
			TutorialGlobal.tutorialSkillsHandler.GoToNextStep();
			if (name.Contains("Gold"))
			{
				transform.parent.parent.SendMessage("BuySkillGold", SendMessageOptions.DontRequireReceiver);
			}
			if (name.Contains("Money"))
			{
				transform.parent.parent.SendMessage("BuySkillMoney", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
