/*
 * A tapped object moves the menu tutorial into its step only from the step just before it.
 */
using UnityEngine;

public class TutorialTapStepMenu : MonoBehaviour 
{
    public int step;
    
    void OnMouseDown()
    {
        if(TutorialGlobal.currentStep == step - 1)
            TutorialGlobal.tutorialMenuHandler.GoToNextStep();
    }
}
