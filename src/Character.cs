/*
 * Data asset for one selectable character: a display name plus separate prefabs for the selection
 * preview and for gameplay, exposed through read-only properties.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "New Character", menuName = "Character Selection/Character")]
public class Character: ScriptableObject
{
   [SerializeField] private string characterName;
   [SerializeField] private GameObject characterPreviewPrefab;
   [SerializeField] private GameObject gameplayCharacterPrefab;

    public string CharacterName { get { return characterName;} }
    public GameObject CharacterPreviewPrefab { get { return characterPreviewPrefab;} }
    public GameObject GameplayCharacterPrefab { get { return gameplayCharacterPrefab;} }
    
    
}
