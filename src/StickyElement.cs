/*
 * Shrinks a scroll child as it moves away from a fixed centre point, and forwards a click on it to
 * an IClickReciever as its sibling index.
 */
using UnityEngine.UI;
using UnityEngine;
using UniRx;
using UnityEngine.EventSystems;
using DG.Tweening;

public class StickyElement : MonoBehaviour, IPointerClickHandler
{
    private RectTransform tr;
    /// <summary>
    /// The grandparent's world position, read once in Start and not refreshed afterwards.
    /// </summary>
    private Vector3 center;
    private float scaleFactor;
    private IClickReciever reciever;

    public void Initialize(float scaleFactor, IClickReciever reciever)
    {
        // Must be called before any click, since reciever is used without a check.
        this.scaleFactor = scaleFactor;
        this.reciever = reciever;
    }

    private float distanceToCenter
    {
        get
        {
            return Vector3.Magnitude(center - tr.position);
        }
    }

    // Use this for initialization
    void Start()
    {
        tr = GetComponent<RectTransform>();
        center = tr.parent.parent.position;

        // Only horizontal moves trigger a rescale, although the distance also counts y.
        this.ObserveEveryValueChanged(x => tr.position.x)
            .Subscribe(_ =>
            {
                // Example: with a factor of 0.0003, a child 500 units away gets scale 0.85, and
                // the scale reaches 0 at a distance of 1/scaleFactor.
                tr.localScale = Vector3.one - Vector3.one * distanceToCenter * scaleFactor;
            });
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        reciever.Recieve(transform.GetSiblingIndex());
    }
}
