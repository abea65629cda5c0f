using UnityEngine;

public class LocalizationModel
{
    public SystemLanguage CurrentLanguage { get; private set; }

    public void SetLanguage(SystemLanguage language)
    {
        CurrentLanguage = language;
    }
}

public static class Localization
{
    public static LocalizationModel Model { get; private set; }

    public static void Initialize(LocalizationModel model)
    {
        Model = model;
    }
}
