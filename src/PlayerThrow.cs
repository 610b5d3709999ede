/*
 * Lets a player smash the shared Ball when it is within takeRange of a point half a unit above the
 * player. The client checks range and a cooldown, hides the ball locally and asks the server to
 * act. The server checks range again and either launches the ball or tells the clients to show it
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using Mirror;
using UnityEngine;

public class PlayerThrow : NetworkBehaviour
{
    [SerializeField] float takeCooldown = .3f;
    [SerializeField] float takeRange = 2;
    [SerializeField] float smashCooldown = .3f;
    [SerializeField] GameObject graphicBall;
    [SerializeField] float strenght;
    private Ball ball;
    private bool canSmash = true;
    Camera camera;
    
    void Start()
    {
        ball = GameObject.FindGameObjectWithTag("Ball").GetComponent<Ball>();
        camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        if(graphicBall == null) Debug.LogError("cant find graphic ball");
    }
    
    public void BallInteract(){
        OnSmashBall();
    }
    void Update()
    {
        // Draws a green or red debug line that shows whether the ball is in reach right now.
        if(Vector3.Distance(transform.position + new Vector3(0,0.5f,0), ball.transform.position) <= takeRange){
            Debug.DrawLine(transform.position, ball.transform.position, Color.green);
        }
        else {
            Debug.DrawLine(transform.position, ball.transform.position, Color.red);
}
    }
    [Client]
    void OnSmashBall(){
        if(!canSmash) return;
        
        // The cooldown starts even when the ball is out of range, so a missed click also blocks
        // smashing for smashCooldown seconds.
        StartCoroutine(SmashCooldown(smashCooldown));
        if(Vector3.Distance(transform.position + new Vector3(0,0.5f,0), ball.transform.position) <= takeRange){
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0,0,Mathf.Abs(Camera.main.transform.position.z)));
            // The direction points from the cursor's world point toward the player.
            Vector3 direction = (transform.position - mousePos).normalized; 
            ball.gameObject.SetActive(false);
            CmdSmash(direction, strenght);
            
            
        }
    }

    [Command]
    void CmdSmash(Vector3 direction, float strenght){
            if(Vector3.Distance(transform.position + new Vector3(0,0.5f,0), ball.transform.position) > takeRange) { RpcShowBall(); return; }
            ball.BallVelocity(direction.normalized, this.strenght);
    }

    [ClientRpc]
    void RpcShowBall(){
        ball.gameObject.SetActive(true);
    }

    IEnumerator SmashCooldown(float cooldown){
        canSmash = false;
        yield return new WaitForSeconds(cooldown);
        canSmash = true;
        yield return true;
    }
}
