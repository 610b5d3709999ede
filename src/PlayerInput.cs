/*
 * Reads keyboard and mouse input for the locally owned player and forwards it to the movement and
 * throw components on the same object.
 */
using UnityEngine;
using Mirror;
public class PlayerInput : NetworkBehaviour
{
    private PlayerMovement playerMovement;
    private PlayerThrow playerThrow;
    public KeyCode jumpKey = KeyCode.Space;

    void Start()
    {
        playerMovement = GetComponent<PlayerMovement>();
        playerThrow = GetComponent<PlayerThrow>();
    }

    void Update()
    {
        // Remote copies of the player skip input, so only the owner drives them.
        if(!isLocalPlayer) return;

        playerMovement.h = Input.GetAxis("Horizontal");
        if(Input.GetKeyDown(jumpKey)){
            playerMovement.Jump();
        }
        if(Input.GetMouseButtonDown(0)){
            playerThrow.BallInteract();
        }
    }
}
