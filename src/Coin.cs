using System;
using UniRx;
using UnityEngine;

public class Coin : MonoBehaviour, IPoolable
{
    private const float particleDuration = 1f;

    private ObjectPoolSystem _pool;

    public PoolableType Type => PoolableType.Coin;

    public Transform Transform => transform;

    public void Initialize()
    {
        _pool = Installer.Instance.ObjectPoolSystem;
    }

    public void SetActive(bool value)
    {
        gameObject.SetActive(value);
    }

    public void SetParent(Transform parent)
    {
        transform.SetParent(parent);
    }

    public void SetPosition(Vector3 position)
    {
        transform.position = position;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        switch (collision.gameObject.tag)
        {
            case "Player":
                var particle = _pool.Spawn(PoolableType.ParticleCollectCoin, transform.position);
                Observable.Timer(TimeSpan.FromSeconds(particleDuration)).Subscribe(_ => _pool.Recycle(particle));
                _pool.Recycle(this);
                break;
            case "Wave":
                _pool.Recycle(this);
                break;
        }
    }
}
