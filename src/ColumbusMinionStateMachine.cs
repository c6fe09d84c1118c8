/*
 * Melee attack logic for the minion: each attack plays a heavy three-hit combo when off cooldown
 * and a single light hit otherwise. Damage is dealt by spawning the shared NPC damage collider in
 * front of the minion after a delay. A trail renderer is switched on and off around each swing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ColumbusMinionStateMachine : BasicStateMachine
{
	public float cooldownAttackHeavy;
	public float attackForce;
	
	private ColumbusMinionAnimator columbusMinionAnimator;
	private GameObject damageCollider;
	public Transform placeholderDamageFront;
	
	private bool onCooldown = false;

	public TimedTrailRenderer timedRenderer;
	
	void Start ()
	{
		damageCollider = MobileGlobal.damageColliderNPC;
		columbusMinionAnimator = GetComponent<ColumbusMinionAnimator>();
		tauntChance = -1;
	}
	
	protected override void AttackTarget()
	{
		base.AttackTarget();
		if(!onCooldown)
		{
			// Even with a zero cooldown the wait still yields first, so onCooldown is set true
			// before this coroutine clears it.
			StartCoroutine (FinishCooldown(cooldownAttackHeavy));
			onCooldown = true;
			columbusMinionAnimator.PlayAttackHeavy();
			StartCoroutine (StartRenderer(0.3f));
			// The combo scales damage by 0.4, 1 and 1.5 at 0.4, 0.9 and 1.5 s; with atkDamage 10
			// that gives 4, 10 and 15 damage.
			StartCoroutine(DealDamage(0.4f,atkDamage*0.4f,attackForce*0.1f,10,15));
			StartCoroutine(DealDamage(0.9f,atkDamage,attackForce*0.2f,10,15));
			StartCoroutine(DealDamage(1.5f,atkDamage*1.5f,attackForce*1.2f,10,15));
			StartCoroutine (FinishRenderer(animation["attackHeavy"].length-0.4f));						
		}
		else
		{
			columbusMinionAnimator.PlayAttackLight();
			StartCoroutine (StartRenderer(0.7f));

			StartCoroutine(DealDamage(0.9f,atkDamage,attackForce,10,6));
			StartCoroutine (FinishRenderer(animation["attackLight"].length-0.3f));

		}

	}
	
	private IEnumerator DealDamage(float waitTime, float damage, float atkForce,float colSizeForward, float colSizeSideway)
	{	
		yield return new WaitForSeconds(waitTime);
		GameObject tempCollider = (GameObject)Instantiate(damageCollider,placeholderDamageFront.position,placeholderDamageFront.rotation); 
		DamageDealer dmgDealer = tempCollider.GetComponent<DamageDealer>();
		dmgDealer.damage = damage;
		dmgDealer.position = myTransform.position;
		dmgDealer.force = atkForce;
		// Scale maps sideways to x and forward to z with a fixed height of 3, so the light hit
		// uses a box 6 wide and 10 deep.
		tempCollider.transform.localScale = new Vector3(colSizeSideway,3,colSizeForward);
		
	}
	
	/// <summary>
	/// The empty override replaces the base reaction to a hit, so this minion does nothing extra
	/// when struck.
	/// </summary>
	protected override void TookHit()
	{
		
	}
	
	private IEnumerator FinishCooldown(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		onCooldown = false;		
	}

	private IEnumerator StartRenderer(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		timedRenderer.emit = true;
	}
	
	private IEnumerator FinishRenderer(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		timedRenderer.emit = false;
	}
}
