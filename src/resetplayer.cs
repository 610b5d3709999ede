/*
 * Sends the player back to the origin when it falls below y = -20. It does the same when the local
 * player is hit by the Ball, which also moves the ball to (10, 5, 0) on every client.
 */
using Mirror;
using UnityEngine;

public class resetplayer : NetworkBehaviour
{
    private Ball ball;
    private void Awake() {
        ball = GameObject.FindGameObjectWithTag("Ball").GetComponent<Ball>();
    }
    void Update()
    {
        if(transform.position.y <=-20){
            transform.position = Vector3.zero;
        }
    }

    [Command]
    public void CmdTakeDamage(GameObject player, float dmg){
        RpcTakeDamage(player, dmg);
    }

    [Client]
    private void OnCollisionEnter(Collision collision) {
        
        if(collision.gameObject.tag == "Ball" && isLocalPlayer){
            Debug.Log("ouch");
            // The hit goes through a command so the server can pass it on to all clients.
            CmdTakeDamage(gameObject, ball.damage);
        }
    }

    [ClientRpc]
    private void RpcTakeDamage(GameObject player, float dmg){
        ball.transform.position = new Vector3(10,5,0);
        
        transform.position = Vector3.zero;
    }
}
