using UnityEngine;
using System.Collections;

/// <summary>
/// Enemy that switches between a close-range fire nova on cooldown and a fireball at range.
/// </summary>
public class BeeMageStateMachine : BasicStateMachine
{
	//Sound for audio
	public AudioClip 				clipFlyingLoop;
	public AudioClip				clipAttackLight;
	public AudioClip				clipAttackHeavy;

	//Animator
	private BeeMageAnimator			beeMageAnimator;
	
	//Overwrites duplicated variables from parent contents
	public float					attackRangeMin;
	public float					cooldownAoe;
	public float					force;
	public float					projectileSpeed;
	/// <summary>
	/// Counts down in Update; the nova is only allowed at zero or below.
	/// </summary>
	private float					cooldownAoeTimer;
	
	//Prefabs for the two attacks
	public GameObject 				beeMageProjectile;
	public GameObject				beeMageFireNova;
	
	//Various transform placeholders
	private GameObject				damageDealer;
	public Transform				placeholderDamageAOE;
	public Transform				placeholderDamageProjectile;

	/// <summary>
	/// Start function - Setsup variables and start sound
	/// </summary>
	void Start () 
	{
		// Looping flight sound; KillingBlow destroys the LoopUntilToldTo child this call creates.
		SoundManager.PlaySound(clipFlyingLoop,myTransform,true);
		damageDealer = MobileGlobal.damageColliderNPC;	
		beeMageAnimator = GetComponent<BeeMageAnimator>();
		SoundManager.PlaySound(SoundManager.clipEnemyFallingLittle,myTransform);
	}

	protected override void Update()
	{
		base.Update();
		if(cooldownAoeTimer > 0)
		{
			cooldownAoeTimer -= Time.deltaTime;
		}
	}
		
	/// <summary>
	/// Overwrites the attack function of the Basic StateMachine
	/// Decides whether to use the projectile attack or the NOVA attack
	/// </summary>
	protected override void AttackTarget()
	{
		base.AttackTarget();
		//Calculates the distance away from the target
		float sqrDistance =(targetTransform.position - myTransform.position).sqrMagnitude;
		//Performs an AOE attack if the target is close and there is no short cooldown
		if(sqrDistance < attackRangeMin * attackRangeMin && cooldownAoeTimer <= 0)
		{
			//Plays Heavy animations, plays sounds, deals delayed damage
			beeMageAnimator.PlayHeavyAttack();
			StartCoroutine(SoundManager.PlaySound(clipAttackHeavy,myTransform,0.5f));
			// The nova hits 1.5 times atkDamage half a second after the cast, over an 8 by 8 area;
			// with atkDamage 10 it deals 15.
			StartCoroutine(DealDamage(0.5f,atkDamage*1.5f,8f,8f));
			// The cooldown restarts when the nova is cast, not when it lands.
			cooldownAoeTimer = cooldownAoe;
		}
		//Fires a projectile otherwise
		else
		{
			//Plays Light attack animations, plays sounds, fires projectile
			beeMageAnimator.PlayLightAttack();
			StartCoroutine(SoundManager.PlaySound(clipAttackLight,myTransform,0.1f));
			// Direction is read now, from the spawn point, so the fireball flies to where the
			// target was when the cast began.
			StartCoroutine(ShootProjectile(0.1f,atkDamage,((targetTransform.position - placeholderDamageProjectile.position).normalized),projectileSpeed));
		}
	}

	/// <summary>
	/// Coroutine to show the NOVA effect and then deal damage to the targets in a certain area.
	/// </summary>
	/// <returns>The damage.</returns>
	/// <param name="waitTime">Wait time.</param>
	/// <param name="damage">Damage.</param>
	/// <param name="colSizeForward">Col size forward.</param>
	/// <param name="colSizeSideway">Col size sideway.</param>
	private IEnumerator DealDamage(float waitTime, float damage, float colSizeForward, float colSizeSideway)
	{
		//Creates the visuals for the NOVA attack
		GameObject tempParticle = (GameObject)Instantiate(beeMageFireNova,
				placeholderDamageAOE.position,
				Quaternion.identity);
		
		// The visual plays first; damage spawns only after the delay.
		yield return new WaitForSeconds(waitTime);
		GameObject tempCollider = null;
		//This collider will deal damage to whatever it hits.
		tempCollider = (GameObject)Instantiate(damageDealer,
			placeholderDamageAOE.position,
			placeholderDamageAOE.rotation);
		DamageDealer dmgDealer = tempCollider.GetComponent<DamageDealer>();
		dmgDealer.damage = damage;
		// Damage origin is the mage, so knockback pushes away from it.
		dmgDealer.position = myTransform.position;
		// The nova pushes 1.5 times harder than the fireball.
		dmgDealer.force = force * 1.5f;
		// x is the sideways size and z the forward size; height is fixed at 3.
		tempCollider.transform.localScale = new Vector3(colSizeSideway,3.0f, colSizeForward);
		// The nova visual is removed two seconds after the damage is spawned.
		yield return new WaitForSeconds(2f);
		Destroy(tempParticle);
	}
	
	/// <summary>
	/// Coroutine to create damage on contact projectile.
	/// </summary>
	/// <returns>The projectile.</returns>
	/// <param name="waitTime">Wait time.</param>
	/// <param name="damage">Damage.</param>
	/// <param name="direction">Direction.</param>
	/// <param name="speed">Speed.</param>
	private IEnumerator ShootProjectile(float waitTime, float damage, Vector3 direction, float speed)
	{
		yield return new WaitForSeconds(waitTime);
		GameObject tempProjectile = (GameObject)Instantiate(beeMageProjectile,placeholderDamageProjectile.position,placeholderDamageProjectile.rotation);
		BeeMageProjectileBehaviour projectileBehaviour = tempProjectile.GetComponent<BeeMageProjectileBehaviour>();
		projectileBehaviour.damage = damage;
		projectileBehaviour.speed = speed;
		projectileBehaviour.direction = direction;
		projectileBehaviour.force = force;
	}	
	
	/// <summary>
	/// Increments the MobileStats counter should the beemage die.
	/// Checks for achievements on beemages killed.
	/// </summary>
	protected override void KillingBlow()
	{
		// The looping flight sound must be gone before death handling runs.
		Destroy(GetComponentInChildren<LoopUntilToldTo>().gameObject);
		base.KillingBlow();
		MobileStats.beeMagesKilled ++;
		//Achievement check
		if(MobileStats.beeMagesKilled == 10)
		{
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(
						   MobileStats.beeMagesKilledAchievements[0].text, 
						   MobileStats.beeMagesKilledAchievements[0].icon, 
						   MobileStats.beeMagesKilledAchievements[0].points));
			MobileStats.beeMagesKilledAchievements[0].unlocked = true;
		}
		else if(MobileStats.beeMagesKilled == 50)
		{
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(
						   MobileStats.beeMagesKilledAchievements[1].text, 
						   MobileStats.beeMagesKilledAchievements[1].icon, 
						   MobileStats.beeMagesKilledAchievements[1].points));
			MobileStats.beeMagesKilledAchievements[1].unlocked = true;
		}
		else if(MobileStats.beeMagesKilled == 100)
		{
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(
						   MobileStats.beeMagesKilledAchievements[2].text, 
						   MobileStats.beeMagesKilledAchievements[2].icon, 
						   MobileStats.beeMagesKilledAchievements[2].points));
			MobileStats.beeMagesKilledAchievements[2].unlocked = true;
		}
		else if(MobileStats.beeMagesKilled == 250)
		{
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(
						   MobileStats.beeMagesKilledAchievements[3].text, 
						   MobileStats.beeMagesKilledAchievements[3].icon, 
						   MobileStats.beeMagesKilledAchievements[3].points));
			MobileStats.beeMagesKilledAchievements[3].unlocked = true;
		}
		else if(MobileStats.beeMagesKilled == 500)
		{
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(
						   MobileStats.beeMagesKilledAchievements[4].text, 
						   MobileStats.beeMagesKilledAchievements[4].icon, 
						   MobileStats.beeMagesKilledAchievements[4].points));
			MobileStats.beeMagesKilledAchievements[4].unlocked = true;
		}
		else if(MobileStats.beeMagesKilled == 1000)
		{
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(
						   MobileStats.beeMagesKilledAchievements[5].text, 
						   MobileStats.beeMagesKilledAchievements[5].icon, 
						   MobileStats.beeMagesKilledAchievements[5].points));
			MobileStats.beeMagesKilledAchievements[5].unlocked = true;
		}
	}
}
