/*
 * A lootbox with a countdown in seconds. It is Processing while CurrentTime is above zero and
 * Available at zero. Opening an available box queues a cash collect event and restarts the
 * countdown at duration. A one-second repeating timer lowers CurrentTime only while the box is
 * processing, and Focus subtracts time spent away.
 */
using System;
using UniRx;
using UnityEngine;

[Serializable]
public class Lootbox
{
    public LootboxState State { get; private set; }
    [Range(0, 60)]
    public long CurrentTime;

    private readonly Cash cash;
    private readonly long duration;
    private CompositeDisposable cooldownDisposable = new CompositeDisposable();

    public Lootbox(long duration, Cash cash)
    {
        this.duration = duration;
        this.cash = cash;
        
        // State is derived by polling CurrentTime each frame, so it updates up to a frame after
        // CurrentTime changes, including right after Open.
        this.ObserveEveryValueChanged(_ => CurrentTime)
            .Select(time => time > 0)
            .Subscribe(value =>
            {
                State = value ? LootboxState.Processing : LootboxState.Available;
            });

        Observable.Timer(TimeSpan.FromSeconds(1))
            .Repeat()
            .Where(_ => State == LootboxState.Processing)
            .Subscribe(_ =>
            {
                // Ticks down by one and stops at zero. With 2 seconds left, the box becomes
                // Available after two ticks.
                CurrentTime = Math.Max(CurrentTime - 1, 0);
            })
            .AddTo(cooldownDisposable);
    }

    public Lootbox Open()
    {
        Debug.Log("Open");
        if (State != LootboxState.Available)
        {
            Debug.LogException(new Exception("Unable to open processing lootbox"));
            // Returns null instead of throwing while the box is still counting down.
            return null;
        }
        Debug.Log("Open 2");
        EventSystem.Default.Queue(new CashCollectEvent(cash, IncomeSource.Lootbox));
        StartCooldown();
        return this;
    }

    private void StartCooldown()
    {
        Debug.Log("StartCooldown");
        CurrentTime = duration;
    }

    public void Focus(TimeSpan awayTime)
    {
        CurrentTime = Math.Max(0, CurrentTime - (long)awayTime.TotalSeconds);
    }
}
