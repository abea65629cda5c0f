/*
 * Holds the player's coins as a reactive long and a resource multiplier, updates them from
 * cash-collect, multiplier and effect-reset events, and offers checked add and subtract.
 */
using System;
using UniRx;
using UnityEngine;

[Serializable]
public class Bank
{
    private const int DefaultResourceMultiplier = 1;
    public LongReactiveProperty CountCoins;
    public int ResourceMultiplier;

    public Bank(FactoryProfile factoryProfile)
    {
        CountCoins = new LongReactiveProperty();
        ResourceMultiplier = DefaultResourceMultiplier;
        EventSystem.Default.AddListener<EffectsResetEvent>(OnEffectsReset);
        EventSystem.Default.AddListener<ResourceMultiplierIncreaseEvent>(OnResourceMultiplierIncrease);
        EventSystem.Default.AddListener<CashCollectEvent>(OnCashCollect);
    }

    private void OnEffectsReset(EffectsResetEvent e)
    {
        ResourceMultiplier = DefaultResourceMultiplier;
    }

    public void OnCashCollect(CashCollectEvent e)
    {
        // Collected cash is added directly, without the non-negative check Change applies.
        CountCoins.Value += e.Cash.Amount;
    }

    private void OnResourceMultiplierIncrease(ResourceMultiplierIncreaseEvent e)
    {
        // Increases accumulate until an effects reset sets the multiplier back to 1.
        ResourceMultiplier += e.Multiplier;
    }

    public bool Add(int amount)   => Change(amount);
    
    public bool Sub(int amount)  => Change(-amount);

    public bool Has(int amount) => CountCoins.Value >= amount;

    public bool IsNotEnoughCoins(int value) => CountCoins.Value - value < 0 ;

    private bool Change(int amount)
    {
        // Refuses any change that would leave the balance negative and returns false, e.g. with 5
        // coins Sub(7) would give -2, so nothing changes.
        if (CountCoins.Value + amount >= 0L)
        {
            CountCoins.Value += amount;
            return true;
        }

        return false;
    }
}
