/*
 * Drives the legacy Animation clips for Olinad's two ambush attacks and sets the state machine's
 * flags at the matching moments. Start caches and configures each AnimationState. The two public
 * coroutines then chain intro, loop and smoke-bomb clips with timed waits, and set summoning or
 * shooting during the loop phase. They finish by releasing the attack lock and moving the boss
 * onto the Stealth layer as invisible. Start must run before either coroutine, because both read
 * the cached states.
 */
using UnityEngine;
using System.Collections;

public class OlinadAnimator : BossAnimator {
	
	private OlinadStateMachine olinadSM;
	private string
		animNameSmokeBomb = "smokeBomb",
		animNameAmbushSummon = "ambushSummon",
		animNameAmbushSummonLoop = "ambushSummonLoop",
		animNameAmbushFire = "ambushFire",
		animNameAmbushFireLoop = "ambushFireLoop",
		animNameAmbushFireCrossbow = "ambushFireCrossbow",
		animNameAmbushFireCrossbowLoop = "ambushFireCrossbowLoop";
	private AnimationState
		animSmokeBomb,
		animAmbushSummon,
		animAmbushSummonLoop,
		animAmbushFire,
		animAmbushFireLoop,
		animAmbushFireCrossbow,
		animAmbushFireCrossbowLoop;

	void Start () {
		olinadSM = GetComponent<OlinadStateMachine>();
		animSmokeBomb = myAnimation[animNameSmokeBomb];
		animAmbushSummon = myAnimation[animNameAmbushSummon];
		animAmbushSummonLoop = myAnimation[animNameAmbushSummonLoop];
		animAmbushFire = myAnimation[animNameAmbushFire];
		animAmbushFireLoop = myAnimation[animNameAmbushFireLoop];
		animAmbushFireCrossbow = myAnimation[animNameAmbushFireCrossbow];
		animAmbushFireCrossbowLoop = myAnimation[animNameAmbushFireCrossbowLoop];
		
		// animRunning comes from the base animator; running plays 1.7 times faster.
		animRunning.speed = 1.7f;
		
		animSmokeBomb.wrapMode = WrapMode.Once;
		animSmokeBomb.blendMode = AnimationBlendMode.Blend;
		// Layers order the blended clips. The one-shot intros sit on 2 and 4, the loops above them
		// on 3 and 5, and the smoke bomb on 6 above all of them, so higher layers claim weight
		// first.
		animSmokeBomb.layer = 6;
		
		animAmbushSummon.wrapMode = WrapMode.Once;
		animAmbushSummon.blendMode = AnimationBlendMode.Blend;
		animAmbushSummon.layer = 2;
		
		animAmbushSummonLoop.wrapMode = WrapMode.Loop;
		animAmbushSummonLoop.blendMode = AnimationBlendMode.Blend;
		animAmbushSummonLoop.layer = 3;
		
		animAmbushFire.wrapMode = WrapMode.Once;
		animAmbushFire.blendMode = AnimationBlendMode.Blend;
		animAmbushFire.layer = 2;
		
		animAmbushFireLoop.wrapMode = WrapMode.Loop;
		animAmbushFireLoop.blendMode = AnimationBlendMode.Blend;
		animAmbushFireLoop.layer = 3;
		
		animAmbushFireCrossbow.wrapMode = WrapMode.Once;
		animAmbushFireCrossbow.blendMode = AnimationBlendMode.Blend;
		animAmbushFireCrossbow.layer = 4;
		
		animAmbushFireCrossbowLoop.wrapMode = WrapMode.Loop;
		animAmbushFireCrossbowLoop.blendMode = AnimationBlendMode.Blend;
		animAmbushFireCrossbowLoop.layer = 5;
		// The crossbow loop plays at half speed.
		animAmbushFireCrossbowLoop.speed = 0.5f;
	}
	
	public IEnumerator PlayAttackSummon (float timeSummoning) {
		myAnimation.Blend(animNameAmbushSummon, 1f, 0.1f);
		// Waiting 0.12 s less than the intro length starts the loop just before the intro ends.
		// With a 1 s intro, the loop begins at 0.88 s.
		yield return new WaitForSeconds(animAmbushSummon.length - 0.12f);
		myAnimation.Blend(animNameAmbushSummonLoop, 1f, 0f);
		// summoning stays true for exactly timeSummoning seconds of looping.
		olinadSM.summoning = true;
		yield return new WaitForSeconds(timeSummoning);
		olinadSM.summoning = false;
		myAnimation.Blend(animNameAmbushSummonLoop, 0f, 0.1f);
		myAnimation.Blend(animNameSmokeBomb, 1f, 0.1f);
		StartCoroutine(SoundManager.PlaySound(olinadSM.clipSmokeBomb, transform, 0.1f));
		// The attack lock and facing are both released when the smoke-bomb clip ends.
		StartCoroutine(UnlockAttack(animSmokeBomb.length));
		StartCoroutine(ResumeLooking(animSmokeBomb.length));
		// Invisibility starts 0.4 s into the smoke bomb, while the clip is still playing.
		yield return new WaitForSeconds(0.4f);
		gameObject.layer = LayerMask.NameToLayer("Stealth");
		olinadSM.invisible = true;
	}
	
	public IEnumerator PlayAttackShoot (float timeStuck, float timeShooting) {
		myAnimation.Blend(animNameAmbushFire, 1f, 0.1f);
		yield return new WaitForSeconds(animAmbushFire.length - 0.12f);
		myAnimation.Blend(animNameAmbushFireLoop, 1f, 0f);
		// The grounded-sword sound lasts the whole stuck phase.
		StartCoroutine(SoundManager.PlaySound(olinadSM.clipGroundedSword, transform, 0f, timeStuck));
		yield return new WaitForSeconds(timeStuck);
		myAnimation.Blend(animNameAmbushFireLoop, 0f, 0.1f);
		myAnimation.Blend(animNameAmbushFireCrossbow, 1f, 0f);
		yield return new WaitForSeconds(animAmbushFireCrossbow.length - 0.12f);
		// Facing resumes right after the crossbow intro so the boss can aim while shooting. This
		// path doesn't resume facing again after the smoke bomb.
		StartCoroutine(ResumeLooking(0));
		myAnimation.Blend(animNameAmbushFireCrossbowLoop, 1f, 0f);
		olinadSM.shooting = true;
		yield return new WaitForSeconds(timeShooting);
		myAnimation.Blend(animNameAmbushFireCrossbowLoop, 0f, 0.1f);
		myAnimation.Blend(animNameSmokeBomb, 1f, 0.1f);
		olinadSM.shooting = false;
		StartCoroutine(SoundManager.PlaySound(olinadSM.clipSmokeBomb, transform, 0.1f));
		// Only the attack lock is released here once the smoke bomb ends.
		StartCoroutine(UnlockAttack(animSmokeBomb.length));
		yield return new WaitForSeconds(0.4f);
		gameObject.layer = LayerMask.NameToLayer("Stealth");
		olinadSM.invisible = true;
	}
	
	private IEnumerator ResumeLooking(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		olinadSM.lookToTarget = true;
	}
	
	public IEnumerator UnlockAttack (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		olinadSM.attacking = false;
	}
}
