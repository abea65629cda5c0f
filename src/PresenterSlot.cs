/*
 * Binds a slot model to its view. Whenever the model's current content changes, the view takes the
 * model's color and content sprite, and the multiplier text and change indicator are refreshed.
 * The model's collect event plays the matching appear particle on the view.
 */
using System;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class PresenterSlot
{
    public SlotView View;
    public Slot Model;
    public TextMeshProUGUI _coinMultiplyerText;
    private Profile _profile;

    public PresenterSlot(SlotView view, Slot model, TextMeshProUGUI coinMultiplyerText, Profile profile)
    {
        View = view;
        Model = model;
        _coinMultiplyerText = coinMultiplyerText;
        _profile = profile;
        // ObserveEveryValueChanged polls Model.ContentCurrent once per frame and fires the refresh
        // on change.
        this
            .ObserveEveryValueChanged(x => Model.ContentCurrent)
            .Subscribe(_ =>
            {
                View.SetColor(Model.GetColor())
                    .SetContent(Model.ContentCurrent);
                DisplayIndicator();
            });
        Model.OnCollectEffect += x => View.SetAppearEffect(x);
    }

    private void DisplayAppearEffect()
    {
        View.SetAppearEffect(Model.ContentCurrent);
    }

    private void DisplayIndicator()
    {
        // Shows the bank's shared multiplier, e.g. X3, not a value kept per slot.
        _coinMultiplyerText.text = string.Format("X{0}", _profile.Bank.ResourceMultiplier);
        if (View.Indicator != null)
            View.Indicator.image.gameObject.SetActive(Model.IsChanged);
    }
}
