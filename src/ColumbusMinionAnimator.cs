/*
 * Drives the minion's legacy Animation clips and clears its state machine's attacking flag once a
 * clip has had time to finish. Start caches the three clip states, sets each to play once on its
 * own layer and then launches the spawn rise. The attack methods blend a clip in and schedule the
 * unlock for that clip's length.
 */
using UnityEngine;
using System.Collections;

public class ColumbusMinionAnimator : BasicAnimator
{
    private ColumbusMinionStateMachine columbusMinionSM;
	//ANIMATIONS NAME
	private string animNameAttackLight = "attackLight";
	private string animNameAttackHeavy = "attackHeavy";
	private string animNameSpawning = "spawning";
	
	private AnimationState animAttackLight;
	private AnimationState animAttackHeavy;
	private AnimationState animSpawning;
	
	void Start()
	{
        columbusMinionSM = GetComponent<ColumbusMinionStateMachine>();
		animAttackLight = myAnimation[animNameAttackLight];
		animAttackHeavy = myAnimation[animNameAttackHeavy];
		animSpawning = myAnimation[animNameSpawning];
		animRunning.speed = 0.6f;
		
		animAttackLight.wrapMode = WrapMode.Once;
		animAttackLight.blendMode = AnimationBlendMode.Blend;
		animAttackLight.layer = 2;
		
		animAttackHeavy.wrapMode = WrapMode.Once;
		animAttackHeavy.blendMode = AnimationBlendMode.Blend;
		animAttackHeavy.layer = 3;
		
		animSpawning.wrapMode = WrapMode.Once;
		animSpawning.blendMode = AnimationBlendMode.Blend;
		// Layer 15 sits above both attack layers, so during the rise the spawn clip outranks any
		// attack that is blended in.
		animSpawning.layer = 15;

		StartCoroutine(InitialRise());
	}
	
	private IEnumerator InitialRise()
	{
		myAnimation.Play(animNameSpawning);
        // The flag stays true for the whole spawn clip; it is the same flag the attack coroutines
        // later clear.
        columbusMinionSM.attacking = true;
		yield return new WaitForSeconds(animSpawning.length);
        columbusMinionSM.attacking = false;
	}
	
	public void PlayAttackLight()
	{
		myAnimation.Blend(animNameAttackLight, 1.0f, 0.1f);
		StartCoroutine(UnlockAttack(animAttackLight.length));
	}
	
	public void PlayAttackHeavy()
	{
		myAnimation.Blend(animNameAttackHeavy, 1.0f, 0.1f);
		StartCoroutine(UnlockAttack(animAttackHeavy.length));
	}


	public IEnumerator UnlockAttack(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
        columbusMinionSM.attacking = false;
	}
}
