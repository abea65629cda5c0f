/*
 * Spawns one pooled bonus at a time on a randomized per-second cooldown. StartBonusTimer counts a
 * ReactiveProperty down and raises maySpawnBonus when the count drops below one. Spawn consumes
 * that flag, restarts the countdown and activates the pool entry for an effect drawn from
 * currentSessionEffects, avoiding a repeat of lastEffect. UpdateEffectList has to run before
 * spawning, because an empty effect list blocks every spawn.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using Random = UnityEngine.Random;

public class BonusController
{
    /// <summary>
    /// Fraction of BonusPeriod by which each cooldown may vary in either direction.
    /// </summary>
    private const float randomnessPercent = 0.1f;
    
    private readonly ResourceLoader _resourceLoader;
    private readonly ReactiveProperty<float> _bonusTimer;

    private float _cooldownDuration;
    private IDisposable _timerDisposable;

    private Effect _effects;
    private List<Effects> currentSessionEffects = new List<Effects>();
    private Effects lastEffect;

    public bool maySpawnBonus { get; private set; }

    public BonusController(ResourceLoader resourceLoader, Effect effects)
    {
        _resourceLoader = resourceLoader;
        _bonusTimer = new ReactiveProperty<float>();
        _effects = effects;
    }

    public void UpdateEffectList()
    {
        currentSessionEffects.ForEach(x=>
        {
            Debug.Log(x);
        });
        // The list is taken from _effects as it is; the previous entries are only logged.
        currentSessionEffects = _effects.ActiveEffects;
    }

    private float GetCooldownDuration()
    {
        // With a BonusPeriod of 10 the result lies between 9 and 11, since Random.Range over
        // floats includes both ends.
        return _resourceLoader.BonusPeriod +
               Random.Range(-randomnessPercent * _resourceLoader.BonusPeriod, randomnessPercent * _resourceLoader.BonusPeriod);
    }

    public void Spawn(Vector3 position)
    {
        if (!maySpawnBonus)
        {
            return;
        }

        if (currentSessionEffects.Count == 0)
        {
            return;
        }

        // The cooldown restarts here, before the pool check, so a spawn that finds its bonus
        // already active still costs a full cooldown.
        maySpawnBonus = false;
        StartBonusTimer();
        
        lastEffect = GetEffectType();
        var bonus = _resourceLoader.BonusPool[lastEffect];

        // Each effect has one pooled bonus; if that bonus is still on screen it is left where it
        // is.
        if (bonus.gameObject.activeInHierarchy)
        {
            return;
        }

        bonus.gameObject.SetActive(true);
        bonus.transform.position = position;
    }

    private Effects GetEffectType()
    {
        if (currentSessionEffects.Count == 1)
        {
            return currentSessionEffects[0];
        }

        var effectType = currentSessionEffects.GetRandom();
            
        // Redraws until the pick differs from the previous spawn, so with two or more effects the
        // same one never appears twice in a row.
        while (effectType == lastEffect)
        {
            effectType = currentSessionEffects.GetRandom();
        }

        return effectType;
    }

    public void StartBonusTimer()
    {
        StopBonusTimer();
        // A bonus left due from an earlier run waits for this countdown too.
        maySpawnBonus = false;
        
        _cooldownDuration = GetCooldownDuration();
        _bonusTimer.Value = _cooldownDuration;

        // Delay echoes every value one second after it is written, and the handler writes the next
        // value, which gives a one-second countdown. A cooldown of 10.4 reads 9.4 after one second
        // and 0.4 after ten seconds, when the flag is raised.
        _timerDisposable = _bonusTimer.Delay(new TimeSpan(0, 0, 1))
            .Subscribe(_ =>
            {
                _bonusTimer.Value--;

                if (_bonusTimer.Value < 1f)
                {
                    StopBonusTimer();

                    maySpawnBonus = true;
                }
            });
    }

    public void PauseBonusTimer()
    {
        StopBonusTimer();

        // Keeps the seconds left; StartBonusTimer draws a new duration rather than reading this
        // value.
        _cooldownDuration = _bonusTimer.Value;
    }

    public void StopBonusTimer()
    {
        if (_timerDisposable != null)
        {
            _timerDisposable.Dispose();
        }
    }

    public void RecycleAll()
    {
        foreach (var pair in _resourceLoader.BonusPool)
        {
            pair.Value.Recycle();
        }
    }

    public void DeactivateAll()
    {
        foreach (var pair in _resourceLoader.BonusPool)
        {
            pair.Value.DeactivateBonus();
        }
    }
}
