/*
 * Keeps a base Cash and hands out a scaled copy: Value multiplies Amount by Multiplier, which
 * stays 0 until set.
 */
using UnityEngine;

public class ComponentCash : MonoBehaviour
{
    private Cash value;
    public int Multiplier { get; set; }

    public void Initialize(Cash value)
    {
        this.value = value;
    }

    public Cash Value
    {
        get
        {
            // Builds a new Cash each read: a base of 5 with Multiplier 3 gives 15 in the same
            // currency.
            return new Cash(value.Currency, value.Amount * Multiplier);
        }
    }
}
