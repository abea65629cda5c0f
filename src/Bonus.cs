using System;
using UniRx;
using UnityEngine;

public class Bonus : MonoBehaviour
{
    public Effects EffectType;

    private ResourceLoader _resourceLoader;
    private IDisposable _effectTimer;

    public void Initialize()
    {
        _resourceLoader = Installer.Instance.ResourceLoader;
    }

    public void Recycle()
    {
        gameObject.SetActive(false);
    }

    public void DeactivateBonus()
    {
        if (_effectTimer == null)
        {
            return;
        }

        _effectTimer.Dispose();
        _effectTimer = null;
        EventSystem.Default.Queue(EventBonusDeactivate.New(EffectType));
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        switch (collision.gameObject.tag)
        {
            case "Player":
                Recycle();
                Activate();
                break;
            case "Wave":
                Recycle();
                break;
        }
    }

    private void Activate()
    {
        _effectTimer?.Dispose();
        _effectTimer = null;
        EventSystem.Default.Queue(EventBonusActivate.New(EffectType));

        var duration = GetDuration();
        if (duration.HasValue)
        {
            _effectTimer = Observable.Timer(TimeSpan.FromSeconds(duration.Value)).Subscribe(_ =>
            {
                _effectTimer = null;
                EventSystem.Default.Queue(EventBonusDeactivate.New(EffectType));
            });
        }
    }

    private float? GetDuration()
    {
        switch (EffectType)
        {
            case Effects.Shield:
                return _resourceLoader.ShieldTime;
            case Effects.ResourceMagnit:
                return _resourceLoader.CoinMagnetTime;
            case Effects.SlowMotion:
                return _resourceLoader.SlowMotionTime;
            default:
                return null;
        }
    }
}
