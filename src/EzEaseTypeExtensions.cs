/*
 * Maps each EzEaseType to the static easing method that implements it, returned as a delegate over
 * the shared signature of elapsed time t, start value b, change c and duration d. The switch is
 * the one link between the enum and the easing classes, so a new enum member without a case here
 * falls through to linear easing. Most returned functions give b at t = 0 and b + c at t = d.
 */
using System;

public static class EzEaseTypeExtensions {
    /// <summary>
    /// Each case converts a method group into a delegate. Example:
    /// GetFunction(EzEaseType.QuadIn)(1, 0, 10, 2) gives u = 0.5 and 10 · 0.25 = 2.5.
    /// </summary>
    public static Func<float, float, float, float, float> GetFunction(this EzEaseType easeType) {
        switch (easeType) {
            case EzEaseType.Linear:
                return EzEaseLinear.None;
            case EzEaseType.SineIn:
                return EzEaseSinusoidal.In;
            case EzEaseType.SineOut:
                return EzEaseSinusoidal.Out;
            case EzEaseType.SineInOut:
                return EzEaseSinusoidal.InOut;
            case EzEaseType.BackIn:
                return EzEaseBack.In;
            case EzEaseType.BackOut:
                return EzEaseBack.Out;
            case EzEaseType.BackInOut:
                return EzEaseBack.InOut;
            case EzEaseType.BounceIn:
                return EzEaseBounce.In;
            case EzEaseType.BounceOut:
                return EzEaseBounce.Out;
            case EzEaseType.BounceInOut:
                return EzEaseBounce.InOut;
            case EzEaseType.ElasticIn:
                return EzEaseElastic.In;
            case EzEaseType.ElasticOut:
                return EzEaseElastic.Out;
            case EzEaseType.ElasticInOut:
                return EzEaseElastic.InOut;
            // Punch ignores b and returns 0 at t = 0 and t = d, so its result is an offset around
            // zero, not a value that moves from b to b + c.
            case EzEaseType.Punch:
                return EzEaseElastic.Punch;
            case EzEaseType.CircIn:
                return EzEaseCircular.In;
            case EzEaseType.CircOut:
                return EzEaseCircular.Out;
            case EzEaseType.CircInOut:
                return EzEaseCircular.InOut;
            case EzEaseType.CubicIn:
                return EzEaseCubic.In;
            case EzEaseType.CubicOut:
                return EzEaseCubic.Out;
            case EzEaseType.CubicInOut:
                return EzEaseCubic.InOut;
            case EzEaseType.ExpoIn:
                return EzEaseExponential.In;
            case EzEaseType.ExpoOut:
                return EzEaseExponential.Out;
            case EzEaseType.ExpoInOut:
                return EzEaseExponential.InOut;
            case EzEaseType.QuadIn:
                return EzEaseQuadratic.In;
            case EzEaseType.QuadOut:
                return EzEaseQuadratic.Out;
            case EzEaseType.QuadInOut:
                return EzEaseQuadratic.InOut;
            case EzEaseType.QuartIn:
                return EzEaseQuartic.In;
            case EzEaseType.QuartOut:
                return EzEaseQuartic.Out;
            case EzEaseType.QuartInOut:
                return EzEaseQuartic.InOut;
            case EzEaseType.QuintIn:
                return EzEaseQuintic.In;
            case EzEaseType.QuintOut:
                return EzEaseQuintic.Out;
            case EzEaseType.QuintInOut:
                return EzEaseQuintic.InOut;
            // Reached for integers cast to EzEaseType that match no member; these get linear
            // easing instead of an exception.
            default:
                return EzEaseLinear.None;
        }
    }
}
