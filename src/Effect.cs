/*
 * Tracks collected power-up effects and one shared countdown of effect time in seconds. A
 * repeating one-second timer lowers CooldownTime by one, down to zero. Collecting an effect adds
 * EffectDuration to the countdown, while the ReduceEffectDuration effect subtracts
 * TimeEffectReduce instead. Listeners on the default event system route collect and reset events
 * into these methods, and Focus subtracts time spent away.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

[Serializable]
public class Effect : IFocus, ISerializationCallbackReceiver
{
    [Serializable]
    public class Settings
    {
        public EffectMap Map;
        public float TimeEffectReduce;
        public float EffectDuration;
    }
    
    public FloatReactiveProperty CooldownTime;
    public List<Effects> ActiveEffects;

    private readonly CompositeDisposable cooldownDisposable;
    private readonly Settings _settings;
    
    public Effect(Settings settings)
    {
        _settings = settings;
        cooldownDisposable = new CompositeDisposable();
        CooldownTime = new FloatReactiveProperty();
        ActiveEffects = new List<Effects>();
        // Observable.Timer fires once after a second, and Repeat resubscribes, giving one tick per
        // second until cooldownDisposable is disposed.
        Observable.Timer(TimeSpan.FromSeconds(1))
            .Repeat()
            .Subscribe(_ => CooldownTime.Value = Math.Max(CooldownTime.Value - 1, 0))
            .AddTo(cooldownDisposable);
        
        EventSystem.Default.AddListener<EffectsResetEvent>(OnEffectsReset);
        EventSystem.Default.AddListener<EventCollectEffect>(OnEffectCollect);
    }

    private void OnEffectCollect(EventCollectEffect e)
    {
        if (e.Effect == Effects.ReduceEffectDuration)
        {
            ReduceEffectCooldown();
        }
        else
        {
            ApplyEffect(e.Effect);
        }
    }

    public  void ApplyEffect(Effects effect)
    {
        Debug.Log("Apply Effect" + effect);
        // ResourceMultiply is never stored in ActiveEffects. It queues a +1 resource multiplier
        // increase, but it still extends the countdown below.
        if (effect == Effects.ResourceMultiply)
        {
            EventSystem.Default.Queue(new ResourceMultiplierIncreaseEvent(1));
        }
        else if (!ActiveEffects.Contains(effect))
        {
            ActiveEffects.Add(effect);   
        }

        // Durations stack: with 4 seconds left and EffectDuration 10, a pickup leaves 14.
        CooldownTime.Value += _settings.EffectDuration;
    }

    public  void ReduceEffectCooldown()
    {
        // With 5 seconds left and TimeEffectReduce 8, the result is 0, not -3.
        CooldownTime.Value = Math.Max(CooldownTime.Value - _settings.TimeEffectReduce, 0);
    }

    public  void ClearEffects()
    {
        // Removes items from the end so the remaining indices stay valid. CooldownTime is left
        // running.
        for (var i = ActiveEffects.Count - 1; i >= 0; i--)
        {
            ActiveEffects.RemoveAt(i);
        }
    }
    
    private void OnEffectsReset(EffectsResetEvent effectsResetEvent)
    {
        ClearEffects();
    }

    public void Focus(TimeSpan awayTime)
    {
        CooldownTime.Value = Math.Max(0, CooldownTime.Value - (float)awayTime.TotalSeconds);
    }

    public void OnBeforeSerialize()
    {
        
    }

    public void OnAfterDeserialize()    // to prevent null reference on ActiveEffects
    {
        if (ActiveEffects == null)
        {
            ActiveEffects = new List<Effects>();
        }
    }
}
