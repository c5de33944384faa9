/// <summary>
/// Tweens run one after another, in the order they are appended.
/// </summary>
public class EzTweenChain : EzTweenCollection
{
    public EzTweenChain(EzTweenCollectionConfig config) : base(config) { }

    public EzTweenChain Append(EzAbstractTween tween)
    {
        Add(duration, tween);
        return this;
    }
}
