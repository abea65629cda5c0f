using System;

[Serializable]
public class Cash
{
    public Currency Currency;
    public int Amount;

    public Cash(Currency currency, int amount)
    {
        Currency = currency;
        Amount = amount;
    }
}
