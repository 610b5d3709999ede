/*
 * Handles the ball for a networked game. Each physics step the server checks the height, and above
 * maxHeight it reverses the vertical velocity and tells clients to move the ball 5 units below the
 * cap. A hit goes through BallVelocity on the server, which works out a speed and sends direction,
 * speed and position so each client sets the ball's position and velocity itself.
 */
using UnityEngine;
using Mirror;

public class Ball : NetworkBehaviour
{
    private NetworkTransform netTransform;
    private Rigidbody rb;

    public Vector3 screenPos;

    [SerializeField]
    private float startSpeed = 8f;

    [SerializeField]
    private float maxHeight = 45f;

    [SyncVar]
    public float currentForce = 10f, damage = 10f;


    [SerializeField]
    private float q, c, p, k;

    void Start()
    {
        netTransform = GetComponent<NetworkTransform>();
        rb = GetComponent<Rigidbody>();
    }

    public void FixedUpdate()
    {
        if (!isServer) return;
        OutOffScreen();
    }

    [Server]
    private void OutOffScreen()
    {
        if(transform.position.y > maxHeight)
        {
            Vector3 destination = new Vector3(transform.position.x, maxHeight - 5f,transform.position.z);

            // Only this rigidbody's vertical velocity is flipped here; RpcTeleport moves clients'
            // positions only.
            rb.velocity = new Vector3(rb.velocity.x, -rb.velocity.y, rb.velocity.z);

            RpcTeleport(destination);
        }
    }

    [Server]
    public void BallVelocity(Vector3 direction, float strenght)
    {
        // Speed is the current speed plus the hit strength, raised to at least startSpeed; for
        // example 3 + 2 = 5 becomes 8.
        currentForce = rb.velocity.magnitude;
        currentForce += strenght;
        if (currentForce < startSpeed) currentForce = startSpeed;

        RpcBallSmashed(direction, currentForce, transform.position);
    }

    [ClientRpc]
    public void RpcBallSmashed(Vector3 direction, float strenght, Vector3 ballPosition)
    {
        if (!gameObject.active)
        {
            gameObject.SetActive(true);
        }
        transform.position = ballPosition;

        // The ball moves opposite to direction; for example direction (1,0,0) at speed 8 gives
        // velocity (-8,0,0).
        rb.velocity = -direction * strenght;
    }

    [ClientRpc]
    private void RpcTeleport(Vector3 destination)
    {
        // Z is forced to 0 whatever destination.z holds.
        transform.position = new Vector3(destination.x, destination.y, 0f);
    }
}
