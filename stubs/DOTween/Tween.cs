// Stand-in for DOTween's Tween and Tweener (DG.Tweening; plain C# replacement, not DOTween): timing, loops, ease and callbacks of one tween.
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        public object target;

        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal TweenPhase phase = TweenPhase.Waiting;
        float elapsed;

        // Reads the start value from the target once the delay is over.
        internal abstract void Startup();

        // Writes the value at position (0..1 within a loop, plus the loops done when incremental).
        internal abstract void Apply(float position);

        internal void Update(float deltaTime)
        {
            if (target is UnityEngine.Object obj && obj == null)
            {
                phase = TweenPhase.Killed;
                return;
            }
            elapsed += deltaTime;
            if (phase == TweenPhase.Waiting)
            {
                if (elapsed < delay)
                    return;
                elapsed -= delay;
                Startup();
                phase = TweenPhase.Playing;
            }
            if (duration <= 0f || (loops >= 0 && elapsed >= duration * loops))
            {
                GotoLoop(System.Math.Max(loops, 1) - 1, 1f);
                phase = TweenPhase.Completed;
                if (onComplete != null)
                    onComplete();
                return;
            }
            int loop = (int)(elapsed / duration);
            GotoLoop(loop, (elapsed - loop * duration) / duration);
        }

        void GotoLoop(int loop, float t)
        {
            // A yoyo plays its odd loops backwards.
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                t = 1f - t;
            float position = EaseManager.Evaluate(easeType, t);
            if (loopType == LoopType.Incremental)
                position += loop;
            Apply(position);
        }
    }

    public abstract class Tweener : Tween
    {
        // Turns a "to" tween into a "from" tween: the target jumps to the given value and tweens back to where it is now.
        internal abstract void SetFrom();
    }
}
