/// <summary>
/// Tweens run each from its own start time, overlapping where their times overlap.
/// </summary>
public class EzTweenFlow : EzTweenCollection
{
    public EzTweenFlow(EzTweenCollectionConfig config) : base(config) { }

    public EzTweenFlow Insert(float startTime, EzAbstractTween tween)
    {
        Add(startTime, tween);
        return this;
    }
}
