/*
 * Lazily indexes character contexts by type on the first GetCharacter call, also stamping each
 * node's ID with its array position.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Skin Setup", menuName = "Scriptable Object/Skin Setup")]
public class SkinSetup : ScriptableObject
{
    [SerializeField] public CharacterContext[] CharacterNodes;
    private Dictionary<CharacterType, CharacterContext> characterByType;
    public CharacterContext GetCharacter(CharacterType characterType)
    {
        if (characterByType == null)
        {
            characterByType = new Dictionary<CharacterType, CharacterContext>();
            for (int i = 0; i < CharacterNodes.Length; i++)
            {
                CharacterContext node = CharacterNodes[i];
                // Dictionary.Add throws on a repeated Type, and a type absent from CharacterNodes
                // throws on the lookup below.
                characterByType.Add(node.Type, node);
                node.ID = i;
            }
        }

        return characterByType[characterType];
    }
}
