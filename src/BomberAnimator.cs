using UnityEngine;
using System.Collections;

/// <summary>
/// Bomber animation; also starts and stops the walking loop sound with movement.
/// </summary>
public class BomberAnimator : BasicAnimator
{
	private	BomberStateMachine		bomberSM;
	private	AnimationState			animAttack;
	
	private string 					animNameAttack	= "attack";
		
	/// <summary>
	/// On Awake do some preparatory stuff
	/// </summary>
	protected override void Awake ()
	{
		base.Awake();
		bomberSM = GetComponent<BomberStateMachine>();
		animAttack = myAnimation[animNameAttack];
		// Runs its run clip at double speed.
		animRunning.speed = 2;
		animAttack.wrapMode = WrapMode.Once;
		animAttack.blendMode = AnimationBlendMode.Blend;
		animAttack.layer = 2;
	}
	
	/// <summary>
	/// Called when the Bomber attacks
	/// </summary>
	public void PlayAttack()
	{
		myAnimation.Blend(animNameAttack,1f,0.1f);
		StartCoroutine(UnlockAttack(animAttack.length));
	}
	
	/// <summary>
	/// When this is called the Bomber will be able to attack
	/// </summary>
	/// <returns>The attacking.</returns>
	/// <param name="waitTime">Wait time.</param>
	public IEnumerator UnlockAttack(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		bomberSM.attacking = false;
	}
	
	protected override void AnimateCharacter()
	{
		// A dead bomber is not animated, so its death is not overwritten.
		if(!bomberSM.dead)
		{
			base.AnimateCharacter();
			if(!enemySM.attacking)
			{
				if(enemySM.moving)
				{
					myAnimation.CrossFade(animNameRunning, 0.3f);
					// The LoopUntilToldTo child marks that the walking sound is already playing,
					// so it is started only once.
					if(!GetComponentInChildren<LoopUntilToldTo>())
					{
						SoundManager.PlaySound(bomberSM.clipWalking, transform,true);
					}
				}
				else
				{
					myAnimation.CrossFade(animNameIdle, 0.1f);
					// Stopping movement destroys the walking loop.
					if(GetComponentInChildren<LoopUntilToldTo>())
					{
						Destroy(GetComponentInChildren<LoopUntilToldTo>().gameObject);
					}
				}
			}
		}
	}
}
