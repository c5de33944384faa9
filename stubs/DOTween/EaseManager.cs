// Stand-in for DOTween's ease curves (DG.Tweening.Core; plain C# replacement, not DOTween).
using System;

namespace DG.Tweening.Core
{
    public static class EaseManager
    {
        const float BackOvershoot = 1.70158f;

        // Eased position for time t in 0..1 (0 at the start, 1 at the end).
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InQuad:
                    return t * t;
                case Ease.InOutSine:
                    return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InOutCubic:
                    if (t < 0.5f)
                        return 4f * t * t * t;
                    t -= 1f;
                    return 4f * t * t * t + 1f;
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((BackOvershoot + 1f) * t + BackOvershoot) + 1f;
                default:
                    return -t * (t - 2f);
            }
        }
    }
}
