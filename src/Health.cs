/*
 * Tracks whether the player is alive: true at construction and on game start, false on player
 * death. It also holds an immortal flag copied from the settings.
 */
using System;

[Serializable]
public class Health
{
    [Serializable]
    public class Settings
    {
        public bool IsImmortal;
    }

    /// <summary>
    /// The value is copied once in the constructor, so later changes to settings.IsImmortal do not
    /// reach it.
    /// </summary>
    public bool IsImmortal;
    public bool IsAlive;

    private readonly Settings settings;
    
    public Health(Settings settings)
    {
        this.settings = settings;
        IsImmortal = settings.IsImmortal;
        IsAlive = true;
        
        EventSystem.Default.AddListener<EventStartGame>(OnStartGame);
        EventSystem.Default.AddListener<EventPlayerDeath>(OnPlayerDeath);
    }
    
    private void OnStartGame(EventStartGame e)
    {
        IsAlive = true;
    }
    
    private void OnPlayerDeath(EventPlayerDeath e)
    {
        IsAlive = false;
    }
}
