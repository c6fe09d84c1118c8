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
		go.active = false;
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(0, y, z);
		return go;
	}

	static T Part<T>(string name, Transform parent, float z = 0) where T : Component { return Part(name, parent, z).AddComponent<T>(); }

	static GameObject Effect(string name) { return EngineHost.MakeAsset(Part(name)); }

	// A shot: a body of the given size that flies, with a trail on a child.
	static GameObject Shot<T>(string name, float size, Action<T, TrailRenderer> setup = null) where T : Component
	{
		GameObject go = Part(name);
		go.transform.localScale = Vector3.one * size;
		go.AddComponent<Rigidbody>();
		go.AddComponent<Collider>();
		go.AddComponent<Renderer>();
		TrailRenderer trail = Part<TrailRenderer>("Trail", go.transform);
		trail.time = 0.2f;
		T shot = go.AddComponent<T>();
		if (setup != null) setup(shot, trail);
		return EngineHost.MakeAsset(go);
	}

	// A fighter with feet on a child, as enemies, minions and bosses have.
	static GameObject Body(string name, int layer, float health)
	{
		GameObject go = Part(name);
		go.layer = layer;
		go.AddComponent<Rigidbody>();
		go.AddComponent<CapsuleCollider>();
		go.AddComponent<Animation>();
		go.AddComponent<HealthHandler>().maxHealth = health;
		LevelScene.Trigger(Part("GroundChecker", go.transform, 0, -3.35f)).gameObject.AddComponent<GroundChecker>();
		return go;
	}

	static GameObject Enemy<TMachine, TAnimator>(string name, float health, Action<TMachine, Transform> setup = null) where TMachine : BasicStateMachine where TAnimator : BasicAnimator
	{
		GameObject go = Body(name, 11, health);
		TMachine m = go.AddComponent<TMachine>();
		m.clipTakingDamage = m.clipDying = new AudioClip[1];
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
					p.particleContinuous = Part<ParticleSystem>("Flames", trail.transform.parent);
					p.particleBall = Part("Ball", trail.transform.parent);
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

	static float Until(Func<bool> done, float seconds)
	{
		float time = 0;
		for (; !done() && time < seconds; time += EngineHost.FrameTime) EngineHost.Frame();
		return time;
	}

	static bool Within(float seconds, Func<bool> done) { return Until(done, seconds) < seconds; }

	static GameObject Clone(string name) { return GameObject.Find(name + "(Clone)"); }

	static void LoadSlot()
	{
		SaveGame.slotChosen = "Slot1";
		SaveGame.Load();
	}

	static string Field(string kind) { return char.ToLower(kind[0]) + kind.Substring(1) + "sKilled"; }

	[Fact]
	public void EachKindChasesHurtsThePlayerIsHitDiesPaysCountsAndUnlocksItsMedalWaveByWave()
	{
		LoadSlot();
		foreach (string kind in Kinds) typeof(MobileStats).GetField(Field(kind)).SetValue(null, 9f);
		LevelScene.Load(1, () => Enemies().Select(e => new[] { e }).ToArray(), null, new Vector3(-5, 3.35f, 20), new Vector3(5, 3.35f, 20));
		GameObject player = LevelScene.Player;
		HealthHandler health = player.GetComponent<HealthHandler>();
		List<GameObject> bodies = new List<GameObject>();
		for (int k = 0; k < Kinds.Length; k++)
		{
			GameObject enemy = null;
			Assert.True(Within(10, () => (enemy = Clone(Kinds[k])) != null), Kinds[k]);
			bodies.Add(enemy);
			float before = health.health;
			Assert.True(Within(10, () => health.health < before), Kinds[k] + " hurts");
			Assert.True(Vector3.Distance(enemy.transform.position, player.transform.position) < 9, Kinds[k] + " chases");
			HealthHandler enemyHealth = enemy.GetComponent<HealthHandler>();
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
		Assert.Equal(70f, PlayerStats.gold);
		EngineHost.Run(3);
		Assert.False(bodies[0].active);
		AssertNoErrors();
	}

	[Fact]
	public void AWaveWaitsForAFreeSpawnPoint()
	{
		LoadSlot();
		LevelScene.Load(1, () => new[] { Enemies()[0], Enemies()[0] }, new Vector3(0, 3.35f, 60));
		Assert.True(Within(5, () => MobileGlobal.monstersAlive == 1));
		Assert.Equal("0 / 2", LevelScene.Hud.enemiesCounter.text);
		EngineHost.Run(4.5f);
		Assert.Equal(1, MobileGlobal.monstersAlive);
		Assert.True(Within(1.5f, () => MobileGlobal.monstersAlive == 2));
		AssertNoErrors();
	}

	[Fact]
	public void EndlessSpawnsKindsInListOrderUpToTheMonsterLimit()
	{
		GameObject[] enemies = Enemies();
		Build("GUICamera", go => { });
		GameObject spawns = Build("RespawnAreas", go => { });
		LevelScene.Child("Spawn", spawns.transform, new Vector3(-10, 3.35f, 0));
		LevelScene.Child("Spawn", spawns.transform, new Vector3(10, 3.35f, 0));
		Build("RequiredScripts", go =>
		{
			go.AddComponent<StarterGame>();
			EnemyHandlerEndless endless = go.AddComponent<EnemyHandlerEndless>();
			endless.minSpawnTime = 0.5f;
			endless.maxSpawnTime = 1.5f;
			endless.levelTime = 4;
			endless.totalEnemies = new[] { enemies[0], enemies[6] };
			endless.levelStarted = true;
		});
		EngineHost.Run(1.9f);
		Assert.Equal(2, MobileGlobal.monstersAlive);
		Assert.Null(Clone("Lancer"));
		Assert.True(Within(15, () => MobileGlobal.monstersAlive == 10));
		Assert.NotNull(Clone("Lancer"));
		EngineHost.Run(3);
		Assert.Equal(10, MobileGlobal.monstersAlive);
		AssertNoErrors();
	}

	// A boss as its level's scene holds it, facing the player's start, with its sight range.
	static GameObject Boss<TMachine, TAnimator>(string name, Action<TMachine, Transform> setup) where TMachine : BossStateMachine where TAnimator : BossAnimator
	{
		GameObject go = Body(name, 23, 100);
		go.transform.position = new Vector3(0, 3.35f, 25);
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
		EngineHost.SetCollider(sight.AddComponent<Collider>(), new Vector3(80, 10, 80), true);
		sight.AddComponent<SightRange>();
		setup(m, go.transform);
		SwitchOn(go);
		return go;
	}

	// Switched on as a scene loads: every part is on when the first Awake runs.
	static void SwitchOn(GameObject go)
	{
		foreach (Transform child in go.transform) SwitchOn(child.gameObject);
		go.active = true;
	}

	// Summon spots: feet on the arena's ground.
	static GroundChecker[] Spots(params float[] xs)
	{
		return xs.Select(x => { GameObject go = LevelScene.Child("SummonSpot", null, new Vector3(x, 0, 15)); LevelScene.Trigger(go); return go.AddComponent<GroundChecker>(); }).ToArray();
	}

	static GameObject Minion<TMachine, TAnimator>(string name, Action<TMachine, Transform> setup = null) where TMachine : BasicStateMachine where TAnimator : BasicAnimator
	{
		return Enemy<TMachine, TAnimator>(name, 20, setup);
	}

	// A lasting hazard: a damage area off the ground, at the height of the player's body.
	static GameObject Lasting<T>(string name, Action<T, LastingDamageDealer> setup) where T : Component
	{
		GameObject go = Part(name);
		GameObject area = Part("Area", go.transform, 0, 3.35f);
		area.layer = LayerMask.NameToLayer("EnemyAttack");
		area.transform.localScale = new Vector3(8, 2, 8);
		EngineHost.SetCollider(area.AddComponent<Collider>(), Vector3.one, true);
		setup(go.AddComponent<T>(), area.AddComponent<LastingDamageDealer>());
		return EngineHost.MakeAsset(go);
	}
}
