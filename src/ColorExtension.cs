using UnityEngine;

public static class ColorExtension
{
    /// <summary>
    /// The same colour with alpha a.
    /// </summary>
    public static Color NewA(this Color c, float a)
    {
        return new Color(c.r, c.g, c.b, a);
    }
}
