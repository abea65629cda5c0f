/*
 * Events for a bonus effect turning on or off, and for a destroyed projectile with its obstacle
 * type, death context and size.
 */
using UnityEngine;

public class EventBonusActivate : GameEvent
{
    /// <summary>
    /// Unlike the deactivate payload, this field is not readonly, so listeners can overwrite it.
    /// </summary>
    public Effects effect;

    public EventBonusActivate(Effects effect)
    {
        this.effect = effect;
    }

    public static EventBonusActivate New(Effects effectType) => new EventBonusActivate(effectType);
}

public class EventBonusDeactivate : GameEvent
{
    public readonly Effects effect;

    public EventBonusDeactivate(Effects effect)
    {
        this.effect = effect;
    }

    public static EventBonusDeactivate New(Effects effect) => new EventBonusDeactivate(effect);
}
public class EventProjectileDestroy : GameEvent
{
    public readonly ObstacleType type;
    public readonly DeathContext deathContext;
    /// <summary>
    /// Size is the only writable field here. Type and deathContext are readonly.
    /// </summary>
    public ProjectileSize size;

    public EventProjectileDestroy(ObstacleType type, DeathContext deathContext, ProjectileSize size) {
        this.size = size;
        this.type = type;
        this.deathContext = deathContext;
    }

    public static EventProjectileDestroy New(ObstacleType type, DeathContext deathContext, ProjectileSize size) =>
        new EventProjectileDestroy(type, deathContext, size);
}
