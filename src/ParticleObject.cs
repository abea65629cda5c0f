/*
 * Pool entry wrapping a particle prefab instantiated from Resources under Prefabs/. Activation,
 * parent and position go straight to that instance, while Initialize, SetSpeedScale and Tick do
 * nothing.
 */
using UnityEngine;

public class ParticleObject : IPoolable
{
    private Transform _particleTransform;
    
    public ParticleObject(string prefabName, PoolableType type, ObjectPoolSystem poolSystem)
    {
        Type = type;
        // E.g. a prefabName of X loads Prefabs/X; each object gets its own instance.
        GameObject goParticle = Object.Instantiate(Resources.Load("Prefabs/" + prefabName)) as GameObject;
        _particleTransform = goParticle.transform;
    }

    public int Id { get; private set; }

    public PoolableType Type { get; private set; }

    public bool Active { get; set; }

    public Transform Transform { get { return _particleTransform; } }

    public void Initialize()
    {
    }

    public void SetSpeedScale(float value)
    {
    }

    public void SetActive(bool value)
    {
        _particleTransform.gameObject.SetActive(value);
    }

    public void SetParent(Transform parent)
    {
        _particleTransform.SetParent(parent);
    }

    public void SetPosition(Vector3 position)
    {
        _particleTransform.position = position;
    }

    public void Tick()
    {
    }
}
