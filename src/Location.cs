/*
 * Base class for game locations. It holds a context, front and back background objects, and an
 * access state that starts at Lock. It also runs a timer that queues SpawnBossEvent after
 * ResourceLoader.TimeOfLocation seconds. EnableLocation switches the background controller to this
 * location and starts that timer, and StopLocationTimer cancels it.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UniRx;

public abstract class Location
{
    protected const float FadeDuration = 2f;
    
    public LocationContext Context { get; protected set; }
    public LocationAccess Access { get; set; }

    private IDisposable _timerDispose;

    protected readonly BackgroundController BackgroundController;
    protected readonly ResourceLoader ResourceLoader;
    
    protected Location(BackgroundController backgroundController, ResourceLoader resourceLoader)    // метод создания ссылок
    {
        ResourceLoader = resourceLoader;
        BackgroundController = backgroundController;
        Access = LocationAccess.Lock;
    }

    /// <summary>
    /// Name and Type have private setters and keep their default values unless a subclass overrides
    /// them, as every shown location does.
    /// </summary>
    public virtual LocationName Name { get; private set; }
    public virtual LocationType Type { get; private set; }
    
    protected GameObject BackBackground;
    protected GameObject FrontBackground;
    
    public virtual GameObject[] GetBackgrounds() // создание массива задних фонов
    {
        return new[] { FrontBackground, BackBackground };
    }
    
    public void StartLocationTimer()
    {
        // Observable.Timer fires once, and the boss event is queued only if StopLocationTimer has
        // not disposed the subscription first.
        _timerDispose = Observable.Timer(TimeSpan.FromSeconds(ResourceLoader.TimeOfLocation))
            .Subscribe(_ =>
            {
                EventSystem.Default.Queue(new SpawnBossEvent());
            });
    }
    
    public void StopLocationTimer()
    {
        // Does nothing if no timer has been started yet.
        _timerDispose?.Dispose();
    }

    public virtual void Resetlocation()
    {
        BackgroundController.EnableAtStartup(this);
    }

    public virtual void EnableLocation() // показ заднего фона
    {
        BackgroundController.SwitchBackground(this);
        StartLocationTimer();
    }

    public virtual void DisableLocation()
    {
    }
}
