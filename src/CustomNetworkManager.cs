/*
 * Mirror network manager that, as each player joins on the server, gives the new player object a
 * Steam lobby member ID and then sends every Player-tagged object to the camera focus.
 */
using Mirror;
using Steamworks;
using UnityEngine.SceneManagement;
using UnityEngine;
public class CustomNetworkManager : NetworkManager{
    [SerializeField] int minPlayers = 2;
    [Scene] [SerializeField] private string characterSelectScene = string.Empty;
    GameObject[] players;

    public override void OnStartServer(){
        
    }

    public override void OnServerSceneChanged(string sceneName){
    }
    public override void OnClientDisconnect(NetworkConnection conn){
        base.OnClientDisconnect(conn);
    }

    public override void OnServerAddPlayer(NetworkConnection conn){
        base.OnServerAddPlayer(conn);
        // base.OnServerAddPlayer has already counted the new connection, so numPlayers - 1 is its
        // slot; with two players this reads lobby member 1.
        CSteamID steamId = SteamMatchmaking.GetLobbyMemberByIndex(SteamLobby.LobbyId, numPlayers - 1);

        conn.identity.GetComponent<PlayerInfoDisplay>().SetSteamId(steamId.m_SteamID);
        
        players = GameObject.FindGameObjectsWithTag("Player");
        GameObject.FindGameObjectWithTag("CameraFocus").GetComponent<LevelFocus>().RpcGetPlayers(players);
    }
}
