/*
 * Drives a legacy Animation component from the flags of the BasicStateMachine on the same object,
 * polling them every 0.1 seconds from a coroutine that runs while the component is enabled. Idle
 * and running loop on the base layer, while taunt, damage, death, falling and landing sit on
 * higher layers. PlayLanding, PlayHit and PlayTaunt clear the shared attacking flag when their
 * clip ends. PlayHit and PlayTaunt also set it at the start, and falling sets it in the poll, so
 * the idle and run branch leaves their clips alone until then.
 */
using UnityEngine;
using System.Collections;

public class BasicAnimator : MonoBehaviour {
	
	protected BasicStateMachine enemySM;
	
	/// <summary>
	/// Holds the falling flag from the previous poll, so a change from true to false marks a
	/// landing.
	/// </summary>
	private bool lastFalling;
	/// <summary>
	/// Reset on each enable, so only the first landing after enabling plays the landing sound.
	/// </summary>
	private bool firstFall;
	
	protected string animNameIdle = "idle";
	protected string animNameRunning = "running";
	protected string animNameTaunt = "taunt";
	protected string animNameTakingDamage = "takingDamage";
	protected string animNameDying = "dying";
	protected string animNameFalling = "falling";
	protected string animNameLanding = "landing";
	
	protected AnimationState animIdle;
	protected AnimationState animRunning;
	protected AnimationState animTaunt;
	protected AnimationState animTakingDamage;
	protected AnimationState animDying;
	protected AnimationState animFalling;
	protected AnimationState animLanding;
	
	protected Animation myAnimation;
	
	protected virtual void Awake() {
		enemySM = GetComponent<BasicStateMachine>();
		
		myAnimation = animation;
		
		animIdle = myAnimation[animNameIdle];
		animRunning = myAnimation[animNameRunning];
		animTaunt = myAnimation[animNameTaunt];
		animTakingDamage = myAnimation[animNameTakingDamage];
		animDying = myAnimation[animNameDying];
		animFalling = myAnimation[animNameFalling];
		animLanding = myAnimation[animNameLanding];
		
		animIdle.wrapMode = WrapMode.Loop;
		animIdle.blendMode = AnimationBlendMode.Blend;
		animRunning.wrapMode = WrapMode.Loop;
		animRunning.blendMode = AnimationBlendMode.Blend;
		animTaunt.wrapMode = WrapMode.Once;
		animTaunt.blendMode = AnimationBlendMode.Blend;
		// Higher layers win: dying on 10 overrides damage on 9, which overrides the layer 8 clips
		// and the base-layer idle and running.
		animTaunt.layer = 8;
		animTakingDamage.wrapMode = WrapMode.Once;
		animTakingDamage.blendMode = AnimationBlendMode.Blend;
		animTakingDamage.layer = 9;
		animTakingDamage.speed = 2;
		animDying.wrapMode = WrapMode.ClampForever;
		animDying.blendMode = AnimationBlendMode.Blend;
		animDying.layer = 10;
		animFalling.wrapMode = WrapMode.Loop;
		animFalling.blendMode = AnimationBlendMode.Blend;
		animFalling.layer = 8;
		animLanding.wrapMode = WrapMode.Once;
		animLanding.blendMode = AnimationBlendMode.Blend;
		animLanding.layer = 8;
	}
	
	private void OnEnable() {
		firstFall = true;
		StartCoroutine(UpdateCoroutine());
	}
	
	private void OnDisable() {
		// Ends the polling loop and any landing coroutine started here, so their final attacking =
		// false does not run.
		StopAllCoroutines();
	}
	
	private IEnumerator UpdateCoroutine() {
		while(true) {
			AnimateCharacter();
			// A state change can take up to 0.1 seconds to show in the animation.
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	protected virtual void AnimateCharacter() {
		// A dead enemy is not animated, so its death is not overwritten.
		if(enemySM.dead)
			return;
		
		if(lastFalling && !enemySM.falling)
			StartCoroutine(PlayLanding());
		lastFalling = enemySM.falling;
		
		if(enemySM.falling) {
			// Falling sets attacking so that, after the landing, the idle and run branch waits
			// until PlayLanding clears it.
			enemySM.attacking = true;
			myAnimation.CrossFade(animNameFalling, 0.3f, PlayMode.StopAll);
		}
		else if(!enemySM.attacking) {
			if(enemySM.moving)
				myAnimation.CrossFade(animNameRunning, 0.3f, PlayMode.StopAll);
			else
				myAnimation.CrossFade(animNameIdle, 0.1f, PlayMode.StopAll);
		}
		else {
			// Rewinding idle and running while another clip holds the character makes them restart
			// from the first frame when they return.
			animIdle.time = 0;
			animRunning.time = 0;
		}
	}
	
	public IEnumerator PlayLanding() {
		if(firstFall) {
			firstFall = false;
			SoundManager.PlaySound(enemySM.clipLanding, transform);
		}
		
		myAnimation.CrossFade(animNameLanding, 0.3f, PlayMode.StopAll);
		
		yield return new WaitForSeconds(animLanding.length);
		
		enemySM.attacking = false;
	}
	
	public IEnumerator PlayDeath() {
		// A zero fade with StopSameLayer switches to dying at once and leaves clips on other
		// layers alone; layer 10 is above them all.
		myAnimation.CrossFade(animNameDying, 0, PlayMode.StopSameLayer);
		
		// Example: a 1.5 s dying clip waits 3.5 s, re-enables physics through ActivateRigidBody,
		// waits 2 s more, then deactivates the whole object tree about 5.5 s after death.
		yield return new WaitForSeconds(animDying.length + 2);
		
		enemySM.ActivateRigidBody();
		
		yield return new WaitForSeconds(2);
		
		gameObject.SetActiveRecursively(false);
	}
	
	public IEnumerator PlayHit() {
		enemySM.attacking = true;
		
		myAnimation.CrossFade(animNameTakingDamage, 0, PlayMode.StopSameLayer);
		
		yield return new WaitForSeconds(animTakingDamage.length);
		
		enemySM.attacking = false;
	}
	
	public IEnumerator PlayTaunt () {
		enemySM.attacking = true;
		
		myAnimation.CrossFade(animNameTaunt, 0.1f, PlayMode.StopAll);
		
		yield return new WaitForSeconds(animTaunt.length);
		
		enemySM.attacking = false;
	}
}
