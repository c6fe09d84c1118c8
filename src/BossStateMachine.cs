/*
 * Steers a boss toward a target set by AggroTarget or SightRange. Each physics step it turns
 * toward the target, moves until within attackRange, and starts an attack once the cooldown has
 * run out. Movement stops while attacking, while the target's health is 0 or below, or while the
 * ground checker reports no ground. BossAnimator reads moving, attacking and dead, and KillingBlow
 * hands off to its PlayDeath coroutine. This code keeps no search loop and does not clear the
 * target when its health runs out.
 */
using UnityEngine;

public class BossStateMachine : MonoBehaviour {
	
	public float goldValue;
	public float experienceValue;
	
	public float attackRange;
	public float movementSpeed;
	public float atkCooldown;
	
	public AudioClip[] clipTakingDamage;
	public AudioClip[] clipDying;
	
	protected Transform myTransform;
	[HideInInspector]
	public Rigidbody myRigidbody;
	
	[HideInInspector]
	public Transform targetTransform;
	[HideInInspector]
	public HealthHandler targetHealthHandler;
	[HideInInspector]
	public bool movementLocked;
	private Vector3 movementDirection;
	private Vector3 facingDirection;
	[HideInInspector]
	public bool moving;
	/// <summary>
	/// Lets turning toward the target be switched off from outside; Awake starts it as true.
	/// </summary>
	[HideInInspector]
	public bool lookToTarget;
	[HideInInspector]
	public bool attacking;
	private float atkCooldownTimer;
	[HideInInspector]
	public bool dead;
	
	private BossAnimator bossAnimator;
	private GroundChecker groundChecker;
	
	private AudioSource[] clipHitSources;
	private AudioSource[] clipDyingSources;
	
	protected virtual void Awake () {
		myTransform = transform;
		myRigidbody = rigidbody;
		bossAnimator = GetComponent<BossAnimator>();
		groundChecker = GetComponentInChildren<GroundChecker>();
		
		// Only the first clip of each array is used; five hit sources let up to five hit sounds
		// overlap.
		clipHitSources = SoundManager.AttachAudioSources(clipTakingDamage[0], myTransform, 5);
		clipDyingSources = SoundManager.AttachAudioSources(clipDying[0], myTransform, 1);
		
		lookToTarget = true;
	}
	
	protected virtual void FixedUpdate () {
		if(dead)
			return;
		
		if(targetTransform != null) {
			if(lookToTarget)
				LookToTarget();
			
			if(!attacking && targetHealthHandler.health > 0) {
				// Squared distance against squared range avoids a square root; the chase continues
				// while the distance exceeds attackRange.
				if(((targetTransform.position - myTransform.position).sqrMagnitude) > attackRange * attackRange) {
					movementDirection = targetTransform.position - myTransform.position;
					// As for the basic enemy, y is zeroed, so the boss walks on the ground.
					movementDirection.y = 0;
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
			
			// Without ground under the boss, the wanted velocity is zero, so the force below only
			// brakes the body.
			if(!groundChecker.grounded) {
				movementDirection = Vector3.zero;
			}
			
			MoveCharacter();
		}
	}
	
	protected virtual void Update () {
		if(atkCooldownTimer > 0)
			atkCooldownTimer -= Time.deltaTime;
	}
	
	private void LookToTarget () {
		facingDirection = targetTransform.position - myTransform.position;
		facingDirection.y = 0;
		facingDirection.Normalize();
		if(facingDirection == Vector3.zero) {
			facingDirection = myTransform.forward;
		}
		else {
			// The angle from MobileGlobal.AngleAroundAxis is added to the current yaw, and the
			// rotation moves half of the way there each step.
			float angle = MobileGlobal.AngleAroundAxis(myTransform.forward, facingDirection, Vector3.up);
			myTransform.eulerAngles = Vector3.Lerp(myTransform.eulerAngles, new Vector3(myTransform.eulerAngles.x, myTransform.eulerAngles.y + angle, myTransform.eulerAngles.z), 0.5f);
		}
	}
	
	private void MoveCharacter () {
		if(movementLocked)
			movementDirection = Vector3.zero;
		
		Vector3 requiredVel = movementDirection*movementSpeed;
		
		// This is the same velocity-error force as the basic enemy, without a speed ratio.
		myRigidbody.AddForce((requiredVel - myRigidbody.velocity));
	}
	
	protected virtual void AttackTarget () {
		atkCooldownTimer = atkCooldown;
		attacking = true;
	}
	
	/// <summary>
	/// Only plays a sound: the first idle source of five, or none if all are busy.
	/// </summary>
	protected void TookHit () {
		for(int i = 0; i < clipHitSources.Length; i ++) {
			if(!clipHitSources[i].isPlaying) {
				clipHitSources[i].Play();
				break;
			}
		}
	}
	
	protected virtual void KillingBlow () {
		StopAllCoroutines();
		if(!clipDyingSources[0].isPlaying)
			clipDyingSources[0].Play();
		StartCoroutine(bossAnimator.PlayDeath());
		LootGenerator();
		dead = true;
	}
	
	public void AggroTarget (object enemy) {
		// The object is cast to Transform, so any other type throws InvalidCastException; the
		// health handler comes from MobileGlobal, not from the target.
		targetTransform = (Transform)enemy;
		targetHealthHandler = MobileGlobal.healthHandler;
	}
	
	protected void LootGenerator () {
		MobileStats.goldToReceive += goldValue;
		MobileStats.experienceToReceive += experienceValue;
	}
}
