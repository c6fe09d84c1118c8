/*
 * Animates a boss from its BossStateMachine every frame: idle or running cross-fades in while the
 * attacking flag is false. PlayTaunt and PlayDeath are one-shot coroutines. PlayDeath removes the
 * collider and rigidbody and plays the clamped dying clip on layer 10. It adds a fresh Rigidbody
 * once the clip plus 2 seconds has passed, and destroys the object 2 seconds after that.
 */
using UnityEngine;
using System.Collections;

public class BossAnimator : MonoBehaviour {
	
	private BossStateMachine enemySM;
	
	protected string animNameIdle = "idle";
	protected string animNameRunning = "running";
	protected string animNameDying = "dying";
	protected string animNameTaunt = "taunt";
	
	protected AnimationState animIdle;
	protected AnimationState animRunning;
	protected AnimationState animDying;
	protected AnimationState animTaunt;
	
	protected Animation myAnimation;
	
	private void Awake() {
		enemySM = GetComponent<BossStateMachine>();
		
		myAnimation = animation;
		
		animIdle = myAnimation[animNameIdle];
		animRunning = myAnimation[animNameRunning];
		animDying = myAnimation[animNameDying];
		animTaunt = myAnimation[animNameTaunt];
		
		animIdle.wrapMode = WrapMode.Loop;
		animIdle.blendMode = AnimationBlendMode.Blend;
		animRunning.wrapMode = WrapMode.Loop;
		animRunning.blendMode = AnimationBlendMode.Blend;
		animDying.wrapMode = WrapMode.ClampForever;
		animDying.blendMode = AnimationBlendMode.Blend;
		animDying.layer = 10;
	}
	
	private void Update() {
		AnimateCharacter();
	}
	
	private void AnimateCharacter() {
		// A dead boss is not animated, so its death is not overwritten.
		if(enemySM.dead)
			return;
		if(!enemySM.attacking) {
			if(enemySM.moving)
				myAnimation.CrossFade(animNameRunning, 0.3f, PlayMode.StopAll);
			else
				myAnimation.CrossFade(animNameIdle, 0.1f, PlayMode.StopAll);
		}
		else {
			// While attacking, idle and running are rewound so they start from their first frame
			// when the boss stops.
			animIdle.time = 0;
			animRunning.time = 0;
		}
	}
	
	public IEnumerator PlayDeath () {
		Destroy(collider);
		Destroy(rigidbody);
		// A zero fade with StopSameLayer switches to dying at once; ClampForever holds its last
		// frame until the object is destroyed.
		myAnimation.CrossFade(animNameDying, 0, PlayMode.StopSameLayer);
		
		yield return new WaitForSeconds(animDying.length + 2);
		
		gameObject.AddComponent<Rigidbody>();
		
		yield return new WaitForSeconds(2);
		
		Destroy(gameObject);
	}
	
	public IEnumerator PlayTaunt () {
		enemySM.attacking = true;
		myAnimation.CrossFade(animNameTaunt, 0.1f, PlayMode.StopAll);
		
		// Attacking stays true for the taunt clip's length, which keeps AnimateCharacter from
		// cross-fading over it.
		yield return new WaitForSeconds(animTaunt.length);
		
		enemySM.attacking = false;
	}
}
