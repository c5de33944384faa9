/// <summary>
/// Out builds a bounce from four parabolic arcs, In mirrors it as c − Out(d − t), and InOut plays
/// In then Out, each at double speed and half height, meeting at b + c/2.
/// </summary>
public static class EzEaseBounce {
    public static float In(float t, float b, float c, float d) {
        return c - Out(d - t, 0f, c, d) + b;
    }

    public static float Out(float t, float b, float c, float d) {
        // Each later arc bottoms out higher, at 0.75c, 0.9375c, then 0.984375c, so the bounces
        // shrink toward b + c.
        if ((t /= d) < 0.36363636363636365) {
            return c * (7.5625f * t * t) + b;
        }
        if (t < 0.7272727272727273) {
            return c * (7.5625f * (t -= 0.54545456f) * t + 0.75f) + b;
        }
        if (t < 0.9090909090909091) {
            return c * (7.5625f * (t -= 0.8181818f) * t + 0.9375f) + b;
        }
        return c * (7.5625f * (t -= 0.95454544f) * t + 0.984375f) + b;
    }

    public static float InOut(float t, float b, float c, float d) {
        if (t < d / 2f) {
            return In(t * 2f, 0f, c, d) * 0.5f + b;
        }
        else {
            return Out(t * 2f - d, 0f, c, d) * 0.5f + c * 0.5f + b;
        }
    }
}
