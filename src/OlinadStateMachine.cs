using UnityEngine;
using System.Collections;

public class OlinadStateMachine : BossStateMachine {	
	// Audio clips
	public AudioClip clipAppearingVoice;
	public AudioClip clipSmokeBomb;
	public AudioClip clipGroundedSword;
	public AudioClip clipSwordSwing;
	public AudioClip clipCrossbowBolt;
	
	// Trail renderers
	public TimedTrailRenderer[] timedRenderer;

	// Melee attack
	public float atkDamage;
	public float attackForce;
	public Transform placeholderDamageFront;

	// Summoning attack
	public float timeSummoning;
	public Transform placeholderAura;
	public GameObject auraPrefab;
	[HideInInspector]public bool summoning;
	public GameObject minionPrefab;
	public float summonInterval;
	public GroundChecker[] summonSpots;
	private GroundChecker[] summonSpotsAvailable;
	private int spotsLeft;
	
	// Shooting attack
	public GameObject arrowPrefab;
	public Transform placeholderArrow;
	public float shootDamage;
	public float timeStuck;
	public float shootForce;
	public float shootSpeed;
	public float timeShooting;

	private bool attackSummon;

	// Misc
	private bool onCooldown;
	private OlinadAnimator olinadAnimator;
	private GameObject damageCollider;
	[HideInInspector]public bool invisible;
	private float visibility;
	public Renderer[] myMats;
	public Renderer myShadow;
	[HideInInspector]public bool shooting;
	private HealthBarHealthBehaviour healthBarBehaviour;
	
	// Start is called once on the frame when the script is enabled, just before any of the Update methods have been called
	private void Start () {
		healthBarBehaviour = GetComponent<HealthBarHealthBehaviour>();

		damageCollider = MobileGlobal.damageColliderNPC;
		olinadAnimator = GetComponent<OlinadAnimator>();
		
		visibility = 0f;
		invisible = false;
		attackSummon = true;
		
		summonSpotsAvailable = new GroundChecker[summonSpots.Length];
	}

	// Enables attacks depending on the situations, and starts the routines for each attack
	protected override void AttackTarget () {
		base.AttackTarget();

		lookToTarget = false;
		
		invisible = false;
		gameObject.layer = LayerMask.NameToLayer("Enemy");
		
		// Each attack alternates between the summon and the crossbow branch, since attackSummon is
		// flipped at the end of this method.
		if (attackSummon) {
			// Refills the pool of spots every summon attack, so each spot can be used once per
			// attack; the byte index limits this to 255 spots.
			for (byte i = 0; i < summonSpotsAvailable.Length; i ++)
				summonSpotsAvailable[i] = summonSpots[i];
			spotsLeft = summonSpotsAvailable.Length;
			
			StartCoroutine(olinadAnimator.PlayAttackSummon(timeSummoning));
			// Aura and minions start only once the ambushSummon clip has played through, then
			// repeat while summoning stays set.
			StartCoroutine(SummonAura(animation["ambushSummon"].length));
			StartCoroutine(SummonMonster(animation["ambushSummon"].length));
			
			StartCoroutine(StartRenderer (0.2f));
			StartCoroutine(SoundManager.PlaySound(clipSwordSwing, myTransform, 0.5f));
			StartCoroutine(SoundManager.PlaySound(clipSwordSwing, myTransform, 0.55f));
			StartCoroutine(DealDamage (0.6f, atkDamage, attackForce, 40f, 40f));
			StartCoroutine(FinishRenderer (0.7f));
		}
		else {
			StartCoroutine(olinadAnimator.PlayAttackShoot(timeStuck, timeShooting));
			
			StartCoroutine(StartRenderer(0.2f));
			StartCoroutine(SoundManager.PlaySound(clipSwordSwing, myTransform, 0.35f));
			StartCoroutine(SoundManager.PlaySound(clipSwordSwing, myTransform, 0.4f));
			StartCoroutine(DealDamage (0.5f, atkDamage, attackForce, 40f, 40f));
			StartCoroutine(FinishRenderer (0.9f));
			// The first bolt waits for the ambushFire clip (minus 0.12 s), the stuck time and the
			// crossbow clip; e.g. clips of 1.0 s and 0.5 s with timeStuck 2 give 3.38 s.
			StartCoroutine(LaunchArrow (animation["ambushFire"].length - 0.12f + timeStuck + animation["ambushFireCrossbow"].length));
		}
		
		// Both branches clear invisible above, so the fade-in in Update starts with every attack.
		SoundManager.PlaySound(clipAppearingVoice, myTransform);
		attackSummon = !attackSummon;
	}

	// Creates a damage box collider after a certain amount of time in its front
	private IEnumerator DealDamage (float waitTime, float damage, float atkForce, float colSizeForward, float colSizeSideway) {
		yield return new WaitForSeconds (waitTime);
		
		GameObject tempCollider = (GameObject)Instantiate(damageCollider, placeholderDamageFront.position, placeholderDamageFront.rotation);
		DamageDealer dmgDealer = tempCollider.GetComponent<DamageDealer>();
		dmgDealer.damage = damage;
		dmgDealer.position = myTransform.position;
		dmgDealer.force = atkForce;
		// x is the sideways size and z the forward size, so the box reaches ahead of
		// placeholderDamageFront.
		tempCollider.transform.localScale = new Vector3(colSizeSideway, 3f, colSizeForward);
	}

	// Launches an arrow after a certain amount of time, and keeps launching them while shooting
	private IEnumerator LaunchArrow (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		SoundManager.PlaySound(clipCrossbowBolt, myTransform);
		GameObject tempArrow = (GameObject)Instantiate(arrowPrefab, placeholderArrow.position, placeholderArrow.rotation);
		OlinadProjectileBehaviour projectileBehaviour = tempArrow.GetComponent<OlinadProjectileBehaviour>();
		projectileBehaviour.damage = shootDamage;
		projectileBehaviour.speed = shootSpeed;
		projectileBehaviour.targetPosition = targetTransform;
		projectileBehaviour.force = shootForce;
		
		// Repeats every 0.3 s for as long as shooting stays set, so clearing shooting ends the
		// volley after at most one more bolt.
		if (shooting)
			StartCoroutine(LaunchArrow (0.3f));
	}
	
	// Summons an aura after a certain amount of time when Summoning the minions
	private IEnumerator SummonAura (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		Instantiate(auraPrefab, placeholderAura.position, placeholderAura.rotation);
		
		if (summoning)
			StartCoroutine(SummonAura(1f));
	}

	// Summon a monster each certain amount of time while summoning flag is checked
	private IEnumerator SummonMonster (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		Vector3 tempPosition = Vector3.zero;
		// Vector3.zero marks "no spot chosen yet"; Vector3.one is only a value to leave the loop
		// once every spot is used.
		while (tempPosition == Vector3.zero) {
			int spotIndex = Random.Range(0, summonSpotsAvailable.Length);
			if (summonSpotsAvailable[spotIndex] != null) {
				if (summonSpotsAvailable[spotIndex].grounded) {
					tempPosition = summonSpotsAvailable[spotIndex].transform.position;
					Instantiate(minionPrefab, tempPosition, Quaternion.identity);
				}
				// Nulls and counts down every spot that is picked, grounded or not, so no spot is
				// picked twice in one attack and spotsLeft reaching 0 ends the search.
				summonSpotsAvailable[spotIndex] = null;
				spotsLeft--;
				if (spotsLeft == 0)
					tempPosition = Vector3.one;
			}
		}
		
		// Stops when summoning ends, when the spots run out or when the global monster limit is
		// reached.
		if (summoning && spotsLeft > 0 && MobileGlobal.monstersAlive < MobileGlobal.monstersLimit)
			StartCoroutine(SummonMonster(summonInterval));
	}

	// Starts the renderers after a certain amount of time
	private IEnumerator StartRenderer (float waitTime) {
		yield return new WaitForSeconds (waitTime);
		
		byte i = 0;
		// byte index, so only the first 255 renderers can be reached.
		while (i < timedRenderer.Length) {
			timedRenderer[i].emit = true;
			i ++;
		}
	}

	// Stops the renderers after a certain amount of time
	private IEnumerator FinishRenderer (float waitTime) {
		yield return new WaitForSeconds (waitTime);
		
		byte i = 0;
		while(i < timedRenderer.Length) {
			timedRenderer[i].emit = false;
			i ++;
		}
	}

	// Hides our health bar while invisible and fades the visibility in or out
	protected override void Update () {
		base.Update();
		
		if (invisible) {
			// Hides the health bar once, as soon as it's still active while invisible.
			if (healthBarBehaviour.gameObject.active)
				StartCoroutine(healthBarBehaviour.SetInvisible(0f));
			
			// Fades alpha by one unit per second, so a full fade-out takes about 1 s; alpha can
			// dip slightly below 0 on the last frame.
			if (visibility > 0f) {
				visibility -= Time.deltaTime;
				for (byte i = 0; i < myMats.Length; i ++) {
					myMats[i].material.SetColor("_TintColor", new Color(0.5f,0.5f,0.5f,visibility));
				}
				myShadow.material.SetColor("_TintColor", new Color(0.5f,0.5f,0.5f,visibility));
			}
		}
		else if (visibility < 1f) {
			visibility += Time.deltaTime;
			for (byte i = 0; i < myMats.Length; i ++) {
				myMats[i].material.SetColor("_TintColor", new Color(0.5f,0.5f,0.5f,visibility));
			}
			myShadow.material.SetColor("_TintColor", new Color(0.5f,0.5f,0.5f,visibility));
		}
	}

	// Unlocks the achievement, sends a message so the game knows it's done
	protected override void KillingBlow () {
		base.KillingBlow();
		
		// Unlocks only once; the flag is set right after the unlock coroutine is started so later
		// kills skip it.
		if (!MobileStats.bossKilledAchievements["olinad"].unlocked) {
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.bossKilledAchievements["olinad"].text, MobileStats.bossKilledAchievements["olinad"].icon, MobileStats.bossKilledAchievements["olinad"].points));
			MobileStats.bossKilledAchievements["olinad"].unlocked = true;
		}
		
		// DontRequireReceiver keeps the message from failing if nothing handles FinishLevel; Find
		// still expects a "RequiredScripts" object to exist.
		GameObject.Find("RequiredScripts").SendMessage("FinishLevel", SendMessageOptions.DontRequireReceiver);
	}
}
