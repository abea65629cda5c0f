/*
 * Runs the character selection panel. It builds one list element and CharacterSkinUIPresenter per
 * configured character, and it tracks the highlighted index from the scroll list. On each change
 * it shows that character's skin, prices and ad progress. Unlock state is polled every frame to
 * swap the purchase buttons for the continue area. Construct must inject the profile, settings and
 * ad service before InitializePanel runs.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class PresenterPanelCharacters : PanelPresenter
{
    public TextMeshProUGUI BankLabel;
    public CharacterSkinIngame CharacterSkinIngame;
    public ScrollSelectable ScrollSelectable;
    public GameObject ContinueArea;
    public GameObject ButtonsRoot;
    public Button SoftButton;
    public Button HardButton;
    public TextMeshProUGUI AdLabel;
    public GameObject CharacterSkinUIPrefab;
    private Skin skin;
    private Bank bank;
    private AdService adService;
    private Skin.Settings settings;
    private int selectedSkinID;
    private bool mayShowContinueArea;
    /// <summary>
    /// selectedSkinID doubles as an index into CharacterNodes and the presenter list, so the ID
    /// passed to SelectElement must match the node's array position.
    /// </summary>
    private CharacterContext selectedSkin => settings.SkinSetup.CharacterNodes[selectedSkinID];
    private List<CharacterSkinUIPresenter> characterSkinUIPresenters = new List<CharacterSkinUIPresenter>();

    protected override void InitializePanel()
    {
        CharacterSkinIngame = GameObject.Find("[Dynamic]/PlayerSkinIngame").GetComponent<CharacterSkinIngame>();
        for (int i = 0; i < settings.SkinSetup.CharacterNodes.Length; i++)
        {
            CharacterContext node = settings.SkinSetup.CharacterNodes[i];

            // Elements are parented under the scroll content in CharacterNodes order, so list
            // position i pairs with presenter i.
            CharacterSkinUI characterSkinUI = Instantiate(CharacterSkinUIPrefab, ScrollSelectable.content).GetComponent<CharacterSkinUI>();
            characterSkinUI.NameLabel.text = node.Name;
            characterSkinUI.CharacterImage.sprite = node.Thumbnail;
            characterSkinUIPresenters.Add(new CharacterSkinUIPresenter(characterSkinUI, node, skin.CharacterByType(node.Type), AdLabel));
        }

        // Starts the list on the saved character's ID; the callback passed to Initialize stores
        // each id it receives in selectedSkinID.
        ScrollSelectable.SelectElement(settings.SkinSetup.GetCharacter(skin.SelectedCharacterName).ID).Initialize(id => { selectedSkinID = id; });

        // Skip(1) drops the value emitted on subscribe, so OnCharacterChange runs only for later
        // selection changes.
        this.ObserveEveryValueChanged(x => selectedSkinID)
            .Skip(1)
            .Subscribe(OnCharacterChange);

        // Checks every frame whether the highlighted character is unlocked; the subscription ends
        // when this component is destroyed.
        Observable.EveryUpdate()
            .Select(_ => skin.IsCharacterUnlocked(selectedSkin.Type))
            .Subscribe(x => mayShowContinueArea = x)
            .AddTo(this);

        // Shows the continue area and hides the purchase buttons while the character is unlocked,
        // and the reverse while it is locked.
        this.ObserveEveryValueChanged(x => mayShowContinueArea)
            .Subscribe(value => DisplayContinueArea(value));

        SoftButton.onClick.AddListener(OnSoftButtonClick);
        HardButton.onClick.AddListener(OnHardButtonClick);
    }

    protected override void OnPanelEnable()
    {
        // The ReplaceFirst callback writes the coin count directly, while emitted values go to
        // Tween in 20 chunks; the subscription ends with the active screen.
        this.ObserveEveryValueChanged(_ => bank.CountCoins.Value)
            .ReplaceFirst(() => { BankLabel.text = bank.CountCoins.Value.ToString(); })
            .Subscribe(x => { BankLabel.Tween(x, chunks: 20); })
            .AddTo(Lifecycle.activeScreen);

        CharacterSkinIngame.gameObject.SetActive(true);

        // Moves the highlight back to the saved character on every open.
        ScrollSelectable.SelectElement(skin.SelectedCharacter.ID);
    }

    protected override void OnPanelDisable()
    {
        CharacterSkinIngame.gameObject.SetActive(false);

        // Persists the highlighted character when the panel closes, if it is unlocked.
        var highlighted = settings.SkinSetup.CharacterNodes[selectedSkinID].Type;
        if (skin.IsCharacterUnlocked(highlighted))
        {
            skin.SelectedCharacterName = highlighted;
        }
    }

    [Inject]
    public void Construct(FactoryProfile factoryProfile, Skin.Settings settings, AdService adService)
    {
        skin = factoryProfile.Get().Skin;
        bank = factoryProfile.Get().Bank;
        this.settings = settings;
        this.adService = adService;
    }

    private void DisplayContinueArea(bool value)
    {
        ContinueArea.SetActive(value);
        ButtonsRoot.SetActive(!value);
    }

    private void DisplayAddittionalCurrencyButton(Currency currency)
    {
        var isHard = currency == Currency.Hard;
        // Hides the ad label's parent object for Hard currency and shows it otherwise.
        AdLabel.transform.parent.gameObject.SetActive(!isHard);
    }

    public void StartGameButton()
    {
        // Queues the game start before the request to open the game panel.
        EventSystem.Default.Queue(EventStartGame.New);
        EventSystem.Default.Queue(Events.UI.OpenPanel(PanelType.GamePanel));
    }

    public void CharactersButton()
    {
        EventSystem.Default.Queue(Events.UI.OpenPanel(PanelType.CharactersPanel));
    }

    public void OnCharacterChange(int id)
    {
        characterSkinUIPresenters[id].OnCurrentElementChange();
        CharacterSkinIngame.DisplaySkin(selectedSkin.CharacterSkeleton);
        DisplayAddittionalCurrencyButton(selectedSkin.AdditionalCurrency);

        // Prices read as "<sprite=0>250" for soft and "$ 3" for hard; the lookup includes inactive
        // child labels.
        SoftButton.GetComponentInChildren<TextMeshProUGUI>(true).text = string.Format("<sprite=0>{0}", selectedSkin.SoftPrice);
        HardButton.GetComponentInChildren<TextMeshProUGUI>(true).text = string.Format("$ {0}", selectedSkin.HardPrice);
    }

    public void OnSoftButtonClick()
    {
        // Sub reports whether the price was deducted; the character is unlocked only then, marked
        // as bought with soft currency.
        if (bank.Sub(selectedSkin.SoftPrice))
        {
            skin.UnlockCharacter(selectedSkin.Type, Currency.Soft);
        }
    }

    public void OnHardButtonClick()
    {

    }
}
