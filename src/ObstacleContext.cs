/*
 * Asset pairing an obstacle type with its prefab variants and a special effect.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ObstacleContext", menuName = "Scriptable Object/Obstacle Context")]
public class ObstacleContext : ScriptableObject
{
    public ObstacleType Type;
    public List<GameObject> Prefabs;

    // Special effect
    public Effects Effect;
}
