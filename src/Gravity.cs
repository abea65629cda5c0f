/*
 * Holds the global projectile gravity scale as a reactive value and pushes it, together with the
 * mass reduce power, into static fields on ComponentGravityModifier. The scale starts at
 * ScaleBase, grows by ScaleIncreaseRate after each defeated boss, and returns to ScaleBase on game
 * over.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UniRx;


[Serializable]
public class Gravity
{
    [Serializable]
    public class Settings
    {
        [Tooltip("Base gravity scale of projectiles")]
        public float ScaleBase;
        [Tooltip("Maximum gravity scale of projectiles")]
        public float ScaleMax;
        [Tooltip("how gravity scale grows after level is changing")]
        public float ScaleIncreaseRate;
        [Range(2, 4), Tooltip("This value defines how much mass should be reduced while increasing the gravity scale.")]
        public float MassReducePower;
    }
    
    [RangeReactiveProperty(-3, 3)]
    public FloatReactiveProperty CurrentGravityScale;

    private readonly Settings settings;

    public Gravity(Settings settings)
    {
        this.settings = settings;
        // Copies MassReducePower every frame, so changes to the settings object reach the static
        // field while the game runs.
        Observable.EveryUpdate()
            .Subscribe(_ =>
            {
                ComponentGravityModifier.MassReducePower = settings.MassReducePower;
            });

        CurrentGravityScale = new FloatReactiveProperty(settings.ScaleBase);
        // A ReactiveProperty emits its current value on subscribe, so the static scale is set to
        // ScaleBase right away.
        CurrentGravityScale.Subscribe(value => ComponentGravityModifier.GlobalGravityScale = value);
            
        EventSystem.Default.AddListener<BossDefeatedEvent>(OnBossDefeat);
        EventSystem.Default.AddListener<GameOverEvent>(OnGameOver);
    }

    private void OnGameOver(GameOverEvent e)
    {
        Reset();
    }

    private void OnBossDefeat(BossDefeatedEvent e)
    {
        Increase();
    }

    private void Reset()
    {
        CurrentGravityScale.Value = settings.ScaleBase;    
    }
    
    private void Increase()
    {
        // With base 1, rate 0.5 and max 2, successive bosses give 1.5, then 2, then it stays at 2.
        // Clamp also lifts any value below base up to base.
        CurrentGravityScale.Value = Mathf.Clamp(CurrentGravityScale.Value + settings.ScaleIncreaseRate, settings.ScaleBase, settings.ScaleMax);
    }
}
