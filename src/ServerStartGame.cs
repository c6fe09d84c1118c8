/*
 * On click, asks every peer through ServerHandler to load the scene named "17".
 */
using UnityEngine;

public class ServerStartGame : MonoBehaviour {
	
	private ServerHandler serverHandler;

	void Awake () {
		serverHandler = GameObject.Find("ServerHandler").GetComponent<ServerHandler>();
	}

	void OnMouseDown () {
		serverHandler.ChangeScene("17");
	}
}
