/*
 * Boss fight logic that rotates through four attacks in fixed order on each AttackTarget call:
 * summoning minions, a ground bash that drops stalactites, a charge at the target, and a series of
 * shockwaves. Start builds a pool of inactive stalactites that the bash reuses. FixedUpdate drives
 * the charge until the boss nears the point it aimed at, or until it hits a stalactite. Most
 * attack steps are timed coroutines that spawn damage colliders, effects or minions after a delay,
 * and the kill grants the boss achievement and asks the level to finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SmithsonStateMachine : BossStateMachine
{
	public AudioClip clipChargeShout;
	public AudioClip clipChargeHammer;
	public AudioClip clipBash;
	public AudioClip clipShockwave;

	public TimedTrailRenderer[] timedRenderer;

	//BASH - KRUSH
	public float bashDamage;
	public float bashForce;
	public float bashTimeDown;
	public int bashStalactiteQuantity;
	public GameObject bashStalactitePrefab;
	public GameObject bashGraphicsPrefab;
	public Transform placeholderBashGraphics;
	public Transform[] bashStalactiteSpawnPoints;
	
	//CHARGE
	public float chargeDamage;
	public float chargeForce;
	public float chargeDizziness;
	public float chargeDistanceToPoint;
	public float chargeSpeed;
	[HideInInspector] public float chargeInitialDrag;
	private Vector3 chargeTargetPosition;
	private Vector3 chargeDirection;
	[HideInInspector] public bool chargingForward;
	
	//SUMMON MINIONS
	public float summoningTime;
	public float summonInterval;
	public GameObject summonMinionPrefab;
	public GameObject summonAuraPrefab;
	public GroundChecker[] summonSpots;
	private GroundChecker[] summonSpotsAvailable;
	private int summonSpotsLeft;
	[HideInInspector] public bool summoning;
	
	//SHOCKWAVE
	public float shockwaveWaves;
	public float shockwaveTimeBetweenWave;
	public float shockwaveDamage;
	public float shockwaveForce;
	public float shockwaveTicks;
	public float shockwaveTimePerTick;
	public float shockwaveRadius;
	public float shockwaveRange;
	public float shockwaveTiredTime;
	public float shockwaveSpeed;
	public GameObject shockwavePrefab;

	//General use vars
	public Transform placeholderAura;
	public Transform placeholderDamageFront;

	private string myName;
	private GameObject damageCollider;
	private SmithsonAnimator smithsonAnimator;
	/// <summary>
	/// Index of the next attack, cycling 0 summon, 1 bash, 2 charge, 3 shockwave, then back to 0.
	/// </summary>
	private int attackType;
	private List<GameObject> stalactites;
	
	void Start()
	{
		myName = name;
		damageCollider = MobileGlobal.damageColliderNPC;
		smithsonAnimator = GetComponent<SmithsonAnimator>();
		chargeInitialDrag = myRigidbody.drag;
		summonSpotsAvailable = new GroundChecker[summonSpots.Length];
		stalactites = new List<GameObject>();


		for (int i = 0; i < bashStalactiteQuantity; i++)
		{
			// Pooled stalactites start at the origin with a random yaw and stay deactivated until
			// a bash moves one into place.
			GameObject newStalactite = (GameObject)Instantiate(bashStalactitePrefab,Vector3.zero,Quaternion.Euler(0,Random.Range(0,180),0));
			SmithsonPilarBehaviour stalactiteBehaviour = newStalactite.GetComponent<SmithsonPilarBehaviour>();
			stalactiteBehaviour.damage = bashDamage;
			stalactiteBehaviour.force = bashForce;
			stalactites.Add(newStalactite);			
			newStalactite.SetActiveRecursively(false);
		}
	}
	
	
	protected override void AttackTarget()
	{
		base.AttackTarget();
		// Every attack starts without facing the target; only the charge and the shockwave turn it
		// back on.
		lookToTarget = false;
		switch (attackType)
		{
			case 0:
				// The available spots are refilled from the full list before each summon, because
				// SummonMonster nulls them out as it tries them.
				for (byte i = 0; i < summonSpotsAvailable.Length; i++)
				{
					summonSpotsAvailable[i] = summonSpots[i];
				}
				summonSpotsLeft = summonSpotsAvailable.Length;
				StartCoroutine(smithsonAnimator.PlayAttackSummon(summoningTime));
				StartCoroutine(SummonAura(animation["attackSummoning"].length));
				StartCoroutine(SummonMonster(animation["attackSummoning"].length));
				break;
			case 1:
				StartCoroutine(smithsonAnimator.PlayAttackBash(bashTimeDown));
				StartCoroutine(DealDamage(1.1f,bashDamage,bashForce,20,20));
				StartCoroutine(SoundManager.PlaySound(clipBash, myTransform, 1.1f));
				StartCoroutine(SummonBashGraphic(1.1f));
				StartCoroutine(CameraSmoothFollow.ShakeCamera(1.1f, 4f));
				// Stalactite i appears i*0.5 s after the bash starts, so there must be at least as
				// many pooled stalactites as spawn points.
				for (byte i = 0; i < bashStalactiteSpawnPoints.Length; i++)
				{
					StartCoroutine(SummonStalactite(i*0.5f, bashStalactiteSpawnPoints[i].position, i));
				}
				break;
			case 2:
				SoundManager.PlaySound(clipChargeShout, myTransform);
				lookToTarget = true;
				chargingForward = true;
				// The target position and direction are fixed here, so the charge runs in a
				// straight line even if the target moves.
				chargeTargetPosition = targetTransform.position;
				chargeDirection = (chargeTargetPosition-myTransform.position).normalized;
				StartCoroutine(smithsonAnimator.PlayAttackCharge());
				break;
			case 3:
				lookToTarget = true;
				StartCoroutine(smithsonAnimator.PlayAttackShockwave(shockwaveTimeBetweenWave*0.5f+shockwaveTimeBetweenWave*shockwaveWaves, shockwaveTiredTime));
				// The loop runs while i is at most shockwaveWaves, so 3 waves with 1 s between
				// them give four bursts at 0.5, 1.5, 2.5 and 3.5 s. The last burst matches the 3.5
				// s passed to the animator.
				for (byte i = 0; i <= shockwaveWaves; i++)
				{
					StartCoroutine(ShockwaveWave(shockwaveTimeBetweenWave*0.5f+i*shockwaveTimeBetweenWave));
				}
				break;
		}
		attackType++;
		if (attackType > 3)
		{
			attackType = 0;
		}
	}
	
	private IEnumerator SummonStalactite(float waitTime, Vector3 stalactitePosition, int stalactiteNumber)
	{
		yield return new WaitForSeconds(waitTime);
		stalactites[stalactiteNumber].SetActiveRecursively(true);
		stalactites[stalactiteNumber].transform.position = stalactitePosition;
	}
	
	private IEnumerator SummonBashGraphic(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		Instantiate(bashGraphicsPrefab, placeholderBashGraphics.position, Quaternion.identity);
	}
	
	private IEnumerator DealDamage(float waitTime, float damage, float atkForce,float colSizeForward, float colSizeSideway)
	{
        yield return new WaitForSeconds(waitTime);
        GameObject tempCollider = (GameObject)Instantiate(
            damageCollider,
            placeholderDamageFront.position,
            placeholderDamageFront.rotation);
        DamageDealer dmgDealer = tempCollider.GetComponent<DamageDealer>();
        dmgDealer.damage = damage;
        dmgDealer.position = myTransform.position;
        dmgDealer.force = atkForce;
        // Scale maps sideways to x and forward to z with a height of 3; the bash and the charge
        // both pass 20 by 20.
        tempCollider.transform.localScale = new Vector3(colSizeSideway,3, colSizeForward);
    }

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		if (chargingForward)
		{
			// Squared lengths are compared to skip a square root; with chargeDistanceToPoint 2 the
			// charge keeps pushing until the boss is within 2 units.
			float distSqr = (chargeTargetPosition-myTransform.position).sqrMagnitude;
			if(distSqr > chargeDistanceToPoint*chargeDistanceToPoint)
			{
				Vector3 newVelocity = chargeDirection*chargeSpeed;
				// The gap between the wanted and current velocity is applied as a force each
				// physics step, steering toward chargeSpeed along the fixed direction.
				myRigidbody.AddForce(newVelocity-myRigidbody.velocity);
			}
			else
			{
				// A drag of 10000 stops the rigidbody almost at once; the tired finish gets half
				// the dizziness time.
				myRigidbody.drag = 10000;
				StartCoroutine(smithsonAnimator.FinishChargeTired(chargeDizziness*0.5f));
				StartCoroutine(SoundManager.PlaySound(clipChargeHammer, myTransform, 0.2f));
				StartCoroutine(DealDamage(0.4f,chargeDamage,chargeForce,20,20));
			}
		}
	}
	
	void OnCollisionEnter(Collision col)
	{
		if(chargingForward)
		{
			// Hitting a stalactite mid-charge ends the charge with the full dizziness time instead
			// of the tired finish.
			if(col.gameObject.tag == "Stalactite")
			{
				myRigidbody.drag = 10000;
				StartCoroutine(smithsonAnimator.FinishChargeDizzy(chargeDizziness));
				// The message goes to the parent of the collider that was hit, and a missing
				// receiver is not an error.
				col.transform.parent.SendMessage("PlayDestroyBrake",0f,SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	private IEnumerator SummonAura(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		Instantiate(summonAuraPrefab,placeholderAura.position,placeholderAura.rotation);
		// Repeats every second for as long as the summoning flag stays set.
		if(summoning)
		{
			StartCoroutine(SummonAura(1));
		}
	}
	
	/// <summary>
	/// Picks random spots until one grounded spot gets a minion or every spot has been tried.
	/// Vector3.one is only used to break the loop. A spot that was already picked, grounded or not,
	/// may be picked again and costs nothing.
	/// </summary>
	private IEnumerator SummonMonster(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		Vector3 tempPosition = Vector3.zero;
		while (tempPosition == Vector3.zero)
		{
			int spotIndex = Random.Range(0, summonSpotsAvailable.Length);
			if (summonSpotsAvailable[spotIndex] != null)
			{
				if (summonSpotsAvailable[spotIndex].grounded)
				{
					tempPosition = summonSpotsAvailable[spotIndex].transform.position;
					Instantiate(summonMinionPrefab, tempPosition, Quaternion.identity);
				}
				summonSpotsAvailable[spotIndex] = null;
				summonSpotsLeft -= 1;
				if (summonSpotsLeft == 0)
				{
					tempPosition = Vector3.one;
				}
			}
			
		}
			
		
		// Another pick follows after summonInterval only while summoning lasts, untried spots
		// remain and the global monster count is below its limit.
		if (summoning && summonSpotsLeft > 0 && MobileGlobal.monstersAlive < MobileGlobal.monstersLimit)
		{
			StartCoroutine(SummonMonster( summonInterval));
		}
	}

	private IEnumerator ShockwaveWave (float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		
		// The burst starts 3.4 units below the boss and aims at the target's current position.
		ShockwaveBurst(targetTransform.position,myTransform.position+new Vector3(0,-3.4f,0));
	}
	
	private void ShockwaveBurst(Vector3 targetPosition, Vector3 initialPosition)
	{
		CameraSmoothFollow.ShakeCamera(2f);
		targetPosition.y = initialPosition.y;
		// The target is flattened to the burst's height and replaced by the point shockwaveRange
		// along that direction. A target straight above or below gives a zero direction, so the
		// wave aims at its own start.
		targetPosition = initialPosition+(targetPosition-initialPosition).normalized*shockwaveRange;	

		GameObject newShockwave = (GameObject)Instantiate(shockwavePrefab,initialPosition,Quaternion.identity); 
		SmithsonShockwaveBehaviour shockwaveBehaviour = newShockwave.GetComponent<SmithsonShockwaveBehaviour>();
		shockwaveBehaviour.damage = shockwaveDamage;
		shockwaveBehaviour.force = shockwaveForce;
		shockwaveBehaviour.bossName = myName;
		shockwaveBehaviour.targetPos = targetPosition;
        shockwaveBehaviour.speed = shockwaveSpeed;
		shockwaveBehaviour.clipBlast = clipShockwave;
	}
	
	private IEnumerator StartRenderer(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		for (byte i = 0; i < timedRenderer.Length; i++)
		{
			timedRenderer[i].emit = true;
		}
	}
	
	private IEnumerator FinishRenderer(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		for (byte i = 0; i < timedRenderer.Length; i++)
		{
			timedRenderer[i].emit = false;
		}
	}
	
	protected override void KillingBlow()
	{
		base.KillingBlow();
		// The unlocked flag keeps the boss achievement from being granted again on later kills.
		if(MobileStats.bossKilledAchievements["smithson"].unlocked == false)
		{
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.bossKilledAchievements["smithson"].text, MobileStats.bossKilledAchievements["smithson"].icon, MobileStats.bossKilledAchievements["smithson"].points));
			MobileStats.bossKilledAchievements["smithson"].unlocked = true;
		}
		// The RequiredScripts object is looked up by name on each kill, and FinishLevel is sent to
		// it without requiring a receiver.
		GameObject.Find("RequiredScripts").SendMessage("FinishLevel", SendMessageOptions.DontRequireReceiver);
	}

}
