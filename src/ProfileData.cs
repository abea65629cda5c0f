/*
 * Serializable snapshot of player progress that SaveController writes and reads. It covers coins,
 * scores, spin slots, effects, characters, unlocked locations, the lootbox timer, audio flags,
 * language and the last play time.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ProfileData
{
    public long CountCoins;
    public int ScoreCurrent;
    public int ScoreBest;
    public int ScoreLast;
    public SlotData[] Slots;
    public int CountSpin;
    public float CooldownTime;
    public int ResourceMultiplier;
    public List<Effects> ActiveEffects;
    public CharacterType SelectedCharacter;
    public List<CharacterData> Characters;
    public List<LocationName> UnlockedLocations;
    public long LootboxCurrentTime;
    public LootboxState LootboxState;
    public bool IsSoundMuted;
    public bool IsMusicMuted;
    /// <summary>
    /// Stored as DateTime ticks and turned back into a DateTime on load.
    /// </summary>
    public long LastPlayTime;
    public SystemLanguage SelectedLanguage;

    /// <summary>
    /// Lists start empty and Slots starts with five non-null entries, so mapping code can add to
    /// the lists and index the slots without null checks. Saving indexes Slots once per profile
    /// slot, so the profile must have no more than five slots.
    /// </summary>
    public ProfileData()
    {
        ActiveEffects = new List<Effects>();
        Characters = new List<CharacterData>();
        UnlockedLocations = new List<LocationName>();
        Slots = new SlotData[5];
        for (int i = 0; i < Slots.Length; i++)
        {
            Slots[i] = new SlotData();
        }
    }
}

[System.Serializable]
public class SlotData
{
    public Effects Content;
}
