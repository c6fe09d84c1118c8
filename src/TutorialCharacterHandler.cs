/*
 * Watches the player during the tutorial level and advances TutorialLevelHandler once a task is
 * done. Each Start method launches a coroutine that polls one condition: grounded movement, a
 * skill going on cooldown, a skill being selected, or health returning to full. Every tracker
 * checks TutorialGlobal.currentStep again before advancing, so it cannot push the tutorial past a
 * step the player has already left. ChangeSkills instead swaps Slash for Frostbolt on the player.
 */
using UnityEngine;
using System.Collections;

public class TutorialCharacterHandler : MonoBehaviour 
{
    public Transform playerTransform;
    GroundChecker playerGroundChecker;
    
    Vector3 initialPos;
    bool tracking;
    public int totalMovementDistance = 30;
    /// <summary>
    /// These defaults equal the step numbers at which TutorialLevelHandler starts each tracker.
    /// </summary>
    public int movementTrackingStep = 3, slashCastStep = 5, frostboltCastStep = 10, frostboltActivationStep = 9, potionUseStep = 12;
    
    void Awake()
    {
        playerGroundChecker = playerTransform.GetComponentInChildren<GroundChecker>();
    }
    
    public void StartMovementTracking()
    {
        initialPos = playerTransform.position;
        tracking = true;
        StartCoroutine(TrackPosition());
    }
    
    IEnumerator TrackPosition()
    {
        int steps = 0;
        while(tracking)
        {
            if(playerGroundChecker.grounded)
            {
                // A step counts each time the grounded player gets more than 0.5 units from the
                // last recorded point, sampled every 0.1 seconds.
                if(Vector3.Distance(initialPos, playerTransform.position) > 0.5f)
                {
                    initialPos = playerTransform.position;
                    steps++;
                }
                
                // Tracking ends after more than totalMovementDistance steps: with 30, that is the
                // 31st step, or over 15.5 units of ground travel.
                if(steps > totalMovementDistance)
                    tracking = false;
            }
            yield return new WaitForSeconds(0.1f);
        }
        
        if(TutorialGlobal.currentStep == movementTrackingStep)
            TutorialGlobal.tutorialLevelHandler.GoToNextStep();
    }
    
    public void StartSpellTracking()
    {
        StartCoroutine(TrackSpellCast());
    }
    
    IEnumerator TrackSpellCast()
    {
        CharacterSkillTemplate tempSkill = playerTransform.GetComponentInChildren<CharacterSkillTemplate>();
    
        // The first skill component found goes on cooldown only once it is cast, which marks the
        // cast.
        while(!tempSkill.onCooldown)
            yield return new WaitForEndOfFrame();
            
        if(TutorialGlobal.currentStep == slashCastStep || TutorialGlobal.currentStep == frostboltCastStep)
            TutorialGlobal.tutorialLevelHandler.GoToNextStep();
    }
    
    public IEnumerator ChangeSkills()
    {
        CharacterSkillHandler tempSkillHandler = playerTransform.GetComponentInChildren<CharacterSkillHandler>();
        CharacterSkillTemplate slashSkill = playerTransform.GetComponent<CharacterSkillTemplate>();
        
        while(slashSkill.onCooldown)
            yield return new WaitForEndOfFrame();
    
        Destroy(playerTransform.GetComponent<SkillSlash>());
        tempSkillHandler.SkillLocked = false;
        // Set before AddComponent, which builds the type name "SkillFrostbolt" from it.
        PlayerStats.skillBasicName = "Frostbolt";
        playerTransform.GetComponentInChildren<TimedTrailRenderer>().emit = false;
        tempSkillHandler.skillTemplates[0] = (CharacterSkillTemplate)playerTransform.gameObject.AddComponent("Skill" + PlayerStats.skillBasicName);
        tempSkillHandler.skillTemplates[0].SkillNumber = 0;
        tempSkillHandler.intController.AssignCooldowns();
    }
    
    public void StartTrackFrostbolt()
    {
        StartCoroutine(TrackFrostboltActivation());
    }
    
    IEnumerator TrackFrostboltActivation()
    {
        while(PlayerStats.selectedSkillNumber == -1)
            yield return new WaitForEndOfFrame();
            
        if(TutorialGlobal.currentStep == frostboltActivationStep)
            TutorialGlobal.tutorialLevelHandler.GoToNextStep();
    }
    
    public void StartPotionTracking()
    {
        StartCoroutine(TrackPotionUse());
    }
    
    IEnumerator TrackPotionUse()
    {
        HealthHandler healthHandler = playerTransform.GetComponent<HealthHandler>();
        // Removes 48% of max health, so a maximum of 100 leaves 52; the step finishes only when
        // health is back to full by any means.
        healthHandler.TakeDamage(healthHandler.maxHealth * 0.48f);
        while(healthHandler.health < healthHandler.maxHealth)
            yield return new WaitForEndOfFrame();
            
        if(TutorialGlobal.currentStep == potionUseStep)
            TutorialGlobal.tutorialLevelHandler.GoToNextStep();
    }
}
