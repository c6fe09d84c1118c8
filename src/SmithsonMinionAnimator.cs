/*
 * Drives a ranged minion's animations. On Start it plays the spawning clip on layer 5 and keeps
 * the state machine's attacking flag true for the clip's length. PlayAttack blends the attack clip
 * at double speed and clears the flag after half the clip length. Both coroutines write to the
 * sibling SmithsonMinionStateMachine, so that component must be present.
 */
using System.Collections;
using UnityEngine;

public class SmithsonMinionAnimator : BasicAnimator
{
    private SmithsonMinionStateMachine smithsonMinionSM;

    //ATTACK ANIMATION
    private AnimationState animAttack;
    private string animNameAttack = "attack";

    //SPAWNING ANIMATION
    private AnimationState animSpawning;
    private string animNameSpawning = "spawning";

    void Start ()
    {
        smithsonMinionSM = GetComponent<SmithsonMinionStateMachine>();
        animAttack = myAnimation[animNameAttack];
        animSpawning = myAnimation[animNameSpawning];

        //Running :)
        animRunning.speed = 2;

        //Attack Animation Parameters
        animAttack.wrapMode = WrapMode.Once;
        animAttack.blendMode = AnimationBlendMode.Blend;
        animAttack.layer = 2;
        // At speed 2 the clip plays in half its length, which matches the length * 0.5 wait in
        // PlayAttack.
        animAttack.speed = 2;

        //Spawning Animation Parameters
        animSpawning.wrapMode = WrapMode.Once;
        animSpawning.blendMode = AnimationBlendMode.Blend;
        animSpawning.layer = 5;
        // Started after the spawning settings above, so the blend uses them. Speed stays at 1
        // here, so the wait is the clip's full length.
        StartCoroutine(StartSummon(animSpawning.length));
    }

    private IEnumerator StartSummon(float waitTime)
    {
        // Set before the first yield, so the flag is true as soon as Start returns.
        smithsonMinionSM.attacking = true;
        myAnimation.Blend(animNameSpawning, 1, 0.1f);
        yield return new WaitForSeconds(waitTime);
        smithsonMinionSM.attacking = false;
    }

    public void PlayAttack()
    {
        myAnimation.Blend(animNameAttack, 1, 0.1f);
        StartCoroutine(UnlockAttack(animAttack.length * 0.5f));
    }

    public IEnumerator UnlockAttack(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        smithsonMinionSM.attacking = false;
    }
}
