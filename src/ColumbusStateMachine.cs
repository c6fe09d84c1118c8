/*
 * Boss controller that, on each AttackTarget call, runs one of four attacks in turn: a one-time
 * summon, a run of arcane bolts, a pair of blizzards cast from the arena center, and a tired
 * pause. Each attack starts an animation coroutine on ColumbusAnimator and schedules its blinks,
 * spawns and sounds with delays built from clip lengths, so effects line up with the animation.
 * Spawned behaviours receive their settings right after Instantiate. On death it unlocks a
 * one-time achievement and asks the level to finish.
 */
using UnityEngine;
using System.Collections;

public class ColumbusStateMachine : BossStateMachine {
	
	public float summoningTime;
	public GameObject summonMinionPrefab, summonAuraPrefab;
	public Transform summonSpot;
	[HideInInspector]
	public bool summoning;
	private  bool spawnSummoned;
	public float boltDamage, boltForce, boltSpeed, boltCastingTime, boltQuantity, fireDuration;
	public Transform placeholderFireGraphics;
	public GameObject firePrefab, boltPrefab;
	public Transform[] boltBlinkPoints;
	public Transform placeholderBolt;
	private float boltQuantityDefault;
	public AudioClip blinkClip, boltLaunch, boltBurst, boltLoop;
	public float blizzardDamage, blizzardRotationSpeed, blizzardCastingTime;
	public GameObject blizzardPrefab;
	public float timeTired;
	public Transform placeholderAura, placeholderCenterArena;
	private ColumbusAnimator columbusAnimator;
	private int attackType;
	/// <summary>
	/// Each pool holds two AudioSources so two plays of one clip can overlap.
	/// </summary>
	private AudioSource[] blinkClipPool, boltLaunchPool, boltBurstPool;
	
	protected override void Awake () {
		base.Awake ();
		blinkClipPool = SoundManager.AttachAudioSources(blinkClip, myTransform, 2);
		boltLaunchPool = SoundManager.AttachAudioSources(boltLaunch, myTransform, 2);
		boltBurstPool = SoundManager.AttachAudioSources(boltBurst, myTransform, 2);
	}

	void Start () {
		columbusAnimator = GetComponent<ColumbusAnimator>();
		// Keeps the inspector bolt count so it can be restored after each bolt run.
		boltQuantityDefault = boltQuantity;
	}
	
	protected override void AttackTarget () {
		base.AttackTarget();
		// Facing is switched off for every attack; only the bolt branch and the skipped summon
		// switch it back on.
		lookToTarget = false;
		switch (attackType) {
		case 0:
			// spawnSummoned is never cleared, so the summon happens once per boss. Later turns end
			// the attack at once and the cycle moves on.
			if (!spawnSummoned) {
				summoning = true;
				StartCoroutine(columbusAnimator.PlayAttackSummon(summoningTime));
				// The aura and the minion both wait one summoning-loop clip length.
				StartCoroutine(SummonAura(animation["attackSummoningLoop"].length));
				StartCoroutine(SummonMonster(animation["attackSummoningLoop"].length));
				spawnSummoned = true;
			}
			else {
				attacking = false;
				lookToTarget = true;
			}
			break;
		case 1:
			lookToTarget = true;
			StartCoroutine(columbusAnimator.PlayAttackArcanebolt(boltCastingTime));
			StartCoroutine(BlinkToTarget(animation["attackBlinkIn"].length));
			// The blink sound starts 0.2 s before the blink-in clip ends, just ahead of the
			// teleport.
			StartCoroutine(SoundManager.PlaySound(blinkClip, myTransform, animation["attackBlinkIn"].length - 0.2f));
			// The bolt launches 0.4 s before blink-in, blink-out, ready and cast time have all
			// elapsed.
			StartCoroutine(LaunchArcanebolt(animation["attackBlinkIn"].length+animation["attackBlinkOut"].length+animation["attackArcaneboltReady"].length+boltCastingTime - 0.4f));
			// With boltQuantity 3, the first two turns drop it to 2 and 1 and step attackType
			// back, so the increment below keeps it at 1. The third turn reaches 0, restores 3 and
			// lets the cycle advance to the blizzard.
			boltQuantity--;
			if (boltQuantity > 0) {
				attackType--;
			}
			else {
				boltQuantity = boltQuantityDefault;
			}
			break;
		case 2:
			StartCoroutine(columbusAnimator.PlayAttackBlizzard(blizzardCastingTime));
			StartCoroutine(BlinkToCenter(animation["attackBlinkIn"].length));
			// Plays the blink on the first idle pooled source; if both sources are busy, the blink
			// is silent.
			for (int i=0; i<blinkClipPool.Length; i++) {
				if (!blinkClipPool[i].isPlaying) {
					StartCoroutine(PlayWithDelay(animation["attackBlinkIn"].length - 0.2f, blinkClipPool[i]));
					break;
				}
			}
			StartCoroutine(SummonBlizzard(animation["attackBlinkIn"].length+animation["attackBlinkOut"].length+animation["attackBlizzardReady"].length));
			break;
		case 3:
			StartCoroutine(columbusAnimator.PlayAttackTired(timeTired));
			break;
		}
		// Cycles the attack type 0, 1, 2, 3 and back to 0.
		attackType++;
		if (attackType > 3) {
			attackType = 0;
		}
	}
	
	private IEnumerator BlinkToTarget (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		// Integer Random.Range excludes its max, so any blink point can be picked. Height is kept
		// and only x and z move.
		int blinkIndex = Random.Range(0, boltBlinkPoints.Length);
		myTransform.position = new Vector3(boltBlinkPoints[blinkIndex].position.x, myTransform.position.y, boltBlinkPoints[blinkIndex].position.z);
	}
	
	private IEnumerator BlinkToCenter (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		myTransform.position = new Vector3(placeholderCenterArena.position.x, myTransform.position.y, placeholderCenterArena.position.z);
	}
	
	private IEnumerator LaunchArcanebolt (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		// Uses the first idle launch source; if none is idle, the bolt fires without its launch
		// sound.
		for (int i=0; i<boltLaunchPool.Length; i++) {
			if (!boltLaunchPool[i].isPlaying) {
				boltLaunchPool[i].Play();
				break;
			}
		}
		GameObject tempBolt = (GameObject)Instantiate(boltPrefab, placeholderBolt.position, placeholderBolt.rotation);
		ColumbusBoltBehaviour projectileBehaviour = tempBolt.GetComponent<ColumbusBoltBehaviour>();
		projectileBehaviour.damage = boltDamage;
		projectileBehaviour.speed = boltSpeed;
		projectileBehaviour.targetPosition = targetTransform;
		projectileBehaviour.force = boltForce;
		projectileBehaviour.firePrefab = firePrefab;
		projectileBehaviour.fireDuration = fireDuration;
		projectileBehaviour.boltBurst = boltBurst;
		projectileBehaviour.boltLoop = boltLoop;
	}
	
	private IEnumerator SummonAura (float waitTime) {
		Instantiate(summonAuraPrefab, placeholderAura.position, placeholderAura.rotation);
		Instantiate(summonAuraPrefab, summonSpot.position, summonSpot.rotation);
		yield return new WaitForSeconds(waitTime);
		// Re-runs every second, spawning two more auras each time, for as long as summoning is
		// still true.
		if (summoning) {
			StartCoroutine(SummonAura(1f));
		}
	}
	
	private IEnumerator SummonMonster (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Instantiate(summonMinionPrefab, summonSpot.position, Quaternion.identity);
	}
	
	private IEnumerator SummonBlizzard (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		float tempAngle = Random.Range(0f, 360f);
		for (byte i=0; i<2; i++) {
			// Two blizzards face opposite ways, at a random angle and at that angle plus 180.
			GameObject tempBlizzard = (GameObject)Instantiate(blizzardPrefab, myTransform.position, Quaternion.Euler(0, tempAngle+180*i, 0));
			ColumbusBlizzardBehaviour blizBehaviour = tempBlizzard.GetComponent<ColumbusBlizzardBehaviour>();
			blizBehaviour.damage = blizzardDamage;
			// The casting time doubles as each blizzard's lifetime.
			blizBehaviour.duration = blizzardCastingTime;
			blizBehaviour.rotationSpeed = blizzardRotationSpeed;
		}
	}
	
	protected override void KillingBlow () {
		base.KillingBlow();
		// The unlocked flag stops the achievement from being awarded again on later kills.
		if (!MobileStats.bossKilledAchievements["columbus"].unlocked) {
			StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.bossKilledAchievements["columbus"].text, MobileStats.bossKilledAchievements["columbus"].icon, MobileStats.bossKilledAchievements["columbus"].points));
			MobileStats.bossKilledAchievements["columbus"].unlocked = true;
		}
		// DontRequireReceiver avoids an error when nothing on RequiredScripts handles FinishLevel.
		GameObject.Find("RequiredScripts").SendMessage("FinishLevel", SendMessageOptions.DontRequireReceiver);
	}
	
	private IEnumerator PlayWithDelay (float waitTime, AudioSource audioToPlay) {
		yield return new WaitForSeconds(waitTime);
		audioToPlay.Play();
	}
}
