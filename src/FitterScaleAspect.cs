/*
 * When enabled, scales this element uniformly so that its shorter side fits the parent's matching
 * side, and never scales it above 1.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FitterScaleAspect : MonoBehaviour
{
    private float GetScaleFactor()
    {
        RectTransform tr = (transform as RectTransform);
        RectTransform parentTr = (tr.parent as RectTransform);

        float trWidth = tr.rect.width;
        float trHeight = tr.rect.height;

        // A portrait rect is compared by width and a landscape or square rect by height.
        bool isVertical = (trWidth < trHeight);

        float ownValue = (isVertical) ? trWidth : trHeight;

        float valueToCompare = (isVertical) ? parentTr.rect.width : parentTr.rect.height;

        // Example: an own width of 800 and a parent width of 600 give 0.75; a larger parent clamps
        // the scale to 1.
        return Mathf.Clamp01(valueToCompare / ownValue);
    }

    private void OnEnable()
    {
        Fit();
    }

    private void Fit()
    {
        transform.localScale = Vector3.one * GetScaleFactor();
    }
}
