/*
 * Runs a boss's spell-casting animations as timed coroutines that blend clips on separate layers
 * and, when each sequence ends, clear flags on the ColumbusStateMachine on the same object. Start
 * looks up every named clip once and sets its wrap mode, blend mode and layer, so the play
 * coroutines rely on Start having run first. Each play method is an iterator, so it does nothing
 * unless started with StartCoroutine. Each one ends by starting UnlockAttack, which clears
 * attacking after a delay, and PlayAttackSummon also clears summoning.
 */
using UnityEngine;
using System.Collections;

public class ColumbusAnimator : BossAnimator
{
	private	ColumbusStateMachine		columbusSM;
	AnimationState						animAttackArcaneBoltReady;
	AnimationState						animAttackArcaneBoltLoop;
	AnimationState						animAttackArcaneBolt;
	AnimationState						animAttackBlizzardReady;
	AnimationState						animAttackBlizzardLoop;
	AnimationState						animAttackSummoningLoop;
	AnimationState						animAttackBlinkIn;
	AnimationState						animAttackBlinkOut;
	AnimationState						animTiredLoop;
	
	private string 						animNameAttackArcaneBoltReady 	= "attackArcaneboltReady";
	private string 						animNameAttackArcaneBoltLoop	= "attackArcaneboltLoop";
	private string 						animNameAttackArcaneBolt		= "attackArcanebolt";
	private string 						animNameAttackBlizzardReady		= "attackBlizzardReady";
	private string 						animNameAttackBlizzardLoop		= "attackBlizzardLoop";
	private string 						animNameAttackSummoningLoop		= "attackSummoningLoop";
	private string 						animNameAttackBlinkIn			= "attackBlinkIn";
	private string 						animNameAttackBlinkOut			= "attackBlinkOut";
	private string 						animNameTiredLoop				= "tiredLoop";
	
	/// <summary>
	/// Layer numbers set precedence in the legacy Animation system, where higher layers take weight
	/// first. So the blink clips on layer 5 and the tired loop on layer 6 override the ready, loop
	/// and release clips on layers 2 to 4 while they play.
	/// </summary>
	void Start ()
	{
		columbusSM = GetComponent<ColumbusStateMachine>();
		animAttackArcaneBoltReady = myAnimation[animNameAttackArcaneBoltReady];
		animAttackArcaneBoltLoop = myAnimation[animNameAttackArcaneBoltLoop];
		animAttackArcaneBolt = myAnimation[animNameAttackArcaneBolt];
		animAttackBlizzardReady = myAnimation[animNameAttackBlizzardReady];
		animAttackBlizzardLoop = myAnimation[animNameAttackBlizzardLoop];
		animAttackSummoningLoop = myAnimation[animNameAttackSummoningLoop];
		animAttackBlinkIn = myAnimation[animNameAttackBlinkIn];
		animAttackBlinkOut = myAnimation[animNameAttackBlinkOut];
		animTiredLoop = myAnimation[animNameTiredLoop];
		animAttackArcaneBoltReady.wrapMode = WrapMode.Once;
		animAttackArcaneBoltReady.blendMode = AnimationBlendMode.Blend;
		animAttackArcaneBoltReady.layer = 2;
		// Looping clips never end on their own, so the play coroutines fade them to weight 0 once
		// the cast time has passed.
		animAttackArcaneBoltLoop.wrapMode = WrapMode.Loop;
		animAttackArcaneBoltLoop.blendMode = AnimationBlendMode.Blend;
		animAttackArcaneBoltLoop.layer = 3;
		animAttackArcaneBolt.wrapMode = WrapMode.Once;
		animAttackArcaneBolt.blendMode = AnimationBlendMode.Blend;
		animAttackArcaneBolt.layer = 4;
		animAttackBlizzardReady.wrapMode = WrapMode.Once;
		animAttackBlizzardReady.blendMode = AnimationBlendMode.Blend;
		animAttackBlizzardReady.layer = 2;
		animAttackBlizzardLoop.wrapMode = WrapMode.Loop;
		animAttackBlizzardLoop.blendMode = AnimationBlendMode.Blend;
		animAttackBlizzardLoop.layer = 3;
		animAttackSummoningLoop.wrapMode = WrapMode.Loop;
		animAttackSummoningLoop.blendMode = AnimationBlendMode.Blend;
		animAttackSummoningLoop.layer = 2;
		animAttackBlinkIn.wrapMode = WrapMode.Once;
		animAttackBlinkIn.blendMode = AnimationBlendMode.Blend;
		animAttackBlinkIn.layer = 5;
		animAttackBlinkOut.wrapMode = WrapMode.Once;
		animAttackBlinkOut.blendMode = AnimationBlendMode.Blend;
		animAttackBlinkOut.layer = 5;
		animTiredLoop.wrapMode = WrapMode.Loop;
		animTiredLoop.blendMode = AnimationBlendMode.Blend;
		animTiredLoop.layer = 6;
	}

	/// <summary>
	/// Animations for Columbus's attack arcanebolt
	/// </summary>
	/// <returns>The attack arcanebolt.</returns>
	/// <param name="castingTime">Casting time.</param>
	public IEnumerator PlayAttackArcanebolt(float castingTime)
	{
		// Blend with no extra arguments fades to full weight over 0.3 seconds. Waiting the clip's
		// length lets blink-in finish before blink-out starts.
		myAnimation.Blend(animNameAttackBlinkIn);
		yield return new WaitForSeconds(animAttackBlinkIn.length);
		
		myAnimation.Blend(animNameAttackBlinkOut);
		yield return new WaitForSeconds(animAttackBlinkOut.length);
		
		myAnimation.Blend(animNameAttackArcaneBoltReady,1f   	,0.1f);
		// Waiting half a second less than the ready clip lets the loop fade in over its tail. For
		// example, a 1.5 s ready clip is waited on for only 1.0 s.
		yield return new WaitForSeconds(animAttackArcaneBoltReady.length - 0.5f);
		
		// Rewinding the loop makes every cast start from the loop's first frame rather than where
		// an earlier cast left it.
		animAttackArcaneBoltLoop.time = 0;
		myAnimation.Blend(animNameAttackArcaneBoltLoop,1f   	,0.3f);
		yield return new WaitForSeconds(castingTime);
		
		// The loop fades out while the release clip fades in, and attacking stays set until the
		// release clip's full length has passed.
		myAnimation.Blend(animNameAttackArcaneBoltLoop,0f   	,0.1f);
		myAnimation.Blend(animNameAttackArcaneBolt,1f   		,0.1f);
		StartCoroutine(UnlockAttack(animAttackArcaneBolt.length));
	}
	
	/// <summary>
	/// Animations for Columbus's attack Summon
	/// </summary>
	/// <returns>The attack summon.</returns>
	/// <param name="castingTime">Casting time.</param>
	public IEnumerator PlayAttackSummon(float castingTime)
	{
		myAnimation.Blend(animNameAttackSummoningLoop,1f		,0.1f);
		yield return new WaitForSeconds(castingTime);
		myAnimation.Blend(animNameAttackSummoningLoop,0f		,0.1f);
		// Summoning is cleared as soon as the loop starts fading, while attacking is cleared only
		// after UnlockAttack's zero-second wait.
		columbusSM.summoning = false;
		StartCoroutine(UnlockAttack(0));
	}

	/// <summary>
	/// Animations for Columbus's attack blizzard
	/// </summary>
	/// <returns>The attack blizzard.</returns>
	/// <param name="castingTime">Casting time.</param>
	public IEnumerator PlayAttackBlizzard(float castingTime)
	{
		myAnimation.Blend(animNameAttackBlinkIn);
		yield return new WaitForSeconds(animAttackBlinkIn.length);
		
		myAnimation.Blend(animNameAttackBlinkOut);
		yield return new WaitForSeconds(animAttackBlinkOut.length);
		
		myAnimation.Blend(animNameAttackBlizzardReady,1f   		,0.1f);
		// Blizzard uses the same ready-then-loop timing as the arcane bolt but has no release
		// clip, so the attack unlocks right after the loop fades.
		yield return new WaitForSeconds(animAttackBlizzardReady.length - 0.5f);

		animAttackBlizzardLoop.time = 0;
		myAnimation.Blend(animNameAttackBlizzardLoop,1f   		,0.1f);
		yield return new WaitForSeconds(castingTime);
		
		myAnimation.Blend(animNameAttackBlizzardLoop,0f   		,0.1f);
		StartCoroutine(UnlockAttack(0));
	}
	
	/// <summary>
	/// Animations for Columbus's attack tired
	/// </summary>
	/// <returns>The attack tired.</returns>
	/// <param name="tiredTime">Tired time.</param>
	public IEnumerator PlayAttackTired(float tiredTime)
	{
		// Both fades take 0.5 s, and the unlock waits another 0.5 s so the fade-out finishes
		// first. For example, a 3 s tiredTime clears attacking about 3.5 s after the start.
		myAnimation.Blend(animNameTiredLoop,1f   				,0.5f);
		yield return new WaitForSeconds(tiredTime);
		
		myAnimation.Blend(animNameTiredLoop,0f   				,0.5f);
		StartCoroutine(UnlockAttack(0.5f));
	}

	/// <summary>
	/// Resumes the looking towards the player target.
	/// </summary>
	/// <returns>The looking.</returns>
	/// <param name="waitTime">Wait time.</param>
	private IEnumerator ResumeLooking(float waitTime)
	{
		// Only sets lookToTarget back to true and never clears it.
		yield return new WaitForSeconds(waitTime);
		columbusSM.lookToTarget = true;
	}
	
	/// <summary>
	/// Resumes the Columbus action after the attack
	/// </summary>
	/// <returns>The attack.</returns>
	/// <param name="waitTime">Wait time.</param>
	public IEnumerator UnlockAttack(float waitTime)
	{
		// Shared final step of all four play coroutines. The delay lets the last clip play out
		// before attacking is cleared.
		yield return new WaitForSeconds(waitTime);
		columbusSM.attacking = false;
	}
	
	/// <summary>
	/// Resumes Columbus's ability to look.
	/// </summary>
	/// <returns>The look.</returns>
	/// <param name="waitTime">Wait time.</param>
	public IEnumerator UnlockLook(float waitTime)
	{
		// Sets lookToTarget to true after the delay and nothing here clears it.
		yield return new WaitForSeconds(waitTime);
		columbusSM.lookToTarget = true;
	}
}
