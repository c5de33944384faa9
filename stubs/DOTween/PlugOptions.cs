// Stand-in for DOTween's plugin options (DG.Tweening.Plugins.Options; plain C# replacement, not DOTween).
namespace DG.Tweening.Plugins.Options
{
    // Floats and vectors tween straight from start to end and need no option here.
    public struct FloatOptions
    {
    }

    public struct VectorOptions
    {
    }

    public struct QuaternionOptions
    {
        public RotateMode rotateMode;
    }
}
