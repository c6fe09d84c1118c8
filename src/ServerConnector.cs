using UnityEngine;

public class ServerConnector : MonoBehaviour {
	
	private ServerHandler serverHandler;

	void Awake () {
		serverHandler = GameObject.Find("ServerHandler").GetComponent<ServerHandler>();
	}

	/// <summary>
	/// Joins the host named by GAME_SERVER_ADDRESS (default localhost, this machine) with the port
	/// and password that ServerStarter uses.
	/// </summary>
	void OnMouseDown () {
		serverHandler.ConnectToServer(System.Environment.GetEnvironmentVariable("GAME_SERVER_ADDRESS") ?? "localhost",25000,"teste");
	}
}
