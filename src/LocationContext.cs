/*
 * A ScriptableObject asset holding per-location colours for waves, water particles, the gradient,
 * background asteroids and the camera background. It also holds the location type, the allowed
 * obstacle types and three background prefabs.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "LocationContext", menuName = "Scriptable Object/Location Context")]
public class LocationContext : ScriptableObject
{
    public Color[] ColorWawes;
    public Color ParticleWaterMaxColor;
    public Color ParticleWaterMinColor;
    public Color GradientColor;
    public Color BackgroundAsteroidsMaxColor;
    public Color BackgroundAsteroidsMinColor;
    public Color CameraBackgroundColor;
    public LocationType Type;
    public List<ObstacleType> AvailableObstacles;

    public GameObject FrontBackground;
    public GameObject BackBackground;
    public GameObject MiddleBackground;
}
