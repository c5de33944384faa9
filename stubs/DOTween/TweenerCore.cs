// Stand-in for DOTween's TweenerCore and getter/setter delegates (DG.Tweening.Core; plain C# replacement, not DOTween).
using DG.Tweening.Plugins.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    // A tween of a value of type T1, computed as T2 (e.g. a rotation as euler angles), with the plugin's options.
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue;
        public T2 endValue;
        public T2 changeValue;
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        internal ABSTweenPlugin<T1, T2, TPlugOptions> tweenPlugin;
        bool isFrom;

        internal TweenerCore()
        {
        }

        internal override void Startup()
        {
            if (!isFrom)
                startValue = tweenPlugin.ConvertToStartValue(getter());
            changeValue = tweenPlugin.GetChangeValue(plugOptions, startValue, endValue);
        }

        internal override void Apply(float position)
        {
            setter(tweenPlugin.Evaluate(plugOptions, startValue, changeValue, position));
        }

        internal override void SetFrom()
        {
            T2 current = tweenPlugin.ConvertToStartValue(getter());
            startValue = endValue;
            endValue = current;
            isFrom = true;
            setter(tweenPlugin.Evaluate(plugOptions, startValue, endValue, 0f));
        }
    }
}
