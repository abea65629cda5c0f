/*
 * While enabled, this component watches its own width every frame through UniRx. When the width
 * moves more than Threshold from the last handled width, it tweens anchored X to minus half the
 * new width with DOTween. On disable, both the subscription and the tween stop.
 */
using UniRx;
using DG.Tweening;
using UnityEngine;

[ExecuteInEditMode]
public class RectAlligner : MonoBehaviour
{
    private RectTransform rectTr;
    /// <summary>
    /// Starts at 0 and persists across disable and enable, so the first animation fires once the
    /// width exceeds Threshold.
    /// </summary>
    private float cachedWidth;

    public float AllignDuration = 0.5f;
    public Ease Ease = Ease.OutBounce;
    public float Threshold = 40;

    private CompositeDisposable disposables;

    private Sequence Sequence;

    private void Awake()
    {
        
    }

    private void OnEnable()
    {
        rectTr = GetComponent<RectTransform>();
        disposables = new CompositeDisposable();
        Sequence = DOTween.Sequence();

        // Example: with Threshold 40 and a cached width of 300, a width of 330 is ignored, and 350
        // tweens X to -175.
        this.ObserveEveryValueChanged(_ => rectTr.rect.width)
            .Where(width => Mathf.Abs(width - cachedWidth) > Threshold)
            .Subscribe(_ => 
            {
                cachedWidth = rectTr.rect.width;
                // The running sequence is killed first so that two tweens never fight over the
                // anchored position.
                Sequence.Kill();
                Sequence = DOTween.Sequence();
                Sequence.Append(rectTr.DOAnchorPosX(-rectTr.rect.width / 2, AllignDuration).SetEase(Ease));
            })
            .AddTo(disposables);
    }

    private void OnDisable()
    {
        Sequence.Kill();
        // Clear disposes the subscriptions, and OnEnable builds a fresh container.
        disposables.Clear();
    }
}
