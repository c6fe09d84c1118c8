/*
 * Loads a scene when clicked during menu-tutorial step 6.
 */
using UnityEngine;

public class TutorialSceneChangerCaller : MonoBehaviour 
{
    public string levelToLoad;
    public bool isGoingToMenu;

    void Awake()
    {
        // Menu targets get the tier number appended once in Awake, so "Menu" at tier 1 becomes
        // "Menu2".
        if(isGoingToMenu)
            levelToLoad += (MobileStats.currentTier + 1).ToString();
    }
    
    void OnMouseDown()
    {
        if(TutorialGlobal.currentStep == 6)
        {
            SoundManager.PlaySound(SoundManager.clipGenericClick, transform);
            StartCoroutine(SceneChanger.ChangeScene(levelToLoad));
        }
    }
}
