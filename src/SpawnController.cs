/*
 * Spawns obstacles, coins and bonuses in repeated packs whose sizes come from HardController.
 * StartSpawn and ResetSpawner reset the bonus timer, the boss and the difficulty timer, then start
 * a pack. SpawnPack is a coroutine run as an observable: it places each obstacle after a delay at
 * a random point different from the previous one, may follow it with a coin, and when the pack
 * ends schedules the next pack. SpawnBoss cancels the running pack and replaces the pending timer
 * with one that spawns the boss. The spawn points are children of a spawner transform that DOTween
 * sweeps left and right across the camera view without end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UniRx;
using UnityEngine;
using Random = UnityEngine.Random;

public class SpawnController
{
    /// <summary>
    /// Seconds for one sweep of the spawner from the right edge to the left; the yoyo loop makes a
    /// full back-and-forth take twice that.
    /// </summary>
    private const float timePeriod = 2;
    /// <summary>
    /// Pause after a pack ends before the next pack starts.
    /// </summary>
    private const float spawnPackDelay = 2f;
    private const float spawnBossDelay = 1f;
    
    private readonly BossSpawner _bossSpawner;
    private readonly BonusController _bonusController;
    private readonly ObjectPoolSystem _poolSystem;
    private readonly HardController _hardController;
    private readonly LocationController _locationController;
    
    /// <summary>
    /// The first holds the running pack coroutine; the second holds the pending timer for either
    /// the next pack or the boss.
    /// </summary>
    private IDisposable _spawnPackDisposable, _spawnObstacleDisposable;
    
    private Transform _lastTransform;
    private Transform[] _spawnObjectPositions;
    private Transform[] _spawnCoinPositions;
    private float _currentCountObstacle;
    private int _currentCountCoin;
    private float _currentDelay;
    private Bank _bank;

    public SpawnController(ObjectPoolSystem objectPoolSystem, ResourceLoader resourceLoader, LocationController locationConroller, BossSpawner bossSpawer, HardController hardController, BonusController bonusController, Bank bank)
    {
        _poolSystem = objectPoolSystem;
        _locationController = locationConroller;
        // SetObjectPositions must run first because SetSpawnerMovement and the _lastTransform pick
        // below read _spawnObjectPositions.
        SetObjectPositions(resourceLoader.ObjectLoader.ObjectSpawnerTransform);
        SetSpawnerMovement(resourceLoader.ObjectLoader.ObjectSpawnerTransform);
        // Seeds the last-used point so that the first obstacle avoids it.
        _lastTransform = _spawnObjectPositions[Random.Range(0, _spawnObjectPositions.Length)];
        _bossSpawner = bossSpawer;
        _hardController = hardController;
        _bonusController = bonusController;
        _bank = bank;
    }

    public void StartSpawn()
    {
        _bonusController.UpdateEffectList();
        _bonusController.StartBonusTimer();
        _bossSpawner.ResetBoss();
        _hardController.ResetTimer();
        UpdatePackInfo();
    }

    public void SpawnBoss()
    {
        // Disposing stops the pack in the middle. This field has no null check, so a pack must
        // have been started before SpawnBoss is called.
        _spawnPackDisposable.Dispose();
        _spawnObstacleDisposable?.Dispose();
        _spawnObstacleDisposable = Observable.Timer(TimeSpan.FromSeconds(spawnBossDelay)).Subscribe(_ =>
        {
            _bossSpawner.SpawnBoss();
            _bonusController.PauseBonusTimer();
        });
    }

    /// <summary>
    /// Same steps as StartSpawn except that the bonus effect list is not refreshed.
    /// </summary>
    public void ResetSpawner()
    {
        _bonusController.StartBonusTimer();
        _bossSpawner.ResetBoss();
        _hardController.ResetTimer();
        UpdatePackInfo();
    }

    /// <summary>
    /// Reads the coin and obstacle counts from HardController at the start of each pack. The waits
    /// inside SpawnPack read _hardController.Delay afresh each time.
    /// </summary>
    private void UpdatePackInfo()
    {
        _currentCountCoin = _hardController.CountCoin;
        _currentCountObstacle = _hardController.CountObstacle;
        _currentDelay = _hardController.Delay;
        // ToObservable runs the coroutine through UniRx; disposing the subscription stops it.
        _spawnPackDisposable = SpawnPack().ToObservable().Subscribe();
    }
    private IEnumerator SpawnPack()
    {
        // Example: with CountObstacle 5 and CountCoin 2, obstacles 0 and 1 are each followed by a
        // coin after half the delay, and obstacles 2 to 4 are not.
        for (int i = 0; i < _currentCountObstacle; i++)
        {
            yield return Observable.Timer(TimeSpan.FromSeconds(_hardController.Delay)).ToYieldInstruction();
            // The obstacle type is picked at random from the current level's available obstacles.
            IPoolable obstacle = _poolSystem.Spawn(_locationController.CurrentLevel.Context.AvailableObstacles.GetRandom().ToPoolable());
            var generationData = obstacle.Transform.GetComponent<ComponentGenerationData>();
            // Marks the obstacle as randomly generated, outside any boss pack (-1), with its index
            // in this pack.
            generationData.Value.GenerationType = GenerationType.Random;
            generationData.Value.BossPackID = -1;
            generationData.Value.ID = i;
            // Every obstacle also calls the bonus controller with a random coin point.
            _bonusController.Spawn(_spawnCoinPositions[Random.Range(0, _spawnCoinPositions.Length)].position);
            var positionTransform = _spawnObjectPositions[Random.Range(0, _spawnObjectPositions.Length)];
            // Rerolls until a different point comes up, which needs at least two spawn points to
            // ever end.
            while (positionTransform == _lastTransform)
            {
                positionTransform = _spawnObjectPositions[Random.Range(0, _spawnObjectPositions.Length)];
            }

            _lastTransform = positionTransform;
            obstacle.SetPosition(positionTransform.position);
            if (_currentCountCoin == 0) continue;
            yield return Observable.Timer(TimeSpan.FromSeconds(_hardController.Delay / 2)).ToYieldInstruction();
            obstacle = _poolSystem.Spawn(PoolableType.Coin);
            obstacle.SetPosition(_spawnCoinPositions[Random.Range(0, _spawnCoinPositions.Length)].position);
            // The coin's value is scaled by the bank's current multiplier through ComponentCash.
            obstacle.Transform.GetComponent<ComponentCash>().Multiplier = _bank.ResourceMultiplier;
            _currentCountCoin--;
        }
        
        // The next pack starts spawnPackDelay seconds later and re-reads the HardController
        // counts, so spawning loops until it is stopped or a boss is spawned.
        _spawnObstacleDisposable = Observable.Timer(TimeSpan.FromSeconds(spawnPackDelay)).Subscribe(_ =>
        {
            UpdatePackInfo();
        });
    }

    public void StopSpawn()
    {
        // Cancels both the pack and any pending timer, then clears bonuses and returns all pooled
        // objects.
        _spawnPackDisposable?.Dispose();
        _spawnObstacleDisposable?.Dispose();
        _bonusController.StopBonusTimer();
        _bonusController.RecycleAll();
        _bonusController.DeactivateAll();
        _poolSystem.RecycleAll();
    }

    public void Tick()
    {
        _bossSpawner.Tick();
    }

    private void SetSpawnerMovement(Transform spawnerTransform)
    {
        // Finds the camera's left and right edges at the spawner's depth.
        float distance = spawnerTransform.position.z - Camera.main.transform.position.z;
        Vector3 leftBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, distance));
        Vector3 rightBorder = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, distance));

        // Example: with edges at -5 and 5, the first point at x -3 and the last point at x 3, the
        // sweep runs from 5 to -5.
        var spawnObjectsDistance = Mathf.Abs(_spawnObjectPositions[0].transform.position.x);
        var leftBorderX = leftBorder.x + (_spawnObjectPositions[_spawnObjectPositions.Length - 1]).transform.position.x - spawnObjectsDistance;
        var rightBorderX = rightBorder.x - _spawnObjectPositions[_spawnObjectPositions.Length - 1].transform.position.x + spawnObjectsDistance;

        spawnerTransform.position = new Vector3(rightBorderX, spawnerTransform.position.y, spawnerTransform.position.z);
        // Linear endless yoyo: right to left in timePeriod seconds, then back again.
        spawnerTransform.DOMoveX(leftBorderX, timePeriod).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }

    private void SetObjectPositions(Transform objectPositions)
    {
        // Every child but the last becomes an obstacle point.
        _spawnObjectPositions = new Transform[objectPositions.childCount - 1];
        for (int i = 0; i < objectPositions.childCount - 1; i++)
        {
            _spawnObjectPositions[i] = objectPositions.GetChild(i);
        }

        // Coin points reuse children 2 to 4, so the spawner needs at least five children.
        _spawnCoinPositions = new Transform[3];
        // Coins and bonuses fall from the three children from the third on.
        for (int i = 2; i < _spawnCoinPositions.Length + 2; i++)
        {
            _spawnCoinPositions[i - 2] = objectPositions.GetChild(i);
        }
    }
}
