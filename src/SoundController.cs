/*
 * Turns game events into sounds. On construction it subscribes to the default event system and to
 * the profile's mute flags, starts the in-game music and sets a sound filter that depends on which
 * panel is open. Each handler maps its event to a SoundName or clip and sends it to SoundSystem as
 * a game or UI sound. Blast sounds from destroyed projectiles are rate-limited by a real-time gap
 * and get a random volume around a level chosen by projectile size. The mute flags drive
 * SoundSystem's enable flags inverted, so a muted flag set to true disables that output.
 */
using System;
using UnityEngine;
using UniRx;

public partial class SoundController
{
    /// <summary>
    /// Holds the last opened panel, and OnInitialize derives the filter from it. Closing a panel
    /// only plays a click and does not change this value.
    /// </summary>
    private ReactiveProperty<PanelType> currentPanel = new ReactiveProperty<PanelType>();

    private SoundSystem soundSystem;
    private Sound.Settings settings;
    private Sound sound;
    private Skin skin;

    /// <summary>
    /// Real time in seconds of the last blast played. Starting at 0 means the first blast plays
    /// only once more than the rate interval has passed since startup.
    /// </summary>
    private float lastBlast = 0;

    private AudioClip lastCharacterPhrase;

    public SoundController(SoundSystem soundSystem, Sound.Settings settings, Sound sound, Skin skin)
    {
        this.soundSystem = soundSystem;
        this.settings = settings;
        this.skin = skin;
        this.sound = sound;
        // ReactiveProperty subscriptions receive the current value at once, so the mute state is
        // applied before OnInitialize starts the music.
        Subscribe();
        OnInitialize();
    }

    private void Subscribe()
    {
        EventSystem.Default.AddListener<EventBonusActivate>(OnBonusPickup);
        EventSystem.Default.AddListener<EventProjectileDestroy>(OnProjectileDestroy);
        EventSystem.Default.AddListener<CashCollectEvent>(OnCashCollect);
        EventSystem.Default.AddListener<EventPlayerDeath>(OnPlayerDeath);
        EventSystem.Default.AddListener<EventButtonPress>(OnButtonPress);
        EventSystem.Default.AddListener<OpenPanelEvent>(OnPanelOpen);
        EventSystem.Default.AddListener<ClosePanelEvent>(OnPanelClose);
        EventSystem.Default.AddListener<EventSpinStarted>(OnSpinStarted);
        EventSystem.Default.AddListener<EventCollectEffect>(OnEffectCollect);
        EventSystem.Default.AddListener<EventDangerAreaEnter>(OnDangerAreaEnter);
        EventSystem.Default.AddListener<EventSkinPurchase>(OnSkinPurchase);

        sound.IsSoundMuted.Subscribe(value => soundSystem.SoundEnabled = !value);
        sound.IsMusicMuted.Subscribe(value => soundSystem.MusicEnabled = !value);
    }

    private void OnSkinPurchase(EventSkinPurchase e)
    {
        soundSystem.PlayGameSound(SoundName.CharacterPurchase);
    }

    private void OnDangerAreaEnter(EventDangerAreaEnter e)
    {
        // Half the time no phrase plays.
        bool playphrase = UnityEngine.Random.value > 0.5f;
        if (!playphrase)
        {
            return;
        }

        // The roll is split into thirds for Rudy1, Rudy2 and Rudy3. At exactly .33 or .66 no
        // branch matches and clip stays null when it is passed on.
        float characterPhraseRandomValue = UnityEngine.Random.value;
        
        AudioClip clip = null;
        if (characterPhraseRandomValue < .33f)
        {
            clip = skin.SelectedCharacter.Rudy1;
        }
        if (characterPhraseRandomValue < .66f && characterPhraseRandomValue > .33f)
        {
            clip = skin.SelectedCharacter.Rudy2;
        }
        if (characterPhraseRandomValue > .66f)
        {
            clip = skin.SelectedCharacter.Rudy3;
        }

        lastCharacterPhrase = clip;
        soundSystem.PlayGameSound(clip);
    }

    private void OnEffectCollect(EventCollectEffect e)
    {
        soundSystem.PlayUISound(GetBonusSound(e.Effect));
    }

    private void OnSpinStarted(EventSpinStarted e)
    {
        // The slot scrolling sound plays once, 0.3 seconds after the spin event.
        Observable.Timer(TimeSpan.FromSeconds(0.3f)).Subscribe(_ => soundSystem.PlayUISound(SoundName.SlotScrolling));
    }

    private void OnPlayerDeath(EventPlayerDeath e)
    {
        // Water gives the drown sound, and every other context gives the burn sound.
        SoundName deathSound = e.deathContext == DeathContext.Water ? SoundName.DeathDrown : SoundName.DeathBurn;
        soundSystem.PlayGameSound(deathSound);
    }

    private void OnPanelOpen(OpenPanelEvent e)
    {
        currentPanel.Value = e.PanelType;
        soundSystem.PlayUISound(SoundName.ButtonV1);
    }

    private void OnPanelClose(ClosePanelEvent e)
    {
        soundSystem.PlayUISound(SoundName.ButtonV1);
    }

    private void OnInitialize()
    {
        soundSystem.PlayMusic(MusicName.Ingame, true);

        // Each panel change reapplies a filter: Default while the game panel is open and
        // DefocusInMenu for any other panel. The current value is emitted on subscribe, so a
        // filter is set during construction.
        var isInGame = from x in currentPanel select x == PanelType.GamePanel;

        isInGame.Subscribe(isIngame =>
        {
            var filter = isIngame ? SoundFilters.Default : SoundFilters.DefocusInMenu;
            soundSystem.ApplyFiter(filter);
        });
    }

    private void OnCashCollect(CashCollectEvent e)
    {
        // Only soft currency plays a sound, with one sound for in-game pickups and another for
        // lootboxes. Other currencies and sources stay silent.
        if (e.IncomeSource == IncomeSource.Ingame)
        {
            switch (e.Cash.Currency)
            {
                case Currency.Soft:
                    soundSystem.PlayGameSound(SoundName.CoinGetting);
                    break;
            }
        }
        else if (e.IncomeSource == IncomeSource.Lootbox)
        {
            switch (e.Cash.Currency)
            {
                case Currency.Soft:
                    soundSystem.PlayGameSound(SoundName.ChestOpening);
                    break;
            }
        }
    }

    private void OnButtonPress(EventButtonPress e)
    {
        soundSystem.PlayUISound(SoundName.ButtonV1);
    }

    private void OnProjectileDestroy(EventProjectileDestroy e)
    {
        switch (e.type)
        {
            case ObstacleType.MeteorRed:
            case ObstacleType.MeteorGreen:
            case ObstacleType.MeteorBlue:
            case ObstacleType.Bomb:
                // Blasts that come less than settings.Blast.Rate seconds of real time after the
                // last one are dropped, not queued. Real time ignores Time.timeScale, so slow
                // motion does not change this limit.
                if (Time.realtimeSinceStartup - lastBlast > settings.Blast.Rate)
                {
                    lastBlast = Time.realtimeSinceStartup;
                    // Ground picks the burn sound and every other context the drown sound.
                    SoundName deathSound = e.deathContext == DeathContext.Ground ? SoundName.DeathBurn : SoundName.DeathDrown;
                    float volume = GetVolumeByProjectileSize(e.size);
                    float volumeSpread = settings.Blast.VolumeSpread;
                    // Example: a MediumVolume of 0.6 with a spread of 0.1 gives a random volume
                    // from 0.5 to 0.7.
                    float v = UnityEngine.Random.Range(volume - volumeSpread, volume + volumeSpread);
                    soundSystem.PlayGameSound(deathSound, v);
                }
                break;
            // Coin boxes play no blast.
            case ObstacleType.CoinBox:
                break;
        }

    }

    private void OnBonusPickup(EventBonusActivate e)
    {
        soundSystem.PlayGameSound(GetBonusSound(e.effect));
    }

    /// <summary>
    /// Used for both bonus pickups and collected effects; any effect not listed falls back to the
    /// coin sound.
    /// </summary>
    private SoundName GetBonusSound(Effects effect)
    {
        switch (effect)
        {
            case Effects.Shield: return SoundName.Shield;
            case Effects.SlowMotion: return SoundName.Time;
            case Effects.ResourceMagnit: return SoundName.Magnet;
            case Effects.ProjectileToResource: return SoundName.Star;
            case Effects.ReduceEffectDuration: return SoundName.ReduceEffectDuration;
            default: return SoundName.CoinGetting;
        }
    }

    private float GetVolumeByProjectileSize(ProjectileSize size)
    {
        switch (size)
        {
            case ProjectileSize.Average: return settings.Blast.MediumVolume;
            case ProjectileSize.Small: return settings.Blast.MinVolume;
            case ProjectileSize.Big: return settings.Blast.MaxVolume;
        }
        // Reached for any size not listed, which gives full volume.
        return 1f;
    }
}
