using System;
using System.Collections.Generic;

/// <summary>
/// Changes the properties of one target over duration, as its config says. Start values are
/// read on the first step, so a tween in a chain starts from where the earlier ones left.
/// </summary>
public class EzTween : EzAbstractTween
{
    public readonly object target;

    readonly Func<float, float, float, float, float> ease;

    readonly List<EzTweenConfig.TweenProperty> properties = new List<EzTweenConfig.TweenProperty>();

    bool initialized;

    public EzTween(object target, float duration, EzTweenConfig config)
    {
        this.target = target;
        this.duration = duration;
        loops = config.loops;
        loopType = config.loopType;
        ease = config.easeType.GetFunction();
        foreach (var create in config.properties) properties.Add(create());
    }

    protected override void SetTime(float time)
    {
        if (!initialized)
        {
            foreach (var property in properties) property.Init(target);
            initialized = true;
        }

        float eased = duration > 0f ? ease(time, 0f, 1f, duration) : 1f;
        foreach (var property in properties) property.Apply(target, eased);
    }
}
