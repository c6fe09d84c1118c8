/*
 * On click, hosts a server through ServerHandler using this component's password and port, with
 * NAT off and up to 10 connections.
 */
using UnityEngine;

public class ServerStarter : MonoBehaviour {

	private ServerHandler serverHandler;
	private string password = "teste";
	private int port = 25000;
	private bool useNAT = false;

	void Awake () {
		serverHandler = GameObject.Find("ServerHandler").GetComponent<ServerHandler>();
	}

	void OnMouseDown () {
		serverHandler.CreateServer(password,port,useNAT,10);
	}
}
