using System;
using UnityEngine;

// The objects of a regular level scene, as the host builds them when "1.1 - Level" loads: the HUD
// (its touch targets are colliders on the GUI layer), the cameras, the ground, the player and
// "RequiredScripts" with one wave. Shared by the level tests.
public static class LevelScene
{
	public const string Name = "1.1 - Level";
	// The skills place the ground 3.35 below the player's pivot.
	public static readonly Vector3 PlayerStart = new Vector3(0, 3.35f, 0);
	const int GuiLayer = 8;

	public static InterfaceController Hud { get; private set; }
	public static Camera GuiCamera { get; private set; }
	public static GameObject Player { get; private set; }
	public static PauseGameHandler Pause { get; private set; }

	// Loads the level the way a scene change does (the slot already loaded); the host then builds
	// the scene, with wave() making the wave's enemy templates in it.
	public static void Load(int levelNumber, Func<GameObject[]> wave, params Vector3[] spawnPoints)
	{
		Load(levelNumber, () => new[] { wave() }, null, spawnPoints);
	}

	// Several waves; or, with boss set, a boss level: the HUD in boss mode, "RequiredScripts"
	// starting the level without waves, and boss() building the boss in the scene.
	public static void Load(int levelNumber, Func<GameObject[][]> waves, Action boss, params Vector3[] spawnPoints)
	{
		EngineHost.LevelLoaded = name => { if (name == Name) Build(levelNumber, boss == null ? waves() : null, boss, spawnPoints); };
		Application.LoadLevelAsync(Name);
		EngineHost.Frame();
	}

	public static GameObject Child(string name, Transform parent, Vector3 localPosition = default(Vector3), int layer = 0)
	{
		GameObject go = new GameObject(name);
		go.layer = layer;
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	static T Child<T>(string name, Transform parent) where T : Component { return Child(name, parent).AddComponent<T>(); }

	// A touch target of the HUD: a collider on the GUI layer.
	public static GameObject Button(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = Child(name, parent, localPosition, GuiLayer);
		go.AddComponent<Collider>();
		return go;
	}

	public static Collider Trigger(GameObject go)
	{
		return EngineHost.SetCollider(go.AddComponent<Collider>(), Vector3.one, true);
	}

	// An enemy prefab for a wave: a basic enemy, standing on the ground and tall enough for
	// hand-height bolts to reach it.
	public static GameObject Enemy(string name, float health, float speed)
	{
		GameObject go = new GameObject(name);
		go.active = false;
		go.layer = 11;
		go.AddComponent<Rigidbody>();
		EngineHost.SetCollider(go.AddComponent<CapsuleCollider>(), new Vector3(2, 6.7f, 2), false);
		go.AddComponent<Animation>();
		HealthHandler healthHandler = go.AddComponent<HealthHandler>();
		healthHandler.maxHealth = health;
		BasicStateMachine machine = go.AddComponent<BasicStateMachine>();
		machine.clipTakingDamage = machine.clipDying = new[] { new AudioClip() };
		machine.goldValue = 40;
		machine.experienceValue = 150;
		machine.attackRange = 2;
		machine.movementSpeed = speed;
		machine.enemyCheck = go.AddComponent<ClosestEnemyCheck>();
		machine.enemyCheck.range = 200;
		go.AddComponent<BasicAnimator>();
		Trigger(Child("GroundChecker", go.transform, new Vector3(0, -3.35f, 0))).gameObject.AddComponent<GroundChecker>();
		HealthBarHealthBehaviour bar = go.AddComponent<HealthBarHealthBehaviour>();
		bar.healthHandler = healthHandler;
		bar.healthBehaviour = Child("HealthBar", go.transform, new Vector3(0, 4, 0));
		bar.healthBehaviour.AddComponent<HealthBarBehaviour>();
		bar.healthBarHandler = bar.healthBehaviour.AddComponent<Renderer>();
		return EngineHost.MakeAsset(go);
	}

	// The HUD parts that InterfaceController binds on the GUI camera: its containers, health fill and
	// texts, the movement pad inside its limit, the four skill buttons and, behind every button, the
	// screen collider a touch aims skills through.
	public static InterfaceController AddHud(GameObject gui)
	{
		Transform t = gui.transform;
		InterfaceController hud = gui.AddComponent<InterfaceController>();
		hud.charGuiContainer = Child("CharGui", t).transform;
		hud.padGuiContainer = Child("PadGui", t).transform;
		hud.skillGuiContainer = Child("SkillGui", t).transform;
		hud.pauseGuiContainer = Child("PauseGui", t).transform;
		hud.potionContainer = Child("Potions", t).transform;
		hud.enemiesContainer = Child("Enemies", t).transform;
		hud.autocastDisplay = Child("Autocast", t).transform;
		hud.healthHolder = Child<Renderer>("Health", hud.charGuiContainer);
		hud.healthHolderTrans = Child<Renderer>("HealthTrans", hud.charGuiContainer);
		hud.charLevel = Child<TextMesh>("Level", hud.charGuiContainer);
		GameObject padLimit = Button("PadLimit", hud.padGuiContainer, Vector3.zero);
		padLimit.tag = "PadLimit";
		padLimit.transform.localScale = new Vector3(3, 3, 0.01f);
		hud.movementPad = Child("Pad", hud.padGuiContainer);
		hud.skillHolders = new Transform[4];
		hud.cooldownHolders = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			hud.skillHolders[i] = Button("Skill" + (i + 1), hud.skillGuiContainer, new Vector3(1.5f * i - 4.5f, 0, 0)).transform;
			hud.skillHolders[i].gameObject.AddComponent<Renderer>();
			hud.cooldownHolders[i] = Child<Renderer>("Cooldown" + (i + 1), hud.skillHolders[i]).transform;
		}
		hud.potionQuantity = Child<TextMesh>("PotionCount", hud.potionContainer);
		hud.enemiesCounter = Child<TextMesh>("EnemyCount", hud.enemiesContainer);
		Button("ScreenCollider", t, new Vector3(0, 0, 20)).transform.localScale = new Vector3(60, 40, 0.01f);
		return hud;
	}

	// The finish screen that the HUD shows the result on.
	public static StatusDisplay FinishScreen(InterfaceController hud)
	{
		return GameTest.Build("LevelFinishHolder", go =>
		{
			StatusDisplay status = hud.levelFinisher = go.AddComponent<StatusDisplay>();
			Transform w = (status.window = Child("Window", go.transform)).transform;
			status.resultText = Child<TextMesh>("Result", w);
			status.goldText = Child<TextMesh>("Gold", w);
			status.diamondText = Child<TextMesh>("Diamonds", w);
			status.experienceText = Child<TextMesh>("Experience", w);
			status.levelUpText = Child<TextMesh>("LevelUp", w);
			status.unlockText = Child<TextMesh>("Unlock", w);
		}, hud.transform).GetComponent<StatusDisplay>();
	}

	// The main camera that follows the player, the ground and the player, with setup adding a
	// scene's own scripts before CharacterHandler.
	public static GameObject CamerasGroundAndPlayer(Action<GameObject> setup)
	{
		GameTest.Build("MainCamera", go =>
		{
			go.tag = "MainCamera";
			go.transform.eulerAngles = new Vector3(45, 0, 0);
			go.AddComponent<Camera>();
			go.AddComponent<CameraSmoothFollow>();
		});
		// The floor the feet stand on and the plane skills are aimed at, both topped at y = 0.
		foreach (string layer in new[] { "Ground", "TargetGround" })
		{
			GameObject ground = Child(layer, null, new Vector3(0, -0.5f, 0), LayerMask.NameToLayer(layer));
			ground.transform.localScale = new Vector3(400, 1, 400);
			ground.AddComponent<Collider>();
		}

		return GameTest.Build("Sorin", go =>
		{
			Transform t = go.transform;
			go.layer = 10;
			t.position = PlayerStart;
			go.AddComponent<Rigidbody>();
			EngineHost.SetCollider(go.AddComponent<CapsuleCollider>(), new Vector3(1, 6.7f, 1), false);
			go.AddComponent<Animation>();
			go.AddComponent<PlayerHealthHandler>();
			Trigger(Child("GroundChecker", t, new Vector3(0, -3.35f, 0))).gameObject.AddComponent<GroundChecker>();
			Child<TimedTrailRenderer>("Trail", t);
			if (setup != null) setup(go);
			CharacterHandler character = go.AddComponent<CharacterHandler>();
			character.movementSpeed = 10;
			character.shadow = Child("Shadow", t);
			character.torsoTransform = Child("Torso", t).transform;
			character.placeholderDamageFront = Child("DamageFront", t, new Vector3(0, 0, 3)).transform;
			character.placeholderSpellHand = Child("SpellHand", t, new Vector3(0.5f, 0, 1)).transform;
			character.mainHandTransform = Child("MainHand", t).transform;
			character.offHandTransform = Child("OffHand", t).transform;
			character.skillAreaPrefab = EngineHost.MakeAsset(new GameObject("skillArea"));
			character.damageCollider = MobileGlobal.damageCollider;
			character.damageColliderNew = Child("damageColliderNew", null, Vector3.zero, LayerMask.NameToLayer("PlayerAttack"));
			character.damageColliderNew.active = false;
			Trigger(character.damageColliderNew);
			character.damageColliderNew.AddComponent<DamageDealerNew>();
		});
	}

	static void Build(int levelNumber, GameObject[][] waves, Action boss, Vector3[] spawnPoints)
	{
		GameObject levelStarter = null;
		GameTest.Build("GUICamera", gui =>
		{
			Transform t = gui.transform;
			t.position = new Vector3(0, 500, 0);
			GuiCamera = gui.AddComponent<Camera>();
			gui.AddComponent<TouchHandlerBasic>();
			InterfaceController hud = Hud = AddHud(gui);
			hud.bossLevel = boss != null;
			Button("Potion", hud.potionContainer, new Vector3(-1, 0, 0));
			levelStarter = Child<Animation>("LevelStarter", t).gameObject;

			// The Resume button is made before its handler, so it updates first (Unity sets no order).
			GameObject resume = new GameObject("ResumeButton");
			GameTest.Build("PauseHolder", go =>
			{
				Pause = go.AddComponent<PauseGameHandler>();
				Transform w = (Pause.pauseWindow = Child("PauseWindow", go.transform)).transform;
				resume.transform.parent = w;
				foreach (GameObject button in new[] { resume, Child("RetryButton", w), Child("MenuButton", w) })
					button.AddComponent<PauseResumeButton>().pauseHandler = Pause;
			}, t);
			Button("PauseButton", hud.pauseGuiContainer, new Vector3(0, -1.5f, 0)).AddComponent<PauseButton>().pauseHandler = Pause;
			GameTest.Build("AchievementHandler", go =>
			{
				GameObject w = Child<Animation>("AchievementWindow", go.transform).gameObject;
				AchievementWindowBehaviour window = w.AddComponent<AchievementWindowBehaviour>();
				window.achString = Child<TextMesh>("Text", window.transform);
				window.achIcon = Child<Renderer>("Icon", window.transform);
				window.achPoints = Child<TextMesh>("Points", window.transform);
				go.AddComponent<AchievementHandler>().windowBehaviour = window;
			}, t);
			GameTest.Build("Menu", go =>
			{
				go.layer = GuiLayer;
				Trigger(go);
				SceneChangerCaller menu = go.AddComponent<SceneChangerCaller>();
				menu.levelToLoad = "0.3 - Menu";
				menu.isGoingToMenu = true;
			}, FinishScreen(hud).window.transform);
		});
		Player = CamerasGroundAndPlayer(null);

		GameTest.Build("RequiredScripts", go =>
		{
			go.AddComponent<LevelHandler>().levelNumber = levelNumber;
			if (boss != null)
			{
				go.AddComponent<StarterGame>();
				return;
			}
			EnemyHandler enemies = go.AddComponent<EnemyHandler>();
			enemies.respawnAreas = Child("RespawnAreas", go.transform);
			foreach (Vector3 spawn in spawnPoints) Child("Spawn", enemies.respawnAreas.transform, spawn);
			enemies.waves = Array.ConvertAll(waves, wave => new EnemyWave { enemiesPerWave = wave });
			go.AddComponent<StarterRegularLevel>().levelStarter = levelStarter;
		});
		if (boss != null) boss();
	}

	// One frame with a finger at the point of the screen where cam sees world.
	public static void Touch(Camera cam, Vector3 world, TouchPhase phase)
	{
		Vector3 p = cam.WorldToScreenPoint(world);
		EngineHost.SetTouches(EngineHost.MakeTouch(0, phase, new Vector2(p.x, p.y), Vector2.zero));
		EngineHost.Frame();
	}

	public static void Press(GameObject hudObject) { Touch(GuiCamera, hudObject.transform.position, TouchPhase.Began); }
}
