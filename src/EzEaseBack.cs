/// <summary>
/// Eases from b to b+c over duration d with overshoot; 2.70158 is the 1.70158 overshoot plus one.
/// In dips below b first (b − 0.088c at t/d = 0.5), Out passes b+c before settling, and InOut
/// scales the overshoot by 1.525.
/// </summary>
public static class EzEaseBack {
    public static float In(float t, float b, float c, float d) {
        t /= d;
        return c * t * t * (2.70158f * t - 1.70158f) + b;
    }

    public static float Out(float t, float b, float c, float d) {
        t = (t / d) - 1f;
        return c * (t * t * (2.70158f * t + 1.70158f) + 1f) + b;
    }

    public static float InOut(float t, float b, float c, float d) {
        float overshoot = 1.70158f;
        if ((t /= d / 2f) < 1f) {
            overshoot = overshoot * 1.525f;
            return c / 2f * (t * t * ((overshoot + 1f) * t - overshoot)) + b;
        }
        overshoot = overshoot * 1.525f;
        t -= 2f;
        return c / 2f * (t * t * ((overshoot + 1f) * t + overshoot) + 2f) + b;
    }
}
