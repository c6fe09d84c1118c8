/*
 * Handles a lancer enemy's attack and death. Each attack plays the animation, schedules a sound at
 * 0.3 s and spawns one long, narrow forward damage volume at 0.4 s, using the shared NPC collider
 * prefab. LancerAnimator clears the attacking flag when its clip finishes. KillingBlow raises the
 * global lancer kill count and unlocks a kill achievement at 10, 50, 100, 250, 500 and 1000 kills.
 */
using System.Collections;
using UnityEngine;

public class LancerStateMachine : BasicStateMachine
{
    public AudioClip clipAttack;
    public float attackForce;
    private LancerAnimator lancerAnimator;
    private GameObject damageCollider;
    public Transform placeholderDamageFront;

    void Start()
    {
        // Fetched once here because each DealDamage call instantiates it after its delay.
        damageCollider = MobileGlobal.damageColliderNPC;
        lancerAnimator = GetComponent<LancerAnimator>();
        SoundManager.PlaySound(SoundManager.clipEnemyFallingLittle, myTransform);
    }

    protected override void AttackTarget()
    {
        //Show Attack Animation
        base.AttackTarget();
        lancerAnimator.PlayAttack();

        // The sound starts at 0.3 s, just ahead of the damage spawn at 0.4 s. That single hit
        // deals full atkDamage in a volume 4 wide and 16 deep, so it reaches far ahead but not far
        // to the sides.
        StartCoroutine(SoundManager.PlaySound(clipAttack, myTransform, 0.3f));

        //Simulate Attack Damage
        StartCoroutine(DealDamage(0.4f, atkDamage, 16f, 4f));
    }

    /// <summary>
    /// Force comes from the attackForce field rather than a parameter, so every lancer hit pushes
    /// equally. Scale x is the sideways size, z the forward size and y is fixed at 3.
    /// </summary>
    private IEnumerator DealDamage(float waitTime, float damage, float colSizeForward, float colSizeSideway)
    {
        GameObject tempCollider = null;
        yield return new WaitForSeconds(waitTime);
        tempCollider = (GameObject)Instantiate(damageCollider, placeholderDamageFront.position, placeholderDamageFront.rotation);
        DamageDealer dmgDealer = tempCollider.GetComponent<DamageDealer>();
        dmgDealer.damage = damage;
        // Read after the wait, so it reflects the lancer's position when the hit spawns.
        dmgDealer.position = myTransform.position;
        dmgDealer.force = attackForce;
        tempCollider.transform.localScale = new Vector3(colSizeSideway, 3, colSizeForward);
    }

    protected override void KillingBlow()
    {
        base.KillingBlow();
        // The check uses exact equality, so each threshold fires on the kill that reaches it.
        // Array slots 0 to 5 pair with 10 through 1000 kills, so the array needs at least six
        // entries.
        MobileStats.lancersKilled++;

        if (MobileStats.lancersKilled == 10)
        {
            StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.lancersKilledAchievements[0].text, MobileStats.lancersKilledAchievements[0].icon, MobileStats.lancersKilledAchievements[0].points));
            MobileStats.lancersKilledAchievements[0].unlocked = true;
        }

        else if (MobileStats.lancersKilled == 50)
        {
            StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.lancersKilledAchievements[1].text, MobileStats.lancersKilledAchievements[1].icon, MobileStats.lancersKilledAchievements[1].points));
            MobileStats.lancersKilledAchievements[1].unlocked = true;
        }

        else if (MobileStats.lancersKilled == 100)
        {
            StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.lancersKilledAchievements[2].text, MobileStats.lancersKilledAchievements[2].icon, MobileStats.lancersKilledAchievements[2].points));
            MobileStats.lancersKilledAchievements[2].unlocked = true;
        }

        else if (MobileStats.lancersKilled == 250)
        {
            StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.lancersKilledAchievements[3].text, MobileStats.lancersKilledAchievements[3].icon, MobileStats.lancersKilledAchievements[3].points));
            MobileStats.lancersKilledAchievements[3].unlocked = true;
        }

        else if (MobileStats.lancersKilled == 500)
        {
            StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.lancersKilledAchievements[4].text, MobileStats.lancersKilledAchievements[4].icon, MobileStats.lancersKilledAchievements[4].points));
            MobileStats.lancersKilledAchievements[4].unlocked = true;
        }

        else if (MobileStats.lancersKilled == 1000)
        {
            StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.lancersKilledAchievements[5].text, MobileStats.lancersKilledAchievements[5].icon, MobileStats.lancersKilledAchievements[5].points));
            MobileStats.lancersKilledAchievements[5].unlocked = true;
        }
    }
}
