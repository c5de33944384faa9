// Stand-in for DOTween's internal enums (DG.Tweening.Core.Enums; plain C# replacement, not DOTween): where a tween is in its life.
namespace DG.Tweening.Core.Enums
{
    public enum TweenPhase
    {
        Waiting,    // in its delay, start value not read yet
        Playing,
        Completed,
        Killed
    }
}
