/// <summary>
/// Settings of a chain or flow of tweens.
/// </summary>
public class EzTweenCollectionConfig
{
    public int loops = 1;

    public EzLoopType loopType;

    public EzTweenCollectionConfig SetLoops(int loops, EzLoopType loopType = EzLoopType.RestartFromBeginning)
    {
        this.loops = loops;
        this.loopType = loopType;
        return this;
    }
}
