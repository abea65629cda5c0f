/*
 * Runs the spin panel. Construct builds the slot presenters and a flag telling whether coins cover
 * the current spin price. InitializePanel resets spins whenever the effect cooldown reaches zero
 * and wires the two spin buttons. A paid spin deducts the price, and a free one follows a rewarded
 * video; both pick a random slot and let the view animate to it. While a spin runs, _isSpining
 * blocks further spins and leaving the panel.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Zenject;
using UniRx;

public class PresenterPanelSpin : PanelPresenter
{
    private const int DefaultCoinMultiplier = 1;

    [SerializeField, FormerlySerializedAs("Info")]
    private SlotView[] _slots;
    [SerializeField]
    private ILotteryView _spinView;
    public GameObject ButtonsPanel;
    public GameObject SpinButton;
    public GameObject FreeSpinButton;
    public TextMeshProUGUI CoinsText;
    public TextMeshProUGUI SpinCostText;
    public TextMeshProUGUI BonusDurationText;
    public TextMeshProUGUI CoinMultiplyerText;
    private Effect.Settings effectsSettings;
    private Profile profile;
    private AdService adService;
    private PresenterSlot[] slotPresenters;
    private bool _isSpining;
    private ReactiveProperty<bool> HasEnoughToSpin;
    private int _selectedSlot;
    private IDisposable bonusTimerHander;


    protected override void InitializePanel()
    {
        BindModelToController();
    }

    protected override void OnPanelEnable()
    {
        Bind();
    }

    protected override void OnPanelDisable()
    {
    }

    [Inject]
    public void Construct(Effect.Settings effectsSettings, FactoryProfile factoryProfile, AdService adService)
    {
        this.effectsSettings = effectsSettings;
        profile = factoryProfile.Get();
        this.adService = adService;

        // The view is sized from the serialized slots, but presenters are created for the model's
        // slots, so _slots needs at least that many entries.
        _spinView.Initialize(_slots.Length);

        int count = profile.Spin.Slots.Length;

        var spinCost = this.ObserveEveryValueChanged(_ => profile.Spin.CurrentSpinPrice).ToReactiveProperty();
        // True when coins reach the polled spin price; for example, 150 coins against a price of
        // 200 gives false.
        HasEnoughToSpin = profile.Bank.CountCoins.CombineLatest(spinCost,
            (x, y) => x >= y)
            .ToReactiveProperty();
        slotPresenters = new PresenterSlot[count];
        for (int i = 0; i < count; i++)
        {
            SlotView slotView = _slots[i].Initialize(this.effectsSettings.Map, BonusDurationText.transform);

            Slot slotModel = profile.Spin.Slots[i];

            slotPresenters[i] = new PresenterSlot(slotView, slotModel, CoinMultiplyerText, profile);
        }
    }

    private void Bind()
    {
        profile.EffectHolder.CooldownTime
            .Subscribe(x => { BonusDurationText.text = new DateTime((new TimeSpan(0, 0, (int)x)).Ticks).ToString("mm:ss"); })
            .AddTo(Lifecycle.activeScreen);

        profile.Bank.CountCoins.ReplaceFirst(() => { CoinsText.text = profile.Bank.CountCoins.Value.ToString(); })
            .Subscribe(x => { CoinsText.Tween(x, chunks: 20); })
            .AddTo(Lifecycle.activeScreen);

        // Updates the price label on each spin count change, reading CurrentSpinPrice at that
        // moment.
        profile.Spin.CountSpin.Subscribe(x => { SpinCostText.text = string.Format("<sprite=0>{0}", profile.Spin.CurrentSpinPrice); })
            .AddTo(Lifecycle.activeScreen);

        // Without enough coins, the free spin button replaces the paid one.
        HasEnoughToSpin.Subscribe(enough =>
        {
            DisplayFreeSpinButton(!enough);
        })
            .AddTo(Lifecycle.activeScreen);
    }

    private void BindModelToController()
    {
        // The initial emission counts too, so a cooldown already at zero resets the spins right
        // away.
        this.ObserveEveryValueChanged(x => profile.EffectHolder.CooldownTime.Value).Where(x => x == 0)
             .Subscribe(_ => { profile.Spin.ResetSpin(); });

        SpinButton.GetComponent<Button>().onClick.AddListener(OnSpinButtonClick);
        FreeSpinButton.GetComponent<Button>().onClick.AddListener(OnFreeSpinButtonClick);
    }



    private void Spin(bool isFree)
    {
        EventSystem.Default.Queue(EventSpinStarted.New(isFree));

        _isSpining = true;
        // Raising CountSpin refreshes the price label bound in Bind.
        profile.Spin.CountSpin.Value++;
        // The upper bound is exclusive, so the index is always a valid slot presenter position.
        _selectedSlot = UnityEngine.Random.Range(0, slotPresenters.Length);

        // The view calls OnWheelStop when the animation ends, which clears the spin flag and
        // queues the completion event.
        _spinView.Select(_selectedSlot, OnWheelStop);
    }

    void OnWheelStop()
    {
        OnEffectFlown();
    }

    void OnEffectFlown()
    {
        _isSpining = false;
        EventSystem.Default.Queue(EventSpinCompleted.New(_selectedSlot));
    }

    private void DisplayFreeSpinButton(bool value = true)
    {
        SpinButton.SetActive(!value);
        FreeSpinButton.SetActive(value);
    }

    private void OnSpinButtonClick()
    {
        if (_isSpining)
        {
            return;
        }
        // The spin starts only if Sub reports that the price was deducted.
        if (profile.Bank.Sub(profile.Spin.CurrentSpinPrice))
        {
            this.Spin(false);
        }
    }
    public void OnCharacterButtonClick()
    {
        if (_isSpining)
        {
            return;
        }
        EventSystem.Default.Queue(Events.UI.OpenPanel(PanelType.CharactersPanel));
    }
    private void OnFreeSpinButtonClick()
    {
        if (_isSpining)
        {
            return;
        }
        adService.ShowRewardedVideo(AdPlacement.spin.ToString(), OnRewardedWatched);
    }

    void OnRewardedWatched()
    {
        this.Spin(true);
    }

    public void Close()
    {
        if (_isSpining)
        {
            return;
        }
        EventSystem.Default.Queue(Events.UI.OpenPanel(PanelType.MainMenuPanel));
    }

    public void ToHomeButton()
    {
        if (_isSpining)
        {
            return;
        }

        Close();
    }
}
