using System;
using System.IO;
using UnityEngine;

public class SaveService
{
    public enum LoadResult
    {
        Success,
        Corrupted
    }

    public class LoadInfo<T>
    {
        public LoadResult Result;
        public T Obj;
        public Exception Exception;
    }

    public bool IsExist<T>()
    {
        return File.Exists(GetPath<T>());
    }

    public LoadInfo<T> Load<T>()
    {
        var info = new LoadInfo<T>();
        try
        {
            info.Obj = JsonUtility.FromJson<T>(File.ReadAllText(GetPath<T>()));
            info.Result = LoadResult.Success;
        }
        catch (Exception exception)
        {
            info.Result = LoadResult.Corrupted;
            info.Exception = exception;
        }

        return info;
    }

    public void Save<T>(T obj)
    {
        File.WriteAllText(GetPath<T>(), JsonUtility.ToJson(obj));
    }

    private static string GetPath<T>()
    {
        return Path.Combine(Application.persistentDataPath, typeof(T).Name + ".json");
    }
}
