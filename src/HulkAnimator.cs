/*
 * Plays the hulk's light and heavy attack clips and clears its state machine's attacking flag when
 * the played clip's length has passed. Heavy sits on layer 3 above light on layer 2, so while both
 * play the heavy clip takes precedence.
 */
using UnityEngine;
using System.Collections;

public class HulkAnimator : BasicAnimator
{
    private HulkStateMachine hulkSM;
	//ANIMATIONS NAME
	private string animNameAttackHeavy = "attackHeavy";
	private string animNameAttackLight = "attackLight";
	
	private AnimationState animAttackHeavy;
	private AnimationState animAttackLight;
	
	void Start()
	{
        hulkSM = GetComponent<HulkStateMachine>();
		animAttackHeavy = myAnimation[animNameAttackHeavy];
		animAttackLight = myAnimation[animNameAttackLight];

		animAttackHeavy.wrapMode = WrapMode.Once;
		animAttackHeavy.blendMode = AnimationBlendMode.Blend;
		animAttackHeavy.layer = 3;
		
		animAttackLight.wrapMode = WrapMode.Once;
		animAttackLight.blendMode = AnimationBlendMode.Blend;
		animAttackLight.layer = 2;

	}
	
	public void PlayAttackLight()
	{
		animation.Blend(animNameAttackLight, 1.0f, 0.1f);
		StartCoroutine(UnlockAttack(animAttackLight.length));
	}
	
	public void PlayAttackHeavy()
	{
		animation.Blend(animNameAttackHeavy, 1.0f, 0.1f);
		StartCoroutine(UnlockAttack(animAttackHeavy.length));
	}
	
	/// <summary>
	/// Each call schedules its own unlock, so overlapping attacks each clear the flag when their
	/// own clip length runs out.
	/// </summary>
	public IEnumerator UnlockAttack(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		hulkSM.attacking = false;
	}
}
