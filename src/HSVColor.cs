/*
 * Turns an RGB colour into hue, saturation and value and back, so that LoopH can turn the hue and
 * rgb can read the result.
 */
using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// A colour as hue (degrees, 0 to 360), saturation and value (0 to 1), with alpha.
    /// </summary>
    public class HSVColor
    {
        public float h;
        public float s;
        public float v;
        public float a;

        public HSVColor(Color color)
        {
            float max = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
            float min = Mathf.Min(color.r, Mathf.Min(color.g, color.b));
            float delta = max - min;
            // Grey has no hue, so h is 0. Otherwise the largest channel picks a 60-degree sector,
            // and the +6 and %6 keep red-side hues positive; e.g. magenta (1,0,1) gives (0-1)/1+6
            // = 5, so h is 300.
            if (delta <= 0f) h = 0f;
            else if (max == color.r) h = 60f * (((color.g - color.b) / delta + 6f) % 6f);
            else if (max == color.g) h = 60f * ((color.b - color.r) / delta + 2f);
            else h = 60f * ((color.r - color.g) / delta + 4f);
            s = max <= 0f ? 0f : delta / max;
            v = max;
            a = color.a;
        }

        /// <summary>
        /// Turns the hue by angle degrees, wrapping round the colour wheel.
        /// </summary>
        public void LoopH(int angle)
        {
            // For a negative angle the first % can give a negative result, and adding 360 before
            // the second % brings it into range; e.g. h 10 and angle -30 give -20, then 340.
            h = ((h + angle) % 360f + 360f) % 360f;
        }

        public Color rgb
        {
            get
            {
                float c = v * s;
                // x is the middle channel; e.g. h 90 gives (1.5 % 2) - 1 = 0.5, so x is half of c.
                float x = c * (1f - Mathf.Abs((h / 60f) % 2f - 1f));
                float m = v - c;
                float r, g, b;
                if (h < 60f) { r = c; g = x; b = 0f; }
                else if (h < 120f) { r = x; g = c; b = 0f; }
                else if (h < 180f) { r = 0f; g = c; b = x; }
                else if (h < 240f) { r = 0f; g = x; b = c; }
                else if (h < 300f) { r = x; g = 0f; b = c; }
                else { r = c; g = 0f; b = x; }
                // Adding m raises all channels, so the largest one equals v.
                return new Color(r + m, g + m, b + m, a);
            }
        }
    }
}
