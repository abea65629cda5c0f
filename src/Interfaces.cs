using System;
using UnityEngine;

public interface IPoolable
{
    PoolableType Type { get; }
    Transform Transform { get; }
    void Initialize();
    void SetActive(bool value);
    void SetParent(Transform parent);
    void SetPosition(Vector3 position);
}

public interface IFocus
{
    void Focus(TimeSpan span);
}

public interface IPause
{
    void Pause(bool pause);
}

public interface IQuit
{
    void Quit();
}

public interface ITick
{
    void Tick();
}

public interface IClickReciever
{
    void Recieve(int elementID);
}
