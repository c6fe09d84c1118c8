/*
 * Builds enemy and boss prefabs from switched-off parts, loads a level scene with them through
 * LevelScene, then advances frames through EngineHost and checks health, kills, rewards, medals
 * and level results. Part makes every piece; Body gives each fighter its rigid body, capsule and
 * ground checker; Enemy and Boss add a state machine with fixed rewards; and Shot, Lasting and
 * Effect make what those machines spawn. Within counts a condition as met when Until returns less
 * than its time limit, and Clone looks an object up by its name with "(Clone)" appended. Each boss
 * test follows its boss through its attacks and ends with DiesPaysItsMedalAndEndsTheLevel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 13 (enemies) and 14 (bosses), on the level scene of LevelScene. The enemies, bosses and
// their shots are prefabs a level scene's Inspector points at: the test builds them as assets.
public class EnemyBossTests : GameTest
{
	// A part of a prefab, switched off while it is built.
	static GameObject Part(string name, Transform parent = null, float z = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		// Switched off before it is parented and placed, so the rest of the setup is finished
		// before anything switches it on again, by SwitchOn or MakeAsset.
		go.active = false;
		go.transform.parent = parent;
		// Set after parenting, so y and z are offsets from the parent: a GroundChecker made with y
		// -3.35 sits 3.35 below its body.
		go.transform.localPosition = new Vector3(0, y, z);
		return go;
	}

	/// <summary>
	/// Gives back the new component rather than the object, so callers can set its fields directly.
	/// </summary>
	static T Part<T>(string name, Transform parent, float z = 0) where T : Component { return Part(name, parent, z).AddComponent<T>(); }

	static GameObject Effect(string name) { return EngineHost.MakeAsset(Part(name)); }

	// A shot: a body of the given size that flies, with a trail on a child.
	static GameObject Shot<T>(string name, float size, Action<T, TrailRenderer> setup = null) where T : Component
	{
		GameObject go = Part(name);
		// The whole shot scales by size: the Spit of size 2 gets a scale of (2, 2, 2).
		go.transform.localScale = Vector3.one * size;
		// Without gravity, a shot keeps the path its launcher gives it.
		go.AddComponent<Rigidbody>().useGravity = false;
		go.AddComponent<Collider>();
		go.AddComponent<Renderer>();
		TrailRenderer trail = Part<TrailRenderer>("Trail", go.transform);
		trail.time = 0.2f;
		T shot = go.AddComponent<T>();
		// Setup runs before MakeAsset, so it can point the shot's script at the shot's own trail
		// and at parts it adds.
		if (setup != null) setup(shot, trail);
		return EngineHost.MakeAsset(go);
	}

	// A fighter whose body reaches down to the ground 3.35 below it, with feet on a child, as
	// enemies, minions and bosses have.
	static GameObject Body(string name, int layer, float health)
	{
		GameObject go = Part(name);
		go.layer = layer;
		go.AddComponent<Rigidbody>();
		// The capsule is 6.7 tall, so its half height of 3.35 matches the ground checker below it
		// and the 3.35 that fighters stand at in the positions below.
		EngineHost.SetCollider(go.AddComponent<CapsuleCollider>(), new Vector3(1, 6.7f, 1), false);
		go.AddComponent<Animation>();
		go.AddComponent<HealthHandler>().maxHealth = health;
		LevelScene.Trigger(Part("GroundChecker", go.transform, 0, -3.35f)).gameObject.AddComponent<GroundChecker>();
		return go;
	}

	static GameObject Enemy<TMachine, TAnimator>(string name, float health, Action<TMachine, Transform> setup = null) where TMachine : BasicStateMachine where TAnimator : BasicAnimator
	{
		GameObject go = Body(name, 11, health);
		TMachine m = go.AddComponent<TMachine>();
		// Both clip fields share one array with a single empty slot.
		m.clipTakingDamage = m.clipDying = new AudioClip[1];
		// Each kill pays 10 gold and 20 experience; the first test multiplies these by the number
		// of kills so far.
		m.goldValue = 10;
		m.experienceValue = 20;
		m.attackRange = 3;
		m.movementSpeed = 10;
		m.atkDamage = 1;
		m.atkCooldown = 3;
		m.enemyCheck = go.AddComponent<ClosestEnemyCheck>();
		m.enemyCheck.range = 200;
		go.AddComponent<TAnimator>();
		if (setup != null) setup(m, go.transform);
		return EngineHost.MakeAsset(go);
	}

	/// <summary>
	/// Same order as the array Enemies returns, so index k pairs a name with its prefab and its
	/// wave in the first test.
	/// </summary>
	static readonly string[] Kinds = { "Soldier", "Archer", "BeeMage", "Bomber", "Eater", "Hulk", "Lancer" };

	static GameObject[] Enemies()
	{
		return new[] {
			Enemy<SoldierStateMachine, SoldierAnimator>("Soldier", 30, (m, t) =>
			{
				m.placeholderDamageFront = Part("Front", t, 2).transform;
				m.placeholderDamageAOE = Part("AOE", t).transform;
			}),
			Enemy<ArcherStateMachine, ArcherAnimator>("Archer", 30, (m, t) =>
			{
				m.attackRange = 8;
				m.arrowPrefab = Shot<ArcherProjectileBehaviour>("Arrow", 0.5f);
				m.projectileSpeed = 600;
				m.placeholderArrow = Part("Bow", t, 1).transform;
			}),
			Enemy<BeeMageStateMachine, BeeMageAnimator>("BeeMage", 30, (m, t) =>
			{
				m.attackRange = 8;
				m.attackRangeMin = 2;
				m.projectileSpeed = 600;
				m.beeMageProjectile = Shot<BeeMageProjectileBehaviour>("Fireball", 0.5f, (p, trail) =>
				{
					p.particleBurst = Effect("Burst");
					p.particleContinuous = Part<ParticleSystem>("Flames", p.transform);
					p.particleBall = Part("Ball", p.transform);
				});
				m.beeMageFireNova = Effect("Nova");
				m.placeholderDamageAOE = Part("AOE", t).transform;
				m.placeholderDamageProjectile = Part("Hand", t, 1).transform;
			}),
			Enemy<BomberStateMachine, BomberAnimator>("Bomber", 10, (m, t) =>
			{
				m.atkDamage = 10;
				m.bomberParticle = Effect("Explosion");
				m.particleTransform = t;
			}),
			Enemy<EaterStateMachine, EaterAnimator>("Eater", 30, (m, t) =>
			{
				m.attackRange = 6;
				m.heavyProjectiles = 6;
				m.lightProjectiles = 2;
				m.cooldownHeavy = 5;
				m.projectileSpeed = 15;
				m.eaterProjectile = Shot<EaterProjectileBehaviour>("Spit", 2, (p, trail) =>
				{
					p.particleBurst = Effect("Splash");
					p.trailRenderer = trail;
				});
				m.placeholderDamageProjectile = Part("Mouth", t, 1).transform;
			}),
			Enemy<HulkStateMachine, HulkAnimator>("Hulk", 30, (m, t) =>
			{
				m.cooldownAttackHeavy = 5;
				m.placeholderDamageFront = Part("Front", t, 2).transform;
				m.timedRenderer = Part<TimedTrailRenderer>("Trail", t);
			}),
			Enemy<LancerStateMachine, LancerAnimator>("Lancer", 30, (m, t) => m.placeholderDamageFront = Part("Front", t, 2).transform),
		};
	}

	static bool Within(float seconds, Func<bool> done) { return Until(done, seconds) < seconds; }

	static GameObject Clone(string name) { return GameObject.Find(name + "(Clone)"); }

	static void LoadSlot()
	{
		SaveGame.slotChosen = "Slot1";
		SaveGame.Load();
	}

	/// <summary>
	/// Lowercases the first letter and adds "sKilled": "BeeMage" gives "beeMagesKilled", the
	/// MobileStats field the first test reads.
	/// </summary>
	static string Field(string kind) { return char.ToLower(kind[0]) + kind.Substring(1) + "sKilled"; }

	[Fact]
	public void EachKindChasesHurtsThePlayerIsHitDiesPaysCountsAndUnlocksItsMedalWaveByWave()
	{
		// Each kill counter starts at 9 in the slot, so one more kill brings it to 10 and unlocks
		// the first medal, as checked below.
		foreach (string kind in Kinds) PlayerPrefs.SetFloat("Slot1" + Field(kind), 9);
		LoadSlot();
		// Each kind becomes its own one-enemy wave, in Kinds order.
		LevelScene.Load(1, () => Enemies().Select(e => new[] { e }).ToArray(), null, new Vector3(-5, 3.35f, 20), new Vector3(5, 3.35f, 20));
		GameObject player = LevelScene.Player;
		HealthHandler health = player.GetComponent<HealthHandler>();
		List<GameObject> bodies = new List<GameObject>();
		for (int k = 0; k < Kinds.Length; k++)
		{
			GameObject enemy = null;
			// The lambda keeps the found copy in enemy for the rest of this pass.
			Assert.True(Within(10, () => (enemy = Clone(Kinds[k])) != null), Kinds[k]);
			bodies.Add(enemy);
			float before = health.health;
			Assert.True(Within(10, () => health.health < before), Kinds[k] + " hurts");
			Assert.True(Vector3.Distance(enemy.transform.position, player.transform.position) < 9, Kinds[k] + " chases");
			if (Kinds[k] == "BeeMage")
			{
				// The fireball that hit lingers a second as it bursts; touching it again hurts no more.
				Vector3 at = player.transform.position;
				float hit = health.health;
				// One frame 50 units up takes the player out of the fireball's reach, so putting
				// the player back on the fireball is a fresh contact rather than a continued one.
				player.transform.position += new Vector3(0, 50, 0);
				EngineHost.Frame();
				player.transform.position = Clone("Fireball").transform.position;
				EngineHost.Frame();
				Assert.Equal(hit, health.health);
				player.transform.position = at;
			}
			HealthHandler enemyHealth = enemy.GetComponent<HealthHandler>();
			// The bomber's health is already zero after its attack; the others take one point to
			// show the hit animation and then exactly what they have left.
			if (Kinds[k] == "Bomber")
				Assert.Equal(0f, enemyHealth.health);
			else
			{
				enemyHealth.TakeDamage(1);
				Assert.True(enemy.animation.IsPlaying("takingDamage"), Kinds[k] + " is hit");
				enemyHealth.TakeDamage(enemyHealth.health);
			}
			EngineHost.Frame();
			Assert.True(enemy.GetComponent<BasicStateMachine>().dead);
			// The totals run over the whole level: after the third kill (k = 2), 3 monsters, 30
			// gold, 60 experience and 3 money.
			Assert.Equal(k + 1, MobileGlobal.monstersKilled);
			Assert.Equal(10f * (k + 1), MobileStats.goldToReceive);
			Assert.Equal(20f * (k + 1), MobileStats.experienceToReceive);
			Assert.Equal((k + 1) + " / 7", LevelScene.Hud.enemiesCounter.text);
			Assert.Equal(10f, typeof(MobileStats).GetField(Field(Kinds[k])).GetValue(null));
			Assert.True(((Dictionary<int, Achievement>)typeof(MobileStats).GetField(Field(Kinds[k]) + "Achievements").GetValue(null))[0].unlocked);
			Assert.Equal(k + 1f, MobileStats.moneyToReceive);
		}
		Assert.True(Within(3, () => MobileGlobal.levelFinished));
		Assert.False(MobileGlobal.levelLost);
		// Seven kills at 10 gold each.
		Assert.Equal(70f, PlayerStats.gold);
		EngineHost.Run(3);
		// Three seconds after the level ends, the first enemy's body is switched off.
		Assert.False(bodies[0].active);
		AssertNoErrors();
	}

	[Fact]
	public void AWaveWaitsForAFreeSpawnPoint()
	{
		LoadSlot();
		// One wave of two soldiers from the same prefab, with a single position given.
		LevelScene.Load(1, () => { GameObject soldier = Enemies()[0]; return new[] { soldier, soldier }; }, new Vector3(0, 3.35f, 60));
		Assert.True(Within(5, () => MobileGlobal.monstersAlive == 1));
		Assert.Equal("0 / 2", LevelScene.Hud.enemiesCounter.text);
		// For 4.5 more seconds the second soldier of the wave still does not appear; it does
		// within 1.5 seconds after that.
		EngineHost.Run(4.5f);
		Assert.Equal(1, MobileGlobal.monstersAlive);
		Assert.True(Within(1.5f, () => MobileGlobal.monstersAlive == 2));
		AssertNoErrors();
	}

	[Fact]
	public void EndlessLevelSpawnsAfterItsIntroKindsInListOrderUpToTheMonsterLimit()
	{
		GameObject[] enemies = Enemies();
		GameObject intro = null;
		// The level's intro object hangs under GUICamera; the asserts below check that it is gone
		// once spawning starts.
		Build("GUICamera", go => intro = LevelScene.Child("LevelStarter", go.transform));
		intro.AddComponent<Animation>();
		GameObject spawns = Build("RespawnAreas", go => { });
		// Two spawn points, 20 apart on x.
		LevelScene.Child("Spawn", spawns.transform, new Vector3(-10, 3.35f, 0));
		LevelScene.Child("Spawn", spawns.transform, new Vector3(10, 3.35f, 0));
		Build("RequiredScripts", go =>
		{
			EnemyHandlerEndless endless = go.AddComponent<EnemyHandlerEndless>();
			endless.minSpawnTime = 0.5f;
			endless.maxSpawnTime = 1.5f;
			endless.levelTime = 4;
			// Soldier first and Lancer second, in that list order.
			endless.totalEnemies = new[] { enemies[0], enemies[6] };
			go.AddComponent<StarterRegularLevel>().levelStarter = intro;
		});
		// After 1.9 seconds nothing has spawned yet.
		EngineHost.Run(1.9f);
		Assert.Equal(0, MobileGlobal.monstersAlive);
		// At 3.8 seconds the intro is gone and two monsters are alive, none of them a Lancer, so
		// the soldier came first.
		EngineHost.Run(1.9f);
		Assert.Null(GameObject.Find("LevelStarter"));
		Assert.Equal(2, MobileGlobal.monstersAlive);
		Assert.Null(Clone("Lancer"));
		// The count reaches 10 and a Lancer is among the copies; three more seconds add no
		// eleventh.
		Assert.True(Within(15, () => MobileGlobal.monstersAlive == 10));
		Assert.NotNull(Clone("Lancer"));
		EngineHost.Run(3);
		Assert.Equal(10, MobileGlobal.monstersAlive);
		AssertNoErrors();
	}

	// A boss as its level's scene holds it, facing the player's start, with its sight range.
	static GameObject Boss<TMachine, TAnimator>(string name, Action<TMachine, Transform> setup) where TMachine : BossStateMachine where TAnimator : BossAnimator
	{
		// Health 100 is exactly the killing blow that DiesPaysItsMedalAndEndsTheLevel deals.
		GameObject go = Body(name, 23, 100);
		go.transform.position = new Vector3(0, 3.35f, 16);
		// Turned 180 degrees about y, so it faces towards negative z.
		go.transform.eulerAngles = new Vector3(0, 180, 0);
		TMachine m = go.AddComponent<TMachine>();
		m.clipTakingDamage = m.clipDying = new AudioClip[1];
		m.goldValue = 100;
		m.experienceValue = 200;
		m.attackRange = 8;
		m.movementSpeed = 8;
		m.atkCooldown = 1;
		go.AddComponent<TAnimator>();
		GameObject sight = Part("SightRange", go.transform);
		// An 80 by 80 trigger, 10 tall, around the boss.
		EngineHost.SetCollider(sight.AddComponent<Collider>(), new Vector3(80, 10, 80), true);
		sight.AddComponent<SightRange>();
		setup(m, go.transform);
		// Switched on in place rather than made an asset: the boss stays a scene object, as the
		// level's scene holds it.
		SwitchOn(go);
		return go;
	}

	// Switched on as a scene loads: every part is on when the first Awake runs.
	static void SwitchOn(GameObject go)
	{
		foreach (Transform child in go.transform) SwitchOn(child.gameObject);
		go.active = true;
	}

	// Summon spots: feet on the arena's ground, kinematic bodies so that they meet it.
	static GroundChecker[] Spots(params float[] xs)
	{
		return xs.Select(x =>
		{
			GameObject go = LevelScene.Child("SummonSpot", null, new Vector3(x, 0, 15));
			LevelScene.Trigger(go);
			go.AddComponent<Rigidbody>().isKinematic = true;
			return go.AddComponent<GroundChecker>();
		}).ToArray();
	}

	// A lasting hazard: a damage area from the ground up past the player's body.
	static GameObject Lasting<T>(string name, Action<T, LastingDamageDealer> setup) where T : Component
	{
		GameObject go = Part(name);
		GameObject area = Part("Area", go.transform);
		// The damage area sits on the EnemyAttack layer as an 8-unit trigger cube.
		area.layer = LayerMask.NameToLayer("EnemyAttack");
		EngineHost.SetCollider(area.AddComponent<Collider>(), new Vector3(8, 8, 8), true);
		// Setup gets the root's script and the area's damage dealer so it can wire one to the
		// other.
		setup(go.AddComponent<T>(), area.AddComponent<LastingDamageDealer>());
		return EngineHost.MakeAsset(go);
	}

	// The boss level of levelNumber with the boss the scene holds.
	static T BossLevel<T>(int levelNumber, Func<GameObject> boss, Action equip = null) where T : BossStateMachine
	{
		LoadSlot();
		// Runs after the slot is loaded and before the level, so its changes to PlayerStats are
		// already in place when the level starts.
		if (equip != null) equip();
		GameObject go = null;
		// go is only set inside the boss callback, so the boss must be built during Load:
		// GetComponent is called on it straight after.
		LevelScene.Load(levelNumber, null, () => go = boss());
		return go.GetComponent<T>();
	}

	// The killing blow: the boss medal pays, the level is won and the body dies and goes.
	static void DiesPaysItsMedalAndEndsTheLevel(BossStateMachine boss, string medal, int levelNumber)
	{
		// Killed while it walks after the player.
		LevelScene.Player.transform.position = new Vector3(0, 3.35f, -30);
		Assert.True(Within(10, () => boss.moving && !boss.attacking));
		boss.GetComponent<HealthHandler>().TakeDamage(100);
		Assert.True(MobileStats.bossKilledAchievements[medal].unlocked);
		Assert.True(MobileGlobal.levelFinished);
		Assert.False(MobileGlobal.levelLost);
		// 100 is the goldValue Boss gives every boss.
		Assert.Equal(100f, PlayerStats.gold);
		// Ten diamonds more than the points the level's entry in MobileStats.levelFinished gives.
		Assert.Equal(10 + MobileStats.levelFinished[levelNumber].points, PlayerStats.diamond);
		EngineHost.Run(0.5f);
		Assert.True(boss.animation.IsPlaying("dying"));
		EngineHost.Run(5f);
		// Five seconds on, comparing with null shows that the boss component is gone.
		Assert.True(boss == null);
		AssertNoErrors();
	}

	static GameObject Olinad()
	{
		return Boss<OlinadStateMachine, OlinadAnimator>("Olinad", (m, t) =>
		{
			// One trail in an array; the minion and Hulk take a single TimedTrailRenderer.
			m.timedRenderer = new[] { Part<TimedTrailRenderer>("Trail", t) };
			m.atkDamage = 2;
			m.placeholderDamageFront = Part("Front", t, 3).transform;
			m.timeSummoning = 1.5f;
			m.placeholderAura = t;
			m.auraPrefab = Effect("Aura");
			m.auraPrefab.AddComponent<OlinadAuraBehaviour>();
			m.minionPrefab = Enemy<OlinadMinionStateMachine, OlinadMinionAnimator>("OlinadMinion", 20, (n, u) =>
			{
				n.placeholderDamageFront = Part("Front", u, 2).transform;
				n.placeholderDamageAOE = Part("AOE", u).transform;
			});
			m.summonInterval = 0.5f;
			// Spots off the ground are passed over, each once.
			m.summonSpots = Spots(-6, 6).Concat(Enumerable.Range(0, 4).Select(i => LevelScene.Child("SummonSpot", null, new Vector3(0, 50, 15)).AddComponent<GroundChecker>())).ToArray();
			m.arrowPrefab = Shot<OlinadProjectileBehaviour>("OlinadBolt", 0.5f);
			m.placeholderArrow = Part("Crossbow", t, 1).transform;
			m.shootDamage = 1;
			m.timeStuck = 0.5f;
			m.shootSpeed = 20;
			m.timeShooting = 1;
			m.myMats = new[] { Part<Renderer>("Body", t) };
			m.myShadow = Part<Renderer>("Shadow", t);
			// The health bar reads the boss's own HealthHandler and colours a renderer on its
			// HealthBar child.
			HealthBarHealthBehaviour bar = t.gameObject.AddComponent<HealthBarHealthBehaviour>();
			bar.healthHandler = t.GetComponent<HealthHandler>();
			bar.healthBehaviour = Part("HealthBar", t);
			bar.healthBarHandler = bar.healthBehaviour.AddComponent<Renderer>();
		});
	}

	[Fact]
	public void OlinadSummonsMinionsVanishesShootsBoltsInTurnAndEndsTheLevel()
	{
		OlinadStateMachine olinad = BossLevel<OlinadStateMachine>(5, Olinad);
		HealthHandler health = LevelScene.Player.GetComponent<HealthHandler>();
		// The first summoning starts within 6 seconds, by which time the player is already below
		// 60 health.
		Assert.True(Within(6, () => olinad.summoning));
		Assert.True(health.health < 60);
		Assert.True(Within(1, () => Clone("OlinadMinion") != null && Clone("Aura") != null));
		Assert.Equal(6f, Mathf.Abs(Clone("OlinadMinion").transform.position.x));
		Assert.True(Within(1, () => MobileGlobal.monstersAlive == 2));
		// While invisible the boss is on the Stealth layer; once shooting it is back on Enemy.
		Assert.True(Within(3, () => olinad.invisible));
		Assert.Equal(LayerMask.NameToLayer("Stealth"), olinad.gameObject.layer);
		Assert.True(Within(3, () => olinad.shooting));
		Assert.Equal(LayerMask.NameToLayer("Enemy"), olinad.gameObject.layer);
		float before = health.health;
		Assert.True(Within(2, () => Clone("OlinadBolt") != null));
		Assert.True(Within(2, () => health.health < before));
		Assert.True(Within(6, () => olinad.summoning));
		// A second summoning adds minions beyond the first two.
		Assert.True(Within(1, () => MobileGlobal.monstersAlive > 2));
		DiesPaysItsMedalAndEndsTheLevel(olinad, "olinad", 5);
	}

	[Fact]
	public void ABossLiftedByALightningstrikeLandsAgainAndFrostboltsKillItToWinTheLevel()
	{
		OlinadStateMachine olinad = BossLevel<OlinadStateMachine>(5, Olinad, () =>
		{
			// Frostbolt bought up to level 4: the last bought level is the one cast.
			foreach (SkillTemplate s in PlayerStats.skillList) s.bought |= s.spellLevel == 0 || s.id == "Frostbolt";
			PlayerStats.skillBasicName = "Frostbolt";
			PlayerStats.skillUltimateName = "Lightningstrike";
		});
		HealthHandler health = olinad.GetComponent<HealthHandler>();
		Action<int> cast = slot =>
		{
			LevelScene.Press(LevelScene.Hud.skillHolders[slot].gameObject);
			EngineHost.Frame();
			// The touch goes to the boss's spot on the ground plane, y 0, through the main camera.
			LevelScene.Touch(Camera.main, new Vector3(olinad.transform.position.x, 0, olinad.transform.position.z), TouchPhase.Began);
		};
		EngineHost.Run(1f);
		cast(3);
		// The boss must rise above 5 within 2 seconds, then settle back to 3.35 with no vertical
		// speed.
		Assert.True(Within(2, () => olinad.transform.position.y > 5), "lifted");
		Assert.True(Within(3, () => Mathf.Abs(olinad.transform.position.y - 3.35f) < 0.01f && olinad.myRigidbody.velocity.y == 0), "landed");
		// At most 20 casts, 1.6 seconds apart, stopping once health reaches zero.
		for (int i = 0; i < 20 && health.health > 0; i++)
		{
			cast(0);
			EngineHost.Run(1.6f);
		}
		Assert.Equal(0f, health.health);
		Assert.True(MobileGlobal.levelFinished);
		Assert.False(MobileGlobal.levelLost);
		AssertNoErrors();
	}

	[Fact]
	public void SmithsonSummonsBashesChargesSendsShockwavesInTurnAndEndsTheLevel()
	{
		SmithsonStateMachine smithson = BossLevel<SmithsonStateMachine>(10, () => Boss<SmithsonStateMachine, SmithsonAnimator>("Smithson", (m, t) =>
		{
			m.timedRenderer = new TimedTrailRenderer[0];
			m.bashDamage = 2;
			m.bashTimeDown = 0.5f;
			m.bashStalactiteQuantity = 2;
			GameObject pilar = Part("Stalactite");
			pilar.AddComponent<AudioSource>();
			SmithsonPilarBehaviour p = pilar.AddComponent<SmithsonPilarBehaviour>();
			p.shadowTransf = Part("Shadow", pilar.transform).transform;
			// The falling body sits 3.35 above the stalactite's root and carries the tag and
			// collider.
			GameObject body = Part("Body", pilar.transform, 0, 3.35f);
			body.tag = "Stalactite";
			body.AddComponent<Collider>();
			body.AddComponent<Rigidbody>();
			body.AddComponent<SmithsonPilarCollider>();
			p.pilarTransform = Part("Pilar", body.transform).transform;
			p.smokeParticles = Part("Smoke", pilar.transform);
			p.destroyedPrefab = Effect("Rubble");
			m.bashStalactitePrefab = EngineHost.MakeAsset(pilar);
			m.bashGraphicsPrefab = Effect("Crater");
			m.bashGraphicsPrefab.AddComponent<SmithsonBashBehaviour>().graphicRenderer = m.bashGraphicsPrefab.AddComponent<Renderer>();
			m.placeholderBashGraphics = t;
			// Two drop points on the ground, 8 apart on x.
			m.bashStalactiteSpawnPoints = new[] { LevelScene.Child("Drop", null, new Vector3(-4, 0, 6)).transform, LevelScene.Child("Drop", null, new Vector3(4, 0, 6)).transform };
			m.chargeDamage = 2;
			m.chargeDizziness = 1;
			m.chargeDistanceToPoint = 2;
			m.chargeSpeed = 20;
			m.summoningTime = 1;
			m.summonInterval = 0.5f;
			m.summonMinionPrefab = Enemy<SmithsonMinionStateMachine, SmithsonMinionAnimator>("SmithsonMinion", 20, (n, u) =>
			{
				n.attackRange = 8;
				n.arrowPrefab = Shot<ArcherProjectileBehaviour>("Arrow", 0.5f);
				n.projectileSpeed = 600;
				n.placeholderArrow = Part("Bow", u, 1).transform;
			});
			m.summonAuraPrefab = Effect("Aura");
			m.summonAuraPrefab.AddComponent<SmithsonAuraBehaviour>();
			m.summonSpots = Spots(-6, 6);
			m.shockwaveWaves = 1;
			m.shockwaveTimeBetweenWave = 0.5f;
			m.shockwaveDamage = 2;
			m.shockwaveRange = 30;
			m.shockwaveTiredTime = 0.5f;
			m.shockwaveSpeed = 0.1f;
			GameObject wave = Part("Shockwave");
			EngineHost.SetCollider(wave.AddComponent<Collider>(), new Vector3(4, 8, 4), true);
			wave.AddComponent<SmithsonShockwaveBehaviour>();
			m.shockwavePrefab = EngineHost.MakeAsset(wave);
			m.placeholderAura = t;
			m.placeholderDamageFront = Part("Front", t, 3).transform;
		}));
		HealthHandler health = LevelScene.Player.GetComponent<HealthHandler>();
		Assert.True(Within(6, () => smithson.summoning));
		Assert.True(Within(1, () => Clone("SmithsonMinion") != null && Clone("Aura") != null));
		// The slash makes Find look for a Body child under the root copy named Stalactite(Clone).
		Assert.True(Within(3, () => GameObject.Find("Stalactite(Clone)/Body") != null));
		float before = health.health;
		Assert.True(Within(2, () => Clone("Crater") != null));
		// The crater's damage lands within 0.2 seconds of the crater appearing.
		Assert.True(Within(0.2f, () => health.health < before));
		before = health.health;
		// A drag of 10000 on the boss's rigidbody is what the test takes as the charge.
		Assert.True(Within(4, () => smithson.myRigidbody.drag == 10000));
		// The charge's end shakes the camera off its place behind the player.
		Transform cam = Camera.main.transform, player = LevelScene.Player.transform;
		// Before the shake, the camera sits 20 up and 20 back from the player.
		Assert.True(Within(0.6f, () => cam.position != player.position + new Vector3(0, 20, -20)));
		Assert.True(Within(1, () => health.health < before));
		Assert.True(Within(4, () => Clone("Shockwave") != null));
		before = health.health;
		Assert.True(Within(1, () => health.health < before));
		Assert.True(Within(5, () => smithson.summoning));
		// By the second summoning, an arrow shot by a minion exists.
		Assert.True(Clone("Arrow") != null);
		DiesPaysItsMedalAndEndsTheLevel(smithson, "smithson", 10);
	}

	[Fact]
	public void ColumbusSummonsOnceThenBoltsBlizzardsAndRestsInTurnAndEndsTheLevel()
	{
		ColumbusStateMachine columbus = BossLevel<ColumbusStateMachine>(15, () => Boss<ColumbusStateMachine, ColumbusAnimator>("Columbus", (m, t) =>
		{
			m.summoningTime = 1;
			m.summonMinionPrefab = Enemy<ColumbusMinionStateMachine, ColumbusMinionAnimator>("ColumbusMinion", 20, (n, u) =>
			{
				n.cooldownAttackHeavy = 5;
				n.placeholderDamageFront = Part("Front", u, 2).transform;
				n.timedRenderer = Part<TimedTrailRenderer>("Trail", u);
			});
			m.summonAuraPrefab = Effect("Aura");
			m.summonAuraPrefab.AddComponent<ColumbusAuraBehaviour>();
			m.summonSpot = LevelScene.Child("SummonSpot", null, new Vector3(6, 3.35f, 15)).transform;
			m.boltDamage = 2;
			m.boltSpeed = 20;
			m.boltCastingTime = 0.5f;
			m.boltQuantity = 2;
			m.fireDuration = 3;
			// The fire's script gets the damage dealer and one flame system.
			m.firePrefab = Lasting<ColumbusFireBehaviour>("Fire", (f, d) => { f.damageCollider = d; f.particles = new[] { Part<ParticleSystem>("Flames", f.transform) }; });
			m.boltPrefab = Shot<ColumbusBoltBehaviour>("Bolt", 0.5f);
			m.boltBlinkPoints = new[] { LevelScene.Child("BlinkPoint", null, new Vector3(0, 0, 8)).transform };
			m.placeholderBolt = Part("Staff", t, 1.5f).transform;
			m.blizzardDamage = 1;
			m.blizzardRotationSpeed = 90;
			m.blizzardCastingTime = 1;
			m.blizzardPrefab = Lasting<ColumbusBlizzardBehaviour>("Blizzard", (b, d) => { b.dmgDealer = d; b.particleSystem = Part<ParticleSystem>("Snow", b.transform); });
			m.timeTired = 0.5f;
			m.placeholderAura = t;
			m.placeholderCenterArena = LevelScene.Child("ArenaCenter", null, new Vector3(0, 0, 3)).transform;
		}));
		HealthHandler health = LevelScene.Player.GetComponent<HealthHandler>();
		Assert.True(Within(6, () => columbus.summoning));
		Assert.True(Within(2, () => Clone("ColumbusMinion") != null));
		// The minion appears exactly on the summon spot, height included.
		Assert.Equal(new Vector3(6, 3.35f, 15), Clone("ColumbusMinion").transform.position);
		float before = health.health;
		Assert.True(Within(5, () => Clone("Fire") != null));
		// When the fire appears, the boss stands within 1 unit of the blink point, raised to 3.35.
		Assert.True(Vector3.Distance(new Vector3(0, 3.35f, 8), columbus.transform.position) < 1);
		Assert.True(Within(1, () => health.health < before));
		Assert.True(Within(10, () => Clone("Blizzard") != null));
		// When the blizzard appears, the boss stands within 1 unit of the arena centre, at
		// standing height.
		Assert.True(Vector3.Distance(new Vector3(0, 3.35f, 3), columbus.transform.position) < 1);
		Assert.True(Within(8, () => Clone("Bolt") != null));
		Assert.False(columbus.summoning);
		// Only the single summoned minion has been added.
		Assert.Equal(1, MobileGlobal.monstersAlive);
		DiesPaysItsMedalAndEndsTheLevel(columbus, "columbus", 15);
	}

	[Fact]
	public void AHazardAreaGivenADurationHurtsUntilItRunsOut()
	{
		LoadSlot();
		// The only soldier is given a position 200 away on z.
		LevelScene.Load(1, () => new[] { Enemies()[0] }, new Vector3(0, 3.35f, 200));
		HealthHandler health = LevelScene.Player.GetComponent<HealthHandler>();
		UnityEngine.Object.Instantiate(Lasting<ColumbusFireBehaviour>("Fire", (f, d) =>
		{
			f.damageCollider = d;
			f.particles = new ParticleSystem[0];
			f.damage = 1;
			f.cooldown = 0.1f;
			f.duration = 10;
			// The dealer stops after 1 second while the fire object has 10, so the damage ends
			// while the fire still exists.
			d.duration = 1;
		}), Vector3.zero, Quaternion.identity);
		// At 1 damage every 0.1 seconds, the player is hurt within half a second.
		Assert.True(Within(0.5f, () => health.health < health.maxHealth));
		EngineHost.Run(1f);
		float after = health.health;
		EngineHost.Run(1f);
		// No damage in the second after the dealer's run, yet the fire is still found.
		Assert.Equal(after, health.health);
		Assert.NotNull(Clone("Fire"));
		AssertNoErrors();
	}
}
