/*
 * Brightens or darkens a colour by moving its HSV value by an offset, clamped to the range 0 to 1.
 */
using UnityEngine;

public static class ColorExtensions
{
    public static Color ChangeBrightness(this Color color, float offset)
    {
        float h, s, v;
        Color.RGBToHSV(color, out h, out s, out v);

        v = Mathf.Clamp01(v + offset);

        return Color.HSVToRGB(h, s, v);
    }
}
