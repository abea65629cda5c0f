/*
 * Sets up localization starting with English, then follows CurrentLanguage, which defaults to the
 * device's system language.
 */
using System;
using UniRx;
using UnityEngine;

[Serializable]
public class Language
{
    public class Settings
    {
        public LocalizationConfig Config;
    }
    
    public SystemLanguage CurrentLanguage;

    private readonly LocalizationModel localizationModel;

    public Language(LocalizationModel localizationModel)
    {
        CurrentLanguage = Application.systemLanguage;
        this.localizationModel = localizationModel;
        
        localizationModel.SetLanguage(SystemLanguage.English);
        Localization.Initialize(localizationModel);

        
        // Polls CurrentLanguage each frame. ToReactiveProperty passes only the first value and
        // later changes, so the model is updated and a change event is queued once at start and
        // then on each switch.
        Observable.EveryUpdate()
            .Select(_=> CurrentLanguage)
            .ToReactiveProperty()
            .Subscribe(language =>
            {
                localizationModel.SetLanguage(language);
                EventSystem.Default.Queue(EventLanguageChange.New(language));
            });
    }
}
