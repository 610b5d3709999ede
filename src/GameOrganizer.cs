/*
 * Additively loads the Character Select scene as soon as this object wakes, so the current scene
 * stays loaded.
 */
using Mirror;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOrganizer : NetworkBehaviour
{
    private void Awake() {
        LoadScene();
    }

    
    public void LoadScene(){
        SceneManager.LoadScene("Character Select", LoadSceneMode.Additive);
        Debug.Log("loading");
    }
}
