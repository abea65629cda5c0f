/*
 * Shows one character's unlock progress on an ad-button label as "pieces/price", for example "3/5"
 * for 3 UnlockPieaces and an AdPrice of 5.
 */
using TMPro;
using UnityEngine.UI;
using UniRx;

public class CharacterSkinUIPresenter
{
    private CharacterSkinUI view;
    private CharacterContext setup;
    private CharacterData data;
    private TextMeshProUGUI AdButtonLabel;

    public CharacterSkinUIPresenter(CharacterSkinUI view, CharacterContext setup, CharacterData data, TextMeshProUGUI AdButtonLabel)
    {
        this.view = view;
        this.setup = setup;
        this.data = data;
        this.AdButtonLabel = AdButtonLabel;
        Bind();
    }

    /// <summary>
    /// Rewrites the label for this character; the panel passes one label to every presenter and
    /// calls this when the character is selected.
    /// </summary>
    public void OnCurrentElementChange()
    {
        DisplayAdButtonContent(data.UnlockPieaces);
    }

    private void Bind()
    {
        // Polls every frame, emitting the current count at once and again on each change.
        this.ObserveEveryValueChanged(_ => data.UnlockPieaces)
            .Subscribe(amount =>
            {
                DisplayAdButtonContent(amount);
            });
    }

    private void DisplayAdButtonContent(int amount)
    {
        AdButtonLabel.text = $"{amount}/{setup.AdPrice}";
    }
}
