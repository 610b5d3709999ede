using Mirror;
using Steamworks;
using UnityEngine;

public class PlayerInfoDisplay : NetworkBehaviour
{
    [SyncVar]
    public ulong steamId;

    [Server]
    public void SetSteamId(ulong steamId)
    {
        this.steamId = steamId;
        // Shown here: the name needs no SyncVar hook.
        GetComponent<TextMesh>().text = SteamFriends.GetFriendPersonaName(new CSteamID(steamId));
    }
}
