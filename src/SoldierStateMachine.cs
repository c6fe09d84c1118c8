/*
 * Handles a soldier enemy's attack and death. Each attack plays the animation, schedules a light
 * and a heavy sound, and spawns two damage volumes from the shared NPC collider prefab: a small
 * front hit at 0.2 s and a wide hit at 0.9 s. A side byte picks the placeholder for each hit.
 * KillingBlow raises the global soldier kill count and unlocks a kill achievement at 10, 50, 100,
 * 250, 500 and 1000 kills.
 */
using System.Collections;
using UnityEngine;

public class SoldierStateMachine : BasicStateMachine
{
    public AudioClip clipAttackLight;
    public AudioClip clipAttackHeavy;
    public float attackForce;
    private SoldierAnimator soldierAnimator;
    private GameObject damageCollider;
	public Transform placeholderDamageFront;
    public Transform placeholderDamageAOE;

    void Start()
    {
        // Fetched once here, since each DealDamage call instantiates it after its delay.
        damageCollider = MobileGlobal.damageColliderNPC;
        soldierAnimator = GetComponent<SoldierAnimator>();
        SoundManager.PlaySound(SoundManager.clipEnemyFallingLittle, myTransform);
    }

    protected override void AttackTarget()
    {
        //Show Attack Animation
        base.AttackTarget();
        soldierAnimator.PlayAttack();

        // The sounds at 0.1 s and 1 s each follow their hit (0.2 s and 0.9 s) by about a tenth of
        // a second.
        StartCoroutine(SoundManager.PlaySound(clipAttackLight, myTransform, 0.1f));
        StartCoroutine(SoundManager.PlaySound(clipAttackHeavy, myTransform, 1f));

        //Simulate Attack Damage
        StartCoroutine(DealDamage(0.2f,	atkDamage, 5f, 4f, 0));
        // The second hit deals 1.2x damage in a 14 by 14 volume at the AOE placeholder, so
        // atkDamage 50 gives hits of 50 and then 60.
        StartCoroutine(DealDamage(0.9f,	atkDamage * 1.2f, 14f, 14f, 1));
    }

    private IEnumerator DealDamage(float waitTime, float damage, float colSizeForward, float colSizeSideway, byte side)
    {
        GameObject tempCollider = null;
        yield return new WaitForSeconds(waitTime);

        // Only sides 0 and 1 spawn a collider. Any other value leaves tempCollider null, and
        // GetComponent below then throws.
        switch(side)
        {
            case 0:
                tempCollider = (GameObject)Instantiate(damageCollider, placeholderDamageFront.position, placeholderDamageFront.rotation);
                break;

            case 1:
                tempCollider = (GameObject)Instantiate(damageCollider, placeholderDamageAOE.position, placeholderDamageAOE.rotation);
                break;
        }

        DamageDealer dmgDealer = tempCollider.GetComponent<DamageDealer>();
        dmgDealer.damage = damage;
        // Read after the wait, so it is the soldier's position when the hit spawns.
        dmgDealer.position = myTransform.position;
        dmgDealer.force = attackForce;
        tempCollider.transform.localScale = new Vector3(colSizeSideway, 3, colSizeForward);
    }

    protected override void KillingBlow()
    {
        base.KillingBlow();
        // Exact equality means each threshold unlocks on the kill that reaches it. Slots 0 to 5
        // pair with 10 through 1000 kills, so the array needs at least six entries.
        MobileStats.soldiersKilled++;

        if (MobileStats.soldiersKilled == 10)
        {
            StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.soldiersKilledAchievements[0].text, MobileStats.soldiersKilledAchievements[0].icon, MobileStats.soldiersKilledAchievements[0].points));
            // The coroutine starts, and runs to its first yield, before this flag is set.
            MobileStats.soldiersKilledAchievements[0].unlocked = true;
        }

        else if (MobileStats.soldiersKilled == 50)
        {
            StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.soldiersKilledAchievements[1].text, MobileStats.soldiersKilledAchievements[1].icon, MobileStats.soldiersKilledAchievements[1].points));
            MobileStats.soldiersKilledAchievements[1].unlocked = true;
        }

        else if (MobileStats.soldiersKilled == 100)
        {
            StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.soldiersKilledAchievements[2].text, MobileStats.soldiersKilledAchievements[2].icon, MobileStats.soldiersKilledAchievements[2].points));
            MobileStats.soldiersKilledAchievements[2].unlocked = true;
        }

        else if (MobileStats.soldiersKilled == 250)
        {
            StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.soldiersKilledAchievements[3].text, MobileStats.soldiersKilledAchievements[3].icon, MobileStats.soldiersKilledAchievements[3].points));
            MobileStats.soldiersKilledAchievements[3].unlocked = true;
        }

        else if (MobileStats.soldiersKilled == 500)
        {
            StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.soldiersKilledAchievements[4].text, MobileStats.soldiersKilledAchievements[4].icon, MobileStats.soldiersKilledAchievements[4].points));
            MobileStats.soldiersKilledAchievements[4].unlocked = true;
        }

        else if (MobileStats.soldiersKilled == 1000)
        {
            StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.soldiersKilledAchievements[5].text, MobileStats.soldiersKilledAchievements[5].icon, MobileStats.soldiersKilledAchievements[5].points));
            MobileStats.soldiersKilledAchievements[5].unlocked = true;
        }
    }
}
