/*
 * Animates a TextMeshPro label counting from its current number to a target in equal steps, driven
 * by a repeating UniRx timer. A static dictionary keeps each label's subscriptions, so a new tween
 * on the same label cancels the running one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using TMPro;

public static class TextExtensions
{
    static Dictionary<int, CompositeDisposable> disposables = new Dictionary<int, CompositeDisposable>();

    /// <summary>
    /// With tween on text with number
    /// </summary>
    public static void Tween(this TextMeshProUGUI Label, long to, float duration = 0.5f, int chunks = 20)
    {
        CompositeDisposable disposable;

        // Labels are keyed by hash code, and entries are never removed from the dictionary.
        int id = Label.GetHashCode();

        if (disposables.ContainsKey(id))
        {
            disposable = disposables[id];
            disposable.Clear();
        }
        else
        {
            disposable = new CompositeDisposable();
            disposables.Add(id, disposable);
        }

        long from;
        // Text that is not a number parses as 0, so the count starts from zero.
        long.TryParse(Label.text, out from);

        long currentValue = from;

        var diff = to - from;

        if (diff == 0)
            return;

        // Small changes use one step per unit and a fixed 0.25 s, for example a difference of -7
        // gives 7 steps of -1.
        if (Mathf.Abs(diff) < chunks)
        {
            chunks = (int)Mathf.Abs(diff);
            duration = 0.25f;
        }

        float chunkTime = duration / chunks;
        // Integer division drops the remainder: going from 0 to 105 in 20 steps climbs by 5 to
        // 100, and completion then sets the exact target.
        long chunkValue = diff / chunks;

        // Repeat resubscribes the one-shot timer, so Take ends the run after chunks ticks spaced
        // chunkTime apart.
        Observable.Timer(TimeSpan.FromMilliseconds(chunkTime * 1000f))
        .Repeat()
        .Take(Mathf.Abs(chunks))
        .DoOnCompleted(() => Label.text = to.ToString())
            .Subscribe(_ =>
            {
                Label.Rebuild(CanvasUpdate.Layout);
                currentValue += chunkValue;
                Label.text = currentValue.ToString();
            })
            .AddTo(disposable);

    }

}
