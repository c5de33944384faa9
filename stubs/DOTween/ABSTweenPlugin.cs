// Stand-in for DOTween's plugin base (DG.Tweening.Plugins.Core; plain C# replacement, not DOTween): how a value type is read, blended and written.
namespace DG.Tweening.Plugins.Core
{
    public abstract class ABSTweenPlugin<T1, T2, TPlugOptions> where TPlugOptions : struct
    {
        // The tween's start value from the target's current value.
        public abstract T2 ConvertToStartValue(T1 value);

        // The change from start to end (the options may choose the path).
        public abstract T2 GetChangeValue(TPlugOptions options, T2 startValue, T2 endValue);

        // The value at position: start + change * position.
        public abstract T1 Evaluate(TPlugOptions options, T2 startValue, T2 changeValue, float position);
    }
}
