/*
 * Eases along quarter circles in u = t/d: In is 1 − √(1 − u²), Out is √(1 − (u − 1)²), and InOut
 * joins both at b + c/2. Outside 0 ≤ t ≤ d, Math.Sqrt gets a negative argument and yields NaN.
 */
using System;

public static class EzEaseCircular {
    public static float In(float t, float b, float c, float d) {
        return -c * ((float)Math.Sqrt(1f - (t /= d) * t) - 1) + b;
    }

    public static float Out(float t, float b, float c, float d) {
        return c * (float)Math.Sqrt(1f - (t = t / d - 1f) * t) + b;
    }

    public static float InOut(float t, float b, float c, float d) {
        if ((t /= d / 2f) < 1f)
            return -c / 2f * ((float)Math.Sqrt(1f - t * t) - 1f) + b;
        return c / 2f * ((float)Math.Sqrt(1f - (t -= 2f) * t) + 1f) + b;
    }
}
