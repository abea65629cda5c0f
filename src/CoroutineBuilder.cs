using System;
using UniRx;

public class CoroutineBuilder
{
    private float seconds;

    public static CoroutineBuilder New => new CoroutineBuilder();

    public CoroutineBuilder WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
        return this;
    }

    public IDisposable DO(Action action)
    {
        return Observable.Timer(TimeSpan.FromSeconds(seconds)).Subscribe(_ => action());
    }
}
