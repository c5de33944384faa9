using System;

public static class EzEaseSinusoidal {
    public static float In(float t, float b, float c, float d) {
        // A quarter cosine wave; 1.5707963… is π/2. InOut uses a half wave over π.
        return -c * (float)Math.Cos(t / d * 1.5707963267948966) + c + b;
    }

    public static float Out(float t, float b, float c, float d) {
        return c * (float)Math.Sin(t / d * 1.5707963267948966) + b;
    }

    public static float InOut(float t, float b, float c, float d) {
        return (-c / 2f) * ((float)Math.Cos(3.1415926535897931 * t / d) - 1f) + b;
    }
}
