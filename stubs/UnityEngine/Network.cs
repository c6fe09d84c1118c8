// Plain stand-in for the Unity engine: in-process networking with one peer and no socket. Hosting
// makes this peer the server, RPCs run here for the modes that include this peer, and a BitStream
// records what a writing stream serializes and gives it back to a reading one.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum NetworkPeerType { Disconnected, Server, Client }
	public enum RPCMode { Server, Others, All }

	public struct NetworkPlayer
	{
		public string ipAddress { get; internal set; }
		public int port { get; internal set; }
	}

	public struct NetworkMessageInfo
	{
		public double timestamp { get; internal set; }
	}

	public sealed class NetworkView : Behaviour
	{
		internal bool remote;
		public bool isMine { get { return !remote; } }

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (mode == RPCMode.All || (mode == RPCMode.Server && Network.peerType == NetworkPeerType.Server))
				World.CallAll(owner, name, args);
		}
	}

	public sealed class BitStream
	{
		readonly List<object> values = new List<object>();
		int read;
		public bool isWriting { get; internal set; }

		public void Serialize(ref char value) { Sync(ref value); }
		public void Serialize(ref Vector3 value) { Sync(ref value); }
		public void Serialize(ref Quaternion value) { Sync(ref value); }
		void Sync<T>(ref T value)
		{
			if (isWriting) values.Add(value);
			else if (read < values.Count) value = (T)values[read++];
		}
	}

	public sealed class Network
	{
		public static NetworkPeerType peerType { get; internal set; }
		public static string incomingPassword { get; set; } = "";
		public static double time { get { return Time.unscaledTime; } }
		internal static int listenPort;

		internal static void Clear() { peerType = NetworkPeerType.Disconnected; incomingPassword = ""; }

		public static void InitializeServer(int connections, int listenPort, bool useNat)
		{
			Network.listenPort = listenPort;
			peerType = NetworkPeerType.Server;
			World.Broadcast("OnServerInitialized", null, false);
		}

		// Only a server on this machine can answer; there is no other peer to reach.
		public static void Connect(string IP, int remotePort, string password)
		{
			bool local = IP == "localhost" || IP == "::1" || IP.StartsWith("127.");
			if (local && peerType == NetworkPeerType.Disconnected)
			{
				peerType = NetworkPeerType.Client;
				World.Broadcast("OnConnectedToServer", null, false);
			}
			else Debug.LogError("Failed to connect to " + IP + ":" + remotePort);
		}

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			if (peerType == NetworkPeerType.Disconnected)
			{
				Debug.LogError("Failed Network.Instantiate because we are not connected.");
				return null;
			}
			return Spawn(prefab, position, rotation, false);
		}

		internal static Object Spawn(Object prefab, Vector3 position, Quaternion rotation, bool remote)
		{
			Object made = Object.Instantiate(prefab, position, rotation);
			GameObject go = made as GameObject ?? ((Component)made).gameObject;
			List<Component> views = new List<Component>();
			World.Collect(go, typeof(NetworkView), views, false);
			foreach (NetworkView view in views) view.remote = remote;
			go.SendMessage("OnNetworkInstantiate", new NetworkMessageInfo { timestamp = time }, SendMessageOptions.DontRequireReceiver);
			return made;
		}
	}
}
