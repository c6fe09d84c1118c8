/*
 * Runs the tutorial level as an ordered list of step objects and shows only the one at
 * TutorialGlobal.currentStep. GoToNextStep hides the current step and shows the next. For certain
 * step numbers it also starts a TutorialCharacterHandler tracker or spawns enemies. Trackers, tap
 * buttons and enemy coroutines call back into it to advance. The last steps fight spawned enemies,
 * finish the level and show a tip again after a pause.
 */
using UnityEngine;
using System.Collections;
using System;

public class TutorialLevelHandler : MonoBehaviour 
{
    public GameObject[] tutorialSteps;
    public GameObject tutorialBasicSoldier;
    public GameObject tutorialBasicLancer;
    
    HealthHandler enemyHealth;
    
    /// <summary>
    /// Built in Start from the direct children of the respawn-area object; InstantiateEnemies needs
    /// at least three of them.
    /// </summary>
    Transform[] spawnPoints;
    
    void Start()
    {
        // currentStep is shared with the menu tutorial, so each tutorial resets it when it starts.
        TutorialGlobal.currentStep = 0;
        
        System.Collections.Generic.List<Transform> tempSpawnPoints = new System.Collections.Generic.List<Transform>();
        GameObject respawnAreas = GameObject.Find("Respawn-Areas-Desert");
        foreach(Transform child in respawnAreas.transform)
        {
            if(child != respawnAreas.transform)
            {
                tempSpawnPoints.Add(child);
            }
        }
        
        spawnPoints = new Transform[tempSpawnPoints.Count];
        for(byte i = 0; i < spawnPoints.Length; i++)
        {
            spawnPoints[i] = tempSpawnPoints[i];
        }
        
        // Registered so taps and trackers can reach this handler through TutorialGlobal.
        TutorialGlobal.tutorialLevelHandler = this;
        tutorialSteps[0].SetActiveRecursively(true);
        for(int i = 1; i < tutorialSteps.Length; i++)
        {
            tutorialSteps[i].SetActiveRecursively(false);
        }
    }
    
    public void GoToNextStep()
    {
        // While the game is paused, the call does nothing and the step stays as it is.
        if(!MobileGlobal.pausedGame)
        {
            SoundManager.PlaySound(SoundManager.clipGenericTutorial, transform);
            tutorialSteps[TutorialGlobal.currentStep].SetActiveRecursively(false);
            TutorialGlobal.currentStep++;
            tutorialSteps[TutorialGlobal.currentStep].SetActiveRecursively(true);
            // If movement tracking step.
            if(TutorialGlobal.currentStep == 3)
                GetComponent<TutorialCharacterHandler>().StartMovementTracking();
                
            // If cast spells tracking step.
            if(TutorialGlobal.currentStep == 5)
                GetComponent<TutorialCharacterHandler>().StartSpellTracking();
                
            // Step 7 swaps Slash for Frostbolt once Slash is off cooldown.
            if(TutorialGlobal.currentStep == 7)
                StartCoroutine(GetComponent<TutorialCharacterHandler>().ChangeSkills());
                
            if(TutorialGlobal.currentStep == 9)
                GetComponent<TutorialCharacterHandler>().StartTrackFrostbolt();
                
            // Step 10 reuses the cast tracker, which now finds the Frostbolt component.
            if(TutorialGlobal.currentStep == 10)
                GetComponent<TutorialCharacterHandler>().StartSpellTracking();
                
            if(TutorialGlobal.currentStep == 12)
                GetComponent<TutorialCharacterHandler>().StartPotionTracking();
                
                
            // Steps 14 and 15 each spawn one enemy and advance when it dies; step 16 spawns three
            // and waits for all of them.
            if(TutorialGlobal.currentStep == 14) StartCoroutine(InstantiateEnemySoldier());
            if(TutorialGlobal.currentStep == 15) StartCoroutine(InstantiateEnemyLancer());
            if(TutorialGlobal.currentStep == 16) StartCoroutine(InstantiateEnemies());
            if(TutorialGlobal.currentStep == 17) StartCoroutine(DisplayStep(1.5f));
            if(TutorialGlobal.currentStep == 18) DisplayInfos();
        }
    }
    
    IEnumerator InstantiateEnemySoldier()
    {
        // Random.Range with ints excludes the upper bound, so the index stays inside spawnPoints.
        GameObject enemySoldier = (GameObject)Instantiate(tutorialBasicSoldier, 
        spawnPoints[UnityEngine.Random.Range(0, spawnPoints.Length)].position, Quaternion.identity);
        enemyHealth = enemySoldier.GetComponent<HealthHandler>();
        
        // Health is polled once a second, so advancing can lag a kill by up to a second.
        while(enemyHealth.health > 0)
            yield return new WaitForSeconds(1f);
        
        GoToNextStep();
    }
    
    IEnumerator InstantiateEnemyLancer()
    {
        GameObject enemyLancer = (GameObject)Instantiate(tutorialBasicLancer, 
        spawnPoints[UnityEngine.Random.Range(0, spawnPoints.Length)].position, Quaternion.identity);
        enemyHealth = enemyLancer.GetComponent<HealthHandler>();
        
        while(enemyHealth.health > 0)
            yield return new WaitForSeconds(1f);
        
        GoToNextStep();
    }
        
    IEnumerator InstantiateEnemies()
    {
        Instantiate(tutorialBasicSoldier, spawnPoints[00].position, Quaternion.identity);
        Instantiate(tutorialBasicSoldier, spawnPoints[01].position, Quaternion.identity);
        Instantiate(tutorialBasicLancer, spawnPoints[02].position, Quaternion.identity);
        // Waits on the global alive count rather than on these three instances.
        while(MobileGlobal.monstersAlive > 0)
            yield return new WaitForSeconds(1f);
        
        // DontRequireReceiver keeps SendMessage silent if nothing handles FinishLevel; the call
        // that follows moves on to step 17.
        GameObject.Find("Required-Scripts-Tutorial").SendMessage("FinishLevel", SendMessageOptions.DontRequireReceiver);
        GoToNextStep();
    }
    
    // Time to popup tips.
    IEnumerator DisplayStep(float waitTime)
    {
        // Hides the step that GoToNextStep has just shown, then shows it again with the tutorial
        // sound after waitTime.
        tutorialSteps[TutorialGlobal.currentStep].SetActiveRecursively(false);
        yield return new WaitForSeconds(waitTime);
        tutorialSteps[TutorialGlobal.currentStep].SetActiveRecursively(true);
        SoundManager.PlaySound(SoundManager.clipGenericTutorial, transform);
    }
    
    /// <summary>
    /// Step 18 sends OnSkip to the level-finish holder; as with FinishLevel, a missing receiver
    /// raises no error.
    /// </summary>
    void DisplayInfos()
    {
        GameObject.Find("LevelFinishHolder").SendMessage("OnSkip", SendMessageOptions.DontRequireReceiver);
    }
}
