/*
 * Manages one background per location and the color theme that goes with it. AddBackground fills a
 * pool keyed by location name. Initialize shows the first background, EnableAtStartup swaps to
 * another instantly, and SwitchBackground slides the old one out while the new one starts from
 * positions the old one reports. Each of these then recolors waves, camera background, gradient,
 * pooled water particles and asteroid particles from the current location's context. A location
 * must be added before any call names it, and Initialize must run before the other two, since they
 * read _lastLocation.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keyed by location name; adding the same name twice throws.
/// </summary>
public class BackgroundPool:Dictionary<LocationName,Background>
{

}

public class BackgroundController 
{
    /// <summary>
    /// World x coordinate each wave child scrolls to before its loop restarts.
    /// </summary>
    private const float wavesLeftEdge=-1.3f;
    private readonly ResourceLoader _resourceLoader;
    private readonly ObjectLoader _objectLoader;
    private readonly ObjectPoolSystem _poolSystem;
    private readonly BackgroundPool _backgroundPool;
    /// <summary>
    /// Serves as the DOTween id of the camera color tween, so each switch can kill the running one
    /// before starting its own.
    /// </summary>
    private int tweenCamaraBackground;
    private Location _lastLocation;

    public BackgroundController(ResourceLoader resourceLoader, ObjectPoolSystem poolSystem)
    {
        _backgroundPool = new BackgroundPool();
        _resourceLoader = resourceLoader;
        _objectLoader = resourceLoader.ObjectLoader;
        _poolSystem = poolSystem;
        // Wave scrolling starts at construction and loops forever, whatever the location.
        SetWaterAnimation();
    }
    public void Initialize(Location location)
    {
        _lastLocation = location;
        // The dictionary indexer throws KeyNotFoundException if this location's background wasn't
        // added first.
        _backgroundPool[_lastLocation.Name].EnableAtStart();
        // Zero duration applies the location's colors at once instead of fading.
        SwitchColorLocation(0f);
    }
    public void EnableAtStartup(Location location)
    {
        // Hides the current background before showing the new one, without any slide.
        _backgroundPool[_lastLocation.Name].Disable();
        _lastLocation = location;
        _backgroundPool[_lastLocation.Name].EnableAtStart();
        SwitchColorLocation(0f);
    }
    public void AddBackground(Location location)
    {
        _backgroundPool.Add(location.Name,new Background(location, _resourceLoader));
    }
    public void SwitchBackground(Location nextLocation)
    {
        // Positions for the next background are read from the outgoing one so the two line up,
        // which is why this must run before _lastLocation is reassigned.
        _backgroundPool[_lastLocation.Name].MoveToLeftEdge();
        _backgroundPool[nextLocation.Name].StartMoving(_backgroundPool[_lastLocation.Name].GetPositionsForNextBackground());
        // Updated before recoloring so SwitchColorLocation reads the new location's context.
        _lastLocation = nextLocation;
        SwitchColorLocation(_resourceLoader.DurationTransitionBackground);
    }
    private void SwitchColorLocation(float duration)
    {
        SwitchWaterColor(_lastLocation.Context, duration);
        SwitchGradientColor(duration);
        SwitchParicleWater();
        SwitchBackgroundAsteroids();
    }
    private void SwitchBackgroundAsteroids()
    {
        var mainModule = _resourceLoader.BackgroundsAsteroid.main;
        mainModule.startColor = new ParticleSystem.MinMaxGradient(
            _lastLocation.Context.BackgroundAsteroidsMinColor, 
            _lastLocation.Context.BackgroundAsteroidsMaxColor);
    }
    private void SwitchGradientColor(float duration)
    {
        Camera camera = _objectLoader.Camera.GetComponent<Camera>();
        // Stops a camera tween still in progress so two transitions don't fight over the color.
        DOTween.Kill(tweenCamaraBackground);
        DOTween.To(()=> camera.backgroundColor,x=> camera.backgroundColor = x,
            _lastLocation.Context.CameraBackgroundColor, duration)
            .SetId(tweenCamaraBackground);
        _objectLoader.BackgroundGradient.DOKill();
        _objectLoader.BackgroundGradient.DOColor(_lastLocation.Context.GradientColor, duration);
    }
    private void SwitchWaterColor(LocationContext context, float duration)
    {
        // ColorWawes is indexed by child order, so it needs at least as many entries as Waves has
        // children.
        for (int i = 0; i < _objectLoader.Waves.childCount; i++)
        {
            var sprite = _objectLoader.Waves.GetChild(i).GetComponent<SpriteRenderer>();
            sprite.DOKill();
            sprite.DOColor(context.ColorWawes[i], duration);
        }
    }
    private void SwitchParicleWater()
    {
        // Only pooled ParticleWater objects are recolored, each with a gradient from the min color
        // at birth to the max color at death, fully opaque throughout.
        List<IPoolable> poolObjs = _poolSystem.GetObjects(PoolableType.ParticleWater);
        foreach (var particle in poolObjs)
        {
            var particleSys = particle.Transform.GetComponent<ParticleSystem>();
            var colorOverTime = particleSys.colorOverLifetime;
            var gradient = new Gradient();
            gradient.SetKeys(
                new GradientColorKey[] {
                    new GradientColorKey(
                        _lastLocation.Context.ParticleWaterMinColor, 0f),
                    new GradientColorKey(
                        _lastLocation.Context.ParticleWaterMaxColor, 1f) }, 
                new GradientAlphaKey[] {
                    new GradientAlphaKey(
                        1, 0f), 
                    new GradientAlphaKey(
                        1, 1f) });
            colorOverTime.color = gradient;
        }
    }
    private void SetWaterAnimation()
    {
        // Centers the wave group at x = 0, keeping its y, so the distance computed next is 1.3.
        _objectLoader.Waves.position = new Vector3(0, _objectLoader.Waves.position.y);
        float distanceToLeftScreenSide = Vector3.Distance(new Vector3(wavesLeftEdge, _objectLoader.Waves.position.y), _objectLoader.Waves.position);
        for (int i = 0; i < _objectLoader.Waves.childCount; i++)
        {
            // Duration is 1.3 divided by this wave's speed, e.g. speed 0.65 gives 2 seconds per
            // pass; Restart jumps back to the start position each loop.
            _objectLoader.Waves.GetChild(i).DOMoveX(wavesLeftEdge, distanceToLeftScreenSide / _resourceLoader.SpeedWawes[i])
              .SetEase(Ease.Linear)
              .SetLoops(-1, LoopType.Restart);
        }
    }
}
