/*
 * Drives a summoned minion's animations. On Start it plays the spawning clip on layer 5 and keeps
 * the state machine's attacking flag true for that clip's length. PlayAttack blends the attack
 * clip at double speed and clears the flag after half the clip length. Start needs the sibling
 * OlinadMinionStateMachine, since both coroutines write to its flag.
 */
using System.Collections;
using UnityEngine;

public class OlinadMinionAnimator : BasicAnimator
{
    private OlinadMinionStateMachine olinadMinionSM;

    //ATTACK ANIMATION
    private AnimationState animAttack;
    private string animNameAttack = "attack";

    //SPAWNING ANIMATION
    private AnimationState animSpawning;
    private string animNameSpawning = "spawning";

    void Start()
    {
        olinadMinionSM = GetComponent<OlinadMinionStateMachine>();
        animAttack = myAnimation[animNameAttack];
        animSpawning = myAnimation[animNameSpawning];

        //Running :)
        animation["running"].speed = 2;

        //Attack Animation Parameters
        animAttack.wrapMode = WrapMode.Once;
        animAttack.blendMode = AnimationBlendMode.Blend;
        animAttack.layer = 2;
        // At speed 2 the clip finishes in half its length, which is why PlayAttack unlocks after
        // length * 0.5.
        animAttack.speed = 2;

        //Spawning Animation Parameters
        animSpawning.wrapMode = WrapMode.Once;
        animSpawning.blendMode = AnimationBlendMode.Blend;
        animSpawning.layer = 5;
        // The spawning speed is left at 1, so the flag stays set for the clip's full length.
        StartCoroutine(StartSummon(animSpawning.length));
    }

    private IEnumerator StartSummon(float waitTime)
    {
        // The flag is set before the first yield, so it is already true when Start returns.
        olinadMinionSM.attacking = true;
        myAnimation.Blend(animNameSpawning, 1, 0.1f);
        yield return new WaitForSeconds(waitTime);
        olinadMinionSM.attacking = false;
    }

    public void PlayAttack()
    {
        myAnimation.Blend(animNameAttack, 1, 0.1f);
        StartCoroutine(UnlockAttack(animAttack.length * 0.5f));
    }

    public IEnumerator UnlockAttack(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        olinadMinionSM.attacking = false;
    }
}
