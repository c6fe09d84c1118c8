using UnityEngine;

/// <summary>
/// Shared tutorial state; the level and menu tutorials both reset currentStep to 0 on start.
/// </summary>
public static class TutorialGlobal 
{
    public static int currentStep;
    
    public static TutorialLevelHandler tutorialLevelHandler;
    public static TutorialSkillsHandler tutorialSkillsHandler;
    public static TutorialMenuHandler tutorialMenuHandler;
    public static TutorialShopHandler tutorialShopHandler;
}
