/*
 * Opens a friends-only Steam lobby sized to the network manager's connection limit, and once Steam
 * reports it made, keeps its ID in LobbyId and starts the host. Awake must run before HostLobby,
 * and a failed result starts nothing.
 */
using Mirror;
using Steamworks;
using UnityEngine;

public class SteamLobby : MonoBehaviour
{
    public static CSteamID LobbyId { get; private set; }
    private NetworkManager networkManager;
    private Callback<LobbyCreated_t> lobbyCreated;

    private void Awake()
    {
        networkManager = GetComponent<NetworkManager>();
        lobbyCreated = Callback<LobbyCreated_t>.Create(OnLobbyCreated);
    }

    public void HostLobby()
    {
        SteamMatchmaking.CreateLobby(ELobbyType.k_ELobbyTypeFriendsOnly, networkManager.maxConnections);
    }

    private void OnLobbyCreated(LobbyCreated_t callback)
    {
        if (callback.m_eResult != EResult.k_EResultOK) return;
        LobbyId = new CSteamID(callback.m_ulSteamIDLobby);
        networkManager.StartHost();
    }
}
