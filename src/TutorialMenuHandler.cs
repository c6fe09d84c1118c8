/*
 * Steps through the menu tutorial's screens one at a time, sharing TutorialGlobal.currentStep with
 * the other tutorial scripts and restarting it at 0. Reaching step 6 clears firstTimeMenu, and the
 * options and scene buttons respond only at that step.
 */
using UnityEngine;

public class TutorialMenuHandler : MonoBehaviour 
{
    public GameObject[] tutorialSteps;
    
    void Start()
    {
        TutorialGlobal.currentStep = 0;
        TutorialGlobal.tutorialMenuHandler = this;
        tutorialSteps[0].SetActiveRecursively(true);
        for(int i = 1; i < tutorialSteps.Length; i++)
        {
            tutorialSteps[i].SetActiveRecursively(false);
        }
    }
    
    public void GoToNextStep()
    {
        SoundManager.PlaySound(SoundManager.clipGenericTutorial, transform);
        tutorialSteps[TutorialGlobal.currentStep].SetActiveRecursively(false);
        TutorialGlobal.currentStep++;
        tutorialSteps[TutorialGlobal.currentStep].SetActiveRecursively(true);
        if(TutorialGlobal.currentStep >= 6) MobileStats.firstTimeMenu = false;
    }
}
