using UnityEngine;

/// <summary>
/// Enemy that explodes on its first attack and damages itself to die.
/// </summary>
public class BomberStateMachine : BasicStateMachine
{	
	//Sound for audio
	public 	AudioClip 				clipAttack;
	public AudioClip				clipWalking;
	
	//Overwrites duplicated variables from parent contents
	public float					attackForce;
	
	//Animator
	private BomberAnimator			bomberAnimator;
	
	//Prefab for autoDestruction
	public GameObject				bomberParticle;
	
	//Particle spawning point
	public Transform				particleTransform;
	
	//cache
	private GameObject				damageCollider;

	//audio optimization
	private AudioSource[]	attackSource;
	
	// Set while the bomber's own attack damages it, so its death adds no second explosion.
	private bool					selfDestructing;

	/// <summary>
	/// Start function - variable setup
	/// </summary>
	void Start ()
	{
		damageCollider = MobileGlobal.damageColliderNPC;
		bomberAnimator = GetComponent<BomberAnimator>();
		// A negative chance disables taunting.
		tauntChance = -1;
		// A single preattached source is reused so repeated attacks never stack the sound.
		attackSource = SoundManager.AttachAudioSources(clipAttack, myTransform, 1);
	}
	
	/// <summary>
	/// Overwrites parent Attack target but does nothing special.
	/// </summary>
	protected override void AttackTarget()
	{
		base.AttackTarget();
		//Play animation and spawn damage - also springs the audio on the attack
		bomberAnimator.PlayAttack();
		if(!attackSource[0].isPlaying)
		{
			attackSource[0].Play();
		}
		// The explosion area is 16 by 16.
		DealDamage(atkDamage,16,16);
	}

	/// <summary>
	/// Deals damage to things within the hit area.
	/// </summary>
	/// <param name="damage">Damage.</param>
	/// <param name="colSizeForward">Col size forward.</param>
	/// <param name="colSizeSideway">Col size sideway.</param>
	private void DealDamage (float damage, float colSizeForward, float colSizeSideway)
	{
		//Spawns particle effects for attacking damage dealer
		Instantiate(bomberParticle, 
				particleTransform.position, 
				particleTransform.rotation);
		GameObject tempCollider = null;
		//This collider will deal damage to whatever it hits.
		tempCollider = (GameObject)Instantiate(damageCollider,
			myTransform.position,
				myTransform.rotation);
		DamageDealer dmgDealer = tempCollider.GetComponent<DamageDealer>();
		dmgDealer.damage = damage;
		dmgDealer.position = myTransform.position;
		dmgDealer.force = attackForce;
		// Height is fixed at 3, matching the bee mage's nova.
		tempCollider.transform.localScale = new Vector3(colSizeSideway,3, colSizeForward);
		
		//Self destructs
		selfDestructing = true;
		gameObject.SendMessage("TakeDamage",damage,SendMessageOptions.DontRequireReceiver);
		selfDestructing = false;
	}

	/// <summary>
	/// Increments the MobileStats counter should the bomber die.
	/// Checks for achievements on bombers killed.
	/// </summary>
	protected override void KillingBlow()
	{
		//Spawns the explosion particles on death
		base.KillingBlow();
		// Death spawns an explosion, so a bomber killed before attacking still bursts; one that its
		// own attack kills has burst there already.
		if(!selfDestructing)
			Instantiate(bomberParticle, 
				particleTransform.position, 
				particleTransform.rotation);		
		MobileStats.bombersKilled ++;
		LoopUntilToldTo walkingLoop = GetComponentInChildren<LoopUntilToldTo>();
		if(walkingLoop)
		{
			Destroy(walkingLoop.gameObject);
		}
		if(MobileStats.bombersKilled == 10)
		{
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(
						   MobileStats.bombersKilledAchievements[0].text, 
						   MobileStats.bombersKilledAchievements[0].icon, 
						   MobileStats.bombersKilledAchievements[0].points));
			MobileStats.bombersKilledAchievements[0].unlocked = true;
		}
		else if(MobileStats.bombersKilled == 50)
		{
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(
						   MobileStats.bombersKilledAchievements[1].text, 
						   MobileStats.bombersKilledAchievements[1].icon, 
						   MobileStats.bombersKilledAchievements[1].points));
			MobileStats.bombersKilledAchievements[1].unlocked = true;
		}
		else if(MobileStats.bombersKilled == 100)
		{
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(
						   MobileStats.bombersKilledAchievements[2].text, 
						   MobileStats.bombersKilledAchievements[2].icon, 
						   MobileStats.bombersKilledAchievements[2].points));
			MobileStats.bombersKilledAchievements[2].unlocked = true;
		}
		else if(MobileStats.bombersKilled == 250)
		{
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(
						   MobileStats.bombersKilledAchievements[3].text, 
						   MobileStats.bombersKilledAchievements[3].icon, 
						   MobileStats.bombersKilledAchievements[3].points));
			MobileStats.bombersKilledAchievements[3].unlocked = true;
		}
		else if(MobileStats.bombersKilled == 500)
		{
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(
						   MobileStats.bombersKilledAchievements[4].text, 
						   MobileStats.bombersKilledAchievements[4].icon, 
						   MobileStats.bombersKilledAchievements[4].points));
			MobileStats.bombersKilledAchievements[4].unlocked = true;
		}
		else if(MobileStats.bombersKilled == 1000)
		{
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(
						   MobileStats.bombersKilledAchievements[5].text, 
						   MobileStats.bombersKilledAchievements[5].icon, 
						   MobileStats.bombersKilledAchievements[5].points));
			MobileStats.bombersKilledAchievements[5].unlocked = true;
		}
	}
	
	/// <summary>
	/// Overwrites the tookHit functions
	/// Nothing special right now
	/// </summary>
	protected override void TookHit()
	{
	}
}
