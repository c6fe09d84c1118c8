using UnityEngine;
using System.Collections;

public class ArcherAnimator : BasicAnimator {
	private ArcherStateMachine archerSM;
	
	private string animNameAttack = "attack";
	
	private AnimationState animAttack;
	
	/// <summary>
	/// Runs in Start so that it comes after the base Awake has filled myAnimation and animRunning.
	/// </summary>
	private void Start () {
		archerSM = GetComponent<ArcherStateMachine>();
		
		animAttack = myAnimation[animNameAttack];
		
		animRunning.speed = 2;
		
		animAttack.wrapMode = WrapMode.Once;
		animAttack.blendMode = AnimationBlendMode.Blend;
		// Layer 2 with Blend plays the attack over the run or idle loop without stopping it.
		animAttack.layer = 2;
		animAttack.speed = 2;
	}
	
	public void PlayAttack () {
		myAnimation.Blend(animNameAttack, 1, 0.1f);
		// At speed 2 the clip plays in half its raw length, so the attack unlocks when the clip ends.
		StartCoroutine(UnlockAttack (animAttack.length*0.5f));
	}
	
	public IEnumerator UnlockAttack (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		archerSM.attacking = false;
	}
}
