/*
 * Drives the main menu. On each enable it shows the selected character's skeleton and the best and
 * last scores. It then binds the lootbox timer, the rewarded-video button, the coins and the
 * effect cooldown to the screen's lifetime. The lootbox state decides whether the button or its
 * countdown is visible, and a watched rewarded video opens the lootbox if it is still available.
 */
using DG.Tweening;
using Spine.Unity;
using System;
using System.Collections;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class PresenterPanelMainMenu : PanelPresenter
{
    [SerializeField] public TextMeshProUGUI BestScore;
    [SerializeField] public TextMeshProUGUI LastScore;
    [SerializeField] public TextMeshProUGUI CountCoins;
    [SerializeField] public TextMeshProUGUI RewardedVideoTimer;
    [SerializeField] public TextMeshProUGUI EffectsCooldown;
    [SerializeField] public SkeletonGraphic SkeletonGraphic;
    [SerializeField] public Button RewardedVideoButton;
    [SerializeField] public ParticleSystem CoinsEffect;

    private Skin skin;
    private Bank bank;
    private Score score;
    private Effect effects;
    private Lootboxery lootboxery;
    private AdService adService;
    private bool MayShowLootbox;


    protected override void InitializePanel()
    {
        RewardedVideoButton.onClick.AddListener(OnRewardedVideoButtonClick);
    }

    protected override void OnPanelEnable()
    {
        SkeletonGraphic.skeletonDataAsset = skin.SelectedCharacter.CharacterSkeleton;
        // Initialize(true) makes the graphic pick up the newly assigned skeleton data.
        SkeletonGraphic.Initialize(true);

        BestScore.text = score.Best.ToString();
        LastScore.text = score.Last.ToString();

        // Bound on every enable; the subscriptions end with the active screen.
        Bind();
    }

    protected override void OnPanelDisable()
    {
    }

    private void Bind()
    {
        this.ObserveEveryValueChanged(_ => lootboxery.LootboxMain.CurrentTime)
            .Subscribe(time =>
            {
                // Seconds are shown as minutes and seconds, e.g. 125 becomes "02:05"; mm holds
                // only the minute part, so 3700 shows "01:40".
                RewardedVideoTimer.text = new DateTime((new TimeSpan(0, 0, (int)time)).Ticks).ToString("mm:ss");
            }).AddTo(Lifecycle.activeScreen);

        // States other than Available and Processing are filtered out, so they leave
        // MayShowLootbox at its last value; it starts false.
        this.ObserveEveryValueChanged(_ => lootboxery.LootboxMain.State)
            .Where(state => state == LootboxState.Available || state == LootboxState.Processing)
            .Subscribe(state =>
            {
                MayShowLootbox = state == LootboxState.Available;
            })
            .AddTo(Lifecycle.activeScreen);

        // Emits the current flag on subscribe, so button and timer visibility is set immediately
        // and then toggled on each change.
        this.ObserveEveryValueChanged(_ => MayShowLootbox)
            .Subscribe(value =>
            {
                RewardedVideoButton.gameObject.SetActive(value);
                RewardedVideoTimer.gameObject.SetActive(!value);
            })
            .AddTo(Lifecycle.activeScreen);

        this.ObserveEveryValueChanged(_ => bank.CountCoins.Value).Subscribe(soft =>
        {
            CountCoins.text = string.Format("<sprite=0> {0}", soft);
        }).AddTo(Lifecycle.activeScreen);

        // Formats the effect cooldown the same way as the lootbox timer.
        effects.CooldownTime
            .Subscribe(value =>
            {
                EffectsCooldown.text = new DateTime((new TimeSpan(0, 0, (int)value)).Ticks).ToString("mm:ss");

            })
            .AddTo(Lifecycle.activeScreen);

        // ToReactiveProperty drops repeated values, so the text is toggled only when the cooldown
        // crosses zero; it hides once the cooldown is zero or less.
        effects.CooldownTime
            .Select(value => value <= 0)
            .ToReactiveProperty()
            .Subscribe(value =>
            {
                EffectsCooldown.gameObject.SetActive(!value);
            })
            .AddTo(Lifecycle.activeScreen);
    }

    [Inject]
    public void Construct(FactoryProfile factoryProfile, AdService adService)
    {
        Profile profile = factoryProfile.Get();
        bank = profile.Bank;
        skin = profile.Skin;
        score = profile.Score;
        effects = profile.EffectHolder;
        lootboxery = profile.Lootboxery;
        this.adService = adService;
    }

    public void PlayButton()
    {
        EventSystem.Default.Queue(EventStartGame.New);
        EventSystem.Default.Queue(Events.UI.OpenPanel(PanelType.GamePanel));
    }

    public void OnRewardedVideoButtonClick()
    {
        adService.ShowRewardedVideo(AdPlacement.freechest.ToString(), OnRewardedWatched);
    }

    void OnRewardedWatched()
    {
        // Rechecks the state because it may have changed while the video was showing; the coin
        // effect plays only when the lootbox is opened.
        if (lootboxery.LootboxMain.State == LootboxState.Available)
        {
            CoinsEffect.Play();
            lootboxery.LootboxMain.Open();
        }
    }
}
