// Stand-in for DOTween's shortcut extensions (DG.Tweening; plain C# replacement, not DOTween): tweens of Transform and RectTransform values.
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.ApplyTo(target, () => target.localScale, x => target.localScale = x, new Vector3(endValue, endValue, endValue), duration,
                new Vector3Plugin(), new VectorOptions());
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.ApplyTo(target, () => target.position, x => target.position = x, endValue, duration, new Vector3Plugin(), new VectorOptions());
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.ApplyTo(target, () => target.localRotation, x => target.localRotation = x, endValue, duration,
                new QuaternionPlugin(), new QuaternionOptions { rotateMode = mode });
        }

        // Kills the tweens of target (their values stay where they are); returns how many.
        public static int DOKill(this Component target)
        {
            // DOTween's DOKill also takes a complete flag that first jumps the tweens to their
            // end; this stub has none.
            return TweenManager.Kill(target);
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.ApplyTo(target, () => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration,
                new Vector2Plugin(), new VectorOptions());
        }
    }
}
