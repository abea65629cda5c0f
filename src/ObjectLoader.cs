/*
 * Scene reference holder for obstacle contexts, camera, key transforms, background, character
 * contexts and boss packs, with no behavior of its own.
 */
using UnityEngine;

public class ObjectLoader : MonoBehaviour
{
    public GameObject ObstacleContext;
    public GameObject BigObstacleContext;
    public GameObject SmallObstacleContext;
    public CameraController Camera;
    public Transform DeathTransform;
    public Transform ObjectSpawnerTransform;
    public Transform Waves;
    public SpriteRenderer BackgroundGradient;
    public CharacterContext[] Characters;
    public Transform[] BossPacks;
}
