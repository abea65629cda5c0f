/*
 * Persists the shared Profile through SaveService by copying it to and from a ProfileData
 * snapshot. GetProfile loads any existing save into the profile given to the constructor and
 * returns that same object. When a load fails, the exception is logged and the profile keeps its
 * current values. Saving happens when the app pauses and when it quits, through the IPause and
 * IQuit hooks registered with UnityEventHandler at construction. Each save builds a fresh
 * ProfileData, fills it from the profile and stamps it with the current time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UniRx;
using UnityEngine.UI;

public class SaveController : IPause, IQuit
{
    private SaveService saveService;
    private Profile _profile;

    public SaveController(Profile profile)
    {
        _profile = profile;
        saveService = new SaveService();
        UnityEventHandler.Add(this);
    }

    /// <summary>
    /// If no save exists, the profile is returned untouched, so a first run starts from the values
    /// Profile already holds.
    /// </summary>
    public Profile GetProfile()
    {
        if (saveService.IsExist<ProfileData>())
        {
            var info = saveService.Load<ProfileData>();
            if (info.Result == SaveService.LoadResult.Success)
            {
                MapDataToProfile(info.Obj);
            }
            else
            {
                Debug.LogException(info.Exception);
            }
        }

        return _profile;
    }

    private void SaveData()
    {
        // A new ProfileData is made for every save, so its ActiveEffects list starts empty and the
        // Add loop below does not pile up entries across saves.
        ProfileData data = new ProfileData();
        MapProfileToData(data);
        saveService.Save(data);
    }

    /// <summary>
    /// Copies the live profile into data for saving. MapDataToProfile does the reverse, so a field
    /// added to one must be added to the other.
    /// </summary>
    private void MapProfileToData(ProfileData data)
    {
        data.CountCoins = _profile.Bank.CountCoins.Value;

        for (int i = 0; i < _profile.EffectHolder.ActiveEffects.Count; i++)
        {
            data.ActiveEffects.Add(_profile.EffectHolder.ActiveEffects[i]);
        }

        data.ResourceMultiplier = _profile.Bank.ResourceMultiplier;
        data.CooldownTime = _profile.EffectHolder.CooldownTime.Value;

        data.ScoreBest = _profile.Score.Best.Value;
        data.ScoreCurrent = _profile.Score.Current.Value;
        data.ScoreLast = _profile.Score.Last.Value;
        data.SelectedCharacter = _profile.Skin.SelectedCharacterName;
        // Characters and UnlockedLocations are assigned as the same list objects, so the snapshot
        // shares those lists with the live profile.
        data.Characters = _profile.Skin.Characters;

        data.CountSpin = _profile.Spin.CountSpin.Value;

        // Writing data.Slots[i] requires the profile to have at most five slots, the count
        // ProfileData creates.
        for (int i = 0; i < _profile.Spin.Slots.Length; i++)
        {
            data.Slots[i].Content = _profile.Spin.Slots[i].ContentCurrent;
        }

        data.UnlockedLocations = _profile.World.UnlockedLocations;
        data.LootboxCurrentTime = _profile.Lootboxery.LootboxMain.CurrentTime;

        data.IsSoundMuted = _profile.Sound.IsSoundMuted.Value;
        data.IsMusicMuted = _profile.Sound.IsMusicMuted.Value;
        data.SelectedLanguage = _profile.Language.CurrentLanguage;

        // Ticks of the current time; MapDataToProfile turns them back into a DateTime for
        // GameTime.LastPlayTime.
        data.LastPlayTime = TimeService.Now.Ticks;
    }

    private void MapDataToProfile(ProfileData data)
    {
        _profile.Bank.CountCoins.Value = data.CountCoins;
        // A copy of the loaded list is taken here, while Characters and UnlockedLocations below
        // are assigned directly.
        _profile.EffectHolder.ActiveEffects = new List<Effects>(data.ActiveEffects);
        _profile.Bank.ResourceMultiplier = data.ResourceMultiplier;
        _profile.EffectHolder.CooldownTime.Value = data.CooldownTime;
        
        _profile.Score.Best.Value = data.ScoreBest;
        _profile.Score.Current.Value = data.ScoreCurrent;
        _profile.Score.Last.Value = data.ScoreLast;
        _profile.Skin.SelectedCharacterName = data.SelectedCharacter;
        _profile.Skin.Characters = data.Characters;
        _profile.Spin.CountSpin.Value = data.CountSpin;
        
        // Iterates by the profile's slot count, so the loaded Slots array must be at least that
        // long.
        for (int i = 0; i < _profile.Spin.Slots.Length; i++)
        {
            _profile.Spin.Slots[i].ContentCurrent = data.Slots[i].Content;
        }

        _profile.World.UnlockedLocations = data.UnlockedLocations;
        _profile.Lootboxery.LootboxMain.CurrentTime = data.LootboxCurrentTime;

        _profile.Sound.IsSoundMuted.Value = data.IsSoundMuted;
        _profile.Sound.IsMusicMuted.Value = data.IsMusicMuted;
        _profile.Language.CurrentLanguage = data.SelectedLanguage;
        _profile.GameTime.LastPlayTime = new DateTime(data.LastPlayTime);
    }

    /// <summary>
    /// Only entering a pause saves; resuming does nothing.
    /// </summary>
    public void Pause(bool pause)
    {
        if (pause)
        {
            SaveData();
        }
    }

    public void Quit()
    {
        SaveData();
    }
}
