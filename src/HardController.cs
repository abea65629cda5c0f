/*
 * Gives difficulty values for the current location by sampling three AnimationCurves at the
 * fraction of TimeOfLocation that LocationTimer has counted. ResetTimer has to run to start the
 * seconds count; until then the timer stays at zero.
 */
using System;
using UniRx;
using UnityEngine;

public class HardController
{
    public ReactiveProperty<float> LocationTimer;

    private readonly AnimationCurve _delayFunction;
    private readonly AnimationCurve _countObstacleFunction;
    private readonly AnimationCurve _countCoinFunction;
    private readonly ResourceLoader _resourceLoader;
    private System.IDisposable _timerDisposable;

    public HardController(ResourceLoader resourceLoader)
    {
        _resourceLoader = resourceLoader;
        _delayFunction = resourceLoader.DelayFunction;
        _countObstacleFunction = resourceLoader.CountObstacleFunction;
        _countCoinFunction = resourceLoader.CountCoinFunction;
        
        LocationTimer = new ReactiveProperty<float>();
    }

    public int CountObstacle
    {
        // With a TimeOfLocation of 60 and the timer at 30, the curve is read at 0.5. A curve value
        // of 2.9 becomes 2, because the cast truncates.
        get => (int)_countObstacleFunction.Evaluate(LocationTimer.Value / _resourceLoader.TimeOfLocation);
    }

    public float Delay
    {
        // Past TimeOfLocation the input exceeds 1, and the curve's wrap mode decides the value.
        get => _delayFunction.Evaluate(LocationTimer.Value / _resourceLoader.TimeOfLocation);
    }

    public int CountCoin
    {
        get => (int)_countCoinFunction.Evaluate(LocationTimer.Value / _resourceLoader.TimeOfLocation);
    }

    public void ResetTimer()
    {
        _timerDisposable?.Dispose();
        LocationTimer.Value = 0;
        // Each write echoes back one second later and increments the timer, giving a count in
        // seconds. The earlier count is disposed first, so only one echo runs.
        _timerDisposable = LocationTimer.Delay(TimeSpan.FromSeconds(1)).Subscribe(_ => LocationTimer.Value++);
    }
}
