using UnityEngine;
using System.Collections;

public class SmithsonAnimator : BossAnimator {
	private SmithsonStateMachine smithsonSM;
	
	// Animations
	private AnimationState
	animAttackShockwave,
	animShouting,
	animAttackBash,
	animAttackCharge,
	animAttackChargeBash,
	animAttackSummoning,
	animAttackSummoningLoop,
	animDazedLoop,
	animTiredLoop,
	animDazedRecover,
	animTiredRecover,
	animRising;
	
	// We separate the names from everything else as Unity resets the reference to "animation" in some cases and the calls would be different
	// This could be a Unity bug, but this makes the call to the animations always the same.
	private string
	animNameAttackShockwave = "attackShockwave",
	animNameShouting = "shouting",
	animNameAttackBash = "attackBash",
	animNameAttackCharge = "attackCharge",
	animNameAttackChargeBash = "attackChargeBash",
	animNameAttackSummoning = "attackSummoning",
	animNameAttackSummoningLoop = "attackSummoningLoop",
	animNameDazedLoop = "dazedLoop",
	animNameTiredLoop = "tiredLoop",
	animNameDazedRecover = "dazedRecover",
	animNameTiredRecover = "tiredRecover",
	animNameRising = "rising";

	// Start is called once on the frame when the script is enabled, just before any of the Update methods have been called
	private void Start () {
		// The clip names must match clips on myAnimation, or the lookups below give null states.
		smithsonSM = GetComponent<SmithsonStateMachine>();
		animAttackShockwave = myAnimation[animNameAttackShockwave];
		animShouting = myAnimation[animNameShouting];
		animAttackBash = myAnimation[animNameAttackBash];
		animAttackCharge = myAnimation[animNameAttackCharge];
		animAttackChargeBash = myAnimation[animNameAttackChargeBash];
		animAttackSummoning = myAnimation[animNameAttackSummoning];
		animAttackSummoningLoop = myAnimation[animNameAttackSummoningLoop];
		animDazedLoop = myAnimation[animNameDazedLoop];
		animTiredLoop = myAnimation[animNameTiredLoop];
		animDazedRecover = myAnimation[animNameDazedRecover];
		animTiredRecover = myAnimation[animNameTiredRecover];
		animRising = myAnimation[animNameRising];
		
		// Set the properties of the animations
		// --------------------------------------------
		//running
		animRunning.speed = 1.7f;
		
		// attackShockwave
		animAttackShockwave.wrapMode = WrapMode.Loop;
		animAttackShockwave.blendMode = AnimationBlendMode.Blend;
		// Higher layers take priority over lower ones, so dazed and tired loops (16) override
		// attacks (2-3), and dazedRecover (17) overrides the dazed loop.
		animAttackShockwave.layer = 2;
		animAttackShockwave.speed = 2f;
		
		// shouting
		animShouting.wrapMode = WrapMode.Once;
		animShouting.blendMode = AnimationBlendMode.Blend;
		animShouting.layer = 2;

		// attackBash
		animAttackBash.wrapMode = WrapMode.Once;
		animAttackBash.blendMode = AnimationBlendMode.Blend;
		animAttackBash.layer = 3;

		// attackCharge
		animAttackCharge.wrapMode = WrapMode.Loop;
		animAttackCharge.blendMode = AnimationBlendMode.Blend;
		animAttackCharge.layer = 2;
		animAttackCharge.speed = 3f;
		
		// attackChargeBash
		animAttackChargeBash.wrapMode = WrapMode.Once;
		animAttackChargeBash.blendMode = AnimationBlendMode.Blend;
		animAttackChargeBash.layer = 3;

		// attackSummoning
		animAttackSummoning.wrapMode = WrapMode.Once;
		animAttackSummoning.blendMode = AnimationBlendMode.Blend;
		animAttackSummoning.layer = 2;

		// attackSummoningLoop
		animAttackSummoningLoop.wrapMode = WrapMode.Loop;
		animAttackSummoningLoop.blendMode = AnimationBlendMode.Blend;
		animAttackSummoningLoop.layer = 3;
		
		// dazedLoop
		animDazedLoop.wrapMode = WrapMode.Loop;
		animDazedLoop.blendMode = AnimationBlendMode.Blend;
		animDazedLoop.layer = 16;

		// tiredLoop
		animTiredLoop.wrapMode = WrapMode.Loop;
		animTiredLoop.blendMode = AnimationBlendMode.Blend;
		animTiredLoop.layer = 16;

		// dazedRecover
		animDazedRecover.wrapMode = WrapMode.Once;
		animDazedRecover.blendMode = AnimationBlendMode.Blend;
		animDazedRecover.layer = 17;

		// tiredRecover
		animTiredRecover.wrapMode = WrapMode.Once;
		animTiredRecover.blendMode = AnimationBlendMode.Blend;
		animTiredRecover.layer = 5;

		// rising
		animRising.wrapMode = WrapMode.Once;
		animRising.blendMode = AnimationBlendMode.Blend;
		animRising.layer = 15;
		
	}

	// Plays the bash attack, stays tired for timeStuck, then unlocks the attack again
	public IEnumerator PlayAttackBash (float timeStuck) {
		myAnimation.Blend(animNameAttackBash, 1f, 0.1f);
		// Switches to the tired loop 0.5 s before the bash clip ends so the blends overlap.
		yield return new WaitForSeconds (animAttackBash.length - 0.5f);
		myAnimation.Blend(animNameTiredLoop, 1f, 0.2f);
		yield return new WaitForSeconds(timeStuck);
		myAnimation.Blend(animNameTiredLoop, 0f, 0.1f);
		myAnimation.Blend(animNameTiredRecover, 1f, 0.1f);
		// Attacks unlock only after the recover clip has fully played.
		StartCoroutine(UnlockAttack(animTiredRecover.length));
	}

	// Play only the first part of Smithson's charge attack
	public IEnumerator PlayAttackCharge () {
		myAnimation.Blend(animNameAttackCharge, 1f, 0.1f);
		yield return new WaitForSeconds (0.1f);
		// The charge keeps facing the target for its first 0.1 s, then locks direction.
		smithsonSM.lookToTarget = false;
	}

	// Plays the second part of the charge attack, in normal situations
	public IEnumerator FinishChargeTired (float waitTime) {
		smithsonSM.lookToTarget = false;
		smithsonSM.chargingForward = false;
		myAnimation.Blend(animNameAttackCharge, 0f, 0.1f);
		myAnimation.Blend(animNameAttackChargeBash, 1f, 0.1f);
		StartCoroutine(CameraSmoothFollow.ShakeCamera(0.4f, 2f));
		yield return new WaitForSeconds (animAttackChargeBash.length - 0.5f);
		myAnimation.Blend(animNameTiredLoop, 1f, 0.2f);
		yield return new WaitForSeconds(waitTime);
		myAnimation.Blend(animNameTiredLoop, 0f, 0.1f);
		myAnimation.Blend(animNameTiredRecover, 1f, 0.1f);
		// Drag is restored only after the tired wait, so the boss keeps its charge drag until
		// then.
		smithsonSM.myRigidbody.drag = smithsonSM.chargeInitialDrag;
		StartCoroutine(UnlockAttack(animTiredRecover.length));
	}

	// Plays the second part of the charge attack, but when we're dying
	public IEnumerator FinishChargeDizzy (float waitTime) {
		smithsonSM.lookToTarget = false;
		smithsonSM.chargingForward = false;
		CameraSmoothFollow.ShakeCamera(2f);
		myAnimation.Blend(animNameAttackCharge, 0f, 0.1f);
		// Rewinds the dying clip so it plays from the start even if it played before.
		animDying.time = 0f;
		myAnimation.Blend(animNameDying, 1f, 0.1f);
		yield return new WaitForSeconds(animDying.length + 0.1f);
		// Zero-time blends cut straight from dying to rising with no crossfade.
		myAnimation.Blend (animNameDying, 0f, 0f);
		myAnimation.Blend(animNameRising, 1f, 0f);
		yield return new WaitForSeconds(animRising.length - 0.2f);
		myAnimation.Blend(animNameDazedLoop, 1f, 0.2f);
		yield return new WaitForSeconds (waitTime);
		myAnimation.Blend(animNameDazedLoop, 0f, 0.1f);
		myAnimation.Blend(animNameDazedRecover, 1f, 0.1f);
		smithsonSM.myRigidbody.drag = smithsonSM.chargeInitialDrag;
		StartCoroutine(UnlockAttack (animDazedRecover.length));
	}

	// Plays the Summoning attack, and once finished unlocks Smithson's attack again
	public IEnumerator PlayAttackSummon (float summoningTime) {
		myAnimation.Blend(animNameAttackSummoning, 1f, 0.1f);
		yield return new WaitForSeconds(animAttackSummoning.length - 0.2f);
		animAttackSummoningLoop.time = 0f;
		myAnimation.Blend(animNameAttackSummoningLoop, 1f, 0.1f);
		// summoning stays true only for the loop part, between the intro clip and the shout.
		smithsonSM.summoning = true;
		yield return new WaitForSeconds(summoningTime);
		myAnimation.Blend(animNameAttackSummoningLoop, 0f, 0.1f);
		smithsonSM.lookToTarget = true;
		myAnimation.Blend(animNameShouting, 1f, 0.1f);
		
		StartCoroutine(UnlockAttack(animShouting.length));
		// Cleared in the same frame the shout starts, while attacks stay locked until the shout
		// clip ends.
		smithsonSM.summoning = false;
	}

	// Plays all the animations for the shockwave attack, which has various parts. Stops Smithson for a while.
	public IEnumerator PlayAttackShockwave (float castingTime, float tiredTime) {
		myAnimation.Blend(animNameAttackShockwave, 1f, 0.1f);
		yield return new WaitForSeconds(castingTime);
		// Direction locks only after casting, so the boss tracks the target while casting.
		smithsonSM.lookToTarget = false;
		myAnimation.Blend(animNameAttackShockwave, 0f, 0.2f);
		myAnimation.Blend(animNameTiredLoop, 1f, 0.2f);
		yield return new WaitForSeconds(tiredTime);
		myAnimation.Blend(animNameTiredLoop, 0f, 0.1f);
		myAnimation.Blend(animNameTiredRecover, 1f, 0.1f);
		StartCoroutine(UnlockAttack(animTiredRecover.length));
	}
	
	// Makes Smithson look to the target again after a certain amount of time
	private IEnumerator ResumeLooking (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		smithsonSM.lookToTarget = true;
	}

	// Lets Smithson attack again after a certain amount of time
	public IEnumerator UnlockAttack (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		smithsonSM.attacking = false;
	}
	
	// Restarts Smithson's lookToTarget to true after a certain amount of time
	public IEnumerator UnlockLook (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		smithsonSM.lookToTarget = true;
	}
}
