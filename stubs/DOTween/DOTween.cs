// Stand-in for DOTween's DOTween class (DG.Tweening; plain C# replacement, not DOTween): generic tweens and the shared tween factory.
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return ApplyTo(null, getter, setter, endValue, duration, new FloatPlugin(), new FloatOptions());
        }

        // Makes a tween of target's value and hands it to the runner; it starts on the next frame.
        internal static TweenerCore<T1, T2, TPlugOptions> ApplyTo<T1, T2, TPlugOptions>(object target, DOGetter<T1> getter, DOSetter<T1> setter,
            T2 endValue, float duration, ABSTweenPlugin<T1, T2, TPlugOptions> plugin, TPlugOptions options) where TPlugOptions : struct
        {
            var tween = new TweenerCore<T1, T2, TPlugOptions>();
            tween.target = target;
            tween.getter = getter;
            tween.setter = setter;
            tween.endValue = endValue;
            tween.duration = duration;
            tween.tweenPlugin = plugin;
            tween.plugOptions = options;
            return TweenManager.Add(tween);
        }
    }
}
