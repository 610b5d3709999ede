/*
 * Component whose Start and Update are empty, so it adds no behaviour.
 */
using Mirror;
using UnityEngine;

public class NetworkRoomPlayerLobby : MonoBehaviour
{
    
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }
}
