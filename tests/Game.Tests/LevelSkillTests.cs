/*
 * Drives the level scene built by LevelScene through simulated touches and frames, then checks
 * HUD, player, enemy and save state. StartLevel loads the "Slot1" save, applies the test's equip
 * changes to PlayerStats and loads level 1 with one wave. The first test follows one level from
 * intro to pause. The second starts a new run per loadout and, for each slot, presses the skill
 * button, waits with Until for the effect and the cooldown, and sums the elapsed time. The third
 * checks aiming and reselection of a ranged skill. Cutoff reads a HUD fill's alpha cutoff through
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs 11 (play a level) and 12 (cast skills), on the level scene of LevelScene.
public class LevelSkillTests : GameTest
{
	/// <summary>
	/// Same height as the player's pivot, 3.5 units ahead on z, so a tap on ground point (0, 0,
	/// 3.5) lands under the enemy.
	/// </summary>
	static readonly Vector3 EnemyAt = new Vector3(0, 3.35f, 3.5f);

	// Each skill in the slot of its kind: basic, support, advanced, ultimate.
	static readonly string[][] Loadouts = {
		new[] { "Slash", "Bladestorm", "Thunderclap", "Meteor" },
		new[] { "Frostbolt", "Healing", "Chainlightning", "Lightningstrike" },
		new[] { "Rockburst", "Blinkstrike", "Shadowbolt", "Shockwave" },
		new[] { "Flamethrower", "Timelapse", "Flamewave", "none" },
	};

	// The slot chosen on the slot screen, then the level loaded.
	static void StartLevel(Action equip, Func<GameObject[]> wave, params Vector3[] spawnPoints)
	{
		// The slot is chosen before SaveGame.Load, and equip runs after it so its changes sit on
		// top of the loaded slot.
		SaveGame.slotChosen = "Slot1";
		SaveGame.Load();
		equip();
		LevelScene.Load(1, wave, spawnPoints);
	}

	// The alpha cutoff a HUD fill shows; the stand-in's Material has no public getter.
	static float Cutoff(Renderer r)
	{
		// Reflection on the non-public "values" field; this throws if the field is absent or
		// "_Cutoff" was never set.
		object values = typeof(Material).GetField("values", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(r.material);
		return (float)((Dictionary<string, object>)values)["_Cutoff"];
	}

	[Fact]
	public void IntroThenEnemiesSpawnThePadMovesThePlayerTheHudFollowsAndAPotionHealsHalf()
	{
		// Speed 0 keeps both soldiers at their spawn points, 30 units ahead.
		StartLevel(() => { }, () => new[] { LevelScene.Enemy("Soldier", 30, 0), LevelScene.Enemy("Soldier", 30, 0) },
			new Vector3(-20, 3.35f, 30), new Vector3(20, 3.35f, 30));
		InterfaceController hud = LevelScene.Hud;
		GameObject player = LevelScene.Player;
		HealthHandler health = player.GetComponent<HealthHandler>();
		// At 0.5 s the intro is still running: the starter is parked at (1000, 1000, 1000) and no
		// enemy exists yet.
		EngineHost.Run(0.5f);
		Assert.Equal(new Vector3(1000, 1000, 1000), GameObject.Find("LevelStarter").transform.position);
		Assert.Equal(0, MobileGlobal.monstersAlive);
		Assert.Equal("?? / ??", hud.enemiesCounter.text);
		Assert.Equal("1", hud.charLevel.text);
		Assert.Equal("5", hud.potionQuantity.text);
		Assert.Equal(60f, health.maxHealth);
		Assert.Same(health, PlayerStats.healthHandler);
		// At full health the fill is 1 - 60/60 * 0.95 = 0.05.
		Assert.Equal(0.05f, Cutoff(hud.healthHolder), 3);
		// Only the equipped Slash keeps its button, its cooldown overlay empty.
		Assert.True(hud.skillHolders[0] != null && hud.skillHolders[1] == null && hud.cooldownHolders[3] == null);
		Assert.Equal(0f, hud.cooldownHolders[0].localScale.y);

		// By 4.5 s the intro is over and the wave has spawned.
		EngineHost.Run(4f);
		Assert.Null(GameObject.Find("LevelStarter"));
		Assert.Equal(2, MobileGlobal.monstersAlive);
		Assert.Equal("0 / 2", hud.enemiesCounter.text);

		Vector3 pad = hud.movementPad.transform.position;
		LevelScene.Touch(LevelScene.GuiCamera, pad + Vector3.right, TouchPhase.Began);
		// For a touch one unit right of the pad, the pad is expected two units right of its rest
		// position.
		Assert.True((hud.movementPad.transform.position - (pad + Vector3.right * 2)).sqrMagnitude < 1e-4f);
		EngineHost.Run(1f);
		Assert.True(player.transform.position.x > 2 && Math.Abs(player.transform.position.z) < 0.1f);
		Assert.True(player.GetComponent<CharacterMover>().Moving && player.animation.IsPlaying("running"));
		// The follow camera sits at a fixed offset of (0, 20, -20) from the player.
		Assert.True((Camera.main.transform.position - (player.transform.position + new Vector3(0, 20, -20))).sqrMagnitude < 1e-4f);
		Assert.Equal("MainHand", GameObject.Find("melee00-model(Clone)").transform.parent.name);
		LevelScene.Touch(LevelScene.GuiCamera, pad + Vector3.right, TouchPhase.Ended);
		EngineHost.Run(0.5f);
		Assert.Equal(pad, hud.movementPad.transform.position);
		Assert.False(player.GetComponent<CharacterMover>().Moving);
		// A drag that the system cancels lets go of the pad too.
		LevelScene.Touch(LevelScene.GuiCamera, pad + Vector3.right, TouchPhase.Began);
		LevelScene.Touch(LevelScene.GuiCamera, pad + Vector3.right, TouchPhase.Canceled);
		EngineHost.Run(0.5f);
		Assert.Equal(pad, hud.movementPad.transform.position);
		Assert.False(player.GetComponent<CharacterMover>().Moving);

		// 60 - 40 leaves 20; the potion then restores half of 60, giving 50, and 1 - 50/60 * 0.95
		// ≈ 0.208 is checked below.
		health.TakeDamage(40);
		LevelScene.Press(GameObject.Find("Potion"));
		Assert.Equal(50f, health.health);
		Assert.Equal(4, MobileStats.potions);
		EngineHost.Frame();
		Assert.Equal("4", hud.potionQuantity.text);
		Assert.Equal(1 - 50f / 60 * 0.95f, Cutoff(hud.healthHolder), 3);
		// Back at full health, a press uses no potion, so the count stays 4.
		health.RecoverHealth(10);
		LevelScene.Press(GameObject.Find("Potion"));
		Assert.Equal(4, MobileStats.potions);
		// The damage texts share their font's material: a later one starts again from full alpha.
		EngineHost.Run(1f);
		// One second later the earlier damage text has faded, so this new text is expected at
		// alpha 1.
		health.TakeDamage(1);
		Assert.Equal(1f, GameObject.Find("floatingText(Clone)").GetComponent<GUIText>().material.color.a);

		GameObject soldier = GameObject.Find("Soldier(Clone)");
		// 30 damage equals the soldier's maximum health, so it dies and the counter reads 1 / 2.
		soldier.GetComponent<HealthHandler>().TakeDamage(30);
		EngineHost.Frame();
		Assert.Equal("1 / 2", hud.enemiesCounter.text);
		// Killed on its way, not attacking, it stays dying.
		EngineHost.Run(0.3f);
		Assert.True(soldier.animation.IsPlaying("dying"));
		// A finger lifted on a HUD button presses it.
		LevelScene.Touch(LevelScene.GuiCamera, GameObject.Find("PauseButton").transform.position, TouchPhase.Ended);
		Assert.True(MobileGlobal.pausedGame);
		AssertNoErrors();
	}

	[Fact]
	public void EachSkillCastFromItsButtonTakesEffectOnTheEnemyInReachThenWaitsOutItsCooldown()
	{
		foreach (string[] loadout in Loadouts)
		{
			// Each loadout starts from a new run, so earlier casts and saves leave no trace.
			NewRun();
			StartLevel(() =>
			{
				// Bought and equipped in the skill shop.
				foreach (SkillTemplate s in PlayerStats.skillList) s.bought |= s.spellLevel == 0;
				PlayerStats.skillBasicName = loadout[0];
				PlayerStats.skillSupportName = loadout[1];
				PlayerStats.skillAdvancedName = loadout[2];
				PlayerStats.skillUltimateName = loadout[3];
			}, () => new[] { LevelScene.Enemy("Soldier", 1000, 0) }, EnemyAt);
			EngineHost.Run(3f);
			GameObject player = LevelScene.Player, enemy = GameObject.Find("Soldier(Clone)");
			HealthHandler playerHealth = player.GetComponent<HealthHandler>(), enemyHealth = enemy.GetComponent<HealthHandler>();
			GameObject bar = enemy.GetComponent<HealthBarHealthBehaviour>().healthBehaviour;
			CharacterSkillTemplate[] skills = player.GetComponent<CharacterSkillHandler>().skillTemplates;
			for (int slot = 0; slot < 4; slot++)
			{
				string id = loadout[slot];
				CharacterSkillTemplate skill = skills[slot];
				if (id == "none")
				{
					Assert.Null(skill);
					continue;
				}
				SkillTemplate stats = Array.Find(PlayerStats.skillList, s => s.id == id);
				// Earlier slots may have moved the enemy or the player, so both are put back
				// before each cast.
				enemy.transform.position = EnemyAt;
				enemy.GetComponent<Rigidbody>().velocity = Vector3.zero;
				player.transform.position = LevelScene.PlayerStart;
				float before = enemyHealth.health;
				// Healing and Timelapse are judged on the player instead of on the enemy.
				bool hurts = id != "Healing" && id != "Timelapse";
				Func<bool> done = () => enemyHealth.health < before;
				if (id == "Healing")
				{
					// From 60 the player drops to 5; the heal counts as done once health reads 55.
					playerHealth.TakeDamage(55);
					done = () => playerHealth.health == 55;
				}
				if (id == "Timelapse")
				{
					playerHealth.TakeDamage(20);
					player.transform.position += new Vector3(5, 0, 0);
					// One second passes before the cast; done means full health and the player
					// back at PlayerStart.
					EngineHost.Run(1f);
					done = () => playerHealth.health == playerHealth.maxHealth && player.transform.position == LevelScene.PlayerStart;
				}
				float playerBefore = playerHealth.health;

				bool cooling = false, shown = false;
				// Elapsed time is counted from the frame of the button press.
				float time = EngineHost.FrameTime;
				LevelScene.Press(LevelScene.Hud.skillHolders[slot].gameObject);
				if (skill is CharacterSkillTemplateRanged)
				{
					// A ranged skill needs a second tap: one frame after the press, the ground
					// under the enemy is touched, adding two frames to the time.
					time += 2 * EngineHost.FrameTime;
					EngineHost.Frame();
					LevelScene.Touch(Camera.main, new Vector3(EnemyAt.x, 0, EnemyAt.z), TouchPhase.Began);
				}
				time += Until(() =>
				{
					// Both flags latch, since the cooldown and the HUD timer may each be seen on a
					// different frame than the effect.
					cooling |= skill.onCooldown;
					shown |= LevelScene.Hud.skillInfo[slot].cooldownTimer > 0;
					return done() && cooling && shown;
				}, 5f);
				Assert.True(done(), id + " took effect");
				if (id == "Rockburst") Assert.NotNull(GameObject.Find("Burst(Clone)"));
				Assert.True(cooling && shown, id + " went on cooldown");
				if (hurts)
				{
					// Each hit takes the skill's damage, shows the enemy's health bar and spares the player.
					Assert.Equal(0f, (before - enemyHealth.health) % stats.damage);
					Assert.True(bar.active, id + " showed the health bar");
					Assert.Equal(playerBefore, playerHealth.health);
				}
				// Waits up to the cooldown plus 3 s for the skill to come off cooldown.
				time += Until(() => !skill.onCooldown, stats.cooldown + 3f);
				Assert.False(skill.onCooldown, id + " came off cooldown");
				// The total since the press must reach the cooldown.
				Assert.True(time >= stats.cooldown, id + " waited its cooldown");
			}
			AssertNoErrors();
		}
	}

	[Fact]
	public void ARangedSkillAimsOnlyAtGroundInRangeAndStaysSelectedToCastAgainAfterItsCooldown()
	{
		StartLevel(() => PlayerStats.skillBasicName = "Frostbolt", () => new[] { LevelScene.Enemy("Soldier", 1000, 0) }, EnemyAt);
		EngineHost.Run(3f);
		GameObject enemy = GameObject.Find("Soldier(Clone)");
		HealthHandler enemyHealth = enemy.GetComponent<HealthHandler>();
		CharacterSkillTemplate frostbolt = LevelScene.Player.GetComponent<CharacterSkillHandler>().skillTemplates[0];
		Func<Vector3> atEnemy = () => new Vector3(enemy.transform.position.x, 0, enemy.transform.position.z);

		LevelScene.Press(LevelScene.Hud.skillHolders[0].gameObject);
		EngineHost.Frame();
		GameObject marker = GameObject.Find("skillArea(Clone)");
		// The aim marker scales with the range: 50 * 0.2 * 1.1 = 11.
		Assert.Equal(50 * 0.2f * 1.1f, marker.transform.localScale.x, 3);
		// Ground beyond the range of 50, and a finger on a HUD button, aim nothing.
		LevelScene.Touch(Camera.main, new Vector3(0, 0, 60), TouchPhase.Began);
		LevelScene.Press(GameObject.Find("Potion"));
		EngineHost.Run(1f);
		Assert.False(frostbolt.onCooldown);
		Assert.True(marker.active);

		LevelScene.Touch(Camera.main, atEnemy(), TouchPhase.Began);
		Assert.False(marker.active);
		EngineHost.Run(3f);
		// One Frostbolt hit takes 1000 to 988; the second cast below takes it to 976.
		Assert.Equal(988f, enemyHealth.health);
		// Off cooldown, the skill selects itself again: the next tap casts it.
		Assert.True(marker.active);
		LevelScene.Touch(Camera.main, atEnemy(), TouchPhase.Began);
		EngineHost.Run(1f);
		Assert.Equal(976f, enemyHealth.health);
		AssertNoErrors();
	}
}
