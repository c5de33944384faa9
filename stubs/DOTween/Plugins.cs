// Stand-in for DOTween's value plugins (DG.Tweening.Plugins; plain C# replacement, not DOTween): float, Vector2, Vector3 and rotation.
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins
{
    public class FloatPlugin : ABSTweenPlugin<float, float, FloatOptions>
    {
        public override float ConvertToStartValue(float value) { return value; }

        public override float GetChangeValue(FloatOptions options, float startValue, float endValue) { return endValue - startValue; }

        /// <summary>
        /// DOTween's float plugin rounds the result when snapping is set in its options; these
        /// options have no snapping, so the value is never rounded.
        /// </summary>
        public override float Evaluate(FloatOptions options, float startValue, float changeValue, float position) { return startValue + changeValue * position; }
    }

    public class Vector2Plugin : ABSTweenPlugin<Vector2, Vector2, VectorOptions>
    {
        public override Vector2 ConvertToStartValue(Vector2 value) { return value; }

        public override Vector2 GetChangeValue(VectorOptions options, Vector2 startValue, Vector2 endValue) { return endValue - startValue; }

        public override Vector2 Evaluate(VectorOptions options, Vector2 startValue, Vector2 changeValue, float position) { return startValue + changeValue * position; }
    }

    public class Vector3Plugin : ABSTweenPlugin<Vector3, Vector3, VectorOptions>
    {
        public override Vector3 ConvertToStartValue(Vector3 value) { return value; }

        public override Vector3 GetChangeValue(VectorOptions options, Vector3 startValue, Vector3 endValue) { return endValue - startValue; }

        public override Vector3 Evaluate(VectorOptions options, Vector3 startValue, Vector3 changeValue, float position) { return startValue + changeValue * position; }
    }

    // Rotations tween their euler angles.
    public class QuaternionPlugin : ABSTweenPlugin<Quaternion, Vector3, QuaternionOptions>
    {
        public override Vector3 ConvertToStartValue(Quaternion value) { return value.eulerAngles; }

        public override Vector3 GetChangeValue(QuaternionOptions options, Vector3 startValue, Vector3 endValue)
        {
            if (options.rotateMode == RotateMode.FastBeyond360)
                return endValue - startValue;
            // Fast: the shortest way on each axis.
            return new Vector3(Mathf.DeltaAngle(startValue.x, endValue.x), Mathf.DeltaAngle(startValue.y, endValue.y), Mathf.DeltaAngle(startValue.z, endValue.z));
        }

        public override Quaternion Evaluate(QuaternionOptions options, Vector3 startValue, Vector3 changeValue, float position) { return Quaternion.Euler(startValue + changeValue * position); }
    }
}
