using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the bee mage's two attacks on layer 2 and clears the state machine's attacking flag when
/// they end.
/// </summary>
public class BeeMageAnimator : BasicAnimator
{
	private BeeMageStateMachine		beeMageSM;
	AnimationState					animAttackHeavy;
	AnimationState					animAttackLight;
	
	private string 					animNameAttackHeavy 	= "attackHeavy";
	private string 					animNameAttackLight 	= "attackLight";
	
	void Start ()
	{
		beeMageSM = GetComponent<BeeMageStateMachine>();
		animAttackHeavy = myAnimation[animNameAttackHeavy];
		animAttackLight = myAnimation[animNameAttackLight];
		// Once wrap plus Blend on layer 2 lets attacks play over the movement loops and stop by
		// themselves.
		animAttackHeavy.wrapMode = WrapMode.Once;
		animAttackHeavy.blendMode = AnimationBlendMode.Blend;
		animAttackHeavy.layer = 2;
		animAttackLight.wrapMode = WrapMode.Once;
		animAttackLight.blendMode = AnimationBlendMode.Blend;
		animAttackLight.layer = 2;
	}
	
	/// <summary>
	/// Performs a Heavy attack.
	/// </summary>
	public void PlayHeavyAttack()
	{
		myAnimation.Blend(animNameAttackHeavy,1f,0.2f);
		// attacking stays true for the whole clip length, so a new attack cannot start
		// mid-animation.
		StartCoroutine(UnlockAttack(animAttackHeavy.length));
	}
	
	/// <summary>
	/// Performs a Light attack.
	/// </summary>
	public void PlayLightAttack()
	{
		myAnimation.Blend(animNameAttackLight,1f,0.2f);
		StartCoroutine(UnlockAttack(animAttackLight.length));
	}
	/// <summary>
	/// Allows for other possible character actions after waitTime is up.
	/// </summary>
	/// <returns>The attacking.</returns>
	/// <param name="waitTime">Wait time.</param>
	public IEnumerator UnlockAttack(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		beeMageSM.attacking = false;
	}
}
