using System;
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class: the tests take turns in the stand-in's one world.
public class GameTests
{
    public GameTests()
    {
        Input.horizontal = 0;
        Game.Load();
        Game.Host();
    }

    /// <summary>
    /// Order follows creation, and the prefab is inactive, so 0 is the host's player and 1 the
    /// first to join.
    /// </summary>
    static Transform Player(int index) => GameObject.FindGameObjectsWithTag("Player")[index].transform;
    static Transform Ball => GameObject.FindGameObjectWithTag("Ball").transform;
    static Rigidbody Body(Transform t) => t.GetComponent<Rigidbody>();
    static LevelFocus Focus => GameObject.FindGameObjectWithTag("CameraFocus").GetComponent<LevelFocus>();
    static void Type(params string[] lines) => lines.ToList().ForEach(Game.Command);
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f);

    [Fact]
    public void MoveShiftsTheLocalPlayerOnly()
    {
        // One frame runs first, so the baseline is read after the first frame.
        Type("join Ann", "move 0.5", "wait 1");
        float x = Player(0).position.x;
        Type("wait 10");
        // Ten more frames must add 10 × 0.5 × 5 × 0.02 = 0.5 to x, to four decimal places.
        Assert.Equal(x + 10 * 0.5f * 5 * 0.02f, Player(0).position.x, 4);
        // The joined player is not local and keeps the prefab's position.
        Assert.Equal(new Vector3(0, 1, 0), Player(1).position);
    }

    [Fact]
    public void JumpsOnceMoreInTheAirThenWaitsToLand()
    {
        // Gives the change in vertical velocity over one frame with jump pressed: above 4 means a
        // jump took, below 0 means the player kept falling.
        float JumpAfter(int frames)
        {
            Type($"wait {frames}");
            float before = Body(Player(0)).velocity.y;
            Type("jump", "wait 1");
            return Body(Player(0)).velocity.y - before;
        }
        Assert.True(JumpAfter(20) > 4);
        Assert.True(JumpAfter(10) > 4);
        // Five frames after the second jump, a third gives no lift.
        Assert.True(JumpAfter(5) < 0);
        Assert.True(JumpAfter(150) > 4);
    }

    [Fact]
    public void SmashSendsTheBallInReachTowardTheClick()
    {
        Type("wait 60", "click 960 540", "wait 1");
        Player(0).position = new Vector3(1.5f, 0.5f, 0);
        Type("click 960 540", "wait 1");
        // Out of reach, then within 0.3 s of the miss.
        Near(Vector3.zero, Body(Ball).velocity);
        Type("wait 20", "click 960 540", "wait 1");
        // The centre pixel lies at (0, 5, 0); from rest the speed is max(8, 0 + 30).
        Near((new Vector3(0, 5, 0) - Player(0).position).normalized * 30, Body(Ball).velocity);
    }

    [Fact]
    public void BallAboveMaxHeightComesBackBelowIt()
    {
        Ball.position = new Vector3(7, 46, 0);
        Body(Ball).velocity = new Vector3(0, 3, 0);
        Type("wait 1");
        // Flipped to -3 at (7, 40), then a step of gravity.
        Near(new Vector3(7, 40 - 3.1962f * 0.02f, 0), Ball.position);
    }

    [Fact]
    public void BallTouchingTheLocalPlayerResetsBoth()
    {
        Type("join Ann");
        Player(0).position = new Vector3(-5, 0.5f, 0);
        Ball.position = new Vector3(0, 2, 0);
        Type("wait 1");
        Assert.Equal(0, Ball.position.x);
        // Both boxes are 1 unit: as placed, 0.5 and 1.4 are 0.9 apart in y, so they overlap by 0.1
        // and touch.
        Ball.position = new Vector3(-5, 1.4f, 0);
        Type("wait 1");
        Assert.Equal((new Vector3(10, 5, 0), Vector3.zero), (Ball.position, Player(0).position));
    }

    [Fact]
    public void FallenPlayerReturnsToTheOrigin()
    {
        // Far below the ground; one frame is enough for the reset.
        Player(0).position = new Vector3(4, -25, 0);
        Type("wait 1");
        Assert.Equal(Vector3.zero, Player(0).position);
    }

    [Fact]
    public void WakingLoadsCharacterSelectAdditively() =>
        Assert.Equal(new[] { "Arena", "Character Select" }, SceneManager.loadedScenes);

    [Fact]
    public void FocusStartsOnTheBallAndTakesPlayers()
    {
        Assert.Equal(Ball, Game.Group[0].target);
        Focus.RemovePlayer(Player(0).gameObject);
        Assert.DoesNotContain(Game.Group, t => t.target == Player(0));
        Focus.AddPlayer(Player(0).gameObject);
        Assert.Contains(Game.Group, t => t.target == Player(0));
    }

    [Fact]
    public void HostAndFriendShowTheirSteamNames()
    {
        Assert.Equal(0.1f, Game.Group.Last().weight);
        Type("join Ann");
        (ulong, string) Shown(int index) => (Player(index).GetComponent<PlayerInfoDisplay>().steamId, Player(index).GetComponent<TextMesh>().text);
        // The signed-in account made the lobby.
        Assert.Equal((SteamMatchmaking.GetLobbyMemberByIndex(SteamLobby.LobbyId, 0).m_SteamID, Environment.UserName), Shown(0));
        Assert.Equal((SteamMatchmaking.GetLobbyMemberByIndex(SteamLobby.LobbyId, 1).m_SteamID, "Ann"), Shown(1));
        // Ball first, then players in spawn order.
        Assert.Equal(new[] { Ball, Player(0), Player(1) }, Game.Group.Take(3).Select(t => t.target));
        Assert.Equal(("Middle Focus", 3f), (Game.Group[3].target.gameObject.name, Game.Group[3].weight));
    }
}
