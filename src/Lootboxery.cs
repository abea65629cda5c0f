/*
 * Owns the main lootbox, built from the settings' cooldown and cash, and forwards Focus to it so
 * that time away shortens its countdown.
 */
using System;

[Serializable]
public class Lootboxery : IFocus
{
    [Serializable]
    public class Settings
    {
        public long CooldownDuration;
        public Cash Cash;
    }

    public Lootbox LootboxMain;

    private readonly Settings settings;

    public Lootboxery(Settings settings)
    {
        this.settings = settings;
        LootboxMain = new Lootbox(settings.CooldownDuration, settings.Cash);
    }

    public void Focus(TimeSpan awayTime)
    {
        LootboxMain.Focus(awayTime);
    }
}
