/*
 * Shows the score and a tweened coin count while the game screen is enabled, and it reveals the
 * game-over text when the player dies, hiding it again on disable.
 */
using TMPro;
using UniRx;
using UnityEngine;
using Zenject;

public class PresenterPanelGame : PanelPresenter
{
    public GameObject GameOverText;
    public TextMeshProUGUI ScoreText;
    public TextMeshProUGUI CoinsText;
    private Profile _profile;

    [Inject]
    public void Construct(FactoryProfile factoryProfile)
    {
        _profile = factoryProfile.Get();
    }
    protected override void InitializePanel()
    {
        // Registered once at initialization, so the death listener stays in place across enables.
        EventSystem.Default.AddListener<EventPlayerDeath>(OnDeathPlayer);
    }

    

    private void OnDeathPlayer(EventPlayerDeath playerEvent)
    {
        GameOverText.SetActive(true);
    }

    protected override void OnPanelEnable()
    {
        // Polls the score each frame and writes it as plain text until the active screen ends.
        _profile.Score.Current.ObserveEveryValueChanged(x => x.Value).Subscribe(x => { ScoreText.text = x.ToString(); }).AddTo(Lifecycle.activeScreen);

        _profile.Bank.CountCoins.ObserveEveryValueChanged(x => x.Value)
            .ReplaceFirst(() => { CoinsText.text = _profile.Bank.CountCoins.Value.ToString(); })
            .Subscribe(x=> CoinsText.Tween(x,chunks:20)).AddTo(Lifecycle.activeScreen);
    }

    protected override void OnPanelDisable()
    {
        GameOverText.SetActive(false);
    }
}
