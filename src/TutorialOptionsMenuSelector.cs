/*
 * Keeps an options panel hidden until it is clicked during menu-tutorial step 6, then shows it
 * with a click sound.
 */
using UnityEngine;

public class TutorialOptionsMenuSelector : MonoBehaviour 
{
    public GameObject optionsContainer;
    
    void Awake()
    {
        optionsContainer.SetActiveRecursively(false);
    }
    
    void OnMouseDown()
    {
        if(TutorialGlobal.currentStep == 6)
        {
            SoundManager.PlaySound(SoundManager.clipGenericClick, transform);
            optionsContainer.SetActiveRecursively(true);
        }
    }
}
