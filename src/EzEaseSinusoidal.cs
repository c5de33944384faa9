using System;

public static class EzEaseSinusoidal {
    public static float In(float t, float b, float c, float d) {
        // A quarter cosine wave. InOut uses a half wave over π.
        return -c * (float)Math.Cos(t / d * (Math.PI / 2)) + c + b;
    }

    public static float Out(float t, float b, float c, float d) {
        return c * (float)Math.Sin(t / d * (Math.PI / 2)) + b;
    }

    public static float InOut(float t, float b, float c, float d) {
        return -c / 2f * ((float)Math.Cos(Math.PI * t / d) - 1f) + b;
    }
}
