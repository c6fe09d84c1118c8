using UnityEngine;

public class ServerConnector : MonoBehaviour {
	
	private ServerHandler serverHandler;

	void Awake () {
		serverHandler = GameObject.Find("ServerHandler").GetComponent<ServerHandler>();
	}

	/// <summary>
	/// Joins with the fixed host, port and password that ServerStarter uses.
	/// </summary>
	void OnMouseDown () {
		serverHandler.ConnectToServer("192.168.1.40",25000,"teste");
	}
}
