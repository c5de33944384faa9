/// <summary>
/// Quadratic easing over d: In is c·u² and Out is c·u(2 − u) for u = t/d, and InOut runs each on
/// half the duration, meeting at b + c/2.
/// </summary>
public static class EzEaseQuadratic {
    public static float In(float t, float b, float c, float d) {
        t /= d;
        return c * t * t + b;
    }

    public static float Out(float t, float b, float c, float d) {
        t /= d;
        return -c * t * (t - 2f) + b;
    }

    public static float InOut(float t, float b, float c, float d) {
        if ((t /= d / 2f) < 1f) {
            return ((((c / 2f) * t) * t) + b);
        }
        t -= 1f;
        return -c / 2f * (t * (t - 2f) - 1f) + b;
    }
}
