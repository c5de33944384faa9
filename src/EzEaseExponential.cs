/*
 * Exponential easing in u = t/d: In is 2^(10(u−1)) and Out is 1 − 2^(−10u). These formulas miss
 * the ends by c/1024, so t = 0 and t = d return b and b+c directly.
 */
using System;
public static class EzEaseExponential {
    public static float In(float t, float b, float c, float d) {
        return t == 0f ? b : c * (float)Math.Pow(2, 10f * (t / d - 1)) + b;
    }

    public static float Out(float t, float b, float c, float d) {
        return t == d ? b + c : c * (float)(-Math.Pow(2, -10f * t / d) + 1) + b;
    }

    public static float InOut(float t, float b, float c, float d) {
        if (t == 0f)
            return b;
        if (t == d)
            return b + c;
        if ((t /= d / 2f) < 1f)
            return c / 2f * (float)Math.Pow(2, 10f * (t - 1f)) + b;
        return c / 2f * (float)(-Math.Pow(2, -10 * --t) + 2) + b;
    }
}
