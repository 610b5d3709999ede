// Stand-in for Steamworks.NET, not Steam: one signed-in account, the machine's user, and lobbies in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Steamworks;

public record struct CSteamID(ulong m_SteamID);
public record struct LobbyCreated_t(EResult m_eResult, ulong m_ulSteamIDLobby);
public enum EResult { k_EResultOK = 1 }
public enum ELobbyType { k_ELobbyTypeFriendsOnly = 1 }

public static class SteamAPI
{
    // Account IDs count up from the signed-in one, lobby IDs from 1.
    internal const ulong FirstAccount = 76561197960265729;
    internal static List<string> names;
    internal static List<List<CSteamID>> lobbies;
    internal static List<Delegate> handlers;

    public static bool Init()
    {
        (names, lobbies, handlers) = (new() { Environment.UserName }, new(), new());
        return true;
    }
}

public static class SteamFriends
{
    public static string GetFriendPersonaName(CSteamID steamIDFriend) =>
        SteamAPI.names.ElementAtOrDefault((int)(steamIDFriend.m_SteamID - SteamAPI.FirstAccount)) ?? "";
}

public static class SteamMatchmaking
{
    public static void CreateLobby(ELobbyType eLobbyType, int cMaxMembers)
    {
        SteamAPI.lobbies.Add(new() { new(SteamAPI.FirstAccount) });
        // Unlike Steamworks.NET, where the result waits for SteamAPI.RunCallbacks, handlers run at
        // once inside CreateLobby; the lobby type and member limit are ignored.
        SteamAPI.handlers.OfType<Action<LobbyCreated_t>>().ToList().ForEach(handler => handler(new(EResult.k_EResultOK, (ulong)SteamAPI.lobbies.Count)));
    }

    public static CSteamID GetLobbyMemberByIndex(CSteamID steamIDLobby, int iMember) =>
        SteamAPI.lobbies.ElementAtOrDefault((int)steamIDLobby.m_SteamID - 1)?.ElementAtOrDefault(iMember) ?? default;

    // Stand-in only: a friend with a new ID enters the lobby.
    public static void FriendEntersLobby(CSteamID steamIDLobby, string personaName)
    {
        SteamAPI.names.Add(personaName);
        SteamAPI.lobbies[(int)steamIDLobby.m_SteamID - 1].Add(new(SteamAPI.FirstAccount + (ulong)SteamAPI.names.Count - 1));
    }
}

public class Callback<T>
{
    public static Callback<T> Create(Action<T> func)
    {
        SteamAPI.handlers.Add(func);
        return new();
    }
}
