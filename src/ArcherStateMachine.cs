using UnityEngine;
using System.Collections;

/// <summary>
/// Ranged enemy that launches an ArcherProjectileBehaviour arrow from placeholderArrow.
/// </summary>
public class ArcherStateMachine : BasicStateMachine
{
	//Sound for audio
	public AudioClip				clipAttack;
	//Animator
	private ArcherAnimator			archerAnimator;


	//Overwrites duplicated variables from parent contents
	public GameObject				arrowPrefab;
	public float					projectileSpeed;
	public Transform 				placeholderArrow;
	public float 					force;

	/// <summary>
	/// Start function -- variable setup
	/// </summary>
	void Start ()
	{
		archerAnimator = GetComponent<ArcherAnimator>();
		SoundManager.PlaySound(SoundManager.clipEnemyFallingLittle,myTransform);
	}

	/// <summary>
	/// Overwrites the Attack target of the parent class.
	/// Launches an arrow at the target's position.
	/// </summary>
	protected override void AttackTarget()
	{
		base.AttackTarget();
		//Plays the animation, launches projectile, sets its stats & movement init.
		archerAnimator.PlayAttack();
		// The 0.7 second delay lines the release up with the attack animation; target is read as a
		// Transform, so the arrow aims where the target is at launch.
		StartCoroutine(LaunchArrow(0.7f,atkDamage,projectileSpeed,targetTransform));
	}

	/// <summary>
	/// Coroutine to launch an arrow with a certain waitTime at certain amount of damage at certain speed.
	/// Arrow fires at a certain point of reference.
	/// </summary>
	/// <returns>The arrow.</returns>
	/// <param name="waitTime">Wait time.</param>
	/// <param name="damage">Damage.</param>
	/// <param name="speed">Speed.</param>
	/// <param name="targetPosition">Target position.</param>
	private IEnumerator LaunchArrow(float waitTime, float damage, float speed, Transform targetPosition)
	{

		yield return new WaitForSeconds(waitTime);
		//Instantiates and sets up the arrow.
		GameObject tempArrow = (GameObject)Instantiate(arrowPrefab,Vector3.zero,Quaternion.identity);
		// Parenting first lets the zeroed local scale, rotation and position snap the arrow onto
		// the bow placeholder.
		tempArrow.transform.parent = placeholderArrow.transform;
		tempArrow.transform.localScale = Vector3.one;
		tempArrow.transform.localEulerAngles = Vector3.zero;
		tempArrow.transform.localPosition = Vector3.zero;
		ArcherProjectileBehaviour projectileBehaviour = tempArrow.GetComponent<ArcherProjectileBehaviour>();
		projectileBehaviour.damage = damage;
		projectileBehaviour.speed = speed;
		projectileBehaviour.targetPosition = targetPosition;
		// Zero wait because the launch delay already happened in this coroutine.
		projectileBehaviour.waitTime = 0;
		projectileBehaviour.force = force;
		// Set before the detach below; the arrow keeps its own reference.
		projectileBehaviour.shooterCollider = myCollider;		
		SoundManager.PlaySound(clipAttack,myTransform);
		//Detaches the arrow from this child's transform.
		if(tempArrow)
		{
			// Detached so the arrow no longer follows the archer once it flies.
			tempArrow.transform.parent = null;
		}
	}

	/// <summary>
	/// Increments the MobileStats counter should the archer die.
	/// Checks for achievements on archers killed.
	/// </summary>
	protected override void KillingBlow()
	{
		base.KillingBlow();
		MobileStats.archersKilled ++;
		//Achievement quota check
		if(MobileStats.archersKilled == 10)
		{
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(
						   MobileStats.archersKilledAchievements[0].text, 
						   MobileStats.archersKilledAchievements[0].icon, 
						   MobileStats.archersKilledAchievements[0].points));
			MobileStats.archersKilledAchievements[0].unlocked = true;
		}
		else if(MobileStats.archersKilled == 50)
		{
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(
						   MobileStats.archersKilledAchievements[1].text, 
						   MobileStats.archersKilledAchievements[1].icon, 
						   MobileStats.archersKilledAchievements[1].points));
			MobileStats.archersKilledAchievements[1].unlocked = true;
		}
		else if(MobileStats.archersKilled == 100)
		{
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(
						   MobileStats.archersKilledAchievements[2].text, 
						   MobileStats.archersKilledAchievements[2].icon, 
						   MobileStats.archersKilledAchievements[2].points));
			MobileStats.archersKilledAchievements[2].unlocked = true;
		}
		else if(MobileStats.archersKilled == 250)
		{
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(
						   MobileStats.archersKilledAchievements[3].text, 
						   MobileStats.archersKilledAchievements[3].icon, 
						   MobileStats.archersKilledAchievements[3].points));
			MobileStats.archersKilledAchievements[3].unlocked = true;
		}
		else if(MobileStats.archersKilled == 500)
		{
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(
						   MobileStats.archersKilledAchievements[4].text, 
						   MobileStats.archersKilledAchievements[4].icon, 
						   MobileStats.archersKilledAchievements[4].points));
			MobileStats.archersKilledAchievements[4].unlocked = true;
		}
		else if(MobileStats.archersKilled == 1000)
		{
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(
						   MobileStats.archersKilledAchievements[5].text, 
						   MobileStats.archersKilledAchievements[5].icon, 
						   MobileStats.archersKilledAchievements[5].points));
			MobileStats.archersKilledAchievements[5].unlocked = true;
		}
	}
	
}
