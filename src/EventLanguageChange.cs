using UnityEngine;

public class EventLanguageChange : GameEvent
{
    public readonly SystemLanguage language;

    public EventLanguageChange(SystemLanguage language)
    {
        this.language = language;
    }

    public static EventLanguageChange New(SystemLanguage language) => new EventLanguageChange(language);
}
