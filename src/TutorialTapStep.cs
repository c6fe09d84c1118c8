/*
 * A tapped object moves the level tutorial into its step only from the step just before it.
 */
using UnityEngine;

public class TutorialTapStep : MonoBehaviour 
{
    public int step;
    
    void OnMouseDown()
    {
        if(TutorialGlobal.currentStep == step - 1)
            TutorialGlobal.tutorialLevelHandler.GoToNextStep();
    }
}
