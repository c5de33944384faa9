// Stand-in for DOTween's settings extensions (DG.Tweening; plain C# replacement, not DOTween): chained settings of a tween.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        // loops -1 repeats forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Tweener From(this Tweener t)
        {
            t.SetFrom();
            return t;
        }
    }
}
