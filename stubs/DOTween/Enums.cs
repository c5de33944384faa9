// Stand-in for DOTween's setting enums (DG.Tweening; plain C# replacement, not DOTween): the values the callers pass.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        InOutSine,
        InOutCubic,
        OutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }
}
