using UnityEngine;

public static class TransformExtensions
{
    public static RectTransform rectTransform(this Transform transform)
    {
        return transform as RectTransform;
    }
}
