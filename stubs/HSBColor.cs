// Stand-in for the community script HSBColor, written anew: a colour as hue, saturation,
// brightness and alpha (each 0 to 1), converted to and from the engine's Color.
using System;
using UnityEngine;

[Serializable]
public struct HSBColor
{
    public float h, s, b, a;

    public HSBColor(float h, float s, float b, float a = 1f) { this.h = h; this.s = s; this.b = b; this.a = a; }

    public static HSBColor FromColor(Color color)
    {
        float max = Math.Max(color.r, Math.Max(color.g, color.b)), min = Math.Min(color.r, Math.Min(color.g, color.b));
        float d = max - min, h = 0f;
        if (d > 0f)
        {
            if (max == color.r) h = (color.g - color.b) / d;
            else if (max == color.g) h = 2f + (color.b - color.r) / d;
            else h = 4f + (color.r - color.g) / d;
            h /= 6f;
            if (h < 0f) h += 1f;
        }
        return new HSBColor(h, max > 0f ? d / max : 0f, max, color.a);
    }

    public Color ToColor()
    {
        float hue = (h % 1f + 1f) % 1f * 6f, c = b * s, x = c * (1f - Math.Abs(hue % 2f - 1f)), m = b - c;
        float r, g, bl;
        switch ((int)hue)
        {
            case 0: r = c; g = x; bl = 0; break;
            case 1: r = x; g = c; bl = 0; break;
            case 2: r = 0; g = c; bl = x; break;
            case 3: r = 0; g = x; bl = c; break;
            case 4: r = x; g = 0; bl = c; break;
            default: r = c; g = 0; bl = x; break;
        }
        return new Color(r + m, g + m, bl + m, a);
    }
}
