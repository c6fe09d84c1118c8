/*
 * Plays the eater's two attack clips and clears the state machine's attacking flag once the chosen
 * clip's length has passed. Both clips play once on layer 2 and blend in over 0.2 s.
 */
using UnityEngine;
using System.Collections;

public class EaterAnimator : BasicAnimator
{
    private EaterStateMachine eaterSM;
	//ANIMATIONS NAME
	private string animNameAttackHeavy = "attackHeavy";
	private string animNameAttackLight = "attackLight";
	
	private AnimationState animAttackHeavy;
	private AnimationState animAttackLight;
	
	void Start()
	{
        eaterSM = GetComponent<EaterStateMachine>();
		animAttackHeavy = myAnimation[animNameAttackHeavy];
		animAttackLight = myAnimation[animNameAttackLight];

		animAttackHeavy.wrapMode = WrapMode.Once;
		animAttackHeavy.blendMode = AnimationBlendMode.Blend;
		animAttackHeavy.layer = 2;
		
		animAttackLight.wrapMode = WrapMode.Once;
		animAttackLight.blendMode = AnimationBlendMode.Blend;
		animAttackLight.layer = 2;
	}
	
	public void PlayHeavyAttack()
	{
		myAnimation.Blend(animNameAttackHeavy, 1.0f, 0.2f);
		StartCoroutine(UnlockAttack(animAttackHeavy.length));
	}
	
	public void PlayLightAttack()
	{
		myAnimation.Blend(animNameAttackLight, 1.0f, 0.2f);
		StartCoroutine(UnlockAttack(animAttackLight.length));
	}
	
	/// <summary>
	/// Only the flag is cleared here; the clip ends on its own because its wrap mode is Once.
	/// </summary>
	public IEnumerator UnlockAttack(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
        eaterSM.attacking = false;
	}
}
