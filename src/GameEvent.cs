/*
 * Event payloads for a resource multiplier increase amount and for a camera shake that carries a
 * signed velocity.
 */
using UnityEngine;

public class ResourceMultiplierIncreaseEvent : GameEvent
{
    public readonly int Multiplier;
    public ResourceMultiplierIncreaseEvent(int multiplier)
    {
        Multiplier = multiplier;
    }
}

public class CameraShakeEvent : GameEvent
{
    public readonly float SignVelocity;
    public CameraShakeEvent(float signVelocity)
    {
        SignVelocity = signVelocity;
    }

}
