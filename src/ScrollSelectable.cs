/*
 * Extends ScrollRect into a horizontal snapping selector. Normalized position is split into equal
 * slots, one per content child, and the view tweens to a slot centre when a fling slows below
 * VelocityThreshold, when a slow drag ends, or when a child is clicked. Overscroll is tweened back
 * to the first or last slot centre. Initialize must run in play mode before dragging, because it
 * creates the sequence and the reactive state the drag handlers use. It also gives every child a
 * StickyElement and reports the slot under the view through OnElementSelect.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System;
using DG.Tweening;
using UnityEngine.EventSystems;

public class ScrollSelectable : ScrollRect, IClickReciever
{
    /// <summary>
    /// The horizontal speed below which the scroll counts as slow enough to snap.
    /// </summary>
    [SerializeField] [Range(0, 9000)] private float VelocityThreshold;
    [SerializeField] private Ease EaseStick;
    [SerializeField] private float DurationStick;

    public float scaleFactor = 0f;
    public Action<int> OnElementSelect;

    private Sequence sequence;

    private ReactiveProperty<bool> IsSlowEnough;
    private ReactiveProperty<bool> IsDragging = new ReactiveProperty<bool>();

    private ReactiveProperty<int> CurrentElement;

    public ScrollSelectable Initialize(Action<int> onElementSelect)
    {
        // In edit mode this returns without wiring anything.
        if (!Application.isPlaying)
            return this;

        OnElementSelect = onElementSelect;

        sequence = DOTween.Sequence();

        IsSlowEnough = this.ObserveEveryValueChanged(_ => velocity).Select(x => Mathf.Abs(x.x) < VelocityThreshold).ToReactiveProperty();

        this.ObserveEveryValueChanged(_ => IsSlowEnough.Value)
            .Where(x => x && (Mathf.Abs(velocity.x) > 0f) && !IsDragging.Value)
            .Subscribe(_ => StickToClosestElement());

        this.ObserveEveryValueChanged(_ => horizontalNormalizedPosition)
            .Where(x => (x < 0 || x > 1) && !IsDragging.Value)
            .Subscribe(_ => StickToBoundary());

        // The value is held while the scroll moves fast, so the selection updates only once it is
        // slow.
        CurrentElement = Observable.EveryUpdate()
            .Where(_ => IsSlowEnough.Value)
            .Select(_ => GetClosestElement())
            .ToReactiveProperty()
            .AddTo(this);

        // The slot index is reported on each change, including the first observed value.
        this.ObserveEveryValueChanged(_ => CurrentElement.Value)
            .Where(_ => OnElementSelect != null)
            .Subscribe(current => OnElementSelect.Invoke(current));

        foreach(Transform child in content.transform)
        {
            // Each child shrinks by 0.0003 of its scale per unit of distance from the centre.
            child.gameObject.AddComponent<StickyElement>().Initialize(0.0003f, this);
        }

        return this;
    }

    public ScrollSelectable SelectElement(int id)
    {
        // Jumps without a tween to the centre of slot id.
        horizontalNormalizedPosition = GetPositionByElementID(id);

        return this;
    }

    private float halfElement
    {
        // Half a slot in normalized units, for example 0.1 with five children.
        get { return 1 / (content.childCount * 2f); }
    }

    private float ClampedNormalizedPosition
    {
        // Keeps the value between the first and last slot centres, for example 0.1 to 0.9 with
        // five children.
        get { return Mathf.Clamp(horizontalNormalizedPosition, halfElement, 1 - halfElement); }
    }

    private float GetPositionByElementID(int id)
    {
        // Example: id 2 of five children gives 0.4 + 0.1 = 0.5.
        return id / (float)content.childCount + 1 / (2 * (float)content.childCount);
    }

    private float initialNormalizedPosition
    {
        get { return ClosestElementPos(0.5f); }
    }

    public override void OnInitializePotentialDrag(PointerEventData eventData)
    {
        // Stops any snap in progress so the drag takes over.
        sequence.Kill();
        IsDragging.Value = true;
        base.OnInitializePotentialDrag(eventData);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        IsDragging.Value = false;

        // A slow release is snapped here, because the IsSlowEnough watcher fires only when that
        // value changes.
        if (IsSlowEnough.Value)
            StickToClosestElement();

    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);

    }

    private void StickToBoundary()
    {
        sequence.Kill();
        sequence = DOTween.Sequence().Append(
                DOTween.To
                (() => horizontalNormalizedPosition, x => horizontalNormalizedPosition = x, ClampedNormalizedPosition, DurationStick)
                .SetEase(EaseStick)
            );
    }

    private void StickToClosestElement()
    {
        sequence.Kill();
        sequence = DOTween.Sequence().Append(
        DOTween.To
            (() => horizontalNormalizedPosition, x => horizontalNormalizedPosition = x, ClosestElementPos(ClampedNormalizedPosition), DurationStick)
            .SetEase(EaseStick)
        );
    }

    private void StickToElement(int elementID)
    {
        sequence.Kill();
        sequence = DOTween.Sequence().Append(
        DOTween.To
            (() => horizontalNormalizedPosition, x => horizontalNormalizedPosition = x, GetPositionByElementID(elementID), DurationStick)
            .SetEase(EaseStick)
        );
    }

    private float ClosestElementPos(float currentPos)
    {
        int childCount = content.childCount;

        // Example: 0.55 with five children gives slot 2 and returns 0.5; callers pass the clamped
        // value so the slot stays within range.
        float slot = Mathf.Floor(currentPos * childCount);

        return (slot / childCount) + halfElement;
    }

    private int GetClosestElement()
    {
        int childCount = content.childCount;

        // The position is clamped first, so the index stays between 0 and childCount - 1.
        return Mathf.FloorToInt(ClampedNormalizedPosition * childCount);
    }

    /// <summary>
    /// StickyElement calls this with the sibling index of the clicked child.
    /// </summary>
    public void Recieve(int elementID)
    {
        StickToElement(elementID);
    }
}
