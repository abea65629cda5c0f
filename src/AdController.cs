/*
 * Keeps references to an ad service, the spin, the skin and the bank, handed in through its
 * constructor.
 */
using UnityEngine;

public class AdController
{
    private AdService adService;
    private Spin spin;
    private Skin skin;
    private Bank bank;

    public AdController(AdService adService, Spin spin, Skin skin, Bank bank)
    {
        this.adService = adService;
        this.spin = spin;
        this.skin = skin;
        this.bank = bank;
    }

    private void Subscribe()
    {
    }
}
