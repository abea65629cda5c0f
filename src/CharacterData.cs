/*
 * Serializable per-character unlock progress: its type, collected pieces and unlocked flag.
 */
using System;

[Serializable]
public class CharacterData
{
    public CharacterType Type;
    public int UnlockPieaces;
    public bool IsUnlocked;

    public CharacterData(CharacterType characterType)
    {
        this.Type = characterType;
    }
}
