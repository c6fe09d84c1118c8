/*
 * Runs a ground enemy's AI each physics step. It checks falling and grounding first. With a
 * target, it chases until inside attackRange and attacks once the cooldown has run out; with no
 * target, it starts a ClosestEnemyCheck search. Movement is a force that steers the rigidbody
 * velocity toward the wanted velocity, and LateUpdate turns the enemy to face the target.
 * BasicAnimator reads and writes the public flags moving, falling, attacking and dead. TookHit and
 * KillingBlow start its coroutines on this component and play pooled sounds, and a killing blow
 * also adds loot and updates the global monster counters.
 */
using UnityEngine;
using System.Collections;

public class BasicStateMachine : MonoBehaviour {
	
	public AudioClip[] clipTakingDamage;
	public AudioClip[] clipDying;
	public AudioClip clipLanding;
	
	public float goldValue;
	public float experienceValue;
	public float attackRange;
	public float movementSpeed;
	public float atkDamage;
	public float atkCooldown;
	
	protected Transform myTransform;
	private Rigidbody myRigidbody;
	[HideInInspector]
	public Transform targetTransform;
	[HideInInspector]
	public HealthHandler targetHealthHandler;
	[HideInInspector]
	public bool lookingForTarget;
	[HideInInspector]
	public bool movementLocked;
	private Vector3 movementDirection;
	private Vector3 facingDirection;
	[HideInInspector]
	public bool moving;
	[HideInInspector]
	public bool falling;
	[HideInInspector]
	public bool attacking;
	private float atkCooldownTimer;
	[HideInInspector]
	public bool dead;
	
	private float movementSpeedRatio = 1;
	protected float tauntChance;
	
	private BasicAnimator basicAnimator;
	private GroundChecker groundChecker;
	
	public ClosestEnemyCheck enemyCheck;
	protected CapsuleCollider myCollider;
	private float originalDrag;
	
	protected Transform[] allChildObjects;
	
	protected AudioSource[] hitSoundPool = null;
	protected AudioSource[] deathSoundPool = null;
	
	private void Awake () {
		tauntChance = 0.1f;
		
		myTransform = transform;
		myRigidbody = rigidbody;
		myCollider = (CapsuleCollider)collider;
		originalDrag = myRigidbody.drag;
		
		basicAnimator = GetComponent<BasicAnimator>();
		groundChecker = GetComponentInChildren<GroundChecker>();

		// Awake reads clipTakingDamage[0] and clipDying[0], so each array needs at least one clip;
		// five hit sources let overlapping hit sounds play together.
		hitSoundPool = SoundManager.AttachAudioSources(clipTakingDamage[0], myTransform, 5);
		deathSoundPool = SoundManager.AttachAudioSources(clipDying[0], myTransform, 1);
		
		allChildObjects = GetComponentsInChildren<Transform>();
	}
	
	private void OnEnable () {
		// Each enable counts one more live monster, which KillingBlow takes back off, and it
		// reactivates every child object collected in Awake.
		MobileGlobal.monstersAlive++;
		for(int i = 0; i < allChildObjects.Length; i ++)
			allChildObjects[i].gameObject.active = true;
	}
	
	private void FixedUpdate () {
		if(dead)
			return;
		
		GroundChecker();
		
		if(targetTransform != null) {
			if(targetHealthHandler.health > 0) {
				if(!attacking) {
					// Random.Range from 0 to 100 against a tauntChance of 0.1 gives a 0.1% taunt
					// chance per physics step while not attacking.
					if(Random.Range(0f, 100f) < tauntChance) {
						TauntTarget();
						return;
					}
					else if(((targetTransform.position - myTransform.position).sqrMagnitude) > attackRange * attackRange) {
						movementDirection = targetTransform.position - myTransform.position;
						movementDirection.y = 0;
						// A vector of length 1 or less is kept as is, so within one unit the
						// wanted speed shrinks with the distance.
						if(movementDirection.sqrMagnitude > 1)
							movementDirection.Normalize();
						
						moving = true;
					}
					else {
						movementDirection = Vector3.zero;
						moving = false;
						
						if(atkCooldownTimer <= 0)
							AttackTarget();
					}
				}
				else {
					movementDirection = Vector3.zero;
					moving = false;
				}
			}
			else {
				movementDirection = Vector3.zero;
				moving = false;
				
				// A target with no health left is dropped, so the next step takes the search
				// branch.
				targetTransform = null;
				targetHealthHandler = null;
			}
			
			MoveCharacter();
		}
		else if(!lookingForTarget) {
			// Stops a second search from starting while one runs; AggroTarget clears it once a
			// target is found.
			lookingForTarget = true;
			StartCoroutine(enemyCheck.CheckEnemies());
		}
	}
	
	protected virtual void Update () {
		if(atkCooldownTimer > 0)
			atkCooldownTimer -= Time.deltaTime;
	}
	
	private void LateUpdate () {
		if(dead)
			return;
		
		if(targetTransform != null && targetHealthHandler.health > 0)
			LookToTarget();
	}
	
	private void LookToTarget () {
		facingDirection = targetTransform.position - myTransform.position;
		facingDirection.y = 0;
		facingDirection.Normalize();
		// Normalizing a zero vector gives zero, as when the target is straight above or below; the
		// facing is then left unchanged.
		if(facingDirection == Vector3.zero) {
			facingDirection = myTransform.forward;
		}
		else {
			// Each frame moves the facing 10% of the way toward the target direction, which gives
			// a smoothed turn.
			myTransform.forward = Vector3.Lerp(myTransform.forward, facingDirection, 0.1f);
		}
	}
	
	private void MoveCharacter () {
		if(movementLocked)
			movementDirection = Vector3.zero;
		
		Vector3 requiredVel = movementDirection*movementSpeed*movementSpeedRatio;
		
		// The force is the velocity error, so it pushes toward requiredVel and brakes on
		// overshoot. Because requiredVel.y is 0, it also opposes vertical speed.
		myRigidbody.AddForce((requiredVel - myRigidbody.velocity));
	}
	
	private void GroundChecker () {
		// Dropping faster than 1 unit per second counts as falling, and the drag handling below is
		// skipped for that step.
		if(myRigidbody.velocity.y < -1) {
			falling = true;
			return;
		}
		falling = false;
		
		if(!groundChecker.grounded) {
			// In the air, drag is set to 0 and movement stops; on the ground, the drag read in
			// Awake is restored.
			if(myRigidbody.drag != 0)
				myRigidbody.drag = 0;
			movementDirection = Vector3.zero;
		}
		else {
			if(myRigidbody.drag != originalDrag)
				myRigidbody.drag = originalDrag;
		}
	}
	
	protected virtual void AttackTarget () {
		atkCooldownTimer = atkCooldown;
		attacking = true;
	}
	
	protected virtual void TauntTarget () {
		StartCoroutine(basicAnimator.PlayTaunt());
	}
	
	protected virtual void KillingBlow () {
		// The animator coroutines are started on this component, so this ends a running PlayHit,
		// PlayTaunt or SlowEnemy before the death coroutine starts.
		StopAllCoroutines();
		StartCoroutine(basicAnimator.PlayDeath());
		myCollider.enabled = false;
		myRigidbody.useGravity = false;
		// A kinematic body without gravity holds the corpse in place until PlayDeath calls
		// ActivateRigidBody.
		myRigidbody.isKinematic = true;
		LootGenerator();
		dead = true;
		
		MobileGlobal.monstersAlive--;
		MobileGlobal.monstersKilled++;
		
		// The first idle source plays; if every source in the pool is busy, no hit sound plays.
		for(int i = 0; i < hitSoundPool.Length; i ++) {
			if(!hitSoundPool[i].isPlaying) {
				hitSoundPool[i].Play();
				break;
			}
		}
		
		if(!deathSoundPool[0].isPlaying)
			deathSoundPool[0].Play();
	}
	
	public void ActivateRigidBody () {
		myRigidbody.isKinematic = false;
		myRigidbody.useGravity = true;
	}
	
	protected virtual void TookHit () {
		StopAllCoroutines();
		StartCoroutine(basicAnimator.PlayHit());
		
		for(int i = 0; i < hitSoundPool.Length; i ++) {
			if(!hitSoundPool[i].isPlaying) {
				hitSoundPool[i].Play();
				break;
			}
		}
	}
	
	public IEnumerator AggroTarget(Transform enemy) {
		if(enemy != null) {
			targetTransform = enemy;
			targetHealthHandler = targetTransform.GetComponent<HealthHandler>();
			
			lookingForTarget = false;
		}
		else {
			// With no enemy found, the search is retried after one second.
			yield return new WaitForSeconds(1);
			StartCoroutine(enemyCheck.CheckEnemies());
		}
	}
	
	protected void LootGenerator () {
		MobileStats.goldToReceive += goldValue;
		MobileStats.experienceToReceive += experienceValue;
	}
	
	/// <summary>
	/// values[0] is the duration in seconds and values[1] the factor for both movement and the
	/// running clip; {3, 0.5} halves speed for 3 seconds.
	/// </summary>
	public IEnumerator SlowEnemy (float[] values) {
		movementSpeedRatio = values[1];
		float tempSpeed = animation["running"].speed;
		animation["running"].speed = animation["running"].speed * values[1];
		yield return new WaitForSeconds(values[0]);
		animation["running"].speed = tempSpeed;
		movementSpeedRatio = 1;
	}
}
