/// <summary>
/// Quartic easing from b to b+c: In grows as u⁴ with u = t/d, Out is 1 − (u − 1)⁴, and InOut uses
/// each over half of d, so t = d/2 gives b + c/2.
/// </summary>
public static class EzEaseQuartic {
    public static float In(float t, float b, float c, float d) {
        t /= d;
        return c * t * t * t * t + b;
    }

    public static float Out(float t, float b, float c, float d) {
        t = (t / d) - 1f;
        return -c * (t * t * t * t - 1f) + b;
    }

    public static float InOut(float t, float b, float c, float d) {
        if ((t /= d / 2f) < 1f) {
            return (c / 2f) * (((t * t) * t) * t) + b;
        }
        t -= 2f;
        return -c / 2f * (t * t * t * t - 2f) + b;
    }
}
