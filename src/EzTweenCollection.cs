using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tweens placed on a timeline, each at its start time; it starts running when created. Its
/// duration reaches the end of the last tween.
/// </summary>
public abstract class EzTweenCollection : EzAbstractTween
{
    class Item
    {
        public float startTime;
        public EzAbstractTween tween;
        public float endTime { get { return startTime + tween.totalDuration; } }
    }

    // Kept in start order, so that a tween takes its start values after the earlier ones on the
    // same target have run.
    readonly List<Item> items = new List<Item>();

    float lastTime;

    protected EzTweenCollection(EzTweenCollectionConfig config)
    {
        loops = config.loops;
        loopType = config.loopType;
        EzTweenManager.AddTween(this);
    }

    protected void Add(float startTime, EzAbstractTween tween)
    {
        var item = new Item { startTime = startTime, tween = tween };
        int index = items.FindLastIndex(i => i.startTime <= startTime) + 1;
        items.Insert(index, item);
        duration = Mathf.Max(duration, item.endTime);
    }

    /// <summary>
    /// Moves every tween whose span the step from the last time to time touches: forward in
    /// start order, backward in reverse order.
    /// </summary>
    protected override void SetTime(float time)
    {
        if (time >= lastTime)
        {
            foreach (var item in items)
            {
                if (item.startTime <= time && item.endTime >= lastTime) Move(item, time);
            }
        }
        else
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                var item = items[i];
                if (item.startTime <= lastTime && item.endTime >= time) Move(item, time);
            }
        }
        lastTime = time;
    }

    static void Move(Item item, float time)
    {
        item.tween.Goto(Mathf.Clamp(time - item.startTime, 0f, item.tween.totalDuration));
    }
}
