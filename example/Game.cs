// Plays Unity's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cinemachine;
using Mirror;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds the arena in code and plays it from text commands; Load sets manager, which Host and join
/// use, so Load must run first.
/// </summary>
public static class Game
{
    static CustomNetworkManager manager;

    // Built inactive, as Unity loads a scene.
    static GameObject Make(string name, string tag, Vector3 position, params Type[] components)
    {
        var made = new GameObject(name) { tag = tag };
        // Kept inactive while components are added, so no Awake runs until Load has set the fields
        // and activates the scene together.
        made.SetActive(false);
        made.transform.position = position;
        Array.ForEach(components, type => made.AddComponent(type));
        return made;
    }

    // A serialized private field, as the scene file sets it.
    static void Set<T>(GameObject made, string field, object value) =>
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(made.GetComponent<T>(), value);

    public static void Load()
    {
        // Must come first: a single load empties the player loop's object list, which would drop
        // anything made before it.
        SceneManager.LoadScene("Arena", LoadSceneMode.Single);
        // Init replaces the handler list, so it must run before SteamLobby's Awake registers its
        // lobby callback on activation.
        SteamAPI.Init();
        // A prefab that is never activated; the network manager spawns active copies of it, the
        // host's first, then one per join.
        var player = Make("Player", "Player", new(0, 1, 0), typeof(Rigidbody), typeof(BoxCollider), typeof(NetworkIdentity), typeof(TextMesh),
            typeof(PlayerMovement), typeof(PlayerThrow), typeof(PlayerInput), typeof(resetplayer), typeof(PlayerInfoDisplay));
        player.GetComponent<Rigidbody>().isKinematic = true;
        player.GetComponent<Rigidbody>().useGravity = false;
        // Instantiate copies components member by member, so every spawned player gets these
        // values and all share the one Graphic Ball.
        Set<PlayerThrow>(player, "strenght", 30f);
        Set<PlayerThrow>(player, "graphicBall", new GameObject("Graphic Ball"));
        // Later lines index this array: 1 is the ground, 3 the middle focus, 4 the camera focus, 6
        // the network manager.
        var scene = new[]
        {
            Make("Main Camera", "MainCamera", new(0, 5, -20), typeof(Camera)),
            Make("Ground", "Untagged", new(0, -0.5f, 0), typeof(BoxCollider)),
            Make("Ball", "Ball", new(3, 5, 0), typeof(Rigidbody), typeof(BoxCollider), typeof(NetworkIdentity), typeof(NetworkTransform), typeof(Ball)),
            Make("Middle Focus", "Untagged", new(0, 3, 0)),
            Make("Camera Focus", "CameraFocus", default, typeof(CinemachineTargetGroup), typeof(LevelFocus)),
            Make("Game Organizer", "Untagged", default, typeof(GameOrganizer)),
            Make("Network Manager", "Untagged", default, typeof(CustomNetworkManager), typeof(SteamLobby)),
        };
        scene[1].GetComponent<BoxCollider>().size = new(20, 1, 10);
        Set<LevelFocus>(scene[4], "middleFocus", scene[3]);
        manager = scene[6].GetComponent<CustomNetworkManager>();
        manager.playerPrefab = player;
        Array.ForEach(scene, made => made.SetActive(true));
    }

    public static void Host() => manager.GetComponent<SteamLobby>().HostLobby();

    public static List<CinemachineTargetGroup.Target> Group => GameObject.FindGameObjectWithTag("CameraFocus").GetComponent<CinemachineTargetGroup>().m_Targets;

    public static void Command(string line)
    {
        // The appended empty word keeps words[1] in range for one-word commands: "move" gives
        // ["move", ""], float.Parse("") throws FormatException and the usage line prints.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
        try
        {
            switch (words[0])
            {
                case "move": Input.horizontal = float.Parse(words[1]); return;
                // Jump and click are cleared after each frame, so only a later wait lets them act.
                case "jump": Input.keyDown = KeyCode.Space; return;
                case "click": (Input.mousePosition, Input.leftClick) = (new(float.Parse(words[1]), float.Parse(words[2]), 0), true); return;
                case "join" when words[1] != "":
                    SteamMatchmaking.FriendEntersLobby(SteamLobby.LobbyId, words[1]);
                    manager.OnServerAddPlayer(new NetworkConnection());
                    return;
                case "wait":
                    PlayerLoop.Run(int.Parse(words[1]));
                    foreach (var player in GameObject.FindGameObjectsWithTag("Player"))
                        Console.WriteLine($"{player.GetComponent<TextMesh>().text} at {player.transform.position}");
                    var ball = GameObject.FindGameObjectWithTag("Ball");
                    Console.WriteLine($"ball at {ball.transform.position}, velocity {ball.GetComponent<Rigidbody>().velocity}");
                    Console.WriteLine("camera group: " + string.Join(", ", Group.Select(t => $"{t.target.gameObject.name} {t.weight}")));
                    return;
            }
        }
        catch (FormatException) { }
        // Reached by an unknown word, a join with no name or a number that fails to parse.
        Console.WriteLine("commands: move H | jump | click X Y | join NAME | wait N");
    }

    public static void Main()
    {
        Load();
        Console.WriteLine("scenes: " + string.Join(", ", SceneManager.loadedScenes));
        Host();
        for (string line; (line = Console.ReadLine()) != null;) Command(line);
    }
}
