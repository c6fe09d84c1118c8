/*
 * Plays the soldier's attack at double speed on layer 2 over running, and clears the state
 * machine's attacking flag after half the clip length.
 */
using System.Collections;
using UnityEngine;

public class SoldierAnimator : BasicAnimator
{
    private SoldierStateMachine soldierSM;

    //ATTACK ANIMATION
    private AnimationState animAttack;
    private string animNameAttack = "attack";

    void Start()
    {
        soldierSM = GetComponent<SoldierStateMachine>();
        animAttack = myAnimation[animNameAttack];

        //Running :)
        animRunning.speed = 2;

        //Attack Animation Parameters
        animAttack.wrapMode = WrapMode.Once;
        animAttack.blendMode = AnimationBlendMode.Blend;
        animAttack.layer = 2;
        // At speed 2 the clip ends in half its length, matching the length * 0.5 unlock wait in
        // PlayAttack.
        animAttack.speed = 2;
    }

    public void PlayAttack()
    {
        animation.Blend(animNameAttack, 1, 0.1f);
        StartCoroutine(UnlockAttack(animAttack.length * 0.5f));
    }

    public IEnumerator UnlockAttack(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        soldierSM.attacking = false;
    }
}
