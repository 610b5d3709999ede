/*
 * Moves the local player along the x axis from the input value h, with physics jumps and one extra
 * mid-air jump that comes back whenever a downward raycast finds ground.
 */
using UnityEngine;
using Mirror;
public class PlayerMovement : NetworkBehaviour
{
    [SerializeField] float speed = 5f;
    [SerializeField] float jumpForce = 5f;
    [SerializeField] float groundedDistance = 1f;
    private bool isGrounded;
    Rigidbody rb;
    private int doubleJumps = 1;
    [HideInInspector] public float h;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        if(rb == null) Debug.LogError(gameObject + "has no rigid body");

        // Only the owner gets a dynamic, gravity-driven body; other copies keep their prefab
        // settings.
        if(!isLocalPlayer) return;
        rb.useGravity = true;
        rb.isKinematic = false;
        
    }

    void Update()
    {
        if(!isLocalPlayer) return;
        
    }

    private void FixedUpdate() {
        if(!isLocalPlayer) return;
        MovePlayer(h);
        GroundCheck();
    }

    private void MovePlayer(float direction){
        // Only x changes: with h = 1, speed 5 and a 0.02 s physics step, the body moves 0.1 units
        // per tick.
        rb.MovePosition(new Vector3 (transform.position.x + direction * speed * Time.deltaTime, transform.position.y, transform.position.z));
    }

    public void Jump(){
        if(isGrounded){
            rb.AddForce(new Vector3(0,jumpForce,0),ForceMode.Impulse);
        }
        else if(doubleJumps >= 1){
            rb.AddForce(new Vector3(0,jumpForce,0),ForceMode.Impulse);
            doubleJumps--;
        }
    }

    private void GroundCheck(){
        var direction = transform.TransformDirection(Vector3.down);
        if(Physics.Raycast(transform.position, direction, groundedDistance)){
            isGrounded = true;
            doubleJumps = 1;
        }
        else{
            isGrounded = false;
        }
    }
}
