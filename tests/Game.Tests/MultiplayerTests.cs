using UnityEngine;
using Xunit;

public class MultiplayerTests : GameTest
{
	static readonly Vector3[] Respawns = { new Vector3(10, 0, 5), new Vector3(-10, 0, 5) };

	// The multiplayer menu: its starter, the GUI camera, the peer's ServerHandler and the buttons.
	static GameObject BuildMenu()
	{
		Build("GUICamera", go => go.AddComponent<Camera>());
		Build("Starter", go => go.AddComponent<StarterMenu>());
		Build("ServerHandler", go => { go.AddComponent<NetworkView>(); go.AddComponent<ServerHandler>(); });
		Build("Join", go => go.AddComponent<ServerConnector>());
		Build("Start", go => go.AddComponent<ServerStartGame>());
		return Build("Host", go => go.AddComponent<ServerStarter>());
	}

	// Scene "17": the HUD camera with its finish screen, the follow camera, the ground, the respawn
	// points, the level's scripts and the network starter.
	static void BuildLevel17()
	{
		Build("GUICamera", go =>
		{
			go.transform.position = new Vector3(0, 500, 0);
			go.AddComponent<Camera>();
			InterfaceController hud = LevelScene.AddHud(go);
			LevelScene.Button("Potion", hud.potionContainer, new Vector3(-1, 0, 0));
			LevelScene.FinishScreen(hud);
		});
		Build("RequiredScripts", go => go.AddComponent<LevelHandler>());
		Build("MainCamera", go => { go.tag = "MainCamera"; go.AddComponent<Camera>(); go.AddComponent<CameraSmoothFollow>(); });
		Build("Ground", go => { go.AddComponent<Collider>(); go.transform.position = new Vector3(0, -3.85f, 0); go.transform.localScale = new Vector3(100, 1, 100); });
		Transform areas = new GameObject("RespawnAreas").transform;
		foreach (Vector3 at in Respawns) Build("Respawn", go => go.transform.position = at, areas);
		Build("Starter", go => go.AddComponent<StarterNetworkGame>());
	}

	// With a slot loaded, hosts from the menu and starts the game: every peer loads "17" and spawns
	// its player there.
	static GameObject HostAndStart()
	{
		SaveGame.slotChosen = "Slot1";
		SaveGame.Load();
		EngineHost.LevelLoaded = name => { if (name == "17") BuildLevel17(); };
		Tap(BuildMenu());
		EngineHost.Frame();
		Tap(GameObject.Find("Start"));
		EngineHost.Run(1f);
		return GameObject.Find("SorinNetwork(Clone)");
	}

	[Fact]
	public void HostingAndStartingLoadsLevel17WhereThePlayerSpawnsTheCameraFollowsAndTheHudDrinksAndCasts()
	{
		GameObject player = HostAndStart();
		Assert.Equal(NetworkPeerType.Server, Network.peerType);
		Assert.Equal(new[] { "17" }, EngineHost.LoadedLevels.ToArray());
		Assert.True(player.GetComponent<NetworkView>().isMine);
		Assert.False(player.GetComponent<NetworkInterpolatedTransform>().enabled);
		Assert.Contains(Respawns, at => at == player.transform.position);
		player.transform.position += new Vector3(5, 0, 0);
		EngineHost.Frame();
		Assert.Equal(player.transform.position + new Vector3(0, 20, -20), GameObject.Find("MainCamera").transform.position);

		// The HUD's potion heals half and the basic skill casts from its button.
		HealthHandler health = player.GetComponent<HealthHandler>();
		health.TakeDamage(40);
		Camera gui = GameObject.Find("GUICamera").GetComponent<Camera>();
		LevelScene.Touch(gui, GameObject.Find("Potion").transform.position, TouchPhase.Began);
		Assert.Equal(health.maxHealth - 10, health.health);
		Assert.Equal(4, MobileStats.potions);
		LevelScene.Touch(gui, GameObject.Find("Skill1").transform.position, TouchPhase.Began);
		EngineHost.Frame();
		Assert.True(player.GetComponent<CharacterSkillHandler>().skillTemplates[0].onCooldown);
		AssertNoErrors();
	}

	[Fact]
	public void JoiningUsesTheAddressSettingAndAConnectedPeerDoesNotHost()
	{
		GameObject host = BuildMenu();
		string setting = System.Environment.GetEnvironmentVariable("GAME_SERVER_ADDRESS");
		System.Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", "elsewhere.invalid");
		Tap(GameObject.Find("Join"));
		System.Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", setting);
		Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
		Assert.Contains(EngineHost.Log, line => line.Contains("elsewhere.invalid:25000"));

		Tap(GameObject.Find("Join"));
		Tap(host);
		Assert.Equal(NetworkPeerType.Client, Network.peerType);
		Assert.Equal("Client", EngineHost.Log[EngineHost.Log.Count - 1]);
	}

	[Fact]
	public void RemoteCopyFollowsTheOwnersSerializedPositionAndAnimation()
	{
		GameObject owner = HostAndStart();
		GameObject remote = (GameObject)EngineHost.NetworkInstantiateRemote(Resources.Load("SorinNetwork"), Vector3.zero, Quaternion.identity);
		EngineHost.Frame();
		Assert.Equal("SorinNetwork(Clone)Remote", remote.name);
		Assert.Null(remote.GetComponent<CharacterMover>());
		for (int i = 0; i < 3; i++)
		{
			EngineHost.SyncNetworkView(owner, remote);
			EngineHost.Frame();
		}
		Assert.True(remote.GetComponent<Animation>().IsPlaying("idle"));
		Assert.False(remote.GetComponent<Animation>().IsPlaying("falling"));

		// Then the owner moves 1 unit a frame through the air (falling); the remote shows it 0.1 s late.
		for (int x = 1; x <= 30; x++)
		{
			owner.transform.position = new Vector3(x, 20, 0);
			EngineHost.SyncNetworkView(owner, remote);
			EngineHost.Frame();
		}
		Assert.InRange(remote.transform.position.x, 24.5f, 25.5f);
		Assert.Equal(20f, remote.transform.position.y);
		Assert.True(remote.GetComponent<Animation>().IsPlaying("falling"));
		EngineHost.Run(0.2f);
		Assert.Equal(new Vector3(30, 20, 0), remote.transform.position);

		// The owner dies, and its frames go on before its state is sent: the remote copy plays dying.
		owner.GetComponent<HealthHandler>().TakeDamage(1000);
		for (int i = 0; i < 3; i++)
		{
			EngineHost.Frame();
			EngineHost.SyncNetworkView(owner, remote);
		}
		EngineHost.Frame();
		Assert.True(remote.GetComponent<Animation>().IsPlaying("dying"));
		Assert.True(MobileGlobal.levelLost);
		AssertNoErrors();
	}
}
