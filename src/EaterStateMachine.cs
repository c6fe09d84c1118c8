/*
 * Ranged attack logic for the eater: off cooldown it fires a heavy volley and starts the cooldown,
 * otherwise it fires a light volley, while the animator plays the matching clip. Projectiles are
 * spawned one by one at a muzzle transform and aimed at a scattered point around the target. A
 * kill counter unlocks achievements at set totals.
 */
using UnityEngine;
using System.Collections;

public class EaterStateMachine : BasicStateMachine
{
	private EaterAnimator eaterAnimator;
	
	public AudioClip clipAttackLight;
	public AudioClip clipAttackHeavy;
	public float heavyProjectiles;
	public float lightProjectiles;
	public float cooldownHeavy;
	public float force;
	public float projectileSpeed;
	public GameObject eaterProjectile;
	public Transform placeholderDamageProjectile;
	
	private bool onCooldown = false;
	
	void Start ()
	{
		eaterAnimator = GetComponent<EaterAnimator>();
        // Starts the big falling clip as the eater enters play.
        SoundManager.PlaySound(SoundManager.clipEnemyFallingBig, myTransform);
	}
	
	protected override void AttackTarget()
	{
		base.AttackTarget();
		
		if(!onCooldown)
		{
			eaterAnimator.PlayHeavyAttack();
			StartCoroutine(SoundManager.PlaySound(clipAttackHeavy, myTransform, 1.2f));
			// The heavy volley starts 1.3 s into the attack and the light one at 0.3 s; their
			// counts come from heavyProjectiles and lightProjectiles.
			StartCoroutine(ShootProjectile(1.3f, atkDamage, projectileSpeed,heavyProjectiles));
			onCooldown = true;
			StartCoroutine(FinishCooldown(cooldownHeavy));
		}
		else
		{
			eaterAnimator.PlayLightAttack();
			StartCoroutine(SoundManager.PlaySound(clipAttackLight, myTransform, 0.2f));
			StartCoroutine(ShootProjectile(0.3f,atkDamage, projectileSpeed,lightProjectiles));			
		}
		
	}
	
	private IEnumerator ShootProjectile(float waitTime, float damage, float speed, float quantity)
	{
		yield return new WaitForSeconds(waitTime);

		// The loop counts against a float, so a quantity of 2.5 fires three projectiles. With
		// heavyProjectiles 5 the shots go out at 1.35 s through 1.55 s, 0.05 s apart.
		for (byte i = 0; i < quantity; i++)
		{
			yield return new WaitForSeconds(0.05f);
			GameObject tempProjectile = (GameObject)Instantiate(eaterProjectile,placeholderDamageProjectile.position,placeholderDamageProjectile.rotation); 
			EaterProjectileBehaviour projectileBehaviour = tempProjectile.GetComponent<EaterProjectileBehaviour>();
			projectileBehaviour.damage = damage;
			// Each shot keeps between 70% and 100% of the speed, and its aim point is offset up to
			// 3 units on x and z, so a volley spreads out.
			projectileBehaviour.speed = speed*Random.Range(0.7f,1.0f);
			// The target position is read as each shot fires, so later shots follow a moving
			// target.
			projectileBehaviour.direction = ((targetTransform.position + new Vector3(Random.Range(-3f,3f),0,Random.Range(-3f,3f)))-placeholderDamageProjectile.position).normalized;
			projectileBehaviour.force = force;
		}
	}	
	
	private IEnumerator FinishCooldown(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		onCooldown = false;		
	}

	protected override void KillingBlow()
	{
		base.KillingBlow();
		MobileStats.eatersKilled++;
		// Tiers fire only on the kill that makes the total exactly 10, 50, 100, 250, 500 or 1000,
		// using entries 0 to 5 of the achievement list.
		if(MobileStats.eatersKilled == 10)
		{
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.eatersKilledAchievements[0].text, MobileStats.eatersKilledAchievements[0].icon, MobileStats.eatersKilledAchievements[0].points));
			MobileStats.eatersKilledAchievements[0].unlocked = true;
		}
		else if(MobileStats.eatersKilled == 50)
		{			
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.eatersKilledAchievements[1].text, MobileStats.eatersKilledAchievements[1].icon, MobileStats.eatersKilledAchievements[1].points));
			MobileStats.eatersKilledAchievements[1].unlocked = true;
		}
		else if(MobileStats.eatersKilled == 100)
		{			
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.eatersKilledAchievements[2].text, MobileStats.eatersKilledAchievements[2].icon, MobileStats.eatersKilledAchievements[2].points));
			MobileStats.eatersKilledAchievements[2].unlocked = true;
		}
		else if(MobileStats.eatersKilled == 250)
		{			
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.eatersKilledAchievements[3].text, MobileStats.eatersKilledAchievements[3].icon, MobileStats.eatersKilledAchievements[3].points));
			MobileStats.eatersKilledAchievements[3].unlocked = true;
		}
		else if(MobileStats.eatersKilled == 500)
		{			
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.eatersKilledAchievements[4].text, MobileStats.eatersKilledAchievements[4].icon, MobileStats.eatersKilledAchievements[4].points));
			MobileStats.eatersKilledAchievements[4].unlocked = true;
		}
		else if(MobileStats.eatersKilled == 1000)
		{			
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.eatersKilledAchievements[5].text, MobileStats.eatersKilledAchievements[5].icon, MobileStats.eatersKilledAchievements[5].points));
			MobileStats.eatersKilledAchievements[5].unlocked = true;
		}
	}	
}
