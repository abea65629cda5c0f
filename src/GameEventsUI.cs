/*
 * UI event payloads for closing and opening panels, button presses, slot spin start and
 * completion, effect collection, and the sound and music toggles.
 */
using UnityEngine;

public class ClosePanelEvent : GameEvent
{
    public ClosePanelEvent()
    {

    }
}public class OpenPanelEvent : GameEvent
{
    /// <summary>
    /// Names the panel to open. Events.UI.OpenPanel builds these events.
    /// </summary>
    public readonly PanelType PanelType;

    public OpenPanelEvent(PanelType panelType)
    {
        PanelType = panelType;
    }
}
public class EventButtonPress : GameEvent
{
    public readonly ButtonType button;

    public EventButtonPress(ButtonType button)
    {
        this.button = button;
    }

    public static EventButtonPress New(ButtonType button) => new EventButtonPress(button);
}
public class EventSpinCompleted : GameEvent
{
    /// <summary>
    /// Identifier of the slot whose spin finished, as passed by the sender.
    /// </summary>
    public readonly int SlotID;
    
    public EventSpinCompleted(int SlotID)
    {
        this.SlotID = SlotID;
    }

    public static EventSpinCompleted New(int SlotID) => new EventSpinCompleted(SlotID);
}

public class EventSpinStarted : GameEvent
{
    public readonly bool isFree;    
    public EventSpinStarted(bool isFree)
    {
        this.isFree = isFree;
    }

    public static EventSpinStarted New(bool isFree) => new EventSpinStarted(isFree);
}
/// <summary>
/// Effect listens for this event. ReduceEffectDuration shortens the shared countdown, and any other
/// effect is applied.
/// </summary>
public class EventCollectEffect : GameEvent
{
    public readonly Effects Effect;
    
    public EventCollectEffect(Effects effect)
    {
        this.Effect = effect;
    }
}
public class EventSoundSwitched : GameEvent
{
    /// <summary>
    /// The toggle's new value, stored as passed. The music event uses the same shape.
    /// </summary>
    public readonly bool value;

    public EventSoundSwitched(bool value)
    {
        this.value = value;
    }

    public static EventSoundSwitched New(bool value) => new EventSoundSwitched(value);
}
public class EventMusicSwitched : GameEvent
{
    public readonly bool value;

    public EventMusicSwitched(bool value)
    {
        this.value = value;
    }

    public static EventMusicSwitched New(bool value) => new EventMusicSwitched(value);
}
