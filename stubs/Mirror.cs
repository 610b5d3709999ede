// Stand-in for Mirror, not Mirror: host mode, one process, so commands and RPCs are plain calls.
using System;
using UnityEngine;

namespace Mirror;

/// <summary>
/// Empty markers here; in Mirror the weaver rewrites marked methods, so a [Command] call is sent to
/// the server and [Server] code returns early off the server.
/// </summary>
public class SyncVarAttribute : Attribute { }
public class ServerAttribute : Attribute { }
public class ClientAttribute : Attribute { }
public class CommandAttribute : Attribute { }
public class ClientRpcAttribute : Attribute { }
public class SceneAttribute : Attribute { }

public class NetworkBehaviour : MonoBehaviour
{
    public bool isServer => NetworkManager.singleton?.isNetworkActive == true;
    public bool isLocalPlayer => GetComponent<NetworkIdentity>()?.isLocalPlayer == true;
}

public class NetworkIdentity : MonoBehaviour { public bool isLocalPlayer { get; internal set; } }

public class NetworkTransform : NetworkBehaviour { }

public class NetworkConnection { public NetworkIdentity identity; internal bool isHost; }

public class NetworkManager : MonoBehaviour
{
    internal static NetworkManager singleton;
    internal bool isNetworkActive;
    public GameObject playerPrefab;
    public int maxConnections = 100;
    public int numPlayers { get; private set; }

    public virtual void Awake() => singleton = this;

    public void StartHost()
    {
        isNetworkActive = true;
        OnStartServer();
        OnServerAddPlayer(new NetworkConnection { isHost = true });
    }

    public virtual void OnStartServer() { }
    public virtual void OnServerSceneChanged(string sceneName) { }
    public virtual void OnClientDisconnect(NetworkConnection conn) { }

    public virtual void OnServerAddPlayer(NetworkConnection conn)
    {
        var player = Instantiate(playerPrefab);
        conn.identity = player.GetComponent<NetworkIdentity>();
        conn.identity.isLocalPlayer = conn.isHost;
        player.SetActive(true);
        numPlayers++;
    }
}
