/*
 * Keeps pools of reusable objects: a list of inactive ones per PoolableType and a map from each
 * active object to its type. Spawn takes the last pooled object or builds a new one through
 * FactoryMain or ParticleObject, activates it and records it as spawned. Recycle deactivates it,
 * parks it at the default position and returns it to its type's list. CreatePool must run for a
 * type before Spawn, which returns null for a type with no pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ObjectPoolSystem
{
	private Dictionary<PoolableType, List<IPoolable>> _pooledObjects 
		= new Dictionary<PoolableType, List<IPoolable>>();
	private Dictionary<IPoolable, PoolableType> _spawnedObjects 
		= new Dictionary<IPoolable, PoolableType>();

	private GameObject _parentViewObject;
	/// <summary>
	/// Idle objects are parked here, below the play area.
	/// </summary>
	private Vector3 _defaultPosition = new Vector3(0, -10, 0);
	private Transform _deathTransform;

	public ObjectPoolSystem(Transform deathTransform)
	{
		_deathTransform = deathTransform;
	}
	
	public void Initialize() {}

	public void CreatePool(PoolableType type, int initialPoolSize)
	{
		// The root is created on the first CreatePool, and every object built later is parented
		// under it.
		if (_parentViewObject == null)
			_parentViewObject = new GameObject {name = "ObjectPoolSystem"};

		// A repeated call for a type already pooled does nothing, so the first initial size
		// stands.
		if (_pooledObjects.ContainsKey(type))
			return;

		var pooledObjects = new List<IPoolable>(initialPoolSize);
		_pooledObjects.Add(type, pooledObjects);

		for (var i = 0; i < initialPoolSize; i++)
		{
			var newObj = CreateObject(type);
			newObj.SetActive(false);
			pooledObjects.Add(newObj);
		}
	}
	
	public IPoolable Spawn(PoolableType type, Vector3 position)
	{
		var newObj = Spawn(type);
		newObj.SetPosition(position);

		return newObj;
	}

	public IPoolable Spawn(PoolableType type)
	{
		if (!_pooledObjects.TryGetValue(type, out var pooledObjects))
			return null;
		else if (pooledObjects.Count > 0)
		{
			// Reuses the last pooled object; with an empty list the code falls through and builds
			// a new one.
			var pooledObject = pooledObjects.LastOrDefault();

			if (pooledObject != null)
			{
				pooledObject.SetActive(true);
				_spawnedObjects.Add(pooledObject, type);
				pooledObjects.Remove(pooledObjects.Last());
				return pooledObject;
			}
		}

		// Reached when the list is empty, so the pool grows by one object, which joins the list
		// when recycled.
		var newObj = CreateObject(type);
		newObj.SetActive(true);
		_spawnedObjects.Add(newObj, type);
		return newObj;
	}

	private IPoolable CreateObject(PoolableType type)
	{
		IPoolable instance = null;
		// Obstacle types go through FactoryMain; any other type must match a case below, or
		// ArgumentOutOfRangeException is thrown.
		if (type.IsObstacle())
			instance = FactoryMain.CreateObstacle(type.ToObstacle());
		else {
			switch (type)
			{ 
				case PoolableType.Coin: 
					instance = FactoryMain.CreateCoin();
					break;
				case PoolableType.ParticleCollectCoin: 
					instance = new ParticleObject("ParticleCollectCoin", PoolableType.ParticleCollectCoin, this);
					break;
				case PoolableType.ParticleWater: 
					instance = new ParticleObject("ExplosionInWater", PoolableType.ParticleWater, this);
					break;
				case PoolableType.ParticleExplosionRed: 
					instance = new ParticleObject("ExplosionAsteroid", PoolableType.ParticleExplosionRed, this);
					break;
				case PoolableType.ParticleExplosionGreen: 
					instance = new ParticleObject("ExplosionAsteroid Green", PoolableType.ParticleExplosionGreen, this);
					break;
				case PoolableType.ParticleExplosionBlue: 
					instance = new ParticleObject("ExplosionAsteroid Blue", PoolableType.ParticleExplosionBlue, this);
					break;
				case PoolableType.ParticleExplosionPlayer: 
					instance = new ParticleObject("ExplosionPlayer", PoolableType.ParticleExplosionPlayer, this);
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}	
		// Every new object is initialized, parented under the root and parked, whether it goes
		// into the list or is spawned at once.
		instance.Initialize();
		instance.SetParent(_parentViewObject.transform);
		instance.SetPosition(_defaultPosition);

		return instance;
	}

	public void Recycle(IPoolable recycleObject)
	{
		recycleObject.SetActive(false);

		// Only objects this pool spawned go back into a list, keyed by the object's own Type; a
		// second Recycle of the same object adds nothing.
		if(_spawnedObjects.Keys.Contains(recycleObject))
		{
			_pooledObjects[recycleObject.Type].Add(recycleObject);
			_spawnedObjects.Remove(recycleObject);
		}
		recycleObject.SetPosition(_defaultPosition);
	}

	public void RecycleAll()
	{
		// Keys are copied first because Recycle removes entries from _spawnedObjects during the
		// loop.
		var spawnedObjects = new List<IPoolable>();
		spawnedObjects.AddRange(_spawnedObjects.Keys);
		
		foreach (var obj in spawnedObjects)
		{
			Recycle(obj);
		}
	}
	
	public bool IsSpawned(IPoolable spawnedObject)
	{
		return _spawnedObjects.ContainsKey(spawnedObject);
	}

	public int CountPooled(PoolableType type)
	{
		if (_pooledObjects.TryGetValue(type, out var pooledObjects))
		{
			return pooledObjects.Count;
		}
		return 0;
	}

	public int CountSpawned(PoolableType type)
	{
		// Scans every spawned entry, so the cost grows with the number of active objects.
		return _spawnedObjects.Values.Count(spawnedType => type == spawnedType);
	}

	public IEnumerable<IPoolable> GetSpawned(PoolableType type)
	{
		// The query runs lazily, so a Spawn or Recycle made while it is enumerated makes the
		// dictionary enumerator throw InvalidOperationException.
		return _spawnedObjects.Keys.Where(obj => obj.Type == type);
	}

	public List<IPoolable> GetObjects(PoolableType type)
	{
		var list = new List<IPoolable>();
		// The indexer throws KeyNotFoundException for a type with no pool, while CountPooled
		// returns 0.
		foreach (var obj in _pooledObjects[type])
        {
			list.Add(obj);
        }

		list.AddRange(_spawnedObjects.Keys.Where(obj => obj.Type == type));
		return list;
	}
}
