/*
 * Drives a large melee enemy's attacks. Each AttackTarget call uses coroutines to schedule the
 * animation, a trail effect, timed sounds and delayed damage volumes built from the shared NPC
 * collider prefab. When no cooldown is running it plays a heavy three-hit combo and starts the
 * cooldown; while the cooldown runs, each attack falls back to a single light hit. The onCooldown
 * flag is the only state shared between AttackTarget and FinishCooldown. On death, KillingBlow
 * raises a global kill count and unlocks a kill achievement at fixed thresholds.
 */
using System.Collections;
using UnityEngine;

public class HulkStateMachine : BasicStateMachine
{
    public AudioClip clipAttack01;
    public AudioClip clipAttack02;
    public AudioClip clipAttack03;
    public float cooldownAttackHeavy;
    public float attackForce;
    private HulkAnimator hulkAnimator;
    private GameObject damageCollider;
    public Transform placeholderDamageFront;
    private bool onCooldown;
    public TimedTrailRenderer timedRenderer;

    void Start()
    {
        // DealDamage later instantiates this prefab, so it is read once here from the global that
        // Resources loaded.
        damageCollider = MobileGlobal.damageColliderNPC;
        hulkAnimator = GetComponent<HulkAnimator>();
        SoundManager.PlaySound(SoundManager.clipEnemyFallingBig, myTransform);
    }

    protected override void AttackTarget()
    {
        base.AttackTarget();
        // The branch depends only on the flag. With cooldownAttackHeavy = 5 and an attack every 2
        // s, the attacks at 0, 2, 4 and 6 s come out heavy, light, light, heavy.
        if (!onCooldown)
        {
            // The cooldown counts from this call, not from the end of the combo.
            StartCoroutine(FinishCooldown(cooldownAttackHeavy));
            onCooldown = true;
            hulkAnimator.PlayAttackHeavy();
            StartCoroutine(StartRenderer(0.3f));
            StartCoroutine(SoundManager.PlaySound(clipAttack01, myTransform, 0.3f));
            StartCoroutine(SoundManager.PlaySound(clipAttack02, myTransform, 0.75f));
            StartCoroutine(SoundManager.PlaySound(clipAttack03, myTransform, 1.5f));
            // The three hits land at 0.4, 0.9 and 1.5 s and grow in damage (0.4x, 1x, 1.5x
            // atkDamage) and in force (0.1x, 0.2x, 1.2x attackForce). Each uses a volume 15 wide
            // and 10 deep, so atkDamage 100 gives hits of 40, 100 and 150.
            StartCoroutine(DealDamage(0.4f, atkDamage * 0.4f, attackForce * 0.1f, 10f, 15f));
            StartCoroutine(DealDamage(0.9f, atkDamage, attackForce * 0.2f, 10f, 15f));
            StartCoroutine(DealDamage(1.5f, atkDamage * 1.5f, attackForce * 1.2f, 10f, 15f));
            // The trail stops 0.4 s before the heavy clip ends. The clip is looked up by name on
            // the animation component, so a clip named attackHeavy must exist.
            StartCoroutine(FinishRenderer(animation["attackHeavy"].length - 0.4f));

        }
        else
        {
            hulkAnimator.PlayAttackLight();
            StartCoroutine(StartRenderer(0.7f));
            StartCoroutine(SoundManager.PlaySound(clipAttack01, myTransform, 0.7f));
            // The light hit is one strike at 0.9 s with full damage and full attackForce, in a
            // narrower volume 6 wide and 10 deep.
            StartCoroutine(DealDamage(0.9f, atkDamage, attackForce, 10f, 6f));
            StartCoroutine(FinishRenderer(animation["attackLight"].length - 0.3f));
        }
    }

    /// <summary>
    /// Waits, then spawns a damage volume at the front placeholder and sets its DamageDealer
    /// values. Scale x is the sideways size, z is the forward size and y is fixed at 3. The
    /// coroutine runs on this component, so no hit spawns if the object is destroyed or deactivated
    /// before the wait ends.
    /// </summary>
    private IEnumerator DealDamage(float waitTime, float damage, float atkForce, float colSizeForward, float colSizeSideway)
    {
        GameObject tempCollider;
        yield return new WaitForSeconds(waitTime);
        tempCollider = (GameObject)Instantiate(damageCollider, placeholderDamageFront.position, placeholderDamageFront.rotation);
        DamageDealer dmgDealer = tempCollider.GetComponent<DamageDealer>();
        dmgDealer.damage = damage;
        // This is read after the wait, so it is where the Hulk stands when the hit lands, not
        // where it stood when the attack began.
        dmgDealer.position = myTransform.position;
        dmgDealer.force = atkForce;
        tempCollider.transform.localScale = new Vector3(colSizeSideway, 3, colSizeForward);
    }

    private IEnumerator FinishCooldown(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        onCooldown = false;
    }

    private IEnumerator StartRenderer(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        timedRenderer.emit = true;
    }

    private IEnumerator FinishRenderer(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        timedRenderer.emit = false;
    }

    protected override void KillingBlow()
    {
        base.KillingBlow();
        // The global counter is compared for exact equality, so each threshold unlocks on the kill
        // that reaches it. Slots 0 to 5 pair with 10, 50, 100, 250, 500 and 1000 kills, so the
        // array needs six entries.
        MobileStats.hulksKilled++;

        if (MobileStats.hulksKilled == 10)
        {
            StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.hulksKilledAchievements[0].text, MobileStats.hulksKilledAchievements[0].icon, MobileStats.hulksKilledAchievements[0].points));
            MobileStats.hulksKilledAchievements[0].unlocked = true;
        }

        else if (MobileStats.hulksKilled == 50)
        {
            StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.hulksKilledAchievements[1].text, MobileStats.hulksKilledAchievements[1].icon, MobileStats.hulksKilledAchievements[1].points));
            MobileStats.hulksKilledAchievements[1].unlocked = true;
        }

        else if (MobileStats.hulksKilled == 100)
        {
            StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.hulksKilledAchievements[2].text, MobileStats.hulksKilledAchievements[2].icon, MobileStats.hulksKilledAchievements[2].points));
            MobileStats.hulksKilledAchievements[2].unlocked = true;
        }

        else if (MobileStats.hulksKilled == 250)
        {
            StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.hulksKilledAchievements[3].text, MobileStats.hulksKilledAchievements[3].icon, MobileStats.hulksKilledAchievements[3].points));
            MobileStats.hulksKilledAchievements[3].unlocked = true;
        }

        else if (MobileStats.hulksKilled == 500)
        {
            StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.hulksKilledAchievements[4].text, MobileStats.hulksKilledAchievements[4].icon, MobileStats.hulksKilledAchievements[4].points));
            MobileStats.hulksKilledAchievements[4].unlocked = true;
        }

        else if (MobileStats.hulksKilled == 1000)
        {
            StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.hulksKilledAchievements[5].text, MobileStats.hulksKilledAchievements[5].icon, MobileStats.hulksKilledAchievements[5].points));
            MobileStats.hulksKilledAchievements[5].unlocked = true;
        }
    }
}
