/*
 * Persistent networking helper that survives scene loads, starts or joins a server and broadcasts
 * scene changes to every peer. NetworkSceneChanger runs the same guarded save, loading screen and
 * async load as SceneChanger, then reports to the server with LoadedLevel.
 */
using UnityEngine;
using System.Collections;

public class ServerHandler : MonoBehaviour {
	
	void Awake () {
		DontDestroyOnLoad(gameObject);
	}

	public void CreateServer( string password, int port, bool useNAT, int totalConnections ) {
		// A server is started only when disconnected; the resulting peer type is printed either
		// way.
		if( Network.peerType == NetworkPeerType.Disconnected ) {
			Network.incomingPassword = password;
			Network.InitializeServer(totalConnections,port,useNAT);
		}
		print(Network.peerType);
	}

	public void ConnectToServer( string ip, int port, string password) {
		Network.Connect(ip,port,password);
	}

	void OnPlayerConnected(NetworkPlayer player) {
		Debug.Log("Player connected from " + player.ipAddress + ":" + player.port);
	}

	public void ChangeScene(string sceneName ) {
		networkView.RPC("NetworkSceneChanger",RPCMode.All,sceneName);
	}

	[RPC]
	public IEnumerator NetworkSceneChanger( string sceneName ) {
		if(!MobileGlobal.loading){
			MobileGlobal.loading = true;
			SaveGame.Save();
			Instantiate(MobileGlobal.loadingPrefab, 
						MobileGlobal.guiCameraTransform.position + 
						new Vector3(0,0,2), 
						Quaternion.identity);
			yield return new WaitForSeconds(0.5f); 
			yield return Application.LoadLevelAsync(sceneName);
			
			networkView.RPC("LoadedLevel",RPCMode.Server);
		}
	}

	[RPC]
	public void LoadedLevel() {
	}
}
