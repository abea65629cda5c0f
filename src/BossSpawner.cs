using System.Collections.Generic;
using UnityEngine;

public class BossSpawner
{
    private readonly ObjectPoolSystem _poolSystem;
    private readonly ResourceLoader _resourceLoader;
    private readonly LocationController _locationController;

    private List<IPoolable> _bossObstacles;

    public BossSpawner(ObjectPoolSystem poolSystem, ResourceLoader resourceLoader, LocationController locationController)
    {
        _poolSystem = poolSystem;
        _resourceLoader = resourceLoader;
        _locationController = locationController;
    }

    public void ResetBoss()
    {
        _bossObstacles = null;
    }

    public void SpawnBoss()
    {
        var bossPacks = _resourceLoader.ObjectLoader.BossPacks;
        var packID = Random.Range(0, bossPacks.Length);
        var pack = bossPacks[packID];

        _bossObstacles = new List<IPoolable>();
        for (int i = 0; i < pack.childCount; i++)
        {
            var type = _locationController.CurrentLevel.Context.AvailableObstacles.GetRandom().ToPoolable();
            var obstacle = _poolSystem.Spawn(type, pack.GetChild(i).position);
            var generationData = obstacle.Transform.GetComponent<ComponentGenerationData>().Value;
            generationData.GenerationType = GenerationType.Boss;
            generationData.BossPackID = packID;
            generationData.ID = i;
            _bossObstacles.Add(obstacle);
        }
    }

    public void Tick()
    {
        if (_bossObstacles == null || _bossObstacles.Exists(_poolSystem.IsSpawned))
        {
            return;
        }

        _bossObstacles = null;
        EventSystem.Default.Queue(new BossDefeatedEvent());
    }
}
