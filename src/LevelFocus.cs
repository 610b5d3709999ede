/*
 * Keeps a Cinemachine target group framing the ball, the players and a middle focus object. Awake
 * adds the object tagged "Ball", and players join through AddPlayer or RpcGetPlayers. The middle
 * focus gets weight 3 when exactly two players are sent, otherwise 0.1.
 */
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;
using Mirror;

public class LevelFocus : NetworkBehaviour
{

    public List<GameObject> players;
    private CinemachineTargetGroup targetGroup;

    [SerializeField]
    private GameObject middleFocus;

    [SerializeField]
    private GameObject ball;

    private void Awake()
    {
        targetGroup = GetComponent<CinemachineTargetGroup>();
        // This lookup replaces any ball set in the inspector.
        ball = GameObject.FindGameObjectWithTag("Ball");

        if (middleFocus == null)
        {
            Debug.LogError("No Camera Middle Focus Set!!!");
        }

        targetGroup.AddMember(ball.transform, 1, 1);
    }

    public void AddPlayer(GameObject player)
    {
        players.Add(player);
        targetGroup.AddMember(player.transform, 1, 1);
    }

    [ClientRpc]
    public void RpcGetPlayers(GameObject[] players)
    {

        for (int i = 0; i < players.Length; i++)
        {
            // FindMember gives -1 when the transform is absent, so repeated calls add no
            // duplicates.
            if (targetGroup.FindMember(players[i].transform) == -1) targetGroup.AddMember(players[i].transform, 1, 1);
        }

        if(players.Length == 2)
        {
            // The weight changes by removing the member and adding it again.
            targetGroup.RemoveMember(middleFocus.transform);
            targetGroup.AddMember(middleFocus.transform, 3, 1);
        }
        else
        {
            targetGroup.RemoveMember(middleFocus.transform);
            targetGroup.AddMember(middleFocus.transform, 0.1f, 1);
        }
        Debug.Log(players.Length);
    }

    public void RemovePlayer(GameObject player)
    {
        // Only the target group changes; the players list keeps the entry.
        targetGroup.RemoveMember(player.transform);
    }
}
