public static class EzEaseQuadratic {
    public static float In(float t, float b, float c, float d) {
        float num2 = c;
        t /= d;
        return ((num2 * t) * t) + b;
    }

    public static float Out(float t, float b, float c, float d) {
        // -c·t·(t-2). At normalised t=0.5 this gives 0.75c.
        float num2 = -c;
        t /= d;
        return ((num2 * t) * (t - 2f)) + b;
    }

    public static float InOut(float t, float b, float c, float d) {
        if ((t /= d / 2f) < 1f) {
            return ((((c / 2f) * t) * t) + b);
        }
        float num2 = -c / 2f;
        // The second half shifts t from [1,2] down by one.
        t -= 1f;
        return (num2 * (((t * (t - 2f))) - 1f) + b);
    }
}
