// Stand-in for DOTween's tween manager and its hidden runner object (DG.Tweening.Core; plain C# replacement, not DOTween).
using System.Collections.Generic;
using DG.Tweening.Core.Enums;
using UnityEngine;

namespace DG.Tweening.Core
{
    public static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent runner;

        internal static T Add<T>(T tween) where T : Tween
        {
            if (runner == null)
            {
                // First use, or the host destroyed the old runner: tweens from before are gone with it.
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            // Callbacks may add or kill tweens, so run over a copy.
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.phase < TweenPhase.Completed)
                    tween.Update(deltaTime);
            }
            tweens.RemoveAll(t => t.phase >= TweenPhase.Completed);
        }

        internal static int Kill(object target)
        {
            int count = 0;
            foreach (Tween tween in tweens)
            {
                if (tween.target == target && tween.phase < TweenPhase.Completed)
                {
                    tween.phase = TweenPhase.Killed;
                    count++;
                }
            }
            return count;
        }
    }

    // Advances every live tween once a frame, in scaled time.
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            TweenManager.Update(Time.deltaTime);
        }
    }
}
