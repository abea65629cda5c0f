/*
 * Runs the action immediately at call time and drops the source's first value.
 */
using UnityEngine;
using UniRx;
using System;

public static class UniRXExtensions
{
    public static IObservable<T> ReplaceFirst<T>(this IObservable<T> source, Action action)
    {
        action();
        return source.Skip(1);
    }
}
