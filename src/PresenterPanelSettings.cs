/*
 * Handles the settings panel. Initialization checks the current language's toggle, sets the sound
 * and music toggles from the mute flags, and then writes toggle changes back to the profile. Each
 * enable scrolls the list to the top.
 */
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class PresenterPanelSettings : PanelPresenter
{
    [SerializeField]
    List<ComponentLanguageButton> LanguageButtons;

    [SerializeField]
    Toggle ToggleSound;

    [SerializeField]
    Toggle ToggleMusic;

    [SerializeField]
    Button ButtonRestore;

    [SerializeField]
    Button ButtonCredits;

    [SerializeField]
    ScrollRect Scroll;

    private Language language;
    private Sound sound;

    [Inject]
    public void Construct(FactoryProfile factoryProfile)
    {
        Profile profile = factoryProfile.Get();
        language = profile.Language;
        sound = profile.Sound;
    }

    protected override void InitializePanel()
    {
        // Find returns null when no button matches, and then every language toggle is left as it
        // was.
        var selectedlanguageButton = LanguageButtons.Find(x => x.Language == language.CurrentLanguage);

        if (selectedlanguageButton != null)
        {
            selectedlanguageButton.Toggle.isOn = true;
        }

        // An on toggle means muted.
        ToggleSound.isOn = sound.IsSoundMuted.Value;
        ToggleMusic.isOn = sound.IsMusicMuted.Value;

        // UniRx emits each toggle's current value on subscribe, and only a toggle switching on
        // changes the language.
        LanguageButtons.ForEach(x => {
            x.Toggle.OnValueChangedAsObservable()
                .Where(value => value)
                .Subscribe(_ => {
                    language.CurrentLanguage = x.Language;
                });
        });

        ToggleSound.OnValueChangedAsObservable().Subscribe(value => sound.IsSoundMuted.Value = value);

        ToggleMusic.OnValueChangedAsObservable().Subscribe(value => sound.IsMusicMuted.Value = value);

        // Skip(1) drops that initial value, so switch events are queued only for later changes.
        ToggleSound.OnValueChangedAsObservable().Skip(1).Subscribe(value => EventSystem.Default.Queue(EventSoundSwitched.New(value)));

        ToggleMusic.OnValueChangedAsObservable().Skip(1).Subscribe(value => EventSystem.Default.Queue(EventMusicSwitched.New(value)));
    }

    protected override void OnPanelEnable()
    {
        Scroll.verticalNormalizedPosition = 1;
    }

    protected override void OnPanelDisable()
    {

    }
}
