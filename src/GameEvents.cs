/*
 * Event payloads for gameplay: cash collected with its income source, session and game start,
 * effect reset, player death, skin purchase, revive, game over, boss defeat and spawn, and danger
 * area entry. Fields are set once in constructors, and the static New factories only call the
 * constructor.
 */
using UnityEngine;

public class CashCollectEvent : GameEvent
{
    public readonly Cash Cash;
    public readonly IncomeSource IncomeSource;

    /// <summary>
    /// Without a source, the event is tagged IncomeSource.Undefined.
    /// </summary>
    public CashCollectEvent(Cash cash)
    {
        Cash = cash;
        IncomeSource = IncomeSource.Undefined;
    }
    
    public CashCollectEvent(Cash cash, IncomeSource incomeSource)
    {
        Cash = cash;
        IncomeSource = incomeSource;
    }
}
public class EventSessionStart : GameEvent
{
    public readonly long softAmount;
    
    public EventSessionStart(long softAmount)
    {
        this.softAmount = softAmount;
    }

    public static EventSessionStart New(long softAmount)
    {
        return new EventSessionStart(softAmount);
    }
}

public class EventStartGame : GameEvent
{
    public EventStartGame()
    {
    }
    
    /// <summary>
    /// New is a property, not a cached instance, so each read builds a fresh event.
    /// </summary>
    public static EventStartGame New => new EventStartGame();
}

/// <summary>
/// Effect empties its active effect list when this event arrives.
/// </summary>
public class EffectsResetEvent : GameEvent
{
    public EffectsResetEvent()
    {
        
    }
}
/// <summary>
/// Health marks the player as not alive when this event arrives.
/// </summary>
public class EventPlayerDeath : GameEvent
{
    public readonly int score;
    public readonly GenerationData generationData;
    public readonly DeathContext deathContext;
    
    public EventPlayerDeath(int score, GenerationData generationData, DeathContext deathContext)
    {
        this.score = score;
        this.generationData = generationData;
        this.deathContext = deathContext;
    }

    public static EventPlayerDeath New(int score, GenerationData generationData, DeathContext deathContext) => new EventPlayerDeath(score, generationData, deathContext);
}

public class EventSkinPurchase : GameEvent
{
    public readonly CharacterType character;
    public readonly Currency unlockCurrency;
    
    public EventSkinPurchase(CharacterType character, Currency unlockCurrency)
    {
        this.character = character;
        this.unlockCurrency = unlockCurrency;
    }

    public static EventSkinPurchase New(CharacterType character, Currency unlockCurrency) => new EventSkinPurchase(character, unlockCurrency);
}
public class RevivePlayerEvent : GameEvent
{
    public RevivePlayerEvent()
    {
    }
}
/// <summary>
/// Gravity resets its scale to the base value when this event arrives.
/// </summary>
public class GameOverEvent : GameEvent
{
    public GameOverEvent()
    {
    }
}
/// <summary>
/// Gravity raises its scale by one step for each of these events.
/// </summary>
public class BossDefeatedEvent : GameEvent
{
    public BossDefeatedEvent()
    {
    }
}

/// <summary>
/// Location queues this event when its location timer runs out.
/// </summary>
public class SpawnBossEvent : GameEvent
{
    public SpawnBossEvent()
    {
    }
}
public class EventDangerAreaEnter : GameEvent
{
    public readonly CharacterType character;
        
    public EventDangerAreaEnter(CharacterType character)
    {
        this.character = character;
    }

    public static EventDangerAreaEnter New(CharacterType character) => new EventDangerAreaEnter(character);
}
