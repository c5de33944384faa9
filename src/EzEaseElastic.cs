/*
 * Elastic easing with u = t/d: a sine of period 0.3·d (0.45·d for InOut) whose amplitude grows as
 * 2^(10(u−1)) in In and decays as 2^(−10u) in Out. In, Out and InOut return b and b+c directly at
 * the ends. Punch ignores b and returns a decaying oscillation that is zero at both ends.
 */
using System;

public class EzEaseElastic {
    public static float In(float t, float b, float c, float d) {
        if (t == 0) {
            return b;
        }
        // The end check is exact float equality after dividing by d, so a t slightly past d goes
        // through the formula instead.
        if ((t /= d) == 1) {
            return b + c;
        }
        // The period is 0.3·d; a phase of a quarter period aligns the sine.
        float period = d * 0.3f;
        float phase = period / 4f;
        // After t −= 1 the exponent is at most 0; at u = 1 the sine term is −1, so the formula
        // also reaches b + c.
        return (float) - (c * Math.Pow(2, 10f * (t -= 1f)) * Math.Sin((t * d - phase) * (2 * Math.PI) / period)) + b;
    }

    public static float Out(float t, float b, float c, float d) {
        if (t == 0f) {
            return b;
        }
        if ((t /= d) == 1f) {
            return b + c;
        }
        float period = d * 0.3f;
        float phase = period / 4f;
        return (float) ((c * Math.Pow(2, -10f * t) * Math.Sin((t * d - phase) * (2 * Math.PI) / period)) + c + b);
    }

    public static float InOut(float t, float b, float c, float d) {
        if (t == 0f) {
            return b;
        }
        if ((t /= d / 2f) == 2f) {
            return b + c;
        }
        float period = d * 0.45000002f;
        float phase = period / 4f;
        if (t < 1f) {
            return -0.5f * (float)(c * Math.Pow(2, 10f * (t -= 1f)) * Math.Sin((t * d - phase) * (2 * Math.PI) / period)) + b;
        }
        return (float)(((c * Math.Pow(2, -10f * (t -= 1f))
                        * Math.Sin((t * d - phase) * (2 * Math.PI) / period) * 0.5) + c) + b);
    }

    public static float Punch(float t, float b, float c, float d) {
        if (t == 0) {
            return 0;
        }
        if ((t /= d) == 1) {
            return 0;
        }
        return (float)(c * Math.Pow(2, (-10 * t)) * Math.Sin(t * Math.PI * 2 / (0.3)));
    }
}
