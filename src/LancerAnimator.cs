/*
 * Plays the lancer's attack as a blend on layer 2 over running, and clears the state machine's
 * attacking flag once the attack clip's full length has passed.
 */
using System.Collections;
using UnityEngine;

public class LancerAnimator : BasicAnimator
{
    private LancerStateMachine lancerSM;

    //ATTACK ANIMATION
    private AnimationState animAttack;
    private string animNameAttack = "attack";

    void Start()
    {
        lancerSM = GetComponent<LancerStateMachine>();
        animAttack = myAnimation[animNameAttack];

        //Running :)
        animRunning.speed = 2;

        //Attack Animation Parameters
        animAttack.wrapMode = WrapMode.Once;
        animAttack.blendMode = AnimationBlendMode.Blend;
        // The higher layer lets the attack override the running animation on lower layers while it
        // blends in.
        animAttack.layer = 2;
    }

    public void PlayAttack()
    {
        animation.Blend(animNameAttack, 1, 0.1f);
        StartCoroutine(UnlockAttack(animAttack.length));
    }

    public IEnumerator UnlockAttack(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        lancerSM.attacking = false;
    }
}
